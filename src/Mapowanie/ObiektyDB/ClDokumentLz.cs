/*
 * Holds the values of one record, all with public getters and setters, so any of them can be
 * changed after the constructor fills them.
 */
namespace SelroTro.ClSwDb.Mapowanie.ObiektyDB
{
    using System;

    public class ClDokumentLz
    {
        public string Numer { get; set; }
        public DateTime DataZamkniecia { get; set; }
        public string Nazwa { get; set; }
        public string Ulica { get; set; }
        public string Kod { get; set; }
        public string Miejscowosc { get; set; }
        public string Nip { get; set; }
        public string Fiks { get; set; }
        public string Panstwo { get; set; }
        public string Skrot { get; set; }
        public string Trasa { get; set; }

        /// <summary>
        /// Copies each of the eleven arguments unchanged into the property of the same name, in the
        /// order the properties are declared. No value is checked, trimmed or joined.
        /// </summary>
        public ClDokumentLz(string numer, DateTime dataZamkniecia, string nazwa, string ulica, string kod,
                            string miejscowosc,
                            string nip, string fiks, string panstwo, string skrot, string trasa)
        {
            this.Numer = numer;
            this.DataZamkniecia = dataZamkniecia;
            this.Nazwa = nazwa;
            this.Ulica = ulica;
            this.Kod = kod;
            this.Miejscowosc = miejscowosc;
            this.Nip = nip;
            this.Fiks = fiks;
            this.Panstwo = panstwo;
            this.Skrot = skrot;
            this.Trasa = trasa;
        }
    }
}
