/*
 * Base for ZwrocPozycjeDlaDz implementations. Its shared query returns quantity, article prefix,
 * index, name and unit label for one :zwrot_id by joining magazyn_zwrot_poz, artykul and
 * s_jednostka_miary.
 */
using System.Collections.Generic;
using System.Linq;
using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;

namespace SelroTro.ClSwDb.SvDb.Pozycje
{
    public abstract class SvPozycjaProtokolZwrotuBase
    {
        protected SvPozycjaProtokolZwrotuBase()
        {
        }
        protected const string Query = @"select mzp.ilosc, art.prefiks, art.indeks, art.nazwa,jm.oznaczenie 
							from
							magazyn_zwrot_poz mzp, artykul art, s_jednostka_miary jm 
							where 
							mzp.zwrot_id = :zwrot_id 
							and mzp.art_id = art.art_id 
							and art.nr_jednostki_miary = jm.nr_jednostki_miary";
        public abstract List<ClPozycjaProtokolZwrotu> ZwrocPozycjeDlaDz(int zwrotId);
    }
}
