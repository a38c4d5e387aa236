/*
 * Validates numeric identifier strings against fixed length, digit-only and check-digit rules,
 * each method returning false at the first failed step instead of throwing for bad content. Every
 * method follows the same order: length test, a scan that rejects any non-digit character, then a
 * weighted digit sum whose remainder must equal a check digit. SzemelyiszamEll and AdoazonEll also
 * require part of the string to match the supplied birth date. AdoszamEll, KSHEll, GiroEll and
 * Adoszam8Ell share the weights 9,7,3,1 and a check digit computed as (10 − sum mod 10) mod 10.
 * The methods are static and keep no shared state.
 */
using System;
using System.Collections.Specialized;
using System.Linq;

namespace berdotnet
{
    public class SzamellClass
    {
		// Osztály, amellyel ellenőrizhetőek bizonyos számok.

		public static Boolean SzemelyiszamEll(String Szemszam, DateTime Szuldat)
			//Szemszam=11 karakter hosszú, utolsó karakter ellenőrző számra illesztett szemelyaz formátuma
			//Szuldat=születésnapja
		{
			Boolean SzemelyiszamEllR = true;
			int i;
			int sor;

			if (Szemszam.AllTrim().Length != 11)
				SzemelyiszamEllR = false;
			else
			{
				foreach (char c in Szemszam)
				{
					if (c < '0' || c > '9')
					{ SzemelyiszamEllR = false; break; }
				}
			}

			if (SzemelyiszamEllR == true)
			{
				// Characters at positions 1–6 must equal the birth date as two-digit year, month
				// and day, so the date is checked before the checksum.
				if (Szemszam.Substring(1, 6) != Szuldat.ToString("yyMMdd")) SzemelyiszamEllR = false;
				else
				{
					sor = 0;

					// Dates before 1997-01-01 weight the first ten digits 1 to 10 from the left;
					// later dates reverse the weights to 10 down to 1. A remainder of 10 can never
					// match the single check digit, so such numbers always fail.
					if (Szuldat < new DateTime(1997, 1, 1))
					{
						for (i = 1; i < 11; i++)
						{
							sor = sor + i * Convert.ToInt32(Szemszam.Substring(i - 1, 1));
						}
					}
					else
					{
						for (i = 10; i > 0; i--)
						{
							sor = sor + (11 - i) * Convert.ToInt32(Szemszam.Substring(i - 1, 1));
						}
					}

					if ((sor % 11) != Convert.ToInt32(Szemszam.Substring(10, 1)))
					{
						SzemelyiszamEllR = false;
					}

				}
			}
			return SzemelyiszamEllR;
		} //function SzemelyiszamEll

		public static Boolean AdoazonEll(String Adoazon, DateTime Szuldat)
			//Adoazon=10 karakter hosszú, utolsó karakter ellenőrző számra illesztett személyi jövedelemó nyilvántartásban használt azon (bevallkód szerint)
			//Szuldat=születésnapja
		{
			Boolean AdoazonEllR = true;
			int i;
			int sor;

			if (Adoazon.AllTrim().Length != 10)
				AdoazonEllR = false;
			else
			{
				foreach (char c in Adoazon)
				{
					if (c < '0' || c > '9')
					{ AdoazonEllR = false; break; }
				}
			}

			if (AdoazonEllR == true)
			{
				if (Adoazon.Substring(0, 1) != "8") AdoazonEllR = false;
				else
				{
					// Subtracting two midnight dates gives whole days, padded to five digits,
					// which must equal positions 1–5. A count above 99999 yields six digits and
					// never matches.
					if (((Szuldat.Date - new DateTime(1867, 1, 1)).TotalDays).ToString("00000") != Adoazon.Substring(1, 5)) AdoazonEllR = false;
					else
					{
						sor = 0;
						// Weights 1 to 9 on the first nine digits, then the sum mod 11 is compared
						// with the tenth digit.
						for (i = 1; i < 10; i++)
						{
							sor = sor + i * Convert.ToInt32(Adoazon.Substring(i - 1, 1));
						}

						if ((sor % 11) != Convert.ToInt32(Adoazon.Substring(9, 1)))
						{
							AdoazonEllR = false;
						}
					}

				}
			}
			return AdoazonEllR;
		} //function AdoazonEll

