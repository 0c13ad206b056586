/*
 * Holds the shared SQL for a print queue kept in mbiz.KOLEJKA_WYDRUKU, together with the
 * operations a database-specific subclass must implement. Entries go from STATUS 'N' to 'P' with
 * DATA_POBRANIA stamped. From there they are either copied into mbiz.log_wydruku and deleted, or
 * set to 'B' with a description. The Or and Pg query pairs differ only in the current-time
 * function (sysdate or current_timestamp), plus the Query4 differences noted below. The {n}
 * placeholders are filled by string.Format before parameters are bound.
 */
using System.Linq;
using SelroTro.ClDataContract;
using SelroTro.ClSwDb.Mapowanie.ObiektyDB;

namespace SelroTro.ClSwDb.SvDb.Naglowek
{
	public abstract class SvKolejkaWydrukuBase
	{
/// <summary>
/// {0} takes the print-kind placeholders, {1} an optional branch condition on alias L, and {2} the
/// workstation placeholders. dense_rank over DRUK_ID within each PC_ID and FILIA_ID pair, with
/// rn&lt;5, keeps the four lowest DRUK_IDs per pair: IDs 7, 9, 12, 15, 20 on one workstation return
/// 7 to 15. The outer join fills status_ksef only from a kolejka_ksef row with status 'P', so it is
/// either 'P' or NULL.
/// </summary>
protected const string Query1Pg = @"select t.DRUK_ID,t.DOK_ID,t.RODZAJ_DOKUMENTU,t.UZYT_ID,t.RODZAJ_WYDRUKU,t.STAN_PO,t.ZNACZNIK,t.FILIA_ID, 
						t.PC_ID,t.druk_Pdf, t.data_wprowadzenia, t.status_ksef 
					from
					(select L.DRUK_ID,L.DOK_ID,L.RODZAJ_DOKUMENTU,L.UZYT_ID,L.RODZAJ_WYDRUKU,L.STAN_PO,L.ZNACZNIK,L.FILIA_ID,
						L.PC_ID,l.druk_Pdf, l.data_wprowadzenia, k.status as status_ksef,
					dense_rank() OVER (PARTITION BY l.pc_id,l.filia_id ORDER BY l.druk_id) as RN
					from mbiz.KOLEJKA_WYDRUKU l left outer join kolejka_ksef k on (l.dok_id=k.doksp_id and k.status='P')
					where 
					L.STATUS='N' and
					L.RODZAJ_WYDRUKU in({0}) 
					{1}
					and L.PC_ID in({2})) t
					where rn<5";
		
/// <summary>
/// Picks 'Z' entries without a PDF whose DATA_POBRANIA lies between 60 and 40 minutes ago. {0} is
/// an optional branch condition and {1} the PC_ID list.
/// </summary>
protected const string Query2Pg = @"select DRUK_ID from
							 mbiz.KOLEJKA_WYDRUKU
							 where STATUS ='P' 
							 and RODZAJ_WYDRUKU='Z'
							 and druk_pdf is null
							 and DATA_POBRANIA BETWEEN current_timestamp - INTERVAL '1' hour and current_timestamp - INTERVAL '40' MINUTE
							 {0}
							 and PC_ID in({1})";
		
protected const string Query3Or = @"update mbiz.kolejka_wydruku 
									set status = 'P', data_pobrania = sysdate , nazwa_dokumentu = :nazwa_dokumentu
									where druk_id = :druk_id";

