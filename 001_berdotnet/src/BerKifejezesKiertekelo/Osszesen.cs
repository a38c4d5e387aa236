/*
 * Defines two plain data holders and five expression-evaluator function tokens that add up the
 * values of named items over a date range. Each token keeps the BerKifejezesParameter object it
 * was built with. Its Erteke getter clears the shared AlkalmazasmodString, works out the date
 * range, and walks the bracketed parameters in order. A text constant in the allowed position is
 * stored as the AlkalmazasmodString; each JogcimToken or CsoportToken parameter is looked up
 * through the shared object, and its value is added to a double total. The variants differ only in
 * how the range is chosen and clipped, and in which lookup method they call.
 */
using System;
using System.Collections.Generic;
using BerKifejezesKiertekelo;
using KifejezesKiertekeloLib;

namespace BerKifejezesKiertekelo
{
    #region Segédosztályok a függvények értékelő műveleteihez

    /// <summary>
    /// Plain data holder. The constructor gives each property a starting value; ElszKezd and
    /// ElszVeg are the only ones left null.
    /// </summary>
    public class SzfejAdat
    {
        public int DolgAlkId { get; set; }
        public DateTime Fejdatum { get; set; }
        public string Feor { get; set; }
        public int? Szkod { get; set; }
        public int? Bkod { get; set; }
        public string Alk { get; set; }
        public short Szmod { get; set; }
        public DateTime Szdat { get; set; }
        public short Kezi { get; set; }
        public DateTime? ElszKezd { get; set; }
        public DateTime? ElszVeg { get; set; }

        public SzfejAdat()
        {
            DolgAlkId = 0;
            // new DateTime() is DateTime.MinValue, not the current date, so an unset Fejdatum can
            // be recognised by comparing against MinValue.
            Fejdatum = new DateTime();
            Feor = "";
            // Szkod and Bkod are nullable but start at 0 rather than null, so a HasValue test on a
            // fresh instance is true for both.
            Szkod = 0;
            Bkod = 0;
            Alk = "";
            Szmod = 0;
            // This is the only default that reads the clock, so two instances built at different
            // moments differ here.
            Szdat = DateTime.Now;
            Kezi = 0;
            ElszKezd = null;
            ElszVeg = null;
        }
    }

    /// <summary>
    /// Plain data holder with non-null defaults for every property, including an empty Megjegyzes
    /// list.
    /// </summary>
    public class SzamsorAdat
    {
        public int DolgAlkId { get; set; }
        public DateTime Fejdatum { get; set; }
        public string Jogcim { get; set; }
        public decimal Ertek { get; set; }
        public List<string> Megjegyzes { get; set; }

        public SzamsorAdat()
        {
            DolgAlkId = 0;
            Fejdatum = new DateTime();
            Jogcim = "";
            Ertek = 0;
            // The list starts empty rather than null, so callers can Add to it without a null
            // check.
            Megjegyzes = new List<string>();
        }
    }

    #endregion

    #region Az összesen függvény tokenhez kapcsolódó osztályok

    /// <summary>
    /// Az "összesen" függvény (OSSZESEN) token osztálya - 1 vagy több paraméteres, az első paraméterként megadható az alkalmazás mód szöveg.
    /// </summary>
	internal class BerOFunkcioToken : SokParameteresFunkcioToken
	{
        /// <summary>
        /// A szólista kiértékelő belső referenciája, itt olvassuk ki létrehozáskor
        /// </summary>
        BerKifejezesParameter m_BerPar;

		/// <summary>
		/// Keeps a reference to the caller's parameter object rather than a copy. The
		/// AlkalmazasmodString written during evaluation is therefore visible to every other user
		/// of that object.
		/// </summary>
		public BerOFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
		{
            m_BerPar = BerPar;
		}

