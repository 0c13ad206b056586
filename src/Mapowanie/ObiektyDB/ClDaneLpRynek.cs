/*
 * Holds two numbered, dated entries, Numer with DataUtworzenia and NumerDo with DataUtworzeniaDo,
 * plus Trasa and Uwagi. The constructor sets all of them once, and they are read-only afterwards.
 */
namespace SelroTro.ClSwDb.Mapowanie.ObiektyDB
{
    using System;

    public class ClDaneLpRynek
    {
        public string Numer { get; private set; }
        public DateTime DataUtworzenia { get; private set; }
        public string Trasa { get; private set; }
        public string NumerDo  { get; private set; }
        public DateTime DataUtworzeniaDo { get; private set; }
        public string Uwagi { get; private set; }

        /// <summary>
        /// Every argument is copied unchanged, and nothing compares the two dates.
        /// </summary>
        public ClDaneLpRynek(string numer, DateTime dataUtworzenia, string trasa, string numerDo, DateTime dataUtworzeniaDo, string uwagi)
        {
            this.Numer = numer;
            this.DataUtworzenia = dataUtworzenia;
            this.Trasa = trasa;
            this.NumerDo = numerDo;
            this.DataUtworzeniaDo = dataUtworzeniaDo;
            this.Uwagi = uwagi;
        }
    }
}
