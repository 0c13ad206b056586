namespace SelroTro.ClSwDb.Mapowanie
{
    using System.ComponentModel;
    using ClSwDb.SvDb.Naglowek;

    /// <summary>
    /// Prezentacja wzków do faktury PriraZo
    /// </summary>
    public class ClMapWzDlaFaPriraZo
    {
        /// <summary>
        /// Gets numer wzku
        /// </summary>
        [DisplayName("Wz_dyn")]
        public string WzDlaFa { get; private set; }

        /// <summary>
        /// Initializes a new instance of the ClMapWzDlaFaPriraZo class.
        /// </summary>
        /// <param name="sv">wartości statyczne do własnosci</param>
        /// <param name="dokId">dokument id</param>
        public ClMapWzDlaFaPriraZo(SvOgolneBase sv, int dokId)
        {
            // The text comes from the service for this document id, prefixed with a label.
            string opis = "Zlecenia: " + sv.PobierzWzkiDlaEFaktury(dokId);
            this.WzDlaFa = opis;
        }
    }
}
