/*
 * Defines the shared base for reading a sales document header. It has three abstract lookups that
 * a database-specific subclass implements, the SQL texts those implementations bind by parameter
 * name, and two helpers that pad text with spaces. Query1 returns the header row, joined with
 * buyer, payment, exchange table, related document, recipient and queue data. Query2 to Query7
 * serve the smaller lookups: WZ numbers, buyer history, overdue debt, warehouse numbers, and the
 * ZT date and number. The padding helpers line up columns in plain-text listings such as the debt
 * summary.
 */
using Devart.Data.PostgreSql;
using SelroTro.ClSwDb.Mapowanie;
using SelroTro.ClSwDb.Mapowanie.ObiektyDB;

namespace SelroTro.ClSwDb.SvDb.Naglowek
{
    public abstract class SvDokumentSpBase
    {
        #region Public Methods and Operators

        public abstract ClDaneDokumentSp ZwrocDaneDokSpNaglowek(int dokspId, char rodzaj, bool czyWzNaFakturze, bool czyZadluzenieFa, bool czyNrMagazynuMm, bool czyNrMagazynuZd);

        public abstract string ZwrocZadluzenie(int kontrId);

        public abstract ClMapZt ZwrocDaneZt(int dokspId);

        #endregion
        #region Protected Constants

        /// <summary>
        /// The CTE reduces positions to one row per document and distinct trasa_odbior of the
        /// linked warehouse documents. If positions point to warehouse documents with different
        /// routes, or the buyer has several kontr_odbiorca rows, the outer joins repeat the header
        /// row, so readers take only the first row. The kolejka_ksef join matches only queue rows
        /// with status 'P'; otherwise fa_url is null.
        /// </summary>
        protected const string Query1 = @"with powiazany_dok_mag as (
	select d.doksp_id
		 ,dm.trasa_odbior		 
	from  mbiz.dokument_sp d
  INNER JOIN mbiz.pozycja p on p.doksp_id = d.doksp_id
  INNER JOIN mbiz.dokument_mag dm on dm.dokmag_id = p.dokmag_id
  where  d.doksp_id = :doksp_id
	and d.rodzaj = :rodzaj
  group by d.doksp_id, dm.trasa_odbior
)
SELECT								
									d.doksp_id,
									d.numer,
									d.data_wystawienia,
									D.DATA_WPROWADZENIA,
									d.kurs,
									d.skonto,
									d.netto,
									d.vat,
									d.id_powiazanego,
									d.termin_platnosci,
									d.uwagi,
									d.drukowanie_uwag,
									d.ZNACZNIK,
									d.TYTUL_KOREKTY_ID,
									d.filia_id,
									d.nr_fakt_dostawcy,
									d.sposob_przelicz,
									d.nr_waluty,
									d.STAN_WYDRUKOWANIA,
									d.data_transakcji,
									d.podtyp,
									fAK.Uwagi faktor,
									SP.NAZWA sp_nazwa,									
									TK.NUMER_TABELI,
									TK.DATA_PUBLIKACJI, 
									kon.nazwa,
									kon.f_nazwa,
									kon.f_kod,
									kon.f_miejscowosc,
									kon.f_ulica_nr,
									kon.nip,
									kon.fiks,
									kon.skrot,
									kon.kontr_id,
									dm.trasa_odbior trasa_kod,
									kon.rodzaj_kraj,
									kon.nr_zr,
									kon.nr_dostawcy,
									UZ.NAZWISKO_IMIE,
									wal.symbol,
									dpow.numer NR_DOK_POWIAZANEGO,
								    dpow.data_wystawienia data_wystawienia_pow,
									dpow.nr_fakt_dostawcy nr_fakt_dostawcy_pow,
									SPKON.NAZWA sp_nazwa_kon,
								    fAKKON.UWAGI faktor_kon,
									odb.o_nazwa,
									odb.o_kod,
									odb.o_miejscowosc,
									odb.o_ulica_nr,
									kk.fa_url,
									d.numerksef
									from  
									  mbiz.dokument_sp d join MBIZ.S_WALUTA wal on  D.NR_WALUTY = WAL.NR_WALUTY and d.doksp_id = :doksp_id and d.rodzaj = :rodzaj                                    
									  join  MBIZ.UZYTKOWNIK UZ on d.UZYT_ID = UZ.UZYT_ID
									  left outer join mbiz.kontrahent kon on  D.KONTR_ID = kon.kontr_id
									  left outer join MBIZ.S_SPOSOB_PLATNOSCI sp on D.NR_SPOSOBU_PLATNOSCI = SP.NR_SPOSOBU_PLATNOSCI
									  left outer join  MBIZ.S_FAKTOR fak on D.NR_FAKTORA = FAK.NR_FAKTORA
									  left outer join MBIZ.TABELA_KURSOW tk on D.ID_TABELI_KURSU = TK.ID_TABELI
									  left outer join mbiz.dokument_sp dpow on d.id_powiazanego = dpow.doksp_id
									  left outer join MBIZ.S_FAKTOR fakkon on KON.NR_FAKTORA = FAKKON.NR_FAKTORA
									  left outer join MBIZ.S_SPOSOB_PLATNOSCI spkon on KON.NR_SPOSOBU_PLATNOSCI = SPKON.NR_SPOSOBU_PLATNOSCI
									  left outer join MBIZ.kontr_odbiorca odb on KON.kontr_id = odb.kontr_id
									  left outer join powiazany_dok_mag dm on d.doksp_id = dm.doksp_id
									  left outer join kolejka_ksef kk on (d.doksp_id = kk.doksp_id and kk.status='P')
";

