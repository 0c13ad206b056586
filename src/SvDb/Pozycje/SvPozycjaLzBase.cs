/*
 * Holds one SQL statement for implementations that read the positions of a
 * ZBIORCZE_DOKZAL_KONTRAHENT document, broken down by ZBIORCZE_OPAKOWANIE. The class declares no
 * methods.
 */
using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;
using SelroTro.ClSwDb.SvDb.Naglowek;
using Devart.Data.PostgreSql;

#nullable disable
namespace SelroTro.ClSwDb.SvDb.Pozycje;

public abstract class SvPozycjaLzBase
{
    /// <summary>
    /// :id selects the ZBIORCZE_DOKZAL_KONTRAHENT row, which must have STATUS 'Z', and positions
    /// with STATUS 'S' are dropped. The join chain runs ZO, ZPS, ZWP, ZWPZ and then POZYCJA, so a
    /// position gives one row per matching ZPS row. Each such row takes ilosc from ZPS, and the
    /// position's own quantity comes back as ilosc_dokument. The (+) markers make DOKUMENT_SP, the
    /// position named by REG_ID and that position's article optional, so a position with a null
    /// REG_ID still appears with every _reg column null. Rows are grouped by numer_opakowania.
    /// </summary>
    protected const string Query = "select A.PREFIKS,\n                                    A.INDEKS,\n                                    A.NAZWA,\n                                    a.rodzaj,\n                                    P.ZMIENIONA_NAZWA,\n                                    zps.ilosc,\n                                    p.ilosc ilosc_dokument,\n                                    p.poz_id,\n                                    ZO.NUMER numer_opakowania,\n                                    miara.oznaczenie jednostka_miary,\n                                    AREG.PREFIKS prefiks_reg,\n                                    AREG.INDEKS indeks_reg,\n                                    AREG.NAZWA nazwa_reg,\n                                    AREG.RODZAJ rodzaj_reg,\n                                    PREG.ZMIENIONA_NAZWA zmieniona_nazwa_reg,\n                                    PREG.ILOSC ilosc_reg,\n                                    PREG.CENA cena_reg, \n                                    PREG.POZ_ID poz_id_reg,\n\t\t\t\t\t\t\t\t\ta.taryfa_celna,\n\t\t\t\t\t\t\t\t\tareg.taryfa_celna taryfa_celna_reg\n                                    from \n                                    MBIZ.ZBIORCZE_DOKZAL_KONTRAHENT zdk,\n                                    MBIZ.ZBIORCZE_OPAKOWANIE zo,\n                                    MBIZ.ZBIORCZE_POZ_SKANOWANIE zps,\n                                    MBIZ.ZBIORCZE_WZ_POZYCJE zwp,\n                                    MBIZ.ZBIORCZE_WZ_POZ_ZRODLO zwpz,\n                                    MBIZ.POZYCJA p,\n                                    MBIZ.ARTYKUL a,\n                                    MBIZ.ARTYKUL areg,\n                                    MBIZ.POZYCJA preg,\n                                    MBIZ.DOKUMENT_SP dsp,\n                                    mbiz.s_jednostka_miary miara\n                                    where\n                                    ZDK.DOKZAL_ID=ZO.DOKZAL_ID \n                                    and ZDK.STATUS ='Z'\n                                    and ZPS.OPAK_ID=ZO.OPAK_ID\n                                    and ZPS.POZZB_ID=ZWP.POZZB_ID\n                                    and ZWP.POZZB_ID=ZWPZ.POZZB_ID\n                                    and ZWPZ.POZ_ID=P.POZ_ID\n                                    and P.ART_ID=A.ART_ID\n                                    and ZDK.DOKZAL_ID=:id\n                                    and P.STATUS<>'S'\n                                    and P.DOKSP_ID=DSP.DOKSP_ID(+)\n                                    and  a.nr_jednostki_miary = miara.nr_jednostki_miary\n                                    and P.REG_ID=PREG.POZ_ID(+)\n                                    and PREG.ART_ID=AREG.ART_ID(+)\n                                    order by numer_opakowania";
}
