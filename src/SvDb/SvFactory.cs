/*
 * Maps each abstract data-access base type to its PostgreSQL implementation, so this is the one
 * place that picks the concrete classes. Every method constructs a new object. Most pass the
 * caller's SvConnection to the implementation's constructor, which ties the result to the
 * connection the caller supplies.
 */
using SelroTro.ClSwDb.SvDb.Naglowek;
using SelroTro.ClSwDb.SvDb.Pozycje;

namespace SelroTro.ClSwDb.SvDb
{
    public static class SvFactory
    {
        public static SvDokumentMagBase DajDokumentMag(SvConnection conn)
        {
            return new SvDokumentMagPg(conn);
        }

        public static SvDokumentSpBase DajDokumentSp(SvConnection conn)
        {
            return new SvDokumentSpPg(conn);
        }

        public static SvKasaBase DajKasa(SvConnection conn)
        {
            return new SvKasaPg(conn);
        }

        /// <summary>
        /// The print-queue, fiscal, template and VAT-table sources are built without a connection
        /// argument.
        /// </summary>
        public static SvKolejkaWydrukuBase DajKolejkaWydruku()
        {
            return new SvKolejkaWydrukuPg();
        }

        public static SvKorektaBase DajKorekta(SvConnection conn)
        {
            return new SvKorektaPg(conn);
        }

        public static SvLpKlpBase DajLpKlp(SvConnection conn)
        {
            return new SvLpKlpPg(conn);
        }

        public static SvNkBase DajNk(SvConnection conn)
        {
            return new SvNkPg(conn);
        }

        /// <summary>
        /// This is the only method with a null guard: a null connection yields null instead of an
        /// object, so callers must check the result.
        /// </summary>
        public static SvOgolneBase DajOgolne(SvConnection conn)
        {
            return conn == null ? null : new SvOgolnePg(conn);
        }

        public static SvPgFiskalnyBase DajFiskalny()
        {
            return new SvPgFiskalnyPg();
        }

        public static SvPozycjaDokumentMagBase DajPozycjaDokumentMag(SvConnection conn)
        {
            return new SvPozycjaDokumentMagPg(conn);
        }

        public static SvPozycjaDokumentSpBase DajPozycjaDokumentSp(SvConnection conn)
        {
            return new SvPozycjaDokumentSpPg(conn);
        }

        public static SvPozycjaKasaBase DajPozycjaKasa(SvConnection conn)
        {
            return new SvPozycjaKasaPg(conn);
        }

        public static SvPozycjaKorektaBase DajPozycjaKorekta(SvConnection conn)
        {
            return new SvPozycjaKorektaPg(conn);
        }

        public static SvPozycjaNkBase DajPozycjaNk(SvConnection conn)
        {
            // PgCreditNotePositionSource serves as the SvPozycjaNkBase implementation.
            return new PgCreditNotePositionSource(conn);
        }

        public static SvPozycjaProtokolZwrotuBase DajPozycjaProtokoZwrotu(SvConnection conn)
        {
            return new SvPozycjaProtokolZwrotuPg(conn);
        }

        public static SvPozycjaTaxFreeBase DajPozycjaTaxFree(SvConnection conn)
        {
            return new SvPozycjaTaxFreePg(conn);
        }

        public static SvProtokolZwrotuBase DajProtokolZwrotu(SvConnection conn)
        {
            return new SvProtokolZwrotuPg(conn);
        }

        public static SvReklamacjeBase DajReklamacje(SvConnection conn)
        {
            return new SvReklamacjePg(conn);
        }

        public static SvTaxFreeBase DajTaxFree(SvConnection conn)
        {
            return new SvTaxFreePg(conn);
        }


        public static SvSzablonBase DajSzablon()
        {
            return new SvSzablonPg();
        }


        /// <summary>
        /// Returns the concrete SvTabelaVat itself, with no abstract base between caller and class.
        /// </summary>
        public static SvTabelaVat DajTabeleVat()
        {
            return new SvTabelaVat();
        }
    }
}
