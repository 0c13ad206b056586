using System;
using System.Linq;
using SelroTro.ClDataContract;
using SelroTro.ClSwDb.SvDb;
using SelroTro.ClSwDb.SvDb.Naglowek;

// The print server's part: read the queue of a branch and its workstations, build each job's print
// data, write it out and mark the job printed (or failed when there is no print data).
// Usage: example <branch id> <workstation ids, comma-separated> <print kinds, comma-separated>
if (args.Length < 3)
{
    Console.Error.WriteLine("usage: example <filiaId> <pcId,...> <rodzajWydruku,...>");
    return 2;
}
var filiaId = int.Parse(args[0]);
var kolejka = SvFactory.DajKolejkaWydruku();
var zadania = kolejka.PobierzKolejka(filiaId, args[1].Split(','), args[2].Split(','));
if (zadania == null)
    return 1;

foreach (var zadanie in zadania)
{
    var dane = SvSzablonBase.ZwrocDaneUstawieniaSzablon(new ClUstawieniaSzablon
    {
        DokId = zadanie.DokId,
        TypDokumentu = zadanie.RodzajDokumentu,
        FiliaId = filiaId
    });
    if (dane == null)
    {
        Console.WriteLine($"job {zadanie.DrukId}: no print data for {zadanie.RodzajDokumentu} {zadanie.DokId}");
        kolejka.ZapiszBlad(zadanie.DrukId, "Brak danych wydruku");
        continue;
    }

    Console.WriteLine($"job {zadanie.DrukId}: {dane.NazwaDokumentu}");
    foreach (var para in dane.DaneNaglowek ?? new ClDaneNaglowek[0])
        Console.WriteLine($"  {para.Klucz} = {para.Wartosc}");
    foreach (var tabela in dane.DaneTabela ?? new ClDaneTabela[0])
    {
        Console.WriteLine($"  [{tabela.NazwaTabeli}]");
        foreach (var wiersz in tabela.DaneUstawienia ?? new ClDaneWiersz[0])
            Console.WriteLine("  " + string.Join(" | ", wiersz.Wiersz.Select(k => k.Tekst)));
    }
    kolejka.ZapiszWydrukowany(new[] { zadanie.DrukId });
}
return 0;
