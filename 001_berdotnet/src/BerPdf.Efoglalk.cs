/*
 * Renders two simplified-employment PDF reports through the shared m_PdfReport object. Both follow
 * the same sequence: set page options, configure the numbered row layouts in m_PdfReport.r, draw
 * rows by filling adat and calling TablazatSorRajzol, then call Veglegesit and pdfSave.
 * EfoglalkListaIr walks records grouped by DolgKod. For each employee it prints a header block,
 * one detail row per record and a total row, and it ends with either a grand total or date and
 * signature lines. EfoglalkIgazolasIr prints one certificate page per record, using company data
 * fetched once from dbclient. Both return false with a message only when saving the PDF fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using System.Windows.Controls;
using System.Windows;
namespace berdotnet
{
	public partial class BerPdf
	{
		/// <summary>
		/// The layout depends on par.EgyszerusitettFoglalkoztatasListaFajta. Value 0 gives a
		/// running register that ends in a grand total; any other value gives the certificate
		/// title, and value 1 also closes each employee with date and signature lines and starts a
		/// fresh page. Records must arrive grouped by DolgKod, because a header and fresh employee
		/// totals start whenever the code differs from the previous record. Records of one employee
		/// that are scattered through the list produce separate blocks.
		/// </summary>
		public bool EfoglalkListaIr(List<EfoglListaAdat> listaadatok, ListaParameter par, ref string _errormess)
		{
			bool result = true;
			// The message is cleared up front, so a caller reusing the variable sees an empty
			// string on success.
			_errormess = string.Empty;
			m_PdfReport.Oldaltipus = 0;
			// Page numbering is switched on here, whereas the certificate method switches it off.
			m_PdfReport.Oldalszamkell = true;
			m_PdfReport.Oldalszampos = 1;
			if (par.EgyszerusitettFoglalkoztatasListaFajta == 0)
			{
				m_PdfReport.FoFejlec.listanev = "Egyszerűsített foglalkoztatás nyilvántartás ";
			}
			else
			{
				m_PdfReport.FoFejlec.listanev = "Összesített igazolás az egyszerűsített foglalkoztatásból származó bevételekről";
			}
			m_PdfReport.FoFejlec.tablak = "dolgozo,dolgak,efoglalk";
			// Datumtol and Datumig must both have values, because reading Value on an empty
			// nullable throws InvalidOperationException. The range is added to the header's filter
			// text in the form yyyy.MM.dd-yyyy.MM.dd.
			m_PdfReport.FoFejlec.SzuroAdd(par.Datumtol.Value.ToString("yyyy.MM.dd") + "-" + par.Datumig.Value.ToString("yyyy.MM.dd"));
			// The main header is printed before any table layout is set. In list kind 1 it is
			// printed again on each new employee page.
			m_PdfReport.FoFejlecPrint(tablaelejen: true);
			// Layout 1 is the detail row. Its eleven column widths, 9+9+8+8+5×11+6+5, add up to
			// the table width of 100. Column 9 has an empty header and is always filled with an
			// empty string.
			m_PdfReport.r[1].tablaszelesseg = 100.0;
			m_PdfReport.r[1].oszlopokszama = 11;
			m_PdfReport.r[1].fontsize = 8;
			m_PdfReport.r[1].fontstyle = 0;
			m_PdfReport.r[1].fejfontstyle = 2;
			m_PdfReport.r[1].fejfontsize = 8;
			m_PdfReport.r[1].szelesseg[0] = 9.0;
			m_PdfReport.r[1].szelesseg[1] = 9.0;
			m_PdfReport.r[1].szelesseg[2] = 8.0;
			m_PdfReport.r[1].szelesseg[3] = 8.0;
			m_PdfReport.r[1].szelesseg[4] = 11.0;
			m_PdfReport.r[1].szelesseg[5] = 11.0;
			m_PdfReport.r[1].szelesseg[6] = 11.0;
			m_PdfReport.r[1].szelesseg[7] = 11.0;
			m_PdfReport.r[1].szelesseg[8] = 11.0;
			m_PdfReport.r[1].szelesseg[9] = 6.0;
			m_PdfReport.r[1].szelesseg[10] = 5.0;
			m_PdfReport.r[1].fejlecadat[0] = "Dátumtól";
			m_PdfReport.r[1].fejlecadat[1] = "Dátumig";
			m_PdfReport.r[1].fejlecadat[2] = "Naptári nap";
			m_PdfReport.r[1].fejlecadat[3] = "Ledolg. óra";
			m_PdfReport.r[1].fejlecadat[4] = "Kifizetett bevétel";
			m_PdfReport.r[1].fejlecadat[5] = "Filmipari statisztaként kifizett bevétel";
			m_PdfReport.r[1].fejlecadat[6] = "Közteher összege";
			m_PdfReport.r[1].fejlecadat[7] = "Pótlékok";
			m_PdfReport.r[1].fejlecadat[8] = "Külf. bér";
			m_PdfReport.r[1].fejlecadat[9] = "";
			m_PdfReport.r[1].fejlecadat[10] = "Kf.végz";
			m_PdfReport.r[1].fejlecalavonal = false;
			// Alignment 2 is set only on the numeric columns 2 to 8; the date columns and the
			// yes/no column keep their default.
			m_PdfReport.r[1].igazitas[2] = 2;
			m_PdfReport.r[1].igazitas[3] = 2;
			m_PdfReport.r[1].igazitas[4] = 2;
			m_PdfReport.r[1].igazitas[5] = 2;
			m_PdfReport.r[1].igazitas[6] = 2;
			m_PdfReport.r[1].igazitas[7] = 2;
			m_PdfReport.r[1].igazitas[8] = 2;
			// Layout 4 is the totals row, used for both employee and grand totals. Its first
			// column is 18 wide and its second is 0, so the label takes the space of the two
			// 9-wide date columns of layout 1. Columns 2 to 8 keep the widths of layout 1, so
			// totals line up under the detail values.
			m_PdfReport.r[4].tablaszelesseg = 100.0;
			m_PdfReport.r[4].oszlopokszama = 9;
			m_PdfReport.r[4].fontsize = 8;
			m_PdfReport.r[4].fontstyle = 2;
			m_PdfReport.r[4].fejfontstyle = 2;
			m_PdfReport.r[4].fejfontsize = 8;
			m_PdfReport.r[4].szelesseg[0] = 18.0;
			m_PdfReport.r[4].szelesseg[1] = 0.0;
			m_PdfReport.r[4].szelesseg[2] = 8.0;
			m_PdfReport.r[4].szelesseg[3] = 8.0;
			m_PdfReport.r[4].szelesseg[4] = 11.0;
			m_PdfReport.r[4].szelesseg[5] = 11.0;
			m_PdfReport.r[4].szelesseg[6] = 11.0;
			m_PdfReport.r[4].szelesseg[7] = 11.0;
			m_PdfReport.r[4].szelesseg[8] = 11.0;
			m_PdfReport.r[4].szelesseg[9] = 11.0;
			m_PdfReport.r[4].fejlecadat[0] = "";
			m_PdfReport.r[4].fejlecadat[1] = "";
			m_PdfReport.r[4].fejlecadat[2] = "";
			m_PdfReport.r[4].fejlecadat[3] = "";
			m_PdfReport.r[4].fejlecadat[4] = "";
			m_PdfReport.r[4].fejlecadat[5] = "";
			m_PdfReport.r[4].fejlecadat[6] = "";
			m_PdfReport.r[4].fejlecadat[7] = "";
			m_PdfReport.r[4].fejlecadat[8] = "";
			m_PdfReport.r[4].fejlecadat[9] = "";
			m_PdfReport.r[4].fejlecalavonal = false;
			m_PdfReport.r[4].igazitas[2] = 2;
			m_PdfReport.r[4].igazitas[3] = 2;
			m_PdfReport.r[4].igazitas[4] = 2;
			m_PdfReport.r[4].igazitas[5] = 2;
			m_PdfReport.r[4].igazitas[6] = 2;
			m_PdfReport.r[4].igazitas[7] = 2;
			m_PdfReport.r[4].igazitas[8] = 2;
			// Layout 2 is a single full-width column, used for the employee header lines and for
			// remarks.
			m_PdfReport.r[2].tablaszelesseg = 100.0;
			m_PdfReport.r[2].oszlopokszama = 1;
			m_PdfReport.r[2].fontsize = 8;
			m_PdfReport.r[2].fontstyle = 0;
			m_PdfReport.r[2].fejfontstyle = 2;
			m_PdfReport.r[2].fejfontsize = 8;
			m_PdfReport.r[2].szelesseg[0] = 100.0;
			// Layout 3 splits the width into two halves and carries the date, stamp and signature
			// lines.
			m_PdfReport.r[3].tablaszelesseg = 100.0;
			m_PdfReport.r[3].oszlopokszama = 2;
			m_PdfReport.r[3].fontsize = 8;
			m_PdfReport.r[3].fontstyle = 0;
			m_PdfReport.r[3].fejfontstyle = 2;
			m_PdfReport.r[3].fejfontsize = 8;
			m_PdfReport.r[3].szelesseg[0] = 50.0;
			m_PdfReport.r[3].szelesseg[1] = 50.0;
			m_PdfReport.r[3].igazitas[0] = 1;
			m_PdfReport.r[3].igazitas[1] = 1;
			m_PdfReport.r[5].tablaszelesseg = 60.0;
			m_PdfReport.r[5].oszlopokszama = 2;
			m_PdfReport.r[5].fontsize = 8;
			m_PdfReport.r[5].fontstyle = 0;
			m_PdfReport.r[5].fejfontstyle = 2;
			m_PdfReport.r[5].fejfontsize = 8;
			m_PdfReport.r[5].szelesseg[0] = 30.0;
			m_PdfReport.r[5].szelesseg[1] = 30.0;
			m_PdfReport.r[5].igazitas[1] = 2;
			// aktdolgkod holds the DolgKod of the block being printed. elsodolgozo stays true
			// until the first block opens, so no total row is drawn before it, and an empty list
			// gets only the main header before saving. ujdolgozo marks the first detail row after
			// a header block.
			int aktdolgkod = 0;
			bool elsodolgozo = true;
			bool ujdolgozo = false;
			// The dolg* variables total the current employee and are reset at each block change.
			// The ossz* variables total the whole list and are never reset, although only list
			// kind 0 prints them.
			double dolgnapok = 0.0;
			double dolgorak = 0.0;
			double dolgkifiz = 0.0;
			double dolgstatiszta = 0.0;
			double dolgkozteher = 0.0;
			double dolgpotlek = 0.0;
			double dolgnber = 0.0;
			double osszorak = 0.0;
			double osszkifiz = 0.0;
			double osszstatiszta = 0.0;
			double osszkozteher = 0.0;
			double osszpotlek = 0.0;
			double osszncber = 0.0;
			double ossznapok = 0.0;
			using (List<EfoglListaAdat>.Enumerator enumerator = listaadatok.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					EfoglListaAdat last = enumerator.Current;
					// When DolgKod changes, the previous employee's block is closed with its total
					// row first; then the employee totals are reset and the new header is printed.
					if (aktdolgkod != last.DolgKod)
					{
						if (!elsodolgozo)
						{
							m_PdfReport.r[4].adat[0] = "Összesen:";
							m_PdfReport.r[4].adat[1] = "";
							m_PdfReport.r[4].adat[2] = dolgnapok.ToString("#0");
							// Hours show no decimals when whole and two otherwise, so 16.0 becomes
							// "16" and 7.5 becomes "7.50".
							m_PdfReport.r[4].adat[3] = ((Math.Truncate(dolgorak) == dolgorak) ? ((decimal)dolgorak).ToString("#0") : ((decimal)dolgorak).ToString("#0.00"));
							// Amounts are converted to decimal and formatted with "#,##0", which
							// rounds to whole units and inserts the current culture's group
							// separator. For example, 12345.6 gives 12,346 with a comma separator.
							m_PdfReport.r[4].adat[4] = ((decimal)dolgkifiz).ToString("#,##0");
							m_PdfReport.r[4].adat[5] = ((decimal)dolgstatiszta).ToString("#,##0");
							m_PdfReport.r[4].adat[6] = ((decimal)dolgkozteher).ToString("#,##0");
							m_PdfReport.r[4].adat[7] = ((decimal)dolgpotlek).ToString("#,##0");
							m_PdfReport.r[4].adat[8] = ((decimal)dolgnber).ToString("#,##0");
							m_PdfReport.r[4].adat[9] = "";
							m_PdfReport.TablazatSorRajzol(4);
							// In list kind 1 the block ends with date, stamp and signature rows,
							// and the next employee starts on a new page under a reprinted main
							// header. Other kinds leave only a 30-unit gap.
							if (par.EgyszerusitettFoglalkoztatasListaFajta == 1)
							{
								m_PdfReport.Soremeles(20.0);
								m_PdfReport.r[3].adat[0] = "Kelt:____________________________" + DateTime.Today.ToString("yyyy.MM.dd");
								m_PdfReport.r[3].adat[1] = "";
								m_PdfReport.TablazatSorRajzol(3);
								m_PdfReport.Soremeles(30.0);
								m_PdfReport.r[3].adat[0] = "";
								m_PdfReport.r[3].adat[1] = "P.H. __________________________________________________";
								m_PdfReport.TablazatSorRajzol(3);
								m_PdfReport.r[3].adat[0] = "";
								m_PdfReport.r[3].adat[1] = "Az igazolás kiállítójának aláírása";
								m_PdfReport.TablazatSorRajzol(3);
								m_PdfReport.Ujoldal();
								m_PdfReport.FoFejlecPrint(tablaelejen: true);
							}
							else
							{
								m_PdfReport.Soremeles(30.0);
							}
						}
						elsodolgozo = false;
						aktdolgkod = last.DolgKod;
						// Totals are zeroed only after the previous total row has been drawn;
						// resetting them earlier would print zeros in that row.
						dolgorak = 0.0;
						dolgnapok = 0.0;
						dolgkifiz = 0.0;
						dolgkozteher = 0.0;
						dolgpotlek = 0.0;
						dolgnber = 0.0;
						dolgstatiszta = 0.0;
						m_PdfReport.r[2].adat[0] = "Név: " + last.DolgNev + "    Adószám: " + last.DolgAdoszam;
						m_PdfReport.TablazatSorRajzol(2);
						// The jelleg label is looked up by code in prgvar.EgyszeruFoglJelleg. With
						// no match, FirstOrDefault yields null, which string concatenation treats
						// as empty, so only the caption is printed. Cast throws if the collection
						// holds elements of another type.
						m_PdfReport.r[2].adat[0] = "Egyszerűsített foglalkoztatás jellege: " + (from j in prgvar.EgyszeruFoglJelleg.Cast<KodTablaStringClass>()
							where j.Kod == last.EfoglJelleg
							select j.Nev).FirstOrDefault();
						m_PdfReport.TablazatSorRajzol(2);
						m_PdfReport.r[2].adat[0] = "Lakcím: " + last.Cim;
						m_PdfReport.TablazatSorRajzol(2);
						m_PdfReport.Soremeles(10.0);
						m_PdfReport.Soremeles(10.0);
						ujdolgozo = true;
					}
					m_PdfReport.r[1].adat[0] = last.EfoglTol.ToString("yyyy.MM.dd");
					m_PdfReport.r[1].adat[1] = last.EfoglIg.ToString("yyyy.MM.dd");
					m_PdfReport.r[1].adat[2] = last.Napokszama.ToString("#0");
					m_PdfReport.r[1].adat[3] = ((Math.Truncate(last.EfoglOra) == last.EfoglOra) ? ((decimal)last.EfoglOra).ToString("#0") : ((decimal)last.EfoglOra).ToString("#0.00"));
					// Columns 4 and 5 are mutually exclusive. A record with EfoglJelleg "07" shows
					// its KifizNetto in column 5 and 0 in column 4, and any other code does the
					// reverse. The running totals below follow the same split.
					m_PdfReport.r[1].adat[4] = ((last.EfoglJelleg == "07") ? "0" : ((decimal)last.KifizNetto).ToString("#,##0"));
					m_PdfReport.r[1].adat[5] = ((last.EfoglJelleg == "07") ? ((decimal)last.KifizNetto).ToString("#,##0") : "0");
					m_PdfReport.r[1].adat[6] = ((decimal)last.Kozteher).ToString("#,##0");
					m_PdfReport.r[1].adat[7] = ((decimal)last.Potlek).ToString("#,##0");
					m_PdfReport.r[1].adat[8] = ((decimal)last.Nber).ToString("#,##0");
					m_PdfReport.r[1].adat[9] = "";
					m_PdfReport.r[1].adat[10] = ((last.KfVegz == 1) ? "Igen" : "Nem");
					// ujdolgozo is true only for the first detail row after a header block and is
					// cleared right after this draw.
					m_PdfReport.TablazatSorRajzol(1, ujdolgozo);
					// A remark row is drawn only when Megj contains visible text.
					if (!string.IsNullOrWhiteSpace(last.Megj))
					{
						m_PdfReport.r[2].adat[0] = "    Megjegyzés:" + last.Megj;
						m_PdfReport.TablazatSorRajzol(2);
					}
					ujdolgozo = false;
					dolgorak += last.EfoglOra;
					dolgnapok += last.Napokszama;
					if (last.EfoglJelleg != "07")
					{
						dolgkifiz += last.KifizNetto;
						osszkifiz += last.KifizNetto;
					}
					else
					{
						dolgstatiszta += last.KifizNetto;
						osszstatiszta += last.KifizNetto;
					}
					dolgkozteher += last.Kozteher;
					dolgpotlek += last.Potlek;
					dolgnber += last.Nber;
					osszorak += last.EfoglOra;
					ossznapok += (double)last.Napokszama;
					osszkozteher += last.Kozteher;
					osszpotlek += last.Potlek;
					osszncber += last.Nber;
				}
			}
			// After the loop the last employee's block is still open, so its total row is drawn
			// here. The step is skipped when the list was empty.
			if (!elsodolgozo)
			{
				m_PdfReport.r[4].adat[0] = "Összesen:";
				m_PdfReport.r[4].adat[1] = "";
				m_PdfReport.r[4].adat[2] = dolgnapok.ToString("#0");
				m_PdfReport.r[4].adat[3] = ((Math.Truncate((decimal)dolgorak) == (decimal)dolgorak) ? ((decimal)dolgorak).ToString("#0") : ((decimal)dolgorak).ToString("#0.00"));
				m_PdfReport.r[4].adat[4] = ((decimal)dolgkifiz).ToString("#,##0");
				m_PdfReport.r[4].adat[5] = ((decimal)dolgstatiszta).ToString("#,##0");
				m_PdfReport.r[4].adat[6] = ((decimal)dolgkozteher).ToString("#,##0");
				m_PdfReport.r[4].adat[7] = ((decimal)dolgpotlek).ToString("#,##0");
				m_PdfReport.r[4].adat[8] = ((decimal)dolgnber).ToString("#,##0");
				m_PdfReport.r[4].adat[9] = "";
				m_PdfReport.TablazatSorRajzol(4);
				// List kind 0 adds a grand total row built from the ossz* sums. Every other kind
				// closes the last block with date, stamp and signature rows, but unlike the
				// in-loop case it starts no new page.
				if (par.EgyszerusitettFoglalkoztatasListaFajta == 0)
				{
					m_PdfReport.Soremeles(20.0);
					m_PdfReport.r[4].adat[0] = "Mind összesen:";
					m_PdfReport.r[4].adat[1] = "";
					m_PdfReport.r[4].adat[2] = ossznapok.ToString("#0");
					m_PdfReport.r[4].adat[3] = ((Math.Truncate((decimal)osszorak) == (decimal)osszorak) ? ((decimal)osszorak).ToString("#0") : ((decimal)osszorak).ToString("#0.00"));
					m_PdfReport.r[4].adat[4] = ((decimal)osszkifiz).ToString("#,##0");
					m_PdfReport.r[4].adat[5] = ((decimal)osszstatiszta).ToString("#,##0");
					m_PdfReport.r[4].adat[6] = ((decimal)osszkozteher).ToString("#,##0");
					m_PdfReport.r[4].adat[7] = ((decimal)osszpotlek).ToString("#,##0");
					m_PdfReport.r[4].adat[8] = ((decimal)osszncber).ToString("#,##0");
					m_PdfReport.r[4].adat[9] = "";
					m_PdfReport.TablazatSorRajzol(4);
				}
				else
				{
					m_PdfReport.Soremeles(20.0);
					m_PdfReport.r[3].adat[0] = "Kelt:____________________________" + DateTime.Today.ToString("yyyy.MM.dd");
					m_PdfReport.r[3].adat[1] = "";
					m_PdfReport.TablazatSorRajzol(3);
					m_PdfReport.Soremeles(30.0);
					m_PdfReport.r[3].adat[0] = "";
					m_PdfReport.r[3].adat[1] = "P.H. __________________________________________________";
					m_PdfReport.TablazatSorRajzol(3);
					m_PdfReport.r[3].adat[0] = "";
					m_PdfReport.r[3].adat[1] = "Az igazolás kiállítójának aláírása";
					m_PdfReport.TablazatSorRajzol(3);
				}
			}
			// Veglegesit is called and kellsave is set before pdfSave. The byte array is passed by
			// ref, and only the boolean result decides the return value and the error message.
			m_PdfReport.Veglegesit();
			m_PdfReport.kellsave = true;
			byte[] pdfstream = new byte[1];
			if (!m_PdfReport.pdfSave(ref pdfstream))
			{
				result = false;
				_errormess = "Hiba történt a Pdf mentése közben.";
			}
			return result;
		}
		/// <summary>
		/// Prints one certificate page per record, without page numbers. Each page shows the
		/// issuer's data, the person's data, the amounts, period, day counts and public charge,
		/// then date, stamp and signature rows, footnotes and an information text. Records are not
		/// grouped, so two records of one person give two pages, and an empty list draws nothing
		/// before saving.
		/// </summary>
		public bool EfoglalkIgazolasIr(List<EfoglListaAdat> listaadatok, ListaParameter par, ref string _errormess)
		{
			bool result = true;
			_errormess = string.Empty;
			m_PdfReport.Oldaltipus = 0;
			m_PdfReport.Oldalszamkell = false;
			// Layouts 1 and 3 start with a 5-wide column that this method never fills; it indents
			// the values under the numbered section captions drawn with layout 2. The widths of
			// each layout add up to 100.
			m_PdfReport.r[1].tablaszelesseg = 100.0;
			m_PdfReport.r[1].oszlopokszama = 3;
			m_PdfReport.r[1].fontsize = 10;
			m_PdfReport.r[1].fontstyle = 0;
			m_PdfReport.r[1].fejfontstyle = 2;
			m_PdfReport.r[1].fejfontsize = 8;
			m_PdfReport.r[1].szelesseg[0] = 5.0;
			m_PdfReport.r[1].szelesseg[1] = 25.0;
			m_PdfReport.r[1].szelesseg[2] = 70.0;
			m_PdfReport.r[2].tablaszelesseg = 100.0;
			m_PdfReport.r[2].oszlopokszama = 1;
			m_PdfReport.r[2].fontsize = 10;
			m_PdfReport.r[2].fontstyle = 0;
			m_PdfReport.r[2].fejfontstyle = 2;
			m_PdfReport.r[2].fejfontsize = 8;
			m_PdfReport.r[2].szelesseg[0] = 100.0;
			m_PdfReport.r[3].tablaszelesseg = 100.0;
			m_PdfReport.r[3].oszlopokszama = 4;
			m_PdfReport.r[3].fontsize = 10;
			m_PdfReport.r[3].fontstyle = 0;
			m_PdfReport.r[3].fejfontstyle = 2;
			m_PdfReport.r[3].fejfontsize = 8;
			m_PdfReport.r[3].szelesseg[0] = 5.0;
			m_PdfReport.r[3].szelesseg[1] = 50.0;
			m_PdfReport.r[3].szelesseg[2] = 35.0;
			m_PdfReport.r[3].szelesseg[3] = 10.0;
			// Only value column 2 of layout 3 gets alignment 2; column 3, 10 wide, is never filled
			// here.
			m_PdfReport.r[3].igazitas[2] = 2;
			m_PdfReport.r[4].tablaszelesseg = 100.0;
			m_PdfReport.r[4].oszlopokszama = 2;
			m_PdfReport.r[4].fontsize = 8;
			m_PdfReport.r[4].fontstyle = 0;
			m_PdfReport.r[4].fejfontstyle = 2;
			m_PdfReport.r[4].fejfontsize = 8;
			m_PdfReport.r[4].szelesseg[0] = 50.0;
			m_PdfReport.r[4].szelesseg[1] = 50.0;
			m_PdfReport.r[4].igazitas[0] = 1;
			m_PdfReport.r[4].igazitas[1] = 1;
			// Layout 5 prints the three centred title rows in size 12. Layout 6 holds the
			// footnotes and the information heading, and its font size is switched between those
			// rows.
			m_PdfReport.r[5].tablaszelesseg = 100.0;
			m_PdfReport.r[5].oszlopokszama = 1;
			m_PdfReport.r[5].fontsize = 12;
			m_PdfReport.r[5].fontstyle = 2;
			m_PdfReport.r[5].fejfontstyle = 2;
			m_PdfReport.r[5].fejfontsize = 8;
			m_PdfReport.r[5].szelesseg[0] = 100.0;
			m_PdfReport.r[5].igazitas[0] = 1;
			m_PdfReport.r[6].tablaszelesseg = 100.0;
			m_PdfReport.r[6].oszlopokszama = 1;
			m_PdfReport.r[6].fontsize = 7;
			m_PdfReport.r[6].fontstyle = 0;
			m_PdfReport.r[6].fejfontstyle = 2;
			m_PdfReport.r[6].fejfontsize = 8;
			m_PdfReport.r[6].szelesseg[0] = 100.0;
			// Company data and the address built from ceg_telephely through CimXmlbol and
			// CimtipusToString are fetched once, before the loop, and reused on every page.
			Bceg bcegAdatForList = dbclient.GetBcegAdatForList();
			string cegcim = dbclient.CimtipusToString(dbclient.CimXmlbol(bcegAdatForList.ceg_telephely));
			bool elsooldal = true;
			foreach (EfoglListaAdat item in listaadatok)
			{
				// Ujoldal is called before every record except the first, so no empty page follows
				// the last record.
				if (!elsooldal)
				{
					m_PdfReport.Ujoldal();
				}
				m_PdfReport.Soremeles(30.0);
				m_PdfReport.r[5].adat[0] = "Igazolás";
				m_PdfReport.TablazatSorRajzol(5);
				m_PdfReport.r[5].adat[0] = "az egyszerűsített foglalkoztatásból";
				m_PdfReport.TablazatSorRajzol(5);
				m_PdfReport.r[5].adat[0] = "származó bevételről";
				m_PdfReport.TablazatSorRajzol(5);
				m_PdfReport.Soremeles(30.0);
				m_PdfReport.r[2].adat[0] = "1. Az igazolás kiállítójának";
				m_PdfReport.TablazatSorRajzol(2);
				m_PdfReport.r[1].adat[1] = "1.1. neve";
				m_PdfReport.r[1].adat[2] = bcegAdatForList.ceg_nev;
				m_PdfReport.TablazatSorRajzol(1);
				m_PdfReport.r[1].adat[1] = "1.2. adószáma";
				m_PdfReport.r[1].adat[2] = bcegAdatForList.ceg_adoszam;
				m_PdfReport.TablazatSorRajzol(1);
				m_PdfReport.r[1].adat[1] = "1.3. címe";
				m_PdfReport.r[1].adat[2] = cegcim;
				m_PdfReport.TablazatSorRajzol(1);
				m_PdfReport.Soremeles(30.0);
				m_PdfReport.r[2].adat[0] = "2. A magánszemély";
				m_PdfReport.TablazatSorRajzol(2);
				m_PdfReport.r[1].adat[1] = "2.1. neve";
				m_PdfReport.r[1].adat[2] = item.DolgNev;
				m_PdfReport.TablazatSorRajzol(1);
				m_PdfReport.r[1].adat[1] = "2.2. adóazonosító jele";
				m_PdfReport.r[1].adat[2] = item.DolgAdoszam;
				m_PdfReport.TablazatSorRajzol(1);
				m_PdfReport.r[1].adat[1] = "2.3. lakóhelye";
				m_PdfReport.r[1].adat[2] = item.Cim;
				m_PdfReport.TablazatSorRajzol(1);
				m_PdfReport.Soremeles(30.0);
				m_PdfReport.r[2].adat[0] = "3. Az egyszerűsített foglalkoztatással összefüggő adatok";
				m_PdfReport.TablazatSorRajzol(2);
				m_PdfReport.r[3].adat[1] = "3.1. A magánszemély részére kifizetett bevétel*";
				// For codes other than "07", item 3.1 shows KifizNetto + Potlek + Nber and item
				// 3.3 shows 0. For "07" the sum moves to 3.3, 3.1 shows 0 and 3.2 gets an X.
				// Unlike the list, the amount includes Potlek and Nber, and each double is
				// converted to decimal before adding, so 10000 + 2000 + 500 prints 12,500.
				if (item.EfoglJelleg != "07")
				{
					m_PdfReport.r[3].adat[2] = ((decimal)item.KifizNetto + (decimal)item.Potlek + (decimal)item.Nber).ToString("#,##0");
				}
				else
				{
					m_PdfReport.r[3].adat[2] = "0";
				}
				m_PdfReport.TablazatSorRajzol(3);
				m_PdfReport.r[3].adat[1] = "3.2. Filmipari statisztaként végzett tevékenységre tekintettel történt kifizetés";
				if (item.EfoglJelleg == "07")
				{
					m_PdfReport.r[3].adat[2] = "X";
				}
				else
				{
					m_PdfReport.r[3].adat[2] = "";
				}
				m_PdfReport.TablazatSorRajzol(3);
				m_PdfReport.r[3].adat[1] = "3.3. A magánszemély részére a filmipari statisztaként végzett tevékenységre tekintettel fizetett bevétel**";
				if (item.EfoglJelleg == "07")
				{
					m_PdfReport.r[3].adat[2] = ((decimal)item.KifizNetto + (decimal)item.Potlek + (decimal)item.Nber).ToString("#,##0");
				}
				else
				{
					m_PdfReport.r[3].adat[2] = "0";
				}
				m_PdfReport.TablazatSorRajzol(3);
				m_PdfReport.r[3].adat[1] = "3.4. Az egyszerűsített foglalkoztatással érintett időszak";
				m_PdfReport.r[3].adat[2] = item.EfoglTol.ToString("yyyy.MM.dd") + " - " + item.EfoglIg.ToString("yyyy.MM.dd");
				m_PdfReport.TablazatSorRajzol(3);
				m_PdfReport.r[3].adat[1] = "3.5. Az egyszerűsített foglalkoztatás naptári napjainak száma";
				m_PdfReport.r[3].adat[2] = item.Napokszama.ToString("#0");
				m_PdfReport.TablazatSorRajzol(3);
				// Item 3.6 is split over two rows, and the KozepfokuNapok count appears on the
				// second.
				m_PdfReport.r[3].adat[1] = "3.6. 3.5-ból a legalább középfokú végzettséget vagy középfokú szakképzettséget";
				m_PdfReport.r[3].adat[2] = "";
				m_PdfReport.TablazatSorRajzol(3);
				m_PdfReport.r[3].adat[1] = "igénylő foglalkoztatás napjainak száma";
				m_PdfReport.r[3].adat[2] = item.KozepfokuNapok.ToString("#0");
				m_PdfReport.TablazatSorRajzol(3);
				m_PdfReport.r[3].adat[1] = "3.7. A megfizetett köztehet összege***";
				m_PdfReport.r[3].adat[2] = ((decimal)item.Kozteher).ToString("#,##0");
				m_PdfReport.TablazatSorRajzol(3);
				m_PdfReport.Soremeles(20.0);
				m_PdfReport.r[4].adat[0] = "Kelt:____________________________" + DateTime.Today.ToString("yyyy.MM.dd");
				m_PdfReport.r[4].adat[1] = "";
				m_PdfReport.TablazatSorRajzol(4);
				m_PdfReport.Soremeles(30.0);
				m_PdfReport.r[4].adat[0] = "";
				m_PdfReport.r[4].adat[1] = "P.H. __________________________________________________";
				m_PdfReport.TablazatSorRajzol(4);
				m_PdfReport.r[4].adat[0] = "";
				m_PdfReport.r[4].adat[1] = "Az igazolás kiállítójának aláírása";
				m_PdfReport.TablazatSorRajzol(4);
				m_PdfReport.Soremeles(20.0);
				// Each page leaves layout 6 at size 12 for the information heading, so it is set
				// back to 8 before the footnotes.
				m_PdfReport.r[6].fontsize = 8;
				m_PdfReport.r[6].adat[0] = "*A 3.1.sorban nem szerepel a filmipari statisztaként végzett alkalmi munkából származó bevétel";
				m_PdfReport.TablazatSorRajzol(6);
				m_PdfReport.r[6].adat[0] = "**A 3.3. sorban szereplő filmipari statisztaként végzett alkalmi munkából származó bevételből nem kell jövedelmet megállapítani, és a személyijövedelemadó-bevalláson sem kell szerepeltetni.";
				m_PdfReport.TablazatSorRajzol(6);
				m_PdfReport.r[6].adat[0] = "***A 3.7. nem minősül levont személyijövedelemadó-előlegnek, azt a személyijövedelmadó-bevallásban szerepeltetni nem lehet.";
				m_PdfReport.TablazatSorRajzol(6);
				m_PdfReport.Soremeles(40.0);
				m_PdfReport.r[6].fontsize = 12;
				m_PdfReport.r[6].adat[0] = "Tájékoztató";
				m_PdfReport.TablazatSorRajzol(6);
				m_PdfReport.Soremeles(10.0);
				// The information text is pre-broken into five full-width rows of layout 2,
				// because each row is drawn as one cell.
				m_PdfReport.r[2].adat[0] = "Az egyszerűsített foglalkoztatásból származó bevételből a magánszemélynek nem kell jövedelmet megállapítania és ";
				m_PdfReport.TablazatSorRajzol(2);
				m_PdfReport.r[2].adat[0] = "személyijövedelemadó-bevallást benyújtania, ha a bevétel nem haladja meg az egyszerűsített foglalkoztatás naptári ";
				m_PdfReport.TablazatSorRajzol(2);
				m_PdfReport.r[2].adat[0] = "napjainak száma és az adóév első napján hatályos kötelező legkisebb munkabér (minimálbér) vagy - ha a magánszemély";
				m_PdfReport.TablazatSorRajzol(2);
				m_PdfReport.r[2].adat[0] = "részére alapbérként, illetve teljesítménybérként legalább a garantált bérminimum 87 százaléka jár -a garantált bérminimum";
				m_PdfReport.TablazatSorRajzol(2);
				m_PdfReport.r[2].adat[0] = "napi bérként meghatározott összege 130 százalékának szorzatát (mentesített keretösszeg).";
				m_PdfReport.TablazatSorRajzol(2);
				elsooldal = false;
			}
			// The finishing step is the same as in the list method: a failed save is the only path
			// that returns false.
			m_PdfReport.Veglegesit();
			m_PdfReport.kellsave = true;
			byte[] pdfstream = new byte[1];
			if (!m_PdfReport.pdfSave(ref pdfstream))
			{
				result = false;
				_errormess = "Hiba történt a Pdf mentése közben.";
			}
			return result;
		}
	}
}
