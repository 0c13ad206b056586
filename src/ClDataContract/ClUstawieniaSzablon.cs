/*
 * Request settings passed to the template builders: which document to print, its type code, and
 * many switches that turn parts of the printout on or off.
 */
namespace SelroTro.ClDataContract
{
    /// <summary>
    /// What the caller asks to print: the document, its type code and the print options.
    /// </summary>
    public class ClUstawieniaSzablon
    {
        public int DokId { get; set; }
        public int FiliaId { get; set; }
        public string TypDokumentu { get; set; }
        /// <summary>
        /// Setting ORYGINAL on an invoice makes the tests expect the printed document name to begin
        /// with ORYGINAL_.
        /// </summary>
        public string OrygKopia { get; set; }
        public string ZamiastOrygKopia { get; set; }
        public string NaglowekRysuj { get; set; }
        public string ZadluzenieFaTekst { get; set; }
        public string DodatkowyTekstWz { get; set; }
        public bool CzyAdresDostawyNaWz { get; set; }
        /// <summary>
        /// With this set, the return protocol test expects the header to carry the branch
        /// abbreviation and the seller name of the document's own branch.
        /// </summary>
        public bool CzyDaneFiliiWNaglowku { get; set; }
        public bool CzyDodatkoweInfo { get; set; }
        public bool CzyDrukujBonifikata { get; set; }
        public bool CzyDrukujGodzinaWz { get; set; }
        public bool CzyDrukujKwotaVatProf { get; set; }
        public bool CzyDrukujSprzedawcaFa { get; set; }
        public bool CzyDrukujTrasaKodFa { get; set; }
        public bool CzyKrd { get; set; }
        public bool CzyLogoFa { get; set; }
        public bool CzyLogoKorekta { get; set; }
        public bool CzyLogoWz { get; set; }
        public bool CzyOdbiorOsobistyWz { get; set; }
        public bool CzyOdbiorcaNaFa { get; set; }
        public bool CzyPodpis { get; set; }
        public bool CzyPodpisCs { get; set; }
        public bool CzyPrefiksIndeksWNazwieMag { get; set; }
        public bool CzyPrefiksIndeksWNazwieSp { get; set; }
        public bool CzyProtokolZwrotuCs { get; set; }
        public bool CzyRodzielPrefIndOdNazwy { get; set; }
        /// <summary>
        /// The warehouse transfer test expects the same rows and header whether this is false or
        /// true.
        /// </summary>
        public bool CzyRynkowa { get; set; }
        public bool CzySortWzPolka { get; set; }
        public bool CzySposobPlatnosciCsZd { get; set; }
        public bool CzyTrasa { get; set; }
        public bool CzyWystawil { get; set; }
        public bool CzyWzNaFakturze { get; set; }
    }
}
