/*
 * Exposes sixteen read-only document values, including all six IPlusR members. ClDaneDokumentMag
 * and ClDaneDokumentSp implement both interfaces, with one property serving each shared member.
 */
namespace SelroTro.ClSwDb.Mapowanie.ObiektyDB
{
    using System;

    public interface IPz
    {
        DateTime DataWprowadzenia { get; }
        DateTime DataWystawienia { get; }
        string Numer { get; }
        ClDaneNabywcy DaneNabywcy { get; }
        string NrMagazynu { get; }
        int FiliaId { get; }
        string Fiks { get; }
        string Wystawil { get; }
        string Skrot { get; }
        string NrFaktDostawcy { get; }
        string NumerDokumentuPowiazanego { get; }
        string SymbolWaluta { get; }
        decimal Kurs { get; }
        string Uwagi { get; }
        decimal Skonto { get; }
        bool SposobPrzeliczaniaParogonowy { get; }
    }
}