		public static Boolean TajszamEll(String Tajszam)
			//Tajszam=9 karakter hosszú, utolsó karakter ellenőrző számra illesztett, az ellenörző szám bal oldalán elválasztó nincs feltüntetve
		{
			Boolean TajszamEllR = true;
			int i;
			int sor;

			if (Tajszam.AllTrim().Length != 9)
				TajszamEllR = false;
			else
			{
				foreach (char c in Tajszam)
				{
					if (c < '0' || c > '9')
					{ TajszamEllR = false; break; }
				}
			}

			if (TajszamEllR == true)
			{
				sor = 0;

				// Odd positions are weighted 3 and even ones 7. For example, eight ones give 4·3 +
				// 4·7 = 40, so "111111110" passes.
				for (i = 1; i < 9; i++)
				{
					if ((i % 2) == 1)
						sor = sor + 3 * Convert.ToInt32(Tajszam.Substring(i - 1, 1));
					else
						sor = sor + 7 * Convert.ToInt32(Tajszam.Substring(i - 1, 1));
				}

				if ((sor % 10) != Convert.ToInt32(Tajszam.Substring(8, 1)))
				{
					TajszamEllR = false;
				}
			}
			return TajszamEllR;
		} //function TajszamEll

		public static Boolean AdoszamEll(String Adoszam)
			//Adoszam=11 karakter hosszú, 8. karakter ellenőrző szám
		{
			Boolean AdoszamEllR = true;
			int[] magicsz ={9, 7, 3, 1, 9, 7, 3};
			if (Adoszam.AllTrim().Length != 11)
				AdoszamEllR = false;
			else
			{
				foreach (char c in Adoszam)
				{
					if (c < '0' || c > '9')
					{ AdoszamEllR = false; break; }
				}
			}

			if (AdoszamEllR == true)
			{
				int sor = 0;

				for (int i = 0; i < 7; i++)
				{
					sor = sor + Convert.ToInt32(Adoszam.Substring(i, 1)) * magicsz[i];
				}

				// Example: digits 1234567 give 9+14+9+4+45+42+21 = 144, remainder 4, so the eighth
				// digit must be 6.
				int siridx = sor % 10;
				int tag;
				if (siridx == 0) tag = 0; else tag = 10 - siridx;
				if (tag != Convert.ToInt32(Adoszam.Substring(7, 1))) AdoszamEllR = false;
				else
				{
					// The ninth digit must be 1 to 5; any other value fails even with a correct
					// check digit.
					if (Convert.ToInt32(Adoszam.Substring(8, 1)) == 1 ||
					  Convert.ToInt32(Adoszam.Substring(8, 1)) == 2 ||
					  Convert.ToInt32(Adoszam.Substring(8, 1)) == 3 ||
					  Convert.ToInt32(Adoszam.Substring(8, 1)) == 4 ||
					  Convert.ToInt32(Adoszam.Substring(8, 1)) == 5)
					{
						// The last two digits must be one of 02–44 (the loop stops before 45), 51
						// or 55.
						StringCollection tax = new StringCollection();
						for (int i = 2; i < 45; i++)
						{
							tax.Add(i.ToString("00"));
						}
						tax.Add("55");
						tax.Add("51");
						if (!tax.Contains(Adoszam.Substring(9, 2))) AdoszamEllR = false;
					}
					else AdoszamEllR = false;
				}

			}

			return AdoszamEllR;
		} //function AdoszamEll
		public static Boolean KSHEll(String KSHSzam)
			//KSHSzam=8 karakter hosszú, utolsó 1 karaktere ellenőrző szám
		{
			Boolean KSHAdoazonEllR = true;
			int[] magicsz ={ 9, 7, 3, 1, 9, 7, 3 };
			if (KSHSzam.AllTrim().Length != 8)
				KSHAdoazonEllR = false;
			else
			{
				foreach (char c in KSHSzam)
				{
					if (c < '0' || c > '9')
					{ KSHAdoazonEllR = false; break; }
				}
			}

			if (KSHAdoazonEllR == true)
			{
				int sor = 0;
				for (int i = 0; i < 7; i++)
				{
					sor = sor + Convert.ToInt32(KSHSzam.Substring(i, 1)) * magicsz[i];
				}

				int siridx = sor % 10;
				int tag;
				// Same arithmetic as AdoszamEll, so "12345676" passes.
				if (siridx == 0) tag = 0; else tag = 10 - siridx;

				if (tag != Convert.ToInt32(KSHSzam.Substring(7, 1)))
				{
					KSHAdoazonEllR = false;
				}
			}
			return KSHAdoazonEllR;
		} //function KSHEll
		public static Boolean GiroEll(String Bankszam)
			//Bankszam::(Csak a számokat vizsgáljuk először) 16 vagy 24 karakteres számsorozat. A 8. és az utolsó karakter ellenörző számra illesztett
		{
			Boolean GiroEllR = true;
			int[] magicsz = { 9, 7, 3, 1, 9, 7, 3, 1, 9, 7, 3, 1, 9, 7, 3, 1, 9, 7, 3, 1, 9, 7, 3, 1 };
			bool alap=false;
			var bn = Bankszam.Replace("-","");
			// A 24-digit number ending in eight zeros is checked as its first 16 digits.
			if (bn.Length == 24 && bn.Substring(16,8)== "00000000") bn = bn.Substring(0, 16);
			// alap becomes true only inside this branch, so a number of any other length falls
			// into the branch below and fails unless it is empty.
			if (bn.Length == 16 || bn.Length == 24)
			{
				foreach (char c in bn)
				{
					if (c >= '0' && c <= '9')
					{ if (c > '0') alap=true; }
					else
					{
						GiroEllR = false; break;
					}

				}

			}
			// An empty number, or an all-zero one of the right length, is reported valid here
			// without any check.
			if (!alap) { GiroEllR = GiroEllR && (bn.Length == 0 || bn.Length == 16 || bn.Length == 24); }
			else  
			{ 
				if (GiroEllR == true)
				{
					int sor = 0;

					for (int i = 0; i < 7; i++)
					{
						sor = sor + Convert.ToInt32(bn.Substring(i, 1)) * magicsz[i];
					}

					int siridx = sor % 10;
					int tag;
					if (siridx == 0) tag = 0; else tag = 10 - siridx;

					if (tag != Convert.ToInt32(bn.Substring(7, 1)))
					{
						GiroEllR = false;
					}

					if (GiroEllR)
					{
						// The second block runs from index 8 up to the digit before the last, with
						// weights continuing the 9,7,3,1 cycle from magicsz[8], and its result
						// must equal the final digit.
						int e = bn.Length - 1;
						sor = 0;
						for (int i = 8; i < e; i++)
						{
							sor = sor + Convert.ToInt32(bn.Substring(i, 1)) * magicsz[i];
						}

						siridx = sor % 10;
						if (siridx == 0) tag = 0; else tag = 10 - siridx;

						if (tag != Convert.ToInt32(bn.Substring(e, 1)))
						{
							GiroEllR = false;
						}
					}
				}

			}
			return GiroEllR;
		} //function GiroEll
		public static Boolean Adoszam8Ell(String Adoszamtelj)
			//Adoszam=11 karakter hosszú, vizsgáljuk belülről, csak az első 8 karakter ellenőrzi a továbbiak nem fontosak, kell lennie, csak azt az egyet vesszük figyelembe
		{
			Boolean Adoszam8EllR = true;
			// Only the first eight characters after trimming are checked; anything after them is
			// ignored. Input shorter than eight characters makes Substring throw.
			string Adoszam8 = Adoszamtelj.Trim().Substring(0, 8);
			int[] magicsz ={9, 7, 3, 1, 9, 7, 3};

			foreach (char c in Adoszam8)
			{
				if (c < '0' || c > '9')
				{ Adoszam8EllR = false; break; }
			}

			if (Adoszam8EllR == true)
			{
				int sor = 0;

				for (int i = 0; i < 7; i++)
				{
					sor = sor + Convert.ToInt32(Adoszam8.Substring(i, 1)) * magicsz[i];
				}

				int siridx = sor % 10;
				int tag;
				if (siridx == 0) tag = 0; else tag = 10 - siridx;

				if (tag != Convert.ToInt32(Adoszam8.Substring(7, 1)))
				{
					Adoszam8EllR = false;
				}
			}
			return Adoszam8EllR;
		} //function Adoszam8Ell

	}
}
