/*
 * Base that stores template settings and an SvConnection for derived classes; it neither opens nor
 * disposes that connection.
 */
using SelroTro.ClDataContract;
using SelroTro.ClSwDb.SvDb;

namespace SelroTro.ClSwDb.Szablon
{
    public class SvSzabonBaza
    {
        protected readonly ClUstawieniaSzablon Ustawienia;
        protected readonly SvConnection Conn;

        public SvSzabonBaza(ClUstawieniaSzablon ustawienia, SvConnection conn)
        {
            Ustawienia = ustawienia;
            Conn = conn;
        }
    }
}