        /// <summary>
        /// Recomputed on every read, with no caching. It can throw KifejezesException for a bad
        /// parameter or a failed lookup, and in that case no partial total is returned.
        /// </summary>
        public override Ertek Erteke
        {
            get
            {
                //Az összesen eredménye    
                double Osszesen = 0;

				// Cleared first so that a value set by an earlier evaluation sharing this object
				// does not carry over when this call has no text parameter.
				m_BerPar.AlkalmazasmodString = "";

                //Amíg csak jogcim és csoport lehet a paraméter, nem is szoktam külön változóba tenni, hogy jogcim vagy csoport-e, mert
                //mind2-nek ugyanazon tokenból származtatott típusa van benne lévő Ertek-kel	

                DateTime Datumtol, Datumig;

                // In a Szamfejtes formula the range collapses to the single day Szamfejtdat.
                // Otherwise it spans Datumtol to Datumig from the shared object.
                if (m_BerPar.KepletTipus == (short)KifejParTipus.Szamfejtes)
                {
                    Datumtol = m_BerPar.Szamfejtdat;
                    Datumig = m_BerPar.Szamfejtdat;
                }
                else
                {
                    Datumtol = m_BerPar.Datumtol;
                    Datumig = m_BerPar.Datumig;
                }

                // Parameters are handled strictly left to right. The AlkalmazasmodString set at
                // index 0 is therefore already in place when the item lookups that follow it run.
                for (int cd = 0; cd < m_ZarojelezettErtekek.ErtekekSzama; cd++)
                {
                    Token parameterToken = m_ZarojelezettErtekek.GetErtek(cd);

                    // A text constant counts as the mode string only at index 0 and only in
                    // Alkalmazasmod or Feladas formulas. Example: OSSZESEN("x", J1, J2) in such a
                    // formula sets "x" and sums J1 and J2. In any other formula type, the same "x"
                    // falls into the else branch and is rejected because it is not a Valtozo.
                    if (cd == 0 && parameterToken.TokenTipusa == Token.Tipus.Konstans && parameterToken.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek && (m_BerPar.KepletTipus == (short)KifejParTipus.Alkalmazasmod || m_BerPar.KepletTipus == (short)KifejParTipus.Feladas))
                    {
						m_BerPar.AlkalmazasmodString = parameterToken.Erteke.SzovegErtek;
                    }
                    else
                    {
                        // Three checks run in turn: the token must be a variable, must be a
                        // JogcimToken or CsoportToken, and must carry a text value. Each failure
                        // gives the same message.
                        if (parameterToken.TokenTipusa != Token.Tipus.Valtozo)
                            throw new KifejezesException(this, "Hibás a paraméter típusa");

                        if (!(parameterToken is JogcimToken) && !(parameterToken is CsoportToken))
                            throw new KifejezesException(this, "Hibás a paraméter típusa");

                        // The token's text value is the key passed to the lookup below.
                        Ertek ertek = parameterToken.Erteke;

                        if (ertek.ErtekTipus != Ertek.Tipus.SzovegErtek)
                            throw new KifejezesException(this, "Hibás a paraméter típusa");

                        //itt jön be bennünket megvalósító kód. Ezt a kódot máshonnan is meghívjuk
                        double Forras = 0.0;
                        // The lookup fills Hiba on failure, and that message becomes the exception
                        // text.
                        string Hiba = "";

                        if (parameterToken is JogcimToken)                                
                        {
                            // Forras receives the item's value through ref and is added only when
                            // the call returns true. A false return stops the whole evaluation.
                            if (m_BerPar.JogcimErtek(parameterToken.Erteke.SzovegErtek, Datumtol, Datumig, false, true, false, ref Forras, ref Hiba, false))
                                Osszesen += Forras;
                            else
                                throw new KifejezesException(this, Hiba);
                        }
                        else if (parameterToken is CsoportToken)
                        {
                            if (m_BerPar.CsoportErtek(parameterToken.Erteke.SzovegErtek, Datumtol, Datumig, false, true, false, ref Forras, ref Hiba, false))
                                Osszesen += Forras;
                            else
                                throw new KifejezesException(this, Hiba);
                        }
                    }
                }

                // The total is wrapped as a floating-point value and passed through
                // NodeFeliratCsere. With no item parameters, for example only a text constant, the
                // result is 0.
                return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Osszesen));
            }
        }


        /// <summary>
        /// Appends this function's description to the base subtree text.
        /// </summary>
        public override String ReszfaSzoveg
        {
            get
            {
                return base.ReszfaSzoveg + " - Összesen függvény hívása";
            }
        }

	}


    #endregion




    #region Az OM30 a függvény token (összesen M30 utolsó hozott dátumától) osztálya - 1 vagy több paraméteres, az első paraméterként megadható az alkalmazás mód szöveg.
    
    /// <summary>
    /// Same summing as OSSZESEN, but the range starts at GetM30Kezddat instead of the parameter's
    /// own start date. It is refused in Szamfejtes formulas and needs a specific DolgAlkId or
    /// DolgKod.
    /// </summary>
    internal class BerOM30FunkcioToken : SokParameteresFunkcioToken
    {

        /// <summary>
        /// A szólista kiértékelő belső referenciája, itt olvassuk ki létrehozáskor
        /// </summary>
        BerKifejezesParameter m_BerPar;

        /// <summary>
        /// Stores the shared parameter object, whose AlkalmazasmodString this token overwrites
        /// during evaluation.
        /// </summary>
        public BerOM30FunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
            : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }


        /// <summary>
        /// Recomputed on each read. It throws KifejezesException on a refused context, a bad
        /// parameter or a failed lookup.
        /// </summary>
        public override Ertek Erteke
        {
            get
            {
                //Az összesen eredménye    
                double Osszesen = 0;

				// The reset happens before the Szamfejtes check, so the shared AlkalmazasmodString
				// is cleared even when the check below throws.
				m_BerPar.AlkalmazasmodString = "";

                //Amíg csak jogcim és csoport lehet a paraméter, nem is szoktam külön változóba tenni, hogy jogcim vagy csoport-e, mert
                //mind2-nek ugyanazon tokenból származtatott típusa van benne lévő Ertek-kel

                if (m_BerPar.KepletTipus == (short)KifejParTipus.Szamfejtes)
                {
                    // A Szamfejtes formula is refused before any parameter is read.
                    throw new KifejezesException(this, "Ez a függvény a számfejtésben nem használható!");
                }

                // The call is refused only when both identifiers are 0. Either one being nonzero
                // is enough.
                if (m_BerPar.DolgAlkId == 0 && m_BerPar.DolgKod == 0)
                    throw new KifejezesException(this, "A függvény csak konkrét dolgozó vagy dolgozó alkalmazás mód adatainak kiszámolásakor használható!");

                DateTime Datumtol, Datumig;
                // Only the start of the range changes. The end stays the shared Datumig, and the
                // start comes from GetM30Kezddat on the same object.
                Datumig = m_BerPar.Datumig;
                Datumtol = m_BerPar.GetM30Kezddat();

                for (int cd = 0; cd < m_ZarojelezettErtekek.ErtekekSzama; cd++)
                {
                    Token parameterToken = m_ZarojelezettErtekek.GetErtek(cd);

		            // Same rule as OSSZESEN: a text constant is taken as the mode string only at
		            // index 0 and only in Alkalmazasmod or Feladas formulas.
		            if (cd == 0 && parameterToken.TokenTipusa == Token.Tipus.Konstans && parameterToken.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek && (m_BerPar.KepletTipus == (short)KifejParTipus.Alkalmazasmod || m_BerPar.KepletTipus == (short)KifejParTipus.Feladas))
					{
                        m_BerPar.AlkalmazasmodString = parameterToken.Erteke.SzovegErtek;
					}
					else
					{
						// Any parameter that is not the mode string must be a JogcimToken or
						// CsoportToken variable holding text. Otherwise the same type error is
						// raised.
						if (parameterToken.TokenTipusa != Token.Tipus.Valtozo)
		                    throw new KifejezesException(this, "Hibás a paraméter típusa");

		                if (!(parameterToken is JogcimToken) && !(parameterToken is CsoportToken))
		                    throw new KifejezesException(this, "Hibás a paraméter típusa");

		                Ertek ertek = parameterToken.Erteke;

		                if (ertek.ErtekTipus != Ertek.Tipus.SzovegErtek)
		                    throw new KifejezesException(this, "Hibás a paraméter típusa");

						//itt jön be bennünket megvalósító kód. Ezt a kódot máshonnan is meghívjuk
						double Forras = 0.0;
						// Filled by the lookup on failure and rethrown as the exception message.
						string Hiba = "";

						if (parameterToken is JogcimToken)
						{
							// The summed range runs from GetM30Kezddat to Datumig. A false return
							// aborts the evaluation with the lookup's message.
							if (m_BerPar.JogcimErtek(parameterToken.Erteke.SzovegErtek, Datumtol, Datumig, false, true, false, ref Forras, ref Hiba, false))
								Osszesen += Forras;
							else
								throw new KifejezesException(this, Hiba);
						}
						else if (parameterToken is CsoportToken)
						{
							if (m_BerPar.CsoportErtek(parameterToken.Erteke.SzovegErtek, Datumtol, Datumig, false, true, false, ref Forras, ref Hiba, false))
								Osszesen += Forras;
							else
								throw new KifejezesException(this, Hiba);
						}
                    }
                }

                // Returns the floating-point total through NodeFeliratCsere, or 0 if no item
                // parameters were given.
                return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Osszesen));
            }
        }

        /// <summary>
        /// Appends this function's description to the base subtree text.
        /// </summary>
        public override String ReszfaSzoveg
        {
            get
            {
                return base.ReszfaSzoveg + " - Összesen M30 utolsó hozott dátumától függvény hívása";
            }
        }

    }
    #endregion




    #region Az intervallum összesen a függvény token osztálya - év, hó, év, hó paraméterek után az ötödik paraméterként megadható az alkalmazás mód szöveg
    /// <summary>
    /// Sums items over a range given as four integer constants: start year, start month, end year,
    /// end month. An optional text constant at index 4 sets the mode string, and item parameters
    /// follow. It is refused in Szamfejtes formulas.
    /// </summary>
    internal class BerOINTFunkcioToken : SokParameteresFunkcioToken
    {

        /// <summary>
        /// A szólista kiértékelő belső referenciája, itt olvassuk ki létrehozáskor
        /// </summary>
        BerKifejezesParameter m_BerPar;

        /// <summary>
        /// Keeps the shared parameter object used for the mode string and the lookups.
        /// </summary>
        public BerOINTFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
            : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }

        /// <summary>
        /// Recomputed on each read. It throws KifejezesException for a refused context, bad
        /// parameters, an invalid year or month, or a failed lookup.
        /// </summary>
        public override Ertek Erteke
        {
            get
            {
                //Az összesen eredménye
                double Osszesen = 0;

				// This check comes before the reset, so a refusal leaves any earlier
				// AlkalmazasmodString untouched.
				if (m_BerPar.KepletTipus == (short)KifejParTipus.Szamfejtes)
                {
                    throw new KifejezesException(this, "Ez a függvény a számfejtésben nem használható");
                }

				m_BerPar.AlkalmazasmodString = "";

                DateTime Datumtol, Datumig;
                // These zeros are never used to build a date. An item can only be reached at index
                // 4 or later, and by then indexes 0–3 have each been required to be integer
                // constants.
                int EvTol = 0;
                int EvIg = 0;
                int HoTol = 0;
                int HoIg = 0;

                // The meaning of each parameter depends on its position. Fewer than five
                // parameters means no items are summed and the result is 0.
                for (int cd = 0; cd < m_ZarojelezettErtekek.ErtekekSzama; cd++)
                {
                    Token parameterToken = m_ZarojelezettErtekek.GetErtek(cd);

                    if (cd == 0)
                    {
                        // The first four positions must each be an integer constant, or the call
                        // fails immediately.
                        if (parameterToken.TokenTipusa == Token.Tipus.Konstans && parameterToken.Erteke.ErtekTipus == Ertek.Tipus.EgeszErtek)
                            EvTol = parameterToken.Erteke.EgeszErtek;
                        else
                            throw new KifejezesException(this, "Hibás a paraméter típusa");
                    }
                    else if (cd == 1)
                    {
                        if (parameterToken.TokenTipusa == Token.Tipus.Konstans && parameterToken.Erteke.ErtekTipus == Ertek.Tipus.EgeszErtek)
                            HoTol = parameterToken.Erteke.EgeszErtek;
                        else
                            throw new KifejezesException(this, "Hibás a paraméter típusa");
                    }
                    else if (cd == 2)
                    {
                        if (parameterToken.TokenTipusa == Token.Tipus.Konstans && parameterToken.Erteke.ErtekTipus == Ertek.Tipus.EgeszErtek)
                            EvIg = parameterToken.Erteke.EgeszErtek;
                        else
                            throw new KifejezesException(this, "Hibás a paraméter típusa");
                    }
                    else if (cd == 3)
                    {
                        if (parameterToken.TokenTipusa == Token.Tipus.Konstans && parameterToken.Erteke.ErtekTipus == Ertek.Tipus.EgeszErtek)
                            HoIg = parameterToken.Erteke.EgeszErtek;
                        else
                            throw new KifejezesException(this, "Hibás a paraméter típusa");
                    }
                    else if (cd == 4 && parameterToken.TokenTipusa == Token.Tipus.Konstans && parameterToken.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek)
                    {
                        m_BerPar.AlkalmazasmodString = parameterToken.Erteke.SzovegErtek;
                    }
                    else
                    {
						// From here on, each parameter must be a JogcimToken or CsoportToken
						// variable holding text.
						if (parameterToken.TokenTipusa != Token.Tipus.Valtozo)
		                    throw new KifejezesException(this, "Hibás a paraméter típusa");

		                if (!(parameterToken is JogcimToken) && !(parameterToken is CsoportToken))
		                    throw new KifejezesException(this, "Hibás a paraméter típusa");

		                Ertek ertek = parameterToken.Erteke;

		                if (ertek.ErtekTipus != Ertek.Tipus.SzovegErtek)
		                    throw new KifejezesException(this, "Hibás a paraméter típusa");

                        double Forras = 0.0;

                        try
                        {
                            // The range runs from the first day of the start month to the last day
                            // of the end month. DaysInMonth handles month length and leap years,
                            // so an end month of 2 ends on day 28 or 29 and a month of 4 ends on
                            // day 30. The numbers do not change after index 3, so the range is
                            // rebuilt identically for each item.
                            Datumtol = new DateTime(EvTol, HoTol, 1);
                            Datumig = new DateTime(EvIg, HoIg, DateTime.DaysInMonth(EvIg, HoIg));
                        }
                        catch
                        {
                            // A month outside 1..12, a year outside DateTime's range, or any other
                            // failure here is turned into a single "Hibás év vagy hónap" error.
                            throw new KifejezesException(this, "Hibás év vagy hónap");
                        }

                        string Hiba = "";

                        if (parameterToken is JogcimToken)
                        {
                            // Each item is looked up over the same whole-month range. A false
                            // return aborts the evaluation with the lookup's message.
                            if (m_BerPar.JogcimErtek(parameterToken.Erteke.SzovegErtek, Datumtol, Datumig, false, true, false, ref Forras, ref Hiba, false))
                                Osszesen += Forras;
                            else
                                throw new KifejezesException(this, Hiba);
                        }
                        else if (parameterToken is CsoportToken)
                        {
                            if (m_BerPar.CsoportErtek(parameterToken.Erteke.SzovegErtek, Datumtol, Datumig, false, true, false, ref Forras, ref Hiba, false))
                                Osszesen += Forras;
                            else
                                throw new KifejezesException(this, Hiba);
                        }
                    }
                }

                // Returns the summed total as a floating-point value through NodeFeliratCsere.
                return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Osszesen));
            }
        }

        /// <summary>
        /// Appends this function's description to the base subtree text.
        /// </summary>
        public override String ReszfaSzoveg
        {
            get
            {
                return base.ReszfaSzoveg + " - Intervallum összesen függvény hívása";
            }
        }

    }
    #endregion




    #region Az intervallum összesen a függvény token osztálya - év, hó, év, hó paraméterek után az ötödik paraméterként megadható az alkalmazás mód szöveg - a nemkoronás jogcímekre
    /// <summary>
    /// Same parameter layout and date building as the OINT token, but items are looked up with
    /// JogcimErtekKIVANemKorona. A CsoportToken is rejected even though it passes the general
    /// checks.
    /// </summary>
    internal class BerOINTKFunkcioToken : SokParameteresFunkcioToken
    {

        /// <summary>
        /// A szólista kiértékelő belső referenciája, itt olvassuk ki létrehozáskor
        /// </summary>
        BerKifejezesParameter m_BerPar;

        /// <summary>
        /// Keeps the shared parameter object used for the mode string and the lookup.
        /// </summary>
        public BerOINTKFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
            : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }

        /// <summary>
        /// Recomputed on each read. It throws KifejezesException for a refused context, bad
        /// parameters, invalid dates, a group parameter or a failed lookup.
        /// </summary>
        public override Ertek Erteke
        {
            get
            {
                //Az összesen eredménye
                double Osszesen = 0;

				// Checked before the reset, as in the OINT token.
				if (m_BerPar.KepletTipus == (short)KifejParTipus.Szamfejtes)
                {
                    throw new KifejezesException(this, "Ez a függvény a számfejtésben nem használható");
                }

				m_BerPar.AlkalmazasmodString = "";

                DateTime Datumtol, Datumig;
                int EvTol = 0;
                int EvIg = 0;
                int HoTol = 0;
                int HoIg = 0;

                //Amíg csak jogcim és csoport lehet a paraméter, nem is szoktam külön változóba tenni, hogy jogcim vagy csoport-e, mert
                //mind2-nek ugyanazon tokenból származtatott típusa van benne lévő Ertek-kel
                for (int cd = 0; cd < m_ZarojelezettErtekek.ErtekekSzama; cd++)
                {
                    Token parameterToken = m_ZarojelezettErtekek.GetErtek(cd);

                    // Indexes 0–3 must be integer constants: start year, start month, end year,
                    // end month.
                    if (cd == 0)
                    {
                        if (parameterToken.TokenTipusa == Token.Tipus.Konstans && parameterToken.Erteke.ErtekTipus == Ertek.Tipus.EgeszErtek)
                            EvTol = parameterToken.Erteke.EgeszErtek;
                        else
                            throw new KifejezesException(this, "Hibás a paraméter típusa");
                    }
                    else if (cd == 1)
                    {
                        if (parameterToken.TokenTipusa == Token.Tipus.Konstans && parameterToken.Erteke.ErtekTipus == Ertek.Tipus.EgeszErtek)
                            HoTol = parameterToken.Erteke.EgeszErtek;
                        else
                            throw new KifejezesException(this, "Hibás a paraméter típusa");
                    }
                    else if (cd == 2)
                    {
                        if (parameterToken.TokenTipusa == Token.Tipus.Konstans && parameterToken.Erteke.ErtekTipus == Ertek.Tipus.EgeszErtek)
                            EvIg = parameterToken.Erteke.EgeszErtek;
                        else
                            throw new KifejezesException(this, "Hibás a paraméter típusa");
                    }
                    else if (cd == 3)
                    {
                        if (parameterToken.TokenTipusa == Token.Tipus.Konstans && parameterToken.Erteke.ErtekTipus == Ertek.Tipus.EgeszErtek)
                            HoIg = parameterToken.Erteke.EgeszErtek;
                        else
                            throw new KifejezesException(this, "Hibás a paraméter típusa");
                    }
                    else if (cd == 4 && parameterToken.TokenTipusa == Token.Tipus.Konstans && parameterToken.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek)
                    {
                        m_BerPar.AlkalmazasmodString = parameterToken.Erteke.SzovegErtek;
                    }
                    else
                    {
						if (parameterToken.TokenTipusa != Token.Tipus.Valtozo)
		                    throw new KifejezesException(this, "Hibás a paraméter típusa");

		                if (!(parameterToken is JogcimToken) && !(parameterToken is CsoportToken))
		                    throw new KifejezesException(this, "Hibás a paraméter típusa");

		                Ertek ertek = parameterToken.Erteke;

		                if (ertek.ErtekTipus != Ertek.Tipus.SzovegErtek)
		                    throw new KifejezesException(this, "Hibás a paraméter típusa");

                        //itt jön be bennünket megvalósító kód. Ezt a kódot máshonnan is meghívjuk
                        double Forras = 0.0;

                        try
                        {
                            // Whole-month range from the first day of HoTol to the last day of
                            // HoIg. Invalid values are caught and reported as "Hibás év vagy
                            // hónap".
                            Datumtol = new DateTime(EvTol, HoTol, 1);
                            Datumig = new DateTime(EvIg, HoIg, DateTime.DaysInMonth(EvIg, HoIg)); ;
                        }
                        catch
                        {
                            throw new KifejezesException(this, "Hibás év vagy hónap");
                        }

                        string Hiba = "";

                        if (parameterToken is JogcimToken)
                        {
                            // This lookup takes one argument fewer than JogcimErtek and has no
                            // trailing flag. Forras is added only when it returns true.
                            if (m_BerPar.JogcimErtekKIVANemKorona(parameterToken.Erteke.SzovegErtek, Datumtol, Datumig, false, true, false, ref Forras, ref Hiba))
                                Osszesen += Forras;
                            else
                                throw new KifejezesException(this, Hiba);
                        }
                        else if (parameterToken is CsoportToken)
                        {
							// Groups are refused here, after the date range has already been
							// built. A group parameter therefore fails with a type error, not a
							// date error, only when the dates are valid.
							throw new KifejezesException(this, "Hibás a paraméter típusa");
						}
                    }
                }

                // Returns the total of the accepted items through NodeFeliratCsere.
                return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Osszesen));
            }
        }

        /// <summary>
        /// Gives the same description text as the OINT token, so the subtree text alone does not
        /// tell the two apart.
        /// </summary>
        public override String ReszfaSzoveg
        {
            get
            {
                return base.ReszfaSzoveg + " - Intervallum összesen függvény hívása";
            }
        }

    }
    #endregion




    #region A OINTM30 a függvény token (intervallum összesen, legkorábban az M30 utolsó hozott dátumától) osztálya - év, hó, év, hó paraméterek után az ötödik paraméterként megadható az alkalmazás mód szöveg
  
    /// <summary>
    /// Same parameter layout as the OINT token, but each item's range is clipped so it never starts
    /// before GetM30Kezddat. Items whose whole range ends before that date add nothing.
    /// </summary>
    internal class BerOINTM30FunkcioToken : SokParameteresFunkcioToken
    {

        /// <summary>
        /// A szólista kiértékelő belső referenciája, itt olvassuk ki létrehozáskor
        /// </summary>
        BerKifejezesParameter m_BerPar;

        /// <summary>
        /// Keeps the shared parameter object used for the mode string, the M30 date and the
        /// lookups.
        /// </summary>
        public BerOINTM30FunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
            : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }

        /// <summary>
        /// Recomputed on each read. It throws KifejezesException for a refused context, bad
        /// parameters, invalid dates or a failed lookup.
        /// </summary>
        public override Ertek Erteke
        {
            get
            {
                //Az összesen eredménye
                double Osszesen = 0;

				// Checked before the reset. Unlike the OM30 token, there is no DolgAlkId or
				// DolgKod check here.
				if (m_BerPar.KepletTipus == (short)KifejParTipus.Szamfejtes)
                {
                    throw new KifejezesException(this, "Ez a függvény a számfejtésben nem használható");
                }

				m_BerPar.AlkalmazasmodString = "";

                DateTime Datumtol, Datumig;
                int EvTol = 0;
                int EvIg = 0;
                int HoTol = 0;
                int HoIg = 0;

                //Amíg csak jogcim és csoport lehet a paraméter, nem is szoktam külön változóba tenni, hogy jogcim vagy csoport-e, mert
                //mind2-nek ugyanazon tokenból származtatott típusa van benne lévő Ertek-kel
                DateTime m30hozottdat = m_BerPar.GetM30Kezddat();

                for (int cd = 0; cd < m_ZarojelezettErtekek.ErtekekSzama; cd++)
                {
                    Token parameterToken = m_ZarojelezettErtekek.GetErtek(cd);

                    // Indexes 0–3 must be integer constants: start year, start month, end year,
                    // end month.
                    if (cd == 0)
                    {
                        if (parameterToken.TokenTipusa == Token.Tipus.Konstans && parameterToken.Erteke.ErtekTipus == Ertek.Tipus.EgeszErtek)
                            EvTol = parameterToken.Erteke.EgeszErtek;
                        else
                            throw new KifejezesException(this, "Hibás a paraméter típusa");
                    }
                    else if (cd == 1)
                    {
                        if (parameterToken.TokenTipusa == Token.Tipus.Konstans && parameterToken.Erteke.ErtekTipus == Ertek.Tipus.EgeszErtek)
                            HoTol = parameterToken.Erteke.EgeszErtek;
                        else
                            throw new KifejezesException(this, "Hibás a paraméter típusa");
                    }
                    else if (cd == 2)
                    {
                        if (parameterToken.TokenTipusa == Token.Tipus.Konstans && parameterToken.Erteke.ErtekTipus == Ertek.Tipus.EgeszErtek)
                            EvIg = parameterToken.Erteke.EgeszErtek;
                        else
                            throw new KifejezesException(this, "Hibás a paraméter típusa");
                    }
                    else if (cd == 3)
                    {
                        if (parameterToken.TokenTipusa == Token.Tipus.Konstans && parameterToken.Erteke.ErtekTipus == Ertek.Tipus.EgeszErtek)
                            HoIg = parameterToken.Erteke.EgeszErtek;
                        else
                            throw new KifejezesException(this, "Hibás a paraméter típusa");
                    }
                    else if (cd == 4 && parameterToken.TokenTipusa == Token.Tipus.Konstans && parameterToken.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek)
                    {
                        m_BerPar.AlkalmazasmodString = parameterToken.Erteke.SzovegErtek;
                    }
                    else
                    {
						if (parameterToken.TokenTipusa != Token.Tipus.Valtozo)
		                    throw new KifejezesException(this, "Hibás a paraméter típusa");

		                if (!(parameterToken is JogcimToken) && !(parameterToken is CsoportToken))
		                    throw new KifejezesException(this, "Hibás a paraméter típusa");

		                Ertek ertek = parameterToken.Erteke;

		                if (ertek.ErtekTipus != Ertek.Tipus.SzovegErtek)
		                    throw new KifejezesException(this, "Hibás a paraméter típusa");

                        //itt jön be bennünket megvalósító kód. Ezt a kódot máshonnan is meghívjuk
                        double Forras = 0.0;

                        try
                        {
                            // Whole-month range built from the four numbers. A failure is reported
                            // as "Hibás év vagy hónap" before any clipping.
                            Datumtol = new DateTime(EvTol, HoTol, 1);
                            Datumig = new DateTime(EvIg, HoIg, DateTime.DaysInMonth(EvIg, HoIg)); ;
                        }
                        catch
                        {
                            throw new KifejezesException(this, "Hibás év vagy hónap");
                        }

                        string Hiba = "";

                        if (parameterToken is JogcimToken)
                        {
                            // There are three cases. If the range starts on or after the M30 date,
                            // it is used unchanged. If the M30 date falls inside the range, the
                            // start moves to that date. If the whole range ends before it, there
                            // is no lookup and nothing is added. Example: with the M30 date in
                            // month 5 and a range of months 1–12 of the same year, the sum runs
                            // from the M30 date to the end of month 12; a range of months 1–3 adds
                            // 0.
                            if (Datumtol >= m30hozottdat)
                            {
                                if (m_BerPar.JogcimErtek(parameterToken.Erteke.SzovegErtek, Datumtol, Datumig, false, true, false, ref Forras, ref Hiba, false))
                                    Osszesen += Forras;
                                else
                                    throw new KifejezesException(this, Hiba);
                            }
                            else if (Datumtol < m30hozottdat && m30hozottdat <= Datumig)
                            {
                                // Clipped case: the lookup starts at m30hozottdat and keeps the
                                // requested end date.
                                if (m_BerPar.JogcimErtek(parameterToken.Erteke.SzovegErtek, m30hozottdat, Datumig, false, true, false, ref Forras, ref Hiba, false))
                                    Osszesen += Forras;
                                else
                                    throw new KifejezesException(this, Hiba);
                            }
                        }
                        else if (parameterToken is CsoportToken)
                        {
                            // Groups are clipped against the M30 date exactly as single items are.
                            if (Datumtol >= m30hozottdat)
                            {
                                if (m_BerPar.CsoportErtek(parameterToken.Erteke.SzovegErtek, Datumtol, Datumig, false, true, false, ref Forras, ref Hiba, false))
                                    Osszesen += Forras;
                                else
                                    throw new KifejezesException(this, Hiba);
                            }
                            else if (Datumtol < m30hozottdat && m30hozottdat <= Datumig)
                            {
                                // Clipped group lookup, from m30hozottdat to the requested end
                                // date. A false return aborts with the lookup's message.
                                if (m_BerPar.CsoportErtek(parameterToken.Erteke.SzovegErtek, m30hozottdat, Datumig, false, true, false, ref Forras, ref Hiba, false))
                                    Osszesen += Forras;
                                else
                                    throw new KifejezesException(this, Hiba);
                            }
                        }
                    }
                }

                // Returns the total through NodeFeliratCsere. Items skipped because their range
                // ends before the M30 date contribute 0.
                return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Osszesen));
            }
        }

        /// <summary>
        /// Appends this function's description to the base subtree text.
        /// </summary>
        public override String ReszfaSzoveg
        {
            get
            {
                return base.ReszfaSzoveg + " - Intervallum M30-+on összesen függvény hívása";

            }
        }
    }
    #endregion

}
