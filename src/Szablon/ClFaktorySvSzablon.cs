/*
 * Chooses which template builder produces the data for a printed document, based on the document
 * type code in the settings, and returns whatever that builder yields. DaneSzablonTaxFree skips
 * the type check and always uses the tax-free builder, handing back a DataSet plus a document name
 * through an out parameter. DajSzablon maps each known code to a class implementing ISvSzablon,
 * builds it with the same settings and connection, and asks it for its data. Neither method keeps
 * state between calls, and the connection is only passed through, never opened or closed here.
 */
using SelroTro.ClDataContract;
using SelroTro.ClSwDb.SvDb;
using System.Data;

namespace SelroTro.ClSwDb.Szablon
{
    public static class ClFaktorySvSzablon
    {
        /// <summary>
        /// A new ClSzablonTaxFree is built on every call. nazwaDokumentu is whatever that builder's
        /// DajSzablon writes to it, and its DataSet is returned unchanged.
        /// </summary>
        public static DataSet DaneSzablonTaxFree(ClUstawieniaSzablon ustawienia, SvConnection conn, out string nazwaDokumentu)
        {
            ClSzablonTaxFree op = new ClSzablonTaxFree(ustawienia, conn);
            return op.DajSzablon(out nazwaDokumentu);
        }

        /// <summary>
        /// Returns null, rather than throwing, when TypDokumentu matches no case. A null code
        /// behaves the same way, because a switch on a null string just finds no match.
        /// </summary>
        public static ClDaneUstawieniaSzablon DajSzablon(ClUstawieniaSzablon ustawienia, SvConnection conn)
        {
            // This stays null unless a case assigns it, and the final line relies on that to tell
            // an unknown code apart from a matched one.
            ISvSzablon interfejs = null;

            switch (ustawienia.TypDokumentu)
            {
                // Each case compares the whole string, ordinally and case-sensitively. So "g" or
                // "G " falls through to null, and "6" and "6F" are separate keys: "6" goes to
                // ClSzablonFakturaRyn while "6F" goes to ClSzablonFakturaWew.
                case "G": interfejs = new ClSzablonParagon(ustawienia, conn); break;                                // 02 - Paragon
                case "F": interfejs = new ClSzablonFakturaRyn(ustawienia, conn); break;                              // 03 - Faktura
                // Several codes share one builder class. F, FX, 6 and FP all create
                // ClSzablonFakturaRyn, and each receives the full settings object, including the
                // original code.
                case "FX": interfejs = new ClSzablonFakturaRyn(ustawienia, conn); break;
                case "6": interfejs = new ClSzablonFakturaRyn(ustawienia, conn); break;
                case "FP": interfejs = new ClSzablonFakturaRyn(ustawienia, conn); break;
                case "C": interfejs = new ClSzablonWz(ustawienia, conn); break;                                      // 04 - WZ
                case "V": interfejs = new ClSzablonWz(ustawienia, conn); break;
                case "W": interfejs = new ClSzablonWz(ustawienia, conn); break;
                case "WB": interfejs = new ClSzablonWz(ustawienia, conn); break;
                case "WD": interfejs = new ClSzablonWz(ustawienia, conn); break;
                case "WR": interfejs = new ClSzablonWz(ustawienia, conn); break;
                case "P": interfejs = new ClSzablonPz(ustawienia, conn); break;                                      // 05 - PZ
                case "PS": interfejs = new ClSzablonPz(ustawienia, conn); break;
                case "D": interfejs = new ClSzablonPz(ustawienia, conn); break;
                case "B": interfejs = new ClSzablonPz(ustawienia, conn); break;
                case "A": interfejs = new ClSzablonPz(ustawienia, conn); break;
                // K, KW, T and "{" all lead to ClSzablonKorekta, while "@" codes go to the
                // separate collective-correction builder further down.
                case "K": interfejs = new ClSzablonKorekta(ustawienia, conn); break;                                 // 06 - Nota korygujaca
                case "KW": interfejs = new ClSzablonKorekta(ustawienia, conn); break;
                case "T": interfejs = new ClSzablonKorekta(ustawienia, conn); break;
                case "{": interfejs = new ClSzablonKorekta(ustawienia, conn); break;
                case "M": interfejs = new ClSzablonMm(ustawienia, conn); break;                                      // 07 - Przesunięcie
                case "$": interfejs = new ClSzablonNotaKsiegowaRyn(ustawienia, conn); break;                         // 08 - Nota ksiegowa
                // "#" and "$" pick ClSzablonNotaKsiegowaRyn here, but "#M" and "$M" are different
                // strings and select ClSzablonNotaKsiegowaWew.
                case "#": interfejs = new ClSzablonNotaKsiegowaRyn(ustawienia, conn); break;
                case "+": interfejs = new ClSzablonNotaKsiegowaRyn(ustawienia, conn); break;
                case "-": interfejs = new ClSzablonNotaKsiegowaRyn(ustawienia, conn); break;
                case "U": interfejs = new ClSzablonRaportKasowy(ustawienia, conn); break;                            // 09 - Raport kasowy
                // Only U1 and U2 reach the inter-cash report builder. A bare "U" is matched just
                // above by ClSzablonRaportKasowy.
                case "U1": interfejs = new ClSzablonRaportMiedzykasowy(ustawienia, conn); break;                     // 10 - Miedzykasowy
                case "U2": interfejs = new ClSzablonRaportMiedzykasowy(ustawienia, conn); break;
                case "Z": interfejs = new ClSzablonZd(ustawienia, conn); break;                                      // 11 - Zlecenie dostawy
                case "R": interfejs = new ClSzablonRw(ustawienia, conn); break;                                      // 12 - Zlecenie wydania
                case "RS": interfejs = new ClSzablonRw(ustawienia, conn); break;
                case "Y": interfejs = new ClSzablonRemanent(ustawienia, conn); break;                                // 13 - Remanent
                case "N": interfejs = new ClSzablonRemanent(ustawienia, conn); break;
                case "Q": interfejs = new ClSzablonKasa(ustawienia, conn); break;                                    // 14 - Wpłaty/wypłaty
                case "H": interfejs = new ClSzablonKasa(ustawienia, conn); break;
                case "S5": interfejs = new ClSzablonLpRyn(ustawienia, conn); break;                                  // 15 - LP
                case "S6": interfejs = new ClSzablonLpKorektaRyn(ustawienia, conn); break;                           // 16 - Anulowanie LP
                case "DZ": interfejs = new ClSzablonProtokolZwrotu(ustawienia, conn); break;                         // 17 - Protokol zwrotu materialu
                case "FR": interfejs = new ClSzablonFakturaWalutowaRyn(ustawienia, conn); break;                     // 18 - Faktura walutowa
                // The five codes starting with "@" (S, O, N, D, P) all map to
                // ClSzablonKorektaZbiorcza.
                case "@S": interfejs = new ClSzablonKorektaZbiorcza(ustawienia, conn); break;                        // 19 - Korekta zbiorcza
                case "@O": interfejs = new ClSzablonKorektaZbiorcza(ustawienia, conn); break;
                case "@N": interfejs = new ClSzablonKorektaZbiorcza(ustawienia, conn); break;
                case "@D": interfejs = new ClSzablonKorektaZbiorcza(ustawienia, conn); break;
                case "@P": interfejs = new ClSzablonKorektaZbiorcza(ustawienia, conn); break;
                // Eleven codes, FK through 6W, build ClSzablonFakturaWew. Adding a new
                // internal-invoice code needs one more case like these, or the method returns null
                // for it.
                case "FK": interfejs = new ClSzablonFakturaWew(ustawienia, conn); break;                             // 20 - Faktura wewnetrzna
                case "FW": interfejs = new ClSzablonFakturaWew(ustawienia, conn); break;
                case "FS": interfejs = new ClSzablonFakturaWew(ustawienia, conn); break;
                case "FF": interfejs = new ClSzablonFakturaWew(ustawienia, conn); break;
                case "FD": interfejs = new ClSzablonFakturaWew(ustawienia, conn); break;
                case "FE": interfejs = new ClSzablonFakturaWew(ustawienia, conn); break;
                case "6F": interfejs = new ClSzablonFakturaWew(ustawienia, conn); break;
                case "6E": interfejs = new ClSzablonFakturaWew(ustawienia, conn); break;
                case "6S": interfejs = new ClSzablonFakturaWew(ustawienia, conn); break;
                case "6K": interfejs = new ClSzablonFakturaWew(ustawienia, conn); break;
                case "6W": interfejs = new ClSzablonFakturaWew(ustawienia, conn); break;
                case "#M": interfejs = new ClSzablonNotaKsiegowaWew(ustawienia, conn); break;                        // 21 - Nota ksiegowa wewnetrzna
                case "$M": interfejs = new ClSzablonNotaKsiegowaWew(ustawienia, conn); break;
                case "S4": interfejs = new ClSzablonReklamacje(ustawienia, conn); break;                             // 22 - Reklamacja
                case "S9": interfejs = new ClSzablonReklamacje(ustawienia, conn); break;
                case "?": interfejs = new ClSzablonZt(ustawienia, conn); break;                                      // 27 - Zlecenie transportowe
                case "?1": interfejs = new ClSzablonZt(ustawienia, conn); break;
                case "?2": interfejs = new ClSzablonZt(ustawienia, conn); break;

                // "*" sits apart from the other cases but creates ClSzablonPz, the same builder
                // used for P, PS, D, B and A.
                case "*": interfejs = new ClSzablonPz(ustawienia, conn); break;
            }

            // The builder's DajSzablon runs only when a case has matched. The conditional keeps an
            // unknown code from causing a null dereference, so callers must handle a null result.
            return interfejs != null ? interfejs.DajSzablon() : null;
        }
    }
}