		protected const string Query3Pg = @"update mbiz.kolejka_wydruku 
									set status = 'P', data_pobrania = current_timestamp, nazwa_dokumentu = :nazwa_dokumentu 
									where druk_id = :druk_id";
		
/// <summary>
/// Copies the queue row into the log, with the current time as DATA_WYDRUKU; all other columns come
/// from the queue row as they stand.
/// </summary>
protected const string Query4Or = @"INSERT INTO mbiz.log_wydruku
									(DRUK_ID, DOK_ID,RODZAJ_DOKUMENTU,PC_ID,UZYT_ID,DATA_WYDRUKU,RODZAJ_WYDRUKU,STAN_PRZED,STAN_PO,ZNACZNIK,FILIA_ID,NAZWA_DOKUMENTU,DRUK_PDF)
									SELECT DRUK_ID, DOK_ID,RODZAJ_DOKUMENTU,PC_ID,UZYT_ID,sysdate,RODZAJ_WYDRUKU,STAN_PRZED,STAN_PO,ZNACZNIK,FILIA_ID,NAZWA_DOKUMENTU,DRUK_PDF
									FROM mbiz.kolejka_wydruku k
									WHERE k.druk_id =:druk_id";
		
/// <summary>
/// Unlike Query4Or, this leaves DRUK_ID out of the inserted columns and locks the source row with
/// FOR UPDATE.
/// </summary>
protected const string Query4Pg = @"INSERT INTO mbiz.log_wydruku
									(DOK_ID,RODZAJ_DOKUMENTU,PC_ID,UZYT_ID,DATA_WYDRUKU,RODZAJ_WYDRUKU,STAN_PRZED,STAN_PO,ZNACZNIK,FILIA_ID,NAZWA_DOKUMENTU,DRUK_PDF)
									SELECT DOK_ID,RODZAJ_DOKUMENTU,PC_ID,UZYT_ID,current_timestamp,RODZAJ_WYDRUKU,STAN_PRZED,STAN_PO,ZNACZNIK,FILIA_ID,NAZWA_DOKUMENTU,DRUK_PDF
									FROM mbiz.kolejka_wydruku k
									WHERE k.druk_id =:druk_id
									FOR UPDATE";
		
protected const string Query5 = @"delete from MBIZ.KOLEJKA_WYDRUKU where DRUK_ID =:druk_id";
		
/// <summary>
/// Sets status 'B' and stores the description; the row stays in the queue.
/// </summary>
protected const string Query6 = @"update mbiz.kolejka_wydruku 
									set status = 'B', opis = :opis 
									where druk_id = :druk_id";
		
/// <summary>
/// Takes no parameters, so it clears the flag on every term_palety_pozycje row set to 'T'.
/// </summary>
protected const string Query7 = @"update term_palety_pozycje set drukowac = 'N' where drukowac = 'T'";
		
/// <summary>
/// Fetches one entry by DRUK_ID, only while its STATUS is 'N' and it matches the workstation list
/// {1} and the optional branch condition {0} on alias t.
/// </summary>
protected const string Query8Pg = @"select t.DRUK_ID, t.DOK_ID, t.RODZAJ_DOKUMENTU, t.UZYT_ID, t.RODZAJ_WYDRUKU, t.STAN_PO, t.ZNACZNIK, t.FILIA_ID,
						t.PC_ID, t.druk_Pdf, t.data_wprowadzenia, k.status as status_ksef
					from mbiz.KOLEJKA_WYDRUKU t left outer join kolejka_ksef k on (t.dok_id=k.doksp_id and k.status='P')
					where 
					t.STATUS='N'
					{0}
					and t.PC_ID in({1})
					and t.druk_id =:druk_id";

		/// <summary>
		/// Makes the same status change as Query3Or but leaves NAZWA_DOKUMENTU unchanged.
		/// </summary>
		protected const string Query9Or = @"update mbiz.kolejka_wydruku 
									set status = 'P', data_pobrania = sysdate 
									where druk_id = :druk_id";

		protected const string Query9Pg = @"update mbiz.kolejka_wydruku 
									set status = 'P', data_pobrania = current_timestamp 
									where druk_id = :druk_id";

		/// <summary>
		/// Sets only the name; STATUS and DATA_POBRANIA stay as they are.
		/// </summary>
		protected const string Query10Or = @"update mbiz.kolejka_wydruku 
									set  nazwa_dokumentu = :nazwa_dokumentu
									where druk_id = :druk_id";

		protected const string Query10Pg = @"update mbiz.kolejka_wydruku 
									set  nazwa_dokumentu = :nazwa_dokumentu 
									where druk_id = :druk_id";

		public abstract ClKolejka[] PobierzKolejka(int filiaId, string[] pcIdLista, string[] rodzajWydrukuLista);
		public abstract int[] PobierzKolejkaKontrolaWydrNowa(int filiaId, string[] pcIdLista);
		public abstract int[] PobierzKolejkaKontrolaWydr();
		public abstract bool ZapiszPobrany(int drukId, string nazwaDokumentu);
		public abstract void ZapiszWydrukowany(int[] drukIdLista);
		public abstract bool ZapiszBlad(int drukId, string opis);
		public abstract bool ZapiszWydrukowanyX12X2();
		public abstract ClKolejka PobierzKolejkaSelfHosting(int drukId, int filiaId, string[] pcIdLista);
		public abstract void ZapiszWydrukowanySelfHosting(int drukId);
		public abstract bool ZapiszTylkoPobrany(int drukId);
		public abstract bool ZapiszNazwaDokumentu(int drukId, string nazwaDokumentu);
		public abstract string ZwrocNipKontrahenta(int dokId);
	}
}
