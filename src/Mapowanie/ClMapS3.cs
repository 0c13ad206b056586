namespace SelroTro.ClSwDb.Mapowanie
{
    using System.ComponentModel;

    /// <summary>
    /// Prezentacja do stanowiska S3 lista wysyłkowa palet
    /// </summary>
    public class ClMapS3
    {
        /// <summary>
        /// Gets data wydruku
        /// </summary>
        [DisplayName("Data_Wydruk")]
        public string DataWydruku { get; private set; }

        /// <summary>
        /// Initializes a new instance of the ClMapS3 class.
        /// </summary>
        public ClMapS3()
        {
            // This is the only field. It is stamped with the local time when the object is built,
            // in the culture's default format.
            this.DataWydruku = System.DateTime.Now.ToString();
        }
    }
}
