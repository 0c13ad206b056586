/*
 * Holds the two SQL texts that a note-position source runs and the method it must implement;
 * PgCreditNotePositionSource picks between the texts with its flag. Both queries join nota_pozycja
 * to pozycja and artykul and collapse repeated rows per position and amount.
 */
namespace SelroTro.ClSwDb.SvDb.Pozycje
{
    using System.Collections.Generic;
    using SelroTro.ClObliczenia.WartoscPozycja;
    using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;

    public abstract class SvPozycjaNkBase
    {
        /// <summary>
        /// Grouping by position and kwota means three note rows for one position at kwota 10 give
        /// ilosc 3 and suma 30; rows are matched on nota_o_id.
        /// </summary>
        protected const string Query1 = @"select 
										np.poz_id, 
										np.nota_o_id, 
										np.kwota, 
										poz.art_id, 
										art.nr_motonet, art.nazwa, art.opis , count(*) ilosc, sum(kwota) suma 
										from 
										nota_pozycja np, 
										pozycja poz, 
										artykul art 
										where 
										np.nota_o_id = :dok_id 
										and np.poz_id = poz.poz_id 
										and poz.art_id = art.art_id 
										group by np.poz_id, np.nota_o_id, np.kwota, poz.art_id, art.nr_motonet, art.nazwa, art.opis";

        /// <summary>
        /// Same columns and grouping as Query1, but rows are matched on nota_u_id.
        /// </summary>
        protected const string Query2 = @"select 
										np.poz_id, 
										np.nota_u_id, 
										np.kwota, 
										poz.art_id, 
										art.nr_motonet, art.nazwa, art.opis , count(*) ilosc, sum(kwota) suma 
										from 
										nota_pozycja np, 
										pozycja poz, 
										artykul art 
										where 
										np.nota_u_id = :dok_id 
										and np.poz_id = poz.poz_id 
										and poz.art_id = art.art_id 
										and np.nota_u_id is not null 
										group by np.poz_id, np.nota_u_id, np.kwota, poz.art_id, art.nr_motonet, art.nazwa, art.opis";
        /// <summary>
        /// Takes the note id, the rate passed on to every position, and the flag that chooses
        /// between Query1 and Query2.
        /// </summary>
        public abstract List<ClPozycjaNkRyn> ZwrocPozycjeDlaNotaKaucyjnaRynek(int dokId, decimal kurs, bool czyNotaObciazeniowa);
    }
}