        protected const string Query1a = "SP.WYDRUK_TERMINU_PLATNOSCI,";

        /// <summary>
        /// Binds :dok_id and returns each distinct number of the warehouse documents linked through
        /// positions, for documents of kind 'F' only.
        /// </summary>
        protected const string Query2 = @"select distinct dm.numer
				from dokument_sp dsp, dokument_mag dm, pozycja p 
				where dsp.rodzaj='F'
				and dsp.doksp_id=p.doksp_id
				and dm.dokmag_id=p.dokmag_id 
				and dsp.doksp_id = :dok_id";

        /// <summary>
        /// Ordering by data_do ascending makes the first row the earliest history entry still valid
        /// after the given issue date.
        /// </summary>
        protected const string Query3 = @"select * from 
									kontrahent_hist
									where 
									data_do > :data_wystawienia 
									and kontr_id = :kontr_id 
									order by data_do asc";

        /// <summary>
        /// Lists the customer's documents of kind 'F' whose payment term has passed and whose
        /// claims are not marked 'T', each with the amount still unpaid in PLN.
        /// </summary>
        protected const string Query4Or = @"select D.NUMER, (W.WARTOSCPLN -W.SPLACONA_KWOTA_PLN) wartosc 
								from mbiz.WIERZYTELNOSC w,mbiz.dokument_sp d
								where d.rodzaj ='F' 
								and d.TERMIN_PLATNOSCI<trunc(sysdate)
								and W.DOKSP_ID =d.doksp_id
								and W.SPLACONA<>'T'
								and D.KONTR_ID = :kontr_id";

        /// <summary>
        /// Same as Query4Or except that today's date comes from current_date instead of
        /// trunc(sysdate).
        /// </summary>
        protected const string Query4Pg = @"select D.NUMER, (W.WARTOSCPLN -W.SPLACONA_KWOTA_PLN) wartosc 
								from mbiz.WIERZYTELNOSC w,mbiz.dokument_sp d
								where d.rodzaj ='F' 
								and d.TERMIN_PLATNOSCI<current_date
								and W.DOKSP_ID =d.doksp_id
								and W.SPLACONA<>'T'
								and D.KONTR_ID = :kontr_id";

        /// <summary>
        /// Filters positions by their zrodlo value; several rows may match and no order is set.
        /// </summary>
        protected const string Query5 = @"select NR_MAGAZYNU
					from MBIZ.POZYCJA P, MBIZ.DOKUMENT_MAG M 
					where P.DOKSP_ID = :doksp_id 
					and P.ZRODLO = :zrodlo 
					and P.DOKMAG_ID = M.DOKMAG_ID";

        /// <summary>
        /// Returns distinct warehouse numbers across all positions of the document, in no set
        /// order.
        /// </summary>
        protected const string Query6 = @"select distinct M.nr_magazynu 
					from MBIZ.POZYCJA P, MBIZ.DOKUMENT_MAG M 
					where P.doksp_id = :doksp_id 
					and P.dokmag_id = M.dokmag_id";

        protected const string Query7 = @"select DATA_WYSTAWIENIA,numer from mbiz.dokument_sp  where doksp_id=:doksp_id";
        #endregion

        #region Protected Methods

        /// <summary>
        /// Returns kon - pocz spaces, so text placed after a label of length pocz starts at column
        /// kon; DajSpacje(5, 26) gives 21 spaces. When kon is not greater than pocz the loop never
        /// runs and the result is empty.
        /// </summary>
        protected static string DajSpacje(int pocz, int kon)
        {
            string wiersz = string.Empty;
            for (int j = 0; j < kon - pocz; j++)
            {
                wiersz += " ";
            }

            return wiersz;
        }

        /// <summary>
        /// Returns ile spaces; zero or a negative count gives an empty string.
        /// </summary>
        protected static string DajSpacjeIle(int ile)
        {
            string wiersz = string.Empty;
            for (int j = 0; j < ile; j++)
            {
                wiersz += " ";
            }

            return wiersz;
        }

        #endregion
    }
}
