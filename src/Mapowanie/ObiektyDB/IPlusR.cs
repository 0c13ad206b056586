/*
 * Exposes six read-only document values; ClDaneDokumentMag and ClDaneDokumentSp both implement it.
 */
namespace SelroTro.ClSwDb.Mapowanie.ObiektyDB
{
    using System;

    public interface IPlusR
    {
        string Numer { get; }
        DateTime DataWprowadzenia { get; }
        DateTime DataWystawienia { get; }
        string Uwagi { get; }
        decimal Skonto { get; }
        bool SposobPrzeliczaniaParogonowy { get; }
    }
}
