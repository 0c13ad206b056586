/*
 * Plain data objects for one filled-in print: header key/value pairs, plus named tables made of
 * rows of cells, with cell formatting and merge ranges. The tests read headers by key and join
 * each row's cell texts with '|'.
 */
namespace SelroTro.ClDataContract
{
    /// <summary>
    /// The print data of one document: its name and number, the header pairs and the tables.
    /// </summary>
    public class ClDaneUstawieniaSzablon
    {
        public string NazwaDokumentu { get; set; }
        public string NumerDokumentu { get; set; }
        public ClDaneNaglowek[] DaneNaglowek { get; set; }
        /// <summary>
        /// Null for layouts that print only a header, as the PS and RS tests expect.
        /// </summary>
        public ClDaneTabela[] DaneTabela { get; set; }
    }

    public class ClDaneNaglowek
    {
        public string Klucz { get; set; }
        public string Wartosc { get; set; }
    }

    public class ClDaneTabela
    {
        public string NazwaTabeli { get; set; }
        public ClDaneWiersz[] DaneUstawienia { get; set; }
        public ClLacz[] Lacz { get; set; }
    }

    public class ClDaneWiersz
    {
        public int Lp { get; set; }
        public int LpGr { get; set; }
        public ClKomorka[] Wiersz { get; set; }
    }

    public class ClKomorka
    {
        public string Tekst { get; set; }
        /// <summary>
        /// A second text for the same cell. In the German collective correction the cell shows the
        /// index while Tekst2 holds the German name.
        /// </summary>
        public string Tekst2 { get; set; }
        public ClKomorkaUstawienia Ustawienia { get; set; }
    }

    public class ClKomorkaUstawienia
    {
        public bool Pogrubienie { get; set; }
        public WyrowanieEnum Wyrownanie { get; set; }
        public int RozmiarCzcionki { get; set; }
    }

    public enum WyrowanieEnum
    {
        /// <summary>
        /// Wnetrze is the only member, so it is also the default value of Wyrownanie.
        /// </summary>
        Wnetrze
    }

    /// <summary>
    /// Cells merged from (IndeksX, IndeksY) over IleWPrawo columns and IleWDol rows.
    /// </summary>
    public class ClLacz
    {
        public int IndeksX { get; set; }
        public int IndeksY { get; set; }
        public int IndeksYWew { get; set; }
        public int IleWDol { get; set; }
        public int IleWPrawo { get; set; }
        public bool LaczTekst { get; set; }
    }
}
