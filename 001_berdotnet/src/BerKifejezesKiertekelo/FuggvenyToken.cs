using System;
using KifejezesKiertekeloLib;

namespace BerKifejezesKiertekelo
{
	/// <summary>
	/// A kifejezés kiértékelő függvénytokenjeit kiegészítő, bércsoportba tartozó függvények
	/// </summary>
	/// 



    // bérbeli megjelenésű függvények


    /// <remarks>
    /// Ebben a függvénytokenben a havibér számfejtés paraméterezésében értelmezhető ED függvényt valósítjuk meg.
    /// Az adott hónap elejétől a hónap végéig összegzi a megadott jogcímek és csoportok értékét.
    /// </remarks>

	internal class BerEDFunkcioToken : SokParameteresFunkcioToken
	{

		BerKifejezesParameter m_BerPar;		//Az aktuális dolgozónak felkészített szabad type paraméter

		/// <summary>
		/// Konstruktor függvény
		/// </summary>
		/// <param name="Nev">A függvénytoken neve (ED kell hogy legyen.)</param>
		/// <param name="TokenKezdoPozicio">A függvénytoken kezdőpozíciója a függvényszövegen belül.</param>
		/// <param name="BerPar">A számfejtés paraméterezéshez kapcsolódó azon objektem, amely az ED végrehatásához szükséges inofrmációt tartalmazza a szűkségesnek ítélt mértékben.</param>
		public BerEDFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
			: base(Nev, TokenKezdoPozicio)
		{
			m_BerPar = BerPar;
		}

