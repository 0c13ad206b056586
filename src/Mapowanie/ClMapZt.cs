namespace SelroTro.ClSwDb.Mapowanie
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Prezentacja do stanowiska Zt
    /// </summary>
    public class ClMapZt
    {
        /// <summary>
        /// Gets data wystawienia
        /// </summary>
        [DisplayName("Data_Wystaw")]
        public string DataWystawienia { get; private set; }

        /// <summary>
        /// Gets numer dokumentu
        /// </summary>
        [DisplayName("Zamiana_towarowa")]
        public string Numer { get; private set; }

        /// <summary>
        /// Initializes a new instance of the ClMapZt class.
        /// </summary>
        /// <param name="dataWystawienia">data wystawienia</param>
        /// <param name="numer">numer</param>
        public ClMapZt(DateTime dataWystawienia, string numer)
        {
            // Only the date part is kept, in yyyy-MM-dd form.
            this.DataWystawienia = dataWystawienia.ToString("yyyy-MM-dd");
            this.Numer = numer;
        }
    }
}
