/*
 * Holds the SQL that reads a closed collective document together with its contractor's data.
 */
using Devart.Data.PostgreSql;

namespace SelroTro.ClSwDb.SvDb.Naglowek
{
    public abstract class SvLzBase
    {
        /// <summary>
        /// Contractor columns get short aliases for readers. Only rows with status 'Z' match, and
        /// dok_id is bound by name.
        /// </summary>
        protected const string Query = @"select 
                                  ZDK.DOKZAL_ID dok_id,
                                  zdk.numer,
                                  ZDK.DATA_ZAMKNIECIA ,
                                   kontr.f_nazwa nazwa,
                                  kontr.f_ulica_nr ulica,
                                  kontr.f_kod kod,
                                  kontr.f_miejscowosc miejscowosc,
                                  kontr.nip,
                                  kontr.fiks,
                                  kontr.panstwo,
									kontr.skrot,
								kontr.TRASA_KOD trasa
                                from 
                                  MBIZ.ZBIORCZE_DOKZAL_KONTRAHENT zdk,mbiz.kontrahent kontr
                                where  
                                   ZDK.DOKZAL_ID= :dok_id
                                   and zdk.kontr_id =kontr.kontr_id 
									and zdk.status ='Z'";
    }
}