		public override Ertek Erteke
		{
			get
			{

				Double Osszeg = 0;
				// The filter is reset on every evaluation so that a filter set by an earlier call
				// does not carry over to this one.
				m_BerPar.AlkalmazasmodString = "";


                DateTime Datumtol;
                DateTime Datumig;

                if (m_BerPar.KepletTipus == (short)KifejParTipus.Szamfejtes)
                {
                    // The range covers the whole month of the calculation date, from the 1st to
                    // its last day, even when the calculation date falls mid-month.
                    Datumtol = new DateTime(m_BerPar.Szamfejtdat.Year, m_BerPar.Szamfejtdat.Month, 1);
                    Datumig = new DateTime(m_BerPar.Szamfejtdat.Year, m_BerPar.Szamfejtdat.Month, DateTime.DaysInMonth(m_BerPar.Szamfejtdat.Year, m_BerPar.Szamfejtdat.Month));
                }
                else
                {
                    throw new KifejezesException(this, "Az ED függvény csak a számfejtés paraméterezésben hasznáható!");
                }


                for (int iElemszam = 0; iElemszam < m_ZarojelezettErtekek.ErtekekSzama; iElemszam++)
				{
					Token TokenAktualis = m_ZarojelezettErtekek.GetErtek(iElemszam);
					// The first argument may be a text constant holding an employment-type filter,
					// but only in an Alkalmazasmod formula. Since this function throws earlier for
					// every formula type except Szamfejtes, this branch is never taken here and
					// every argument must be an item or group identifier.
					if (iElemszam == 0 &&
						 TokenAktualis.TokenTipusa == Token.Tipus.Konstans &&
						 TokenAktualis.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek &&
						 m_BerPar.KepletTipus == (short)KifejParTipus.Alkalmazasmod)
					{
						m_BerPar.AlkalmazasmodString = TokenAktualis.Erteke.SzovegErtek;
					}
					else
					{
						if (TokenAktualis.TokenTipusa != Token.Tipus.Valtozo)
							throw new KifejezesException(this, "Hibás a paraméter típusa");
						if (!(TokenAktualis is JogcimToken) && !(TokenAktualis is CsoportToken))
							throw new KifejezesException(this, "Hibás a paraméter típusa");
						Ertek Erteke = null;
						Erteke = TokenAktualis.Erteke;
						if (Erteke.ErtekTipus != Ertek.Tipus.SzovegErtek)
							throw new KifejezesException(this, "Hibás a paraméter típusa");
						Double Reszertek = 0;
						String Hibatext = "";
						if (TokenAktualis is JogcimToken)
						{
                            // A failed lookup stops the whole evaluation with the message from the
                            // lookup; a partial sum is never returned.
                            if (m_BerPar.JogcimKapcsErtek(TokenAktualis.Erteke.SzovegErtek, Datumtol, Datumig, false, ref Reszertek, ref Hibatext, false))
								Osszeg += Reszertek;
							else
								throw new KifejezesException(this, Hibatext);
						}
						else if (TokenAktualis is CsoportToken)
						{
                            if (m_BerPar.CsoportKapcsErtek(TokenAktualis.Erteke.SzovegErtek, Datumtol, Datumig, false, ref Reszertek, ref Hibatext, false))
								Osszeg += Reszertek;
							else
								throw new KifejezesException(this, Hibatext);
						}
					}
				}
				// The total is always floating point, even when it is 0 because no argument was
				// given.
				return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Osszeg));
			}
		}


		public override string ReszfaSzoveg
		{
			get
			{
				return base.ReszfaSzoveg + " - Adott hónap eddigi függvény hívása ";
			}
		}
	}


    /// <remarks>
    /// Ebben a függvénytokenben a havibér számfejtés paraméterezésében értelmezhető EED függvényt valósítjuk meg.
    /// </remarks>

    internal class BerEEDFunkcioToken : SokParameteresFunkcioToken
	{

		BerKifejezesParameter m_BerPar;		//Az aktuális dolgozónak felkészített szabad type paraméter

		/// <summary>
		/// Konstruktor függvény
		/// </summary>
		/// <param name="Nev">A függvénytoken neve (EED kell hogy legyen.)</param>
		/// <param name="TokenKezdoPozicio">A függvénytoken kezdőpozíciója a függvényszövegen belül.</param>
		/// <param name="BerPar">A számfejtés paraméterezéshez kapcsolódó azon objektem, amely az EED végrehatásához szükséges inofrmációt tartalmazza a szűkségesnek ítélt mértékben.</param>
		public BerEEDFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
			: base(Nev, TokenKezdoPozicio)
		{
			m_BerPar = BerPar;
		}

		public override Ertek Erteke
		{
			get
			{

				Double Osszeg = 0;
				m_BerPar.AlkalmazasmodString = "";

				DateTime Datumtol;
				DateTime Datumig;

                if (m_BerPar.KepletTipus == (short)KifejParTipus.Szamfejtes)
                {
                    // Year to date: from 1 January of the calculation year to the last day of the
                    // calculation month. Example: a calculation date of 2023-05-10 gives
                    // 2023-01-01 to 2023-05-31.
                    Datumtol = new DateTime(m_BerPar.Szamfejtdat.Year, 1, 1);
                    Datumig = new DateTime(m_BerPar.Szamfejtdat.Year, m_BerPar.Szamfejtdat.Month, DateTime.DaysInMonth(m_BerPar.Szamfejtdat.Year, m_BerPar.Szamfejtdat.Month));

                }
                else
                {
                    throw new KifejezesException(this, "Az EED függvény csak a számfejtés paraméterezésben hasznáható!");
                }

                for (int iElemszam = 0; iElemszam < m_ZarojelezettErtekek.ErtekekSzama; iElemszam++)
				{
					Token TokenAktualis = m_ZarojelezettErtekek.GetErtek(iElemszam);
					if (iElemszam == 0 &&
						 TokenAktualis.TokenTipusa == Token.Tipus.Konstans &&
						 TokenAktualis.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek &&
						 m_BerPar.KepletTipus == (short)KifejParTipus.Alkalmazasmod)
					{
						m_BerPar.AlkalmazasmodString = TokenAktualis.Erteke.SzovegErtek;
					}
					else
					{
						if (TokenAktualis.TokenTipusa != Token.Tipus.Valtozo)
							throw new KifejezesException(this, "Hibás a paraméter típusa");
						if (!(TokenAktualis is JogcimToken) && !(TokenAktualis is CsoportToken))
							throw new KifejezesException(this, "Hibás a paraméter típusa");
						Ertek Erteke = null;
						Erteke = TokenAktualis.Erteke;
						if (Erteke.ErtekTipus != Ertek.Tipus.SzovegErtek)
							throw new KifejezesException(this, "Hibás a paraméter típusa");
						Double Reszertek = 0;
						String Hibatext = "";
						if (TokenAktualis is JogcimToken)
						{
                            if (m_BerPar.JogcimKapcsErtek(TokenAktualis.Erteke.SzovegErtek, Datumtol, Datumig, false, ref Reszertek, ref Hibatext, false))
								Osszeg += Reszertek;
							else
								throw new KifejezesException(this, Hibatext);
						}
						else if (TokenAktualis is CsoportToken)
						{
                            if (m_BerPar.CsoportKapcsErtek(TokenAktualis.Erteke.SzovegErtek, Datumtol, Datumig, false, ref Reszertek, ref Hibatext, false))
								Osszeg += Reszertek;
							else
								throw new KifejezesException(this, Hibatext);
						}
					}
				}
				return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Osszeg));
			}
		}


		public override string ReszfaSzoveg
		{
			get
			{
				return base.ReszfaSzoveg + " - Adott évben eddigi függvény hívása ";
			}
		}
	}

    /// <remarks>
    /// Ebben a függvénytokenben a havibér számfejtés paraméterezésében értelmezhető ET függvényt valósítjuk meg.
    /// </remarks>

    internal class BerETFunkcioToken : SokParameteresFunkcioToken
	{

		BerKifejezesParameter m_BerPar;		//Az aktuális dolgozónak felkészített szabad type paraméter

		/// <summary>
		/// Konstruktor függvény
		/// </summary>
		/// <param name="Nev">A függvénytoken neve (ET kell hogy legyen.)</param>
		/// <param name="TokenKezdoPozicio">A függvénytoken kezdőpozíciója a függvényszövegen belül.</param>
		/// <param name="BerPar">A számfejtés paraméterezéshez kapcsolódó azon objektem, amely az ET végrehatásához szükséges inofrmációt tartalmazza a szűkségesnek ítélt mértékben.</param>
		public BerETFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
			: base(Nev, TokenKezdoPozicio)
		{
			m_BerPar = BerPar;
		}

		/// <summary>
		/// Függvény a nyelvtanban használható ET, vagyis "Előző teljes havibér összesen" nevű függvény kiértékelésére.
		/// </summary>
		/// <returns>Az ET függvény numerikus értéke, amely lebegőpontos számként jelenik meg a nyelvtanban. Amennyiben a dolgozónak nincsen kilépési dátuma, úgy a visszaadott érték a 0.</returns>

		public override Ertek Erteke
		{
			get
			{
				Double Osszeg = 0;

				// ET needs a concrete employee; a DolgAlkId of 0 ends in an exception, not in a
				// zero result.
				if (m_BerPar.DolgAlkId != 0)
				{
					DateTime? KilepDat = m_BerPar.GetKilepDat();
					// An employee with no leaving date gives 0 without checking the arguments at
					// all.
					if (!KilepDat.HasValue)
					{
						return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Osszeg));
					}
					// Reset only after the leaving date is found, so when the early return above
					// is taken the filter left by an earlier call is kept.
					m_BerPar.AlkalmazasmodString = "";
					DateTime Datumtol;
					DateTime Datumig;
					// The leaving date counts as a full month only when it is the last day of its
					// month; then that month is summed up to the leaving day itself. Example:
					// leaving on 2023-04-30 gives 2023-04-01 to 2023-04-30.
					if (KilepDat == new DateTime(KilepDat.Value.Year, KilepDat.Value.Month, DateTime.DaysInMonth(KilepDat.Value.Year, KilepDat.Value.Month)))
					{
						Datumtol = new DateTime(KilepDat.Value.Year, KilepDat.Value.Month, 1);
						Datumig = KilepDat.Value;
					}
					else
					{
						// Otherwise the month before the leaving month is taken whole. Example:
						// leaving on 2023-04-17 gives Datumig 2023-03-31, and Datumtol 2023-03-01
						// follows from it, so Datumig must be computed first.
						Datumig = new DateTime(KilepDat.Value.Year, KilepDat.Value.Month, 1).AddDays(-1);
						Datumtol = new DateTime(Datumig.Year, Datumig.Month, 1);
					}

					for (int iElemszam = 0; iElemszam < m_ZarojelezettErtekek.ErtekekSzama; iElemszam++)
					{
						Token TokenAktualis = m_ZarojelezettErtekek.GetErtek(iElemszam);
						if (iElemszam == 0 &&
							 TokenAktualis.TokenTipusa == Token.Tipus.Konstans &&
							 TokenAktualis.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek &&
							 m_BerPar.KepletTipus == (short)KifejParTipus.Alkalmazasmod)
						{
							m_BerPar.AlkalmazasmodString = TokenAktualis.Erteke.SzovegErtek;
						}
						else
						{
							if (TokenAktualis.TokenTipusa != Token.Tipus.Valtozo)
								throw new KifejezesException(this, "Hibás a paraméter típusa");
							if (!(TokenAktualis is JogcimToken) && !(TokenAktualis is CsoportToken))
								throw new KifejezesException(this, "Hibás a paraméter típusa");
							Ertek Erteke = null;
							Erteke = TokenAktualis.Erteke;
							if (Erteke.ErtekTipus != Ertek.Tipus.SzovegErtek)
								throw new KifejezesException(this, "Hibás a paraméter típusa");
							Double Reszertek = 0;
							String Hibatext = "";
							if (TokenAktualis is JogcimToken)
							{
								if (m_BerPar.JogcimErtek(TokenAktualis.Erteke.SzovegErtek, Datumtol, Datumig, false, true, false, ref Reszertek, ref Hibatext, false))
									Osszeg += Reszertek;
								else
									throw new KifejezesException(this, Hibatext);
							}
							else if (TokenAktualis is CsoportToken)
							{
								if (m_BerPar.CsoportErtek(TokenAktualis.Erteke.SzovegErtek, Datumtol, Datumig, false, true, false, ref Reszertek, ref Hibatext, false))
									Osszeg += Reszertek;
								else
									throw new KifejezesException(this, Hibatext);
							}
						}
					}
					return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Osszeg));
				}
				else
					throw new KifejezesException(this, "Az ET függvény csak konkrét dolgozó alkalmazás módra használható");
			}
		}


		public override string ReszfaSzoveg
		{
			get
			{
				return base.ReszfaSzoveg + " - Előző teljes havibér összesen függvény hívása ";
			}
		}
	}

    /// <remarks>
    /// Ebben a függvénytokenben a havibér számfejtés paraméterezésében értelmezhető TH függvényt valósítjuk meg.
    /// </remarks>

    internal class BerTHFunkcioToken : SokParameteresFunkcioToken
	{

		BerKifejezesParameter m_BerPar;		//Az aktuális dolgozónak felkészített szabad type paraméter

		/// <summary>
		/// Konstruktor függvény
		/// </summary>
		/// <param name="Nev">A függvénytoken neve (TH kell hogy legyen.)</param>
		/// <param name="TokenKezdoPozicio">A függvénytoken kezdőpozíciója a függvényszövegen belül.</param>
		/// <param name="BerPar">A számfejtés paraméterezéshez kapcsolódó azon objektem, amely az TH végrehatásához szükséges inofrmációt tartalmazza a szűkségesnek ítélt mértékben.</param>
		public BerTHFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
			: base(Nev, TokenKezdoPozicio)
		{
			m_BerPar = BerPar;
		}

		/// <summary>
		/// Függvény a nyelvtanban használható TH, vagyis "Törthavi hozott adat" nevű függvény kiértékelésére..
		/// </summary>
		/// <returns>A TH függvény numerikus értéke, amely lebegőpontos számként jelenik meg a nyelvtanban. Amennyiben a Konstruktorban definiáltakból következően nincsen az TH függvény érvényesítési idősíkjába eső korábbi számfejtés, úgy a visszaadott érték a 0.
		/// </returns>
		public override Ertek Erteke
		{
			get
			{
				Double Osszeg = 0;
				m_BerPar.AlkalmazasmodString = "";
				DateTime Datumtol;
				DateTime Datumig;

				if (m_BerPar.KepletTipus == (short)KifejParTipus.Szamfejtes)
				{
					// In a calculation formula the range runs from the start of the month only up
					// to the calculation date itself, not to the month end as with ED.
					Datumtol = new DateTime(m_BerPar.Szamfejtdat.Year, m_BerPar.Szamfejtdat.Month, 1);
					Datumig = m_BerPar.Szamfejtdat;
				}
				else
				{
					// In other formula types the range comes unchanged from the caller's
					// parameter.
					Datumtol = m_BerPar.Datumtol;
					Datumig = m_BerPar.Datumig;
				}

				for (int iElemszam = 0; iElemszam < m_ZarojelezettErtekek.ErtekekSzama; iElemszam++)
				{
					Token TokenAktualis = m_ZarojelezettErtekek.GetErtek(iElemszam);
					if (iElemszam == 0 &&
						 TokenAktualis.TokenTipusa == Token.Tipus.Konstans &&
						 TokenAktualis.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek &&
						 m_BerPar.KepletTipus == (short)KifejParTipus.Alkalmazasmod)
					{
						m_BerPar.AlkalmazasmodString = TokenAktualis.Erteke.SzovegErtek;
					}
					else
					{
						if (TokenAktualis.TokenTipusa != Token.Tipus.Valtozo)
							throw new KifejezesException(this, "Hibás a paraméter típusa");
						// TH accepts only pay item identifiers; a group is rejected here even
						// though it would pass the identifier check above.
						if (!(TokenAktualis is JogcimToken))
							throw new KifejezesException(this, "Hibás a paraméter típusa");
						Ertek Erteke = null;
						Erteke = TokenAktualis.Erteke;
						if (Erteke.ErtekTipus != Ertek.Tipus.SzovegErtek)
							throw new KifejezesException(this, "Hibás a paraméter típusa");
						Double Reszertek = 0;
						String Hibatext = "";
						if (TokenAktualis is JogcimToken)
						{
							if (m_BerPar.HozottErtek(TokenAktualis.Erteke.SzovegErtek, Datumtol, Datumig, false, true, ref Reszertek, ref Hibatext))
								Osszeg += Reszertek;
							else
								throw new KifejezesException(this, Hibatext);
						}
					}
				}
				return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Osszeg));
			}
		}


		public override string ReszfaSzoveg
		{
			get
			{
				return base.ReszfaSzoveg + " - Törthavi hozott adat függvény hívása";
			}
		}
	}
	/// <summary>
	/// "Éves összesen" kiértékelő függvénytoken (E)
	/// </summary>
	internal class BerEFunkcioToken : SokParameteresFunkcioToken
	{

		BerKifejezesParameter m_BerPar;		//Az aktuális dolgozónak felkészített szabad type paraméter

		/// <summary>
		/// Konstruktor függvény
		/// </summary>
		/// <param name="Nev">A függvénytoken neve (E kell hogy legyen.)</param>
		/// <param name="TokenKezdoPozicio">A függvénytoken kezdőpozíciója a függvényszövegen belül.</param>
		/// <param name="BerPar">A számfejtés paraméterezéshez kapcsolódó azon objektem, amely az E végrehatásához szükséges inofrmációt tartalmazza a szűkségesnek ítélt mértékben.</param>
		public BerEFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
			: base(Nev, TokenKezdoPozicio)
		{
			m_BerPar = BerPar;
		}



		/// <summary>
		/// Függvény a nyelvtanban használható E, vagyis "Éven belül eddig összesen" nevű függvény kiértékelésére.
		/// </summary>
		/// <returns>Az E függvény numerikus értéke, amely lebegőpontos számként jelenik meg a nyelvtanban. Amennyiben a Konstruktorban definiáltakból következően nincsen az E függvény érvényesítési idősíkjába eső korábbi számfejtés, úgy a visszaadott érték a 0.</returns>

		public override Ertek Erteke
		{
			get
			{

				Double Osszeg = 0;
				m_BerPar.AlkalmazasmodString = "";


				DateTime Datumtol;
				DateTime Datumig;

				// In a calculation formula the year runs up to the calculation date. In other
				// formula types the whole calendar year is used, from the start year of Datumtol
				// to the end of the year of Datumig, which may span several years.
				if (m_BerPar.KepletTipus == (short)KifejParTipus.Szamfejtes)
				{
                    Datumtol = new DateTime(m_BerPar.Szamfejtdat.Year, 1, 1);
                    Datumig = m_BerPar.Szamfejtdat;
				}
				else
				{

					Datumtol = new DateTime(m_BerPar.Datumtol.Year, 1, 1);
					Datumig = new DateTime(m_BerPar.Datumig.Year, 12, 31);
				}
				for (int iElemszam = 0; iElemszam < m_ZarojelezettErtekek.ErtekekSzama; iElemszam++)
				{
					Token TokenAktualis = m_ZarojelezettErtekek.GetErtek(iElemszam);
					if (iElemszam == 0 &&
						 TokenAktualis.TokenTipusa == Token.Tipus.Konstans &&
						 TokenAktualis.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek &&
						 m_BerPar.KepletTipus == (short)KifejParTipus.Alkalmazasmod)
					{
						m_BerPar.AlkalmazasmodString = TokenAktualis.Erteke.SzovegErtek;
					}
					else
					{
						if (TokenAktualis.TokenTipusa != Token.Tipus.Valtozo)
							throw new KifejezesException(this, "Hibás a paraméter típusa");
						if (!(TokenAktualis is JogcimToken) && !(TokenAktualis is CsoportToken))
							throw new KifejezesException(this, "Hibás a paraméter típusa");
						Ertek Erteke = null;
						Erteke = TokenAktualis.Erteke;
						if (Erteke.ErtekTipus != Ertek.Tipus.SzovegErtek)
							throw new KifejezesException(this, "Hibás a paraméter típusa");
						Double Reszertek = 0;
						String Hibatext = "";
						if (TokenAktualis is JogcimToken)
						{
							// The formula type selects the query: calculation formulas use the
							// linked-value lookup with its flag set, other types use the plain
							// lookup with its last flag set.
							if (m_BerPar.KepletTipus == (short)KifejParTipus.Szamfejtes)
							{
								if (m_BerPar.JogcimKapcsErtek(TokenAktualis.Erteke.SzovegErtek, Datumtol, Datumig, true, ref Reszertek, ref Hibatext, false))
									Osszeg += Reszertek;
								else
									throw new KifejezesException(this, Hibatext);
							}
							else
							{
								if (m_BerPar.JogcimErtek(TokenAktualis.Erteke.SzovegErtek, Datumtol, Datumig, false, true, false, ref Reszertek, ref Hibatext, true))
									Osszeg += Reszertek;
								else
									throw new KifejezesException(this, Hibatext);

							}
						}
						else if (TokenAktualis is CsoportToken)
						{
							if (m_BerPar.KepletTipus == (short)KifejParTipus.Szamfejtes)
							{
								if (m_BerPar.CsoportKapcsErtek(TokenAktualis.Erteke.SzovegErtek, Datumtol, Datumig, true, ref Reszertek, ref Hibatext, false))
									Osszeg += Reszertek;
								else
									throw new KifejezesException(this, Hibatext);
							}
							else
							{
								if (m_BerPar.CsoportErtek(TokenAktualis.Erteke.SzovegErtek, Datumtol, Datumig, false, true, false, ref Reszertek, ref Hibatext, true))
									Osszeg += Reszertek;
								else
									throw new KifejezesException(this, Hibatext);
							}
						}
					}
				}
				return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Osszeg));
			}
		}


		public override string ReszfaSzoveg
		{
			get
			{
				return base.ReszfaSzoveg + " - Éves összesen függvény hívása ";
			}
		}
	}
    /// <summary>
    /// "Előző havi rendszeres" kiértékelő függvénytoken (EHR)
    /// </summary>
    internal class BerEHRFunkcioToken : SokParameteresFunkcioToken
	{

		BerKifejezesParameter m_BerPar;		//Az aktuális dolgozónak felkészített szabad type paraméter

		/// <summary>
		/// Konstruktor függvény
		/// </summary>
		/// <param name="Nev">A függvénytoken neve (EHR kell hogy legyen.)</param>
		/// <param name="TokenKezdoPozicio">A függvénytoken kezdőpozíciója a függvényszövegen belül.</param>
		/// <param name="BerPar">A számfejtés paraméterezéshez kapcsolódó azon objektem, amely az EHR végrehatásához szükséges inofrmációt tartalmazza a szűkségesnek ítélt mértékben.</param>
		public BerEHRFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
			: base(Nev, TokenKezdoPozicio)
		{
			m_BerPar = BerPar;
		}

		/// <summary>
		/// Függvény a nyelvtanban használható EHR, vagyis "Előző havi rendszeres" nevű függvény kiértékelésére.
		/// </summary>
		/// <returns>Az EHR függvény numerikus értéke, amely lebegőpontos számként jelenik meg a nyelvtanban. Amennyiben nincsen korábbi rendszeres számfejtés, vagy nem számfejtés paraméterezésben hívják, úgy a visszaadott érték a 0.</returns>

		public override Ertek Erteke
		{
			get
			{

				Double Osszeg = 0;
				m_BerPar.AlkalmazasmodString = "";

				DateTime Datumtol;
				DateTime Datumig;

				if (m_BerPar.KepletTipus == (short)KifejParTipus.Szamfejtes)
				{
					// The range is the single day of the previous regular calculation; no previous
					// calculation gives 0.
					DateTime? Elozo = m_BerPar.GetElozoRendszeresSzamfejtdat();
					if (Elozo == null)
					{
						return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Osszeg));
					}

					Datumtol = Elozo.Value;
					Datumig = Elozo.Value;
				}
				else
				{
					// Outside calculation formulas EHR always returns 0 and does not check its
					// arguments.
					return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Osszeg));
				}
				for (int iElemszam = 0; iElemszam < m_ZarojelezettErtekek.ErtekekSzama; iElemszam++)
				{
					Token TokenAktualis = m_ZarojelezettErtekek.GetErtek(iElemszam);
					if (iElemszam == 0 &&
						 TokenAktualis.TokenTipusa == Token.Tipus.Konstans &&
						 TokenAktualis.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek &&
						 m_BerPar.KepletTipus == (short)KifejParTipus.Alkalmazasmod)
					{
						m_BerPar.AlkalmazasmodString = TokenAktualis.Erteke.SzovegErtek;
					}
					else
					{
						if (TokenAktualis.TokenTipusa != Token.Tipus.Valtozo)
							throw new KifejezesException(this, "Hibás a paraméter típusa");
						if (!(TokenAktualis is JogcimToken) && !(TokenAktualis is CsoportToken))
							throw new KifejezesException(this, "Hibás a paraméter típusa");
						Ertek Erteke = null;
						Erteke = TokenAktualis.Erteke;
						if (Erteke.ErtekTipus != Ertek.Tipus.SzovegErtek)
							throw new KifejezesException(this, "Hibás a paraméter típusa");
						Double Reszertek = 0;
						String Hibatext = "";
						if (TokenAktualis is JogcimToken)
						{
							if (m_BerPar.JogcimErtek(TokenAktualis.Erteke.SzovegErtek, Datumtol, Datumig, false, true, false, ref Reszertek, ref Hibatext, false))
								Osszeg += Reszertek;
							else
								throw new KifejezesException(this, Hibatext);
						}
						else if (TokenAktualis is CsoportToken)
						{
							if (m_BerPar.CsoportErtek(TokenAktualis.Erteke.SzovegErtek, Datumtol, Datumig, false, true, false, ref Reszertek, ref Hibatext, false))
								Osszeg += Reszertek;
							else
								throw new KifejezesException(this, Hibatext);
						}
					}
				}
				return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Osszeg));
			}
		}


		public override string ReszfaSzoveg
		{
			get
			{
				return base.ReszfaSzoveg + " - Előző havi rendszeres jövedelem függvény hívása";
			}
		}
	}
	/// <summary>
	/// Törtérték kiértékelő függvény (FELKEREK)
	/// </summary>
	public class BerFelkerekFunkcioToken : FunkcioToken
	{


		/// <summary>
		/// A függvény minimális paraméterszáma
		/// </summary>

		public override int MinimumParameterSzam
		{
			get
			{
				return 2;
			}
		}

		/// <summary>
		/// A függvény maximális paraméterszáma
		/// </summary>

		public override int MaximumParameterSzam
		{
			get
			{
				return 2;
			}
		}



		/// <summary>
		/// Konstruktor függvény
		/// </summary>
		/// <param name="Nev">A Felkerek függvény neve (FELKEREK)</param>
		/// <param name="TokenKezdoPozicio">A függény kezdőpozíciója a függvényszövegen belül.</param>
		public BerFelkerekFunkcioToken(String Nev, int TokenKezdoPozicio)
			: base(Nev, TokenKezdoPozicio)
		{
		}


		/// <summary>
		/// A Felkerek függvénytoken kiértékelése.
		/// </summary>
		/// <returns></returns>

		public override Ertek Erteke
		{
			get
			{
				Ertek Kerekitendo = (m_ZarojelezettErtekek.GetErtek(0)).Erteke;
				Ertek Tizedesjegy = (m_ZarojelezettErtekek.GetErtek(1)).Erteke;
				// The place count must be an integer in the range -10 to 10; a non-integer or
				// out-of-range value is rejected before any rounding is tried.
				if (!(Tizedesjegy.ErtekTipus == Ertek.Tipus.EgeszErtek && Tizedesjegy.EgeszErtek >= -10) ||
					Tizedesjegy.EgeszErtek > 10)
					throw new KifejezesException(this, "Hibás a tizedesjegyek száma");

				if (Tizedesjegy.EgeszErtek >= 0)
				{
					// Rounds up (towards +infinity) at the given place, as the function list says:
					// FELKEREK(1234.561;2) = 1234.57. Decimal keeps 1.1 * 100 from becoming 110.00000000000001.
					Decimal Szorzo = (Decimal)Math.Pow(10, Tizedesjegy.EgeszErtek);
					if (Kerekitendo.ErtekTipus == Ertek.Tipus.EgeszErtek)
						return NodeFeliratCsere(Ertek.UjLebegopontosErtek((Double)Kerekitendo.EgeszErtek));
					if (Kerekitendo.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
						return NodeFeliratCsere(Ertek.UjLebegopontosErtek((Double)(Math.Ceiling((Decimal)Kerekitendo.LebegopontosErtek * Szorzo) / Szorzo)));
					throw new KifejezesException(this, "Csak számot lehet kerekíteni");
				}

				// A negative place count rounds up to tens, hundreds and so on. Example: -3 gives
				// Kerek = 1000, so 312 becomes ceiling(0.312) * 1000 = 1000, as the function list says.
				Double Kerek = (Double)Math.Pow(10, -Tizedesjegy.EgeszErtek);
				if (Kerekitendo.ErtekTipus == Ertek.Tipus.EgeszErtek)
					return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Math.Ceiling(Kerekitendo.EgeszErtek / Kerek) * Kerek));
				else if (Kerekitendo.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
					return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Math.Ceiling(Kerekitendo.LebegopontosErtek / Kerek) * Kerek));
				throw new KifejezesException(this, "Csak számot lehet kerekíteni");

			}
		}




	}

	/// <summary>
	/// "Ledolgozott órák" kiértékelő függvénytoken (LORA)
	/// </summary>
	internal class BerLoraFunkcioToken : SokParameteresFunkcioToken
	{

		BerKifejezesParameter m_BerPar;		//Az aktuális dolgozónak felkészített szabad type paraméter

		/// <summary>
		/// Konstruktor függvény
		/// </summary>
		/// <param name="Nev">A függvénytoken neve (LORA kell hogy legyen.)</param>
		/// <param name="TokenKezdoPozicio">A függvénytoken kezdőpozíciója a függvényszövegen belül.</param>
		/// <param name="BerPar">A számfejtés paraméterezéshez kapcsolódó azon objektem, amely az LORA végrehatásához szükséges inofrmációt tartalmazza a szűkségesnek ítélt mértékben.</param>
		public BerLoraFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
			: base(Nev, TokenKezdoPozicio)
		{
			m_BerPar = BerPar;
		}



		/// <summary>
		/// Függvény a nyelvtanban használható LORA, vagyis "Ledolgozott órá" nevű függvény kiértékelésére.
		/// </summary>
		/// <returns>Az LORA függvény numerikus értéke, amely lebegőpontos számként jelenik meg a nyelvtanban.</returns>
		/// 

		public override Ertek Erteke
		{
			get
			{

				Double Osszeg = 0;
				// LORA sums only in an Alkalmazasmod formula; in any other formula type it returns
				// 0 without checking its arguments.
				if (m_BerPar.KepletTipus == (short)KifejParTipus.Alkalmazasmod)
				{
					m_BerPar.AlkalmazasmodString = "";
					DateTime Datumtol = m_BerPar.Datumtol;
					DateTime Datumig = m_BerPar.Datumig;

					for (int iElemszam = 0; iElemszam < m_ZarojelezettErtekek.ErtekekSzama; iElemszam++)
					{
						Token TokenAktualis = m_ZarojelezettErtekek.GetErtek(iElemszam);
						if (iElemszam == 0 &&
							TokenAktualis.TokenTipusa == Token.Tipus.Konstans &&
							TokenAktualis.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek &&
							m_BerPar.KepletTipus == (short)KifejParTipus.Alkalmazasmod)
						{
							m_BerPar.AlkalmazasmodString = TokenAktualis.Erteke.SzovegErtek;
						}
						else
						{
							if (TokenAktualis.TokenTipusa != Token.Tipus.Valtozo)
								throw new KifejezesException(this, "Hibás a paraméter típusa");
							// Only pay item identifiers are accepted; groups are rejected.
							if (!(TokenAktualis is JogcimToken))
								throw new KifejezesException(this, "Hibás a paraméter típusa");
							Ertek Erteke = null;
							Erteke = TokenAktualis.Erteke;
							if (Erteke.ErtekTipus != Ertek.Tipus.SzovegErtek)
								throw new KifejezesException(this, "Hibás a paraméter típusa");
							Double Reszertek = 0;
							String Hibatext = "";


							if (TokenAktualis is JogcimToken)
							{
								if (m_BerPar.LedolgozottOraErtek(TokenAktualis.Erteke.SzovegErtek, Datumtol, Datumig, ref Reszertek, ref Hibatext))
									Osszeg += Reszertek;
								else
									throw new KifejezesException(this, Hibatext);
							}
						}
					}
				}

				return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Osszeg));
			}
		}


		/// <summary>
		/// Az adott bérbeli függvény tokenből képzet szöveg az AD nyomtatásra
		/// </summary>
		public override string ReszfaSzoveg
		{
			get
			{
				return base.ReszfaSzoveg + " - Ledolgozott órák függvény hívása";
			}
		}


	}


    internal class BerAdo1FunkcioToken : EgyParameteresFunkcioToken
	{

		BerKifejezesParameter m_BerPar;		//Az aktuális dolgozónak felkészített szabad type paraméter

		/// <summary>
		/// Konstruktor függvény
		/// </summary>
		/// <param name="Nev">A függvénytoken neve (ADO1 kell hogy legyen.)</param>
		/// <param name="TokenKezdoPozicio">A függvénytoken kezdőpozíciója a függvényszövegen belül.</param>
		/// <param name="BerPar">A számfejtés paraméterezéshez kapcsolódó azon objektem, amely az ADO1 végrehatásához szükséges inofrmációt tartalmazza a szűkségesnek ítélt mértékben.</param>
		public BerAdo1FunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
			: base(Nev, TokenKezdoPozicio)
		{
			m_BerPar = BerPar;
		}

		/// <summary>
		/// Függvény a nyelvtanban használható ADO1, vagyis "Adó 1. adótábla alapján" nevű függvény kiértékelésére.
		/// </summary>
		/// <returns>Az ADO1 függvény numerikus értéke, amely lebegőpontos számként jelenik meg a nyelvtanban.</returns>

		public override Ertek Erteke
		{
			get
			{
				Double Osszeg = 0;
				Token TokenAktualis = m_ZarojelezettErtekek.GetErtek(0);
				Double AdoAlap;
				Ertek TokenErteke = TokenAktualis.Erteke;
				// Both integer and floating point tax bases are accepted; any other value type is
				// rejected.
				if (TokenErteke.ErtekTipus == Ertek.Tipus.EgeszErtek)
					AdoAlap = TokenErteke.EgeszErtek;
				else if (TokenErteke.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
					AdoAlap = TokenErteke.LebegopontosErtek;
				else
					throw new KifejezesException(this, "Hibás a paraméter típusa");
				String Hibatext = "";

				Double AdoEredmeny = 0;
				// The tax year is always taken from the calculation date, whatever the formula
				// type. A failed lookup throws with the message given back by the calculation.
				if (m_BerPar.Ado1szamol(AdoAlap, m_BerPar.Szamfejtdat.Year, ref AdoEredmeny, ref Hibatext))
					Osszeg += AdoEredmeny;
				else
					throw new KifejezesException(this, Hibatext);


				return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Osszeg));
			}
		}


		public override string ReszfaSzoveg
		{
			get
			{
				return base.ReszfaSzoveg + " - Adó 1. adótábla alapján függvény hívása ";
			}
		}
	}


    internal class BerAdo2FunkcioToken : EgyParameteresFunkcioToken
	{

		BerKifejezesParameter m_BerPar;		//Az aktuális dolgozónak felkészített szabad type paraméter

		/// <summary>
		/// Konstruktor függvény
		/// </summary>
		/// <param name="Nev">A függvénytoken neve (ADO2 kell hogy legyen.)</param>
		/// <param name="TokenKezdoPozicio">A függvénytoken kezdőpozíciója a függvényszövegen belül.</param>
		/// <param name="BerPar">A számfejtés paraméterezéshez kapcsolódó azon objektem, amely az ADO2 végrehatásához szükséges inofrmációt tartalmazza a szűkségesnek ítélt mértékben.</param>
		public BerAdo2FunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
			: base(Nev, TokenKezdoPozicio)
		{
			m_BerPar = BerPar;
		}

		/// <summary>
		/// Függvény a nyelvtanban használható ADO2, vagyis "Adó 2. adótábla alapján" nevű függvény kiértékelésére.
		/// </summary>
		/// <returns>Az ADO2 függvény numerikus értéke, amely lebegőpontos számként jelenik meg a nyelvtanban.</returns>

		public override Ertek Erteke
		{
			get
			{
				Double Osszeg = 0;
				Token TokenAktualis = m_ZarojelezettErtekek.GetErtek(0);
				Double AdoAlap;
				Ertek TokenErteke = TokenAktualis.Erteke;
				if (TokenErteke.ErtekTipus == Ertek.Tipus.EgeszErtek)
					AdoAlap = TokenErteke.EgeszErtek;
				else if (TokenErteke.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
					AdoAlap = TokenErteke.LebegopontosErtek;
				else
					throw new KifejezesException(this, "Hibás a paraméter típusa");
				String Hibatext = "";


				Double AdoEredmeny = 0;
				// The table number 2 is passed to the shared tax calculation, while ADO1 uses a
				// separate method of its own.
				if (m_BerPar.Adoszamol(AdoAlap, m_BerPar.Szamfejtdat.Year, 2, ref AdoEredmeny, ref Hibatext))
					Osszeg += AdoEredmeny;
				else
					throw new KifejezesException(this, Hibatext);

				return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Osszeg));
			}
		}


		public override string ReszfaSzoveg
		{
			get
			{
				return base.ReszfaSzoveg + " - Adó 2. adótábla alapján függvény hívása ";
			}
		}
	}


    internal class BerAdo3FunkcioToken : EgyParameteresFunkcioToken
	{

		BerKifejezesParameter m_BerPar;		//Az aktuális dolgozónak felkészített szabad type paraméter

		/// <summary>
		/// Konstruktor függvény
		/// </summary>
		/// <param name="Nev">A függvénytoken neve (ADO3 kell hogy legyen.)</param>
		/// <param name="TokenKezdoPozicio">A függvénytoken kezdőpozíciója a függvényszövegen belül.</param>
		/// <param name="BerPar">A számfejtés paraméterezéshez kapcsolódó azon objektem, amely az ADO3 végrehatásához szükséges inofrmációt tartalmazza a szűkségesnek ítélt mértékben.</param>
		public BerAdo3FunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
			: base(Nev, TokenKezdoPozicio)
		{
			m_BerPar = BerPar;
		}

		/// <summary>
		/// Függvény a nyelvtanban használható ADO3, vagyis "Adó 3. adótábla alapján" nevű függvény kiértékelésére.
		/// </summary>
		/// <returns>Az ADO3 függvény numerikus értéke, amely lebegőpontos számként jelenik meg a nyelvtanban.</returns>

		public override Ertek Erteke
		{
			get
			{
				Double Osszeg = 0;
				Token TokenAktualis = m_ZarojelezettErtekek.GetErtek(0);
				Double AdoAlap;
				Ertek TokenErteke = TokenAktualis.Erteke;
				if (TokenErteke.ErtekTipus == Ertek.Tipus.EgeszErtek)
					AdoAlap = TokenErteke.EgeszErtek;
				else if (TokenErteke.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
					AdoAlap = TokenErteke.LebegopontosErtek;
				else
					throw new KifejezesException(this, "Hibás a paraméter típusa");
				String Hibatext = "";

				Double AdoEredmeny = 0;
				// The table number 3 is passed to the same shared calculation that ADO2 uses.
				if (m_BerPar.Adoszamol(AdoAlap, m_BerPar.Szamfejtdat.Year, 3, ref AdoEredmeny, ref Hibatext))
					Osszeg += AdoEredmeny;
				else
					throw new KifejezesException(this, Hibatext);

				return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Osszeg));
			}
		}


		public override string ReszfaSzoveg
		{
			get
			{
				return base.ReszfaSzoveg + "  - Adó 3. adótábla alapján függvény hívása ";
			}
		}
	}


    internal class BerAlkFunkcioToken : EgyParameteresFunkcioToken
	{

		BerKifejezesParameter m_BerPar;		//Az aktuális dolgozónak felkészített szabad type paraméter

		/// <summary>
		/// Konstruktor függvény
		/// </summary>
		/// <param name="Nev">A függvénytoken neve (ALK kell hogy legyen.)</param>
		/// <param name="TokenKezdoPozicio">A függvénytoken kezdőpozíciója a függvényszövegen belül.</param>
		/// <param name="BerPar">A számfejtés paraméterezéshez kapcsolódó azon objektem, amely az ALK végrehatásához szükséges inofrmációt tartalmazza a szűkségesnek ítélt mértékben.</param>
		public BerAlkFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
			: base(Nev, TokenKezdoPozicio)
		{
			m_BerPar = BerPar;
		}

		/// <summary>
		/// Függvény a nyelvtanban használható ALK, vagyis "Dolgozó alkalmazás mód a felsoroltak között" nevű függvény kiértékelésére.
		/// </summary>
		/// <returns>Az ALK függvény numerikus értéke, amely egész számként jelenik meg a nyelvtanban.</returns>

		public override Ertek Erteke
		{
			get
			{

				int Osszeg = 0;

				// With no concrete employee (DolgAlkId of 0) the result is 0 and the argument is
				// not checked.
				if (m_BerPar.DolgAlkId != 0)
				{
					Token TokenAktualis = m_ZarojelezettErtekek.GetErtek(0);
					if (TokenAktualis.TokenTipusa == Token.Tipus.Konstans)
					{
						Ertek Erteke = null;
						Erteke = TokenAktualis.Erteke;
						if (Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek)
						{
							String Hibatext = "";
							// The result, set by the call through the reference, is returned as an
							// integer; a failed check throws with the message the call supplies.
							if (!m_BerPar.DolgozoAlkalmazasAzonositoSzerepelAFelsoroltakKozott(Erteke.SzovegErtek, ref Osszeg, ref Hibatext))
								throw new KifejezesException(this, Hibatext);
						}
						else
							throw new KifejezesException(this, "Hibás a paraméter típusa");
					}
					else
					{
						throw new KifejezesException(this, "Hibás a paraméter típusa");
					}
				}
				return NodeFeliratCsere(Ertek.UjEgeszErtek(Osszeg));
			}
		}


		public override string ReszfaSzoveg
		{
			get
			{
				return base.ReszfaSzoveg + " - Dolgozó alkalmazás mód alkmodok között ";
			}
		}
	}

}
