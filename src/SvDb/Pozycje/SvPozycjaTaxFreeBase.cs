using System.Collections.Generic;
using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;
using SelroTro.ClSwDb.SvDb.Naglowek;
using Devart.Data.PostgreSql;

#nullable disable
namespace SelroTro.ClSwDb.SvDb.Pozycje;

/// <summary>
/// Base for reading the lines of one tax-free form together with its VAT and gross totals.
/// </summary>
public abstract class SvPozycjaTaxFreeBase
{
    /// <summary>
    /// Net value is computed here as gross minus VAT rather than read from a column. For example,
    /// gross 123.00 and VAT 23.00 give net 100.00. Lines marked deleted (ptf.skasowana 'T') are
    /// left out.
    /// </summary>
    protected const string Query = "SELECT \n\t\t\t\t        p.poz_id,\n\t\t\t\t        a.nazwa,\n\t\t\t\t        a.pkwiu,\n\t\t\t\t        (SELECT \n                            s.oznaczenie FROM s_jednostka_miary s WHERE s.nr_jednostki_miary = a.nr_jednostki_miary ) jednostka_miary,\n\t\t\t\t            p.ilosc,\n\t\t\t\t            p.cena,\n\t\t\t\t            (p.wartosc_brutto - p.wartosc_vat) wartosc_netto,\n\t\t\t\t            (SELECT \n                                sv.procent_vat FROM s_stawka_vat sv WHERE sv.nr_stawki_vat = a.nr_stawki_vat) vat,\n\t\t\t\t                 p.wartosc_vat,\n\t\t\t\t                 p.wartosc_brutto,\n\t\t\t\t                ptf.skasowana,\n\t\t\t\t                ptf.tf_poz_id tf_poz_id\n\t\t\t\t    FROM\n\t\t\t\t        taxfreepozycje ptf JOIN pozycja p ON p.poz_id = ptf.poz_id JOIN artykul a ON \n\t\t\t\t\t    a.art_id = p.art_id  \n\t\t\t\t    WHERE \n\t\t\t\t        ptf.tf_id = :tf_id\n\t\t\t\t        AND coalesce(ptf.skasowana, 'N') <> 'T'\n\t\t\t\t    ORDER BY p.poz_id";
    /// <summary>
    /// Returns the lines and, through the out parameters, the sums of VAT and gross over exactly
    /// the lines returned.
    /// </summary>
    public abstract List<ClPozycjaTaxFree> ZwrocPozycjeDlaTaxFree(int tfId, out decimal sumaVat, out decimal sumaBrutto);
}
