/*
 * Data carriers for print queue jobs, template dictionary entries and branches. The queue tests
 * show how a job's fields are filled from the queue table.
 */
namespace SelroTro.ClDataContract
{
    /// <summary>
    /// One job of the print queue.
    /// </summary>
    public class ClKolejka
    {
        public int DokId { get; set; }
        public int DrukId { get; set; }
        public int FiliaId { get; set; }
        public int UzytId { get; set; }
        public string NazwaDokumentu { get; set; }
        public string RodzajDokumentu { get; set; }
        public char StanPo { get; set; }
        public string DrukPdf { get; set; }
        public string Znacznik { get; set; }
        public char RodzajWydruku { get; set; }
        /// <summary>
        /// The queue tests expect this to hold the workstation id the job was queued for, for
        /// example PC2.
        /// </summary>
        public string NazwaDrukarki { get; set; }
    }

    public class ClSlownikSzablon
    {
        public string RodzajDokumentu { get; set; }
        public string Znacznik { get; set; }
        public string NazwaSzablonu { get; set; }
        public int SzablonId { get; set; }
        public int SzablonIdD { get; set; }
        public string Dane { get; set; }
    }

    public class ClFilia
    {
        public int FiliaId { get; set; }
        public string Nazwa { get; set; }
        public string Skrot { get; set; }
    }
}
