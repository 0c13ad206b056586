/*
 * Defines the shared contract and SQL texts for general print-header data. The texts cover the
 * seller's head office and branches, document annotations, the bonus invoice attachment, the
 * warehouse orders behind an invoice, and error logging. The logging inserts come in two pairs.
 * The Or pair takes id from a sequence's NextVal, while the Pg pair leaves id out so the database
 * supplies it. SvOgolnePg, used by the other readers to record failures through ZapiszBlad, is one
 * implementation of this contract.
 */
using System;
using SelroTro.ClSwDb.Mapowanie.ObiektyDB;

namespace SelroTro.ClSwDb.SvDb.Naglowek
{
    public abstract class SvOgolneBase
    {
        protected const string Query2 = @"select * from S_FILIA where CENTRALA = 'T'";

        /// <summary>
        /// The branch is selected by :filia_id.
        /// </summary>
        protected const string Query3 = @"select * from S_FILIA where FILIA_ID = :filia_id";
        /// <summary>
        /// The text starts with " and", so it only forms valid SQL when appended after Query3's
        /// condition, where it excludes the head office.
        /// </summary>
        protected const string Query3A = " and CENTRALA = 'N'";

        /// <summary>
        /// {0} must be filled with Query4A or Query4B, which makes the condition part of the join's
        /// ON clause. The currency join is outer, so annotations without a currency still come back
        /// with a NULL SYMBOL.
        /// </summary>
        protected const string Query4 = @"select tekst,SW.SYMBOL 
							from 
							MBIZ.ADNOTACJA a join  MBIZ.S_ADNOTACJA sa on A.ADN_ID = SA.ADN_ID and {0}
						   left outer join S_WALUTA sw on SA.NR_WALUTY = SW.NR_WALUTY";
        protected const string Query4A = "A.DOKMAG_ID = :dok_id";
        protected const string Query4B = "A.DOKSP_ID = :dok_id";

        protected const string Query5 = @"select zalacznik from mbiz.FAKTURA_BONUS_ZALACZNIK where doksp_id =:doksp_id";

        /// <summary>
        /// DISTINCT is needed because several positions of one invoice (rodzaj 'F') can point to
        /// the same warehouse document. Each such document should appear once.
        /// </summary>
        protected const string Query6 = @"select distinct dm.dokmag_id id_dokumentu,DM.NR_ZLECENIA numer_zlecenia 
							from mbiz.dokument_sp dsp, mbiz.dokument_mag dm, mbiz.pozycja p
                            where dsp.rodzaj='F'
                            and dsp.doksp_id=p.doksp_id 
                            and dm.dokmag_id=p.dokmag_id 
                            and dsp.doksp_id = :dok_id";

        protected const string Query7Or = @"insert into mbiz.log_bledow_autor (id, funkcja, data) 
										values (mbiz.SEQ_log_bledow_autor.NextVal, :fun, :data)";
        protected const string Query8Or = @"insert into mbiz.log_bledow (id, funkcja, opis, data) 
										values (mbiz.SEQ_log_bledow.NextVal, :fun, :opis, :data)";
        protected const string Query7Pg = @"insert into mbiz.log_bledow_autor ( funkcja, data) 
										values ( :fun, :data)";
        protected const string Query8Pg = @"insert into mbiz.log_bledow ( funkcja, opis, data) 
										values ( :fun, :opis, :data)";


        public abstract ClDaneSprzedawcy ZwrocDaneSprzedawcy(bool czyRynek);
        public abstract ClDaneSprzedawcy ZwrocDaneFilia(int filiaId, bool czyNaglowekDaneFilii, bool czyRynek);
        public abstract string ZwrocAdnotacjeDok(int dokId, bool czyDokMag, string symbolWaluta, bool czyRynek);
        public abstract string ZwrocAdnotacjaBonus(int dokspId);
        public abstract string PobierzWzkiDlaEFaktury(int dokId);
        /// <summary>
        /// Implementations receive the calling method's name and the failing key as text, together
        /// with the exception.
        /// </summary>
        public abstract void ZapiszBlad(string funkcja, string opis, Exception ex);
    }
}
