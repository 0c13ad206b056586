/*
 * Base for classes that load one complaint by id and map it to a ClMapReklamacje. It holds two SQL
 * texts that select the same columns in the same order from different tables. Query1 reads the
 * reklamacje table and looks up the sale date across three document tables, while Query2 reads
 * mbiz.REKLAMACJE_RYNEK, which stores the sale number and date itself. Both take the complaint id
 * through the :id_dok bind parameter.
 */
using SelroTro.ClSwDb.Mapowanie;
using SelroTro.ClSwDb.Mapowanie.ObiektyDB;
using System.Linq;

namespace SelroTro.ClSwDb.SvDb.Naglowek
{
    public abstract class SvReklamacjeBase
    {
        /// <summary>
        /// The inner joins return no row when the complaint has no matching article or contractor.
        /// The date subquery must yield at most one value; UNION removes duplicates, so an
        /// identical date found in several tables counts once, but two different dates make the
        /// scalar subquery fail.
        /// </summary>
        protected const string Query1 = @"select 
                    numer_reklamacji, kodkreskowy, marka, r.model, rok_produkcji, numer_nadwozia, numer_silnika, numer_fabryczny, 
                    czy_montowane, montaz_warsztat, montaz_adres, montaz_data, montaz_stan_licznika, 
                    demontaz_warsztat, demontaz_adres, demontaz_data, demontaz_stan_licznika, 
                    opis_wady, wykrycie_wady, r.uwagi, czy_zwrot_kosztow, czy_wymiana, 
                    prefiks, indeks, art.nazwa as nazwa_art, 
                    skrot, kon.nazwa as nazwa_kon, 
                    r.numer_dokumentu as numer_doksp, 
                    (SELECT data_wystawienia FROM dokument_sp WHERE numer = r.numer_dokumentu AND kontr_id = r.kontr_id 
                    UNION 
                    SELECT data_wystawienia FROM dokument_mag WHERE numer = r.numer_dokumentu AND kontr_id = r.kontr_id 
                    UNION 
                    SELECT data_zamkniecia FROM zbiorcze_dokzal_kontrahent WHERE numer = r.numer_dokumentu AND kontr_id = r.kontr_id 
                    ) data_wystawienia ,
                    kon.f_nazwa, 
					kon.f_kod, 
					kon.f_miejscowosc,
					kon.f_ulica_nr, 
					kon.nip 
					from 
                    reklamacje r,
                    artykul art,
                    kontrahent kon 
					where 
                    r.art_id = art.art_id 
                    and r.kontr_id = kon.kontr_id 
                    and r.rekl_id = :id_dok";


        /// <summary>
        /// WYMIANA_KOREKTA is aliased to czy_wymiana so both queries expose the same column names.
        /// The left outer join keeps a complaint without a contractor, leaving skrot, nazwa_kon and
        /// the buyer columns null, and the id filter sits in the inner join condition.
        /// </summary>
        protected const string Query2 = @"select 
                    numer_reklamacji, '' kodkreskowy, marka, r.model, rok_produkcji, numer_nadwozia, numer_silnika, numer_fabryczny, 
                    czy_montowane, montaz_warsztat, montaz_adres, montaz_data, montaz_stan_licznika, 
                    demontaz_warsztat, demontaz_adres, demontaz_data, demontaz_stan_licznika, 
                    opis_wady, wykrycie_wady, r.uwagi, czy_zwrot_kosztow, R.WYMIANA_KOREKTA czy_wymiana, 
                    prefiks, indeks, art.nazwa as nazwa_art, 
                    skrot, kon.nazwa as nazwa_kon, 
                    R.NUMER_DOKUMENTU_SP as numer_doksp, 
                    R.DATA_SPRZEDAZY data_wystawienia,
                    kon.f_nazwa, 
                    kon.f_kod, 
                    kon.f_miejscowosc,
                    kon.f_ulica_nr, 
                    kon.nip 
					from 
                    mbiz.REKLAMACJE_RYNEK r    
                    join mbiz.artykul art on  r.art_id = art.art_id and r.rekl_id =:id_dok 
                    left outer join  mbiz.kontrahent kon on r.kontr_id = kon.kontr_id";


        /// <summary>
        /// Implementations return the mapped complaint for dokId and pass czyRynek through to the
        /// mapping.
        /// </summary>
        public abstract ClMapReklamacje ZwrocRaklamacja(int dokId, bool czyRynek);
    }
}
