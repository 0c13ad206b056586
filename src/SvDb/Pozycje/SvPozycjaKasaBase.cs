/*
 * Base for cash-position readers: it holds the SQL that implementations share and declares the two
 * reads they must provide, one for the lines of a single cash document and one for the documents
 * of a report.
 */
using System.Collections.Generic;
using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;
using SelroTro.ClSwDb.SvDb.Naglowek;
using Devart.Data.PostgreSql;

#nullable disable
namespace SelroTro.ClSwDb.SvDb.Pozycje;

public abstract class SvPozycjaKasaBase
{
    /// <summary>
    /// Returns OPIS and WARTOSC for each line of document :dok_id whose STATUS_POZ is 'W'. Callers
    /// must bind dok_id.
    /// </summary>
    protected const string Query1 = "select KP.OPIS, KP.WARTOSC \n\t\t\t\t\t\t\tfrom MBIZ.KASA_DOKUMENT KD, MBIZ.KASA_POZYCJA KP \n\t\t\t\t\t\t\twhere KD.DOK_ID = :dok_id \n\t\t\t\t\t\t\tand KD.DOK_ID = KP.DOK_ID \n\t\t\t\t\t\t\tand KP.STATUS_POZ = 'W'";
    protected const string Query2 = "select KD.DOK_ID, KD.DATA_WYSTAWIENIA,KD.RODZAJ,KD.WARTOSC,KD.NUMER,KON.SKROT,KP.OPIS\n                                from mbiz.kasa_dokument kd left outer join MBIZ.KASA_POZYCJA kp on KD.DOK_ID= KP.DOK_ID \n                                left outer join mbiz.kontrahent kon on KD.KONTR_ID=KON.KONTR_ID\n                                where KD.STATUS_DOK = 'W' and KD.RAP_ID=:RAP_ID\n                                order by data_wystawienia";
    public abstract List<ClPozycjaKasa> ZwrocPozycjeKP_KW(int dokId, out decimal razem);
    public abstract List<ClPozycjaRaportowa> ZwrocPozycjeU(int rapId);
}
