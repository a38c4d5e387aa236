/*
 * Sums jogcím and group amounts from JogcimKapcsErtek and CsoportKapcsErtek over a period ending
 * on the last day of the month before Szamfejtdat, and returns the total as a floating-point
 * value. Without a leading integer constant, the period is that single day. With one, the period
 * starts on the first day of the month that many months before Szamfejtdat, but never before
 * GetElsoBelepDat(). Any failed lookup raises a KifejezesException.
 */
using System;
using KifejezesKiertekeloLib;

namespace BerKifejezesKiertekelo
{
    /// <summary>
    /// A BerIO függvény osztálya.
    /// </summary>
	internal class BerIOFunkcioToken : SokParameteresFunkcioToken
    {
        private BerKifejezesParameter m_BerPar;

        public BerIOFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }

        /// <summary>
        /// Visszaadja a BerIO függvény értékét
        /// </summary>
        public override Ertek Erteke
        {
            get
            {
                double dErtek = 0;

                m_BerPar.AlkalmazasmodString = "";
                DateTime dBerIODatumKezd;
                // Taking the first day of Szamfejtdat's month and stepping back one day gives the
                // previous month's last day. A calculation date in mid-March therefore ends the
                // period on the last day of February, leap years included.
                DateTime dBerIODatumVeg = new DateTime(m_BerPar.Szamfejtdat.Year, m_BerPar.Szamfejtdat.Month, 1).AddDays(-1);
                // The start defaults to the end date; a leading integer argument replaces it.
                dBerIODatumKezd = dBerIODatumVeg;

                for (int i = 0; i < m_ZarojelezettErtekek.ErtekekSzama; i++)
                {
                    Token Param = m_ZarojelezettErtekek.GetErtek(i);
                    // The month count is only read from position 0; an integer constant later in
                    // the list fails the variable check.
                    if (i == 0 && Param.TokenTipusa == Token.Tipus.Konstans && Param.Erteke.ErtekTipus == Ertek.Tipus.EgeszErtek)
                    {
                        int nElozoHo = Param.Erteke.EgeszErtek;
                        dBerIODatumKezd = m_BerPar.Szamfejtdat.AddMonths(-nElozoHo);
                        // With n = 3 and a calculation date in mid-March, AddMonths lands in
                        // mid-December and this line moves it to the first of December, so the
                        // period covers December through February.
                        dBerIODatumKezd = new DateTime(dBerIODatumKezd.Year, dBerIODatumKezd.Month, 1);
                        DateTime dMinDatum = m_BerPar.GetElsoBelepDat();
                        // The start is raised to the date returned by GetElsoBelepDat(), so months
                        // before that date are not included.
                        if (dBerIODatumKezd < dMinDatum)
                            dBerIODatumKezd = dMinDatum;
                    }
                    else
                    {
                        if (Param.TokenTipusa != Token.Tipus.Valtozo) throw new KifejezesException(this, "Hibás a paraméter típusa");
                        if ((!(Param is JogcimToken)) && (!(Param is CsoportToken))) throw new KifejezesException(this, "Hibás a paraméter típusa");
                        Ertek jogcim = Param.Erteke;
                        if (jogcim.ErtekTipus != Ertek.Tipus.SzovegErtek) throw new KifejezesException(this, "Hibás a paraméter típusa");
                        double dOsszeg = 0;
                        string szParhiba = "";
                        if (Param is JogcimToken)
                        {
                            if (m_BerPar.JogcimKapcsErtek(Param.Erteke.SzovegErtek, dBerIODatumKezd, dBerIODatumVeg, true, ref dOsszeg, ref szParhiba, false))
                                dErtek += dOsszeg;
                            else
                                throw new KifejezesException(this, szParhiba);
                        }
                        else if (Param is CsoportToken)
                        {
                            if (m_BerPar.CsoportKapcsErtek(Param.Erteke.SzovegErtek, dBerIODatumKezd, dBerIODatumVeg, true, ref dOsszeg, ref szParhiba, false))
                                dErtek += dOsszeg;
                            else
                                throw new KifejezesException(this, szParhiba);
                        }
                    }
                }

                return NodeFeliratCsere(Ertek.UjLebegopontosErtek(dErtek));
            }
        }

        /// <summary>
        /// A függvény értéknek szöveggé alakított reprezentációja.
        /// </summary>
        public override string ReszfaSzoveg
        {
            get
            {
                return base.ReszfaSzoveg + " - Előző n hónap összesen ";
            }
        }

    }
}
