/*
 * Declares one internal method, DajSzablon, that returns a ClDaneUstawieniaSzablon.
 */
namespace SelroTro.ClSwDb.Szablon
{
    using SelroTro.ClDataContract;

    internal interface ISvSzablon
    {
        ClDaneUstawieniaSzablon DajSzablon();
    }
}
