namespace SelroTro.ClSwDb.Mapowanie
{
    using System.ComponentModel;

    /// <summary>
    /// Prezentacja do stanowisk X1 i X2
    /// </summary>
    public class ClMapX1MapX2
    {
        /// <summary>
        /// Gets data wystawienia
        /// </summary>
        [DisplayName("Data_WystawX")]
        public string DataWystawienia { get; private set; }

        /// <summary>
        /// Initializes a new instance of the ClMapX1MapX2 class.
        /// </summary>
        public ClMapX1MapX2()
        {
            // Named as the issue date, but filled with the current local date and time at
            // construction.
            this.DataWystawienia = System.DateTime.Now.ToString();
        }
    }
}
