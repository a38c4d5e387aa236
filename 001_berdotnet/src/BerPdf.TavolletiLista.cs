/*
 * Builds a PDF check report of absence-pay allowances, one block per worker in the list, and saves
 * it with the shared m_PdfReport object. Page and font settings and the column settings for r[1]
 * to r[5] are fixed first, then the main header and TavolletiEllenorzoFejlecIr are written. For
 * each worker the code prints identity rows, then the allowance rows and decides which of them
 * count toward the allowance total. It then prints the hour or day rows that sum to a divisor, and
 * shows the total divided by that divisor. Finalizing and saving happen once after the loop, and
 * the save result sets the return value and the error message.
 */
using System;
using System.Collections.Generic;

namespace berdotnet {
	public partial class BerPdf {

		/// <summary>
		/// Returns true when the PDF is saved, and false with a Hungarian error text in _errormess
		/// otherwise. par.TavolletiDatum must have a value, because .Value on an empty Nullable
		/// throws InvalidOperationException. The year of that date picks between two rule sets
		/// further down.
		/// </summary>
		public bool TavolletiListaIr(List<TavolletiListaAdat> listaadatok, TavolletiHonapok tavho, ListaParameter par, ref string _errormess) {
			bool Ok = true;
			// Cleared at the start, so a successful run leaves the message empty.
			_errormess = string.Empty;
			int evjel;

			// The year decides three things: whether codes 1016 and 1017 are divided down, whether
			// the second block counts hours with two decimals or days as whole numbers, and which
			// labels are printed.
			evjel = par.TavolletiDatum.Value.Year;
			// Page and font settings have to be set before FoFejlecPrint draws the main header.
			m_PdfReport.Oldaltipus = 1;
			m_PdfReport.Oldalszamkell = true;
			m_PdfReport.Oldalszampos = 2;
			m_PdfReport.Fonttipus = 1;
			m_PdfReport.FoFejlec.listanev = "Távolléti díj ellenőrző lista";
			m_PdfReport.FoFejlec.tablak = "szamsor, szfej,epotlek";
			m_PdfReport.FoFejlec.SzuroAdd("Távolléti díj számolásának dátuma:" + par.TavolletiDatum.Value.ToString("yyyy.MM.dd"));
			// The main header is drawn once here and again after every page break made between
			// workers.
			m_PdfReport.FoFejlecPrint(true);
			// r[1] gets ten columns, filled below as code, name, six period values, row sum and
			// the MF/NF/TF flag in adat[0] to adat[9].
			m_PdfReport.r[1].fontsize = 8;
			m_PdfReport.r[1].fejfontstyle = 2;
			m_PdfReport.r[1].fejfontsize = 8;
			m_PdfReport.r[1].fejlecalavonal = true;
			m_PdfReport.r[1].fejlecujoldalon = true;
			m_PdfReport.r[1].oszlopokszama = 10;
			m_PdfReport.r[1].tablaszelesseg = 100;
			m_PdfReport.r[1].balmargo = 0.0;
			// r[2] has four columns and holds label/value pairs, such as the worker's identity
			// rows and the "Órák:" or "Napok:" headings.
			m_PdfReport.r[2].fontsize = 8;
			m_PdfReport.r[2].oszlopokszama = 4;
			m_PdfReport.r[2].tablaszelesseg = 100;
			m_PdfReport.r[2].balmargo = 0.0;
			m_PdfReport.r[2].szelesseg[0] = 15;
			m_PdfReport.r[2].szelesseg[1] = 35;
			m_PdfReport.r[2].szelesseg[2] = 15;
			m_PdfReport.r[2].szelesseg[3] = 45;
			// r[3] has three columns and holds single labelled results such as "Összesen",
			// "Osztószám" and the per-unit amount.
			m_PdfReport.r[3].fontsize = 9;
			m_PdfReport.r[3].fontstyle = 2;
			m_PdfReport.r[3].oszlopokszama = 3;
			m_PdfReport.r[3].tablaszelesseg = 100;
			m_PdfReport.r[3].balmargo = 0.0;
			m_PdfReport.r[3].szelesseg[0] = 85;
			m_PdfReport.r[3].szelesseg[1] = 10;
			m_PdfReport.r[3].szelesseg[2] = 5;
			m_PdfReport.r[3].igazitas[0] = 2;
			m_PdfReport.r[3].igazitas[1] = 2;
			// r[4] is a single column that holds the MF/NF/TF legend.
			m_PdfReport.r[4].fontsize = 8;
			m_PdfReport.r[4].fontstyle = 1;
			m_PdfReport.r[4].oszlopokszama = 1;
			m_PdfReport.r[4].tablaszelesseg = 100;
			m_PdfReport.r[4].balmargo = 0.0;
			m_PdfReport.r[4].szelesseg[0] = 100;
			m_PdfReport.r[4].igazitas[0] = 2;
			// r[5] is a single column with igazitas 0, and it holds the long explanatory
			// paragraphs.
			m_PdfReport.r[5].fontsize = 8;
			m_PdfReport.r[5].fontstyle = 1;
			m_PdfReport.r[5].oszlopokszama = 1;
			m_PdfReport.r[5].tablaszelesseg = 100;
			m_PdfReport.r[5].balmargo = 0.0;
			m_PdfReport.r[5].szelesseg[0] = 100;
			m_PdfReport.r[5].igazitas[0] = 0;
			// Called after all layouts are set and before any worker block is written.
			TavolletiEllenorzoFejlecIr(tavho);

			// Stays true until the first worker's block is finished, so no separator or page break
			// is drawn before the first worker.
			bool elsolap = true;
			bool pkiirt;
			byte[] fajl;

			foreach (TavolletiListaAdat adatsor in listaadatok) {
				// Between workers, DolgAlkUjLap == 1 starts a new page and reprints the main
				// header; any other value draws a 10-unit gap and a horizontal line instead.
				if (!elsolap) {
					if (par.DolgAlkUjLap == 1) {
						m_PdfReport.Ujoldal();
						m_PdfReport.FoFejlecPrint(true);
					} else {
						m_PdfReport.Soremeles(10);
						m_PdfReport.Vonalrajzol(0.0, 100.0);
					}
				}
				// Dolgozó adatainak kiírása
				m_PdfReport.r[2].adat[0] = "Dolgozó neve:";
				m_PdfReport.r[2].adat[1] = adatsor.DolgNev;
				m_PdfReport.r[2].adat[2] = "Alkalmazás mód:";
				m_PdfReport.r[2].adat[3] = adatsor.AlkMegnev;
				m_PdfReport.TablazatSorRajzol(2, false);

				m_PdfReport.r[2].adat[0] = "Adószám:";
				m_PdfReport.r[2].adat[1] = adatsor.DolgAdoszam;
				m_PdfReport.r[2].adat[2] = "Belépés dátuma:";
				m_PdfReport.r[2].adat[3] = adatsor.BelepDat.ToString("yyyy.MM.dd");
				m_PdfReport.TablazatSorRajzol(2, false);

				m_PdfReport.r[2].adat[0] = "Törzsszám:";
				m_PdfReport.r[2].adat[1] = adatsor.Torzsszam;
				m_PdfReport.r[2].adat[2] = "Szervezeti egység:";
				m_PdfReport.r[2].adat[3] = adatsor.SzervNev;
				m_PdfReport.TablazatSorRajzol(2, false);
				// The legend explaining the flag column is printed only when the worker has at
				// least one allowance row.
				if (adatsor.Potlekok.Count > 0) {
					m_PdfReport.r[4].adat[0] = "MF: Mindig figyelembe veszi   NF: " +
						"Nem veszi figyelembe  TF: Törvény szerint veszi figyelembe";
					m_PdfReport.TablazatSorRajzol(4, false);
				}
				m_PdfReport.Vonalrajzol(0.0, 100.0);
				m_PdfReport.Soremeles(2.0);

				// These accumulators start at zero for every worker. Ertek1 to Ertek6 hold the
				// counted per-column sums, Osszeg holds the counted grand sum, and Sor holds the
				// current row's sum.
				double Sor = 0.0;
				double Ertek1 = 0.0;
				double Ertek2 = 0.0;
				double Ertek3 = 0.0;
				double Ertek4 = 0.0;
				double Ertek5 = 0.0;
				double Ertek6 = 0.0;
				double Osszeg = 0.0;
				double Itthon = 0.0;
				// pkiirt is true until the first r[1] row is drawn for this worker, and it is
				// passed to TablazatSorRajzol as the second argument.
				pkiirt = true;
				foreach (TavolletiErtekek sor in adatsor.Potlekok) {
					m_PdfReport.r[1].adat[0] = sor.Jogcimkod;
					// From 2020 on, code 1016 is shown at one third and code 1017 at one half. For
					// example, a 1016 row of 30000 in each of six columns displays 10000 per
					// column and a row sum of 60000.
					if ((evjel > 2019) && (sor.Jogcimkod == "1016")) {
						m_PdfReport.r[1].adat[1] = sor.Megnevezes + " -ból pótlék";
						m_PdfReport.r[1].adat[2] = (sor.Ertek1 / 3).ToString("#,##0");
						m_PdfReport.r[1].adat[3] = (sor.Ertek2 / 3).ToString("#,##0");
						m_PdfReport.r[1].adat[4] = (sor.Ertek3 / 3).ToString("#,##0");
						m_PdfReport.r[1].adat[5] = (sor.Ertek4 / 3).ToString("#,##0");
						m_PdfReport.r[1].adat[6] = (sor.Ertek5 / 3).ToString("#,##0");
						m_PdfReport.r[1].adat[7] = (sor.Ertek6 / 3).ToString("#,##0");
						Sor = (sor.Ertek1 + sor.Ertek2 + sor.Ertek3 + sor.Ertek4 + sor.Ertek5 + sor.Ertek6) / 3;
					} else if ((evjel > 2019) && (sor.Jogcimkod == "1017")) {
						m_PdfReport.r[1].adat[1] = sor.Megnevezes + " -ból pótlék";
						m_PdfReport.r[1].adat[2] = (sor.Ertek1 / 2).ToString("#,##0");
						m_PdfReport.r[1].adat[3] = (sor.Ertek2 / 2).ToString("#,##0");
						m_PdfReport.r[1].adat[4] = (sor.Ertek3 / 2).ToString("#,##0");
						m_PdfReport.r[1].adat[5] = (sor.Ertek4 / 2).ToString("#,##0");
						m_PdfReport.r[1].adat[6] = (sor.Ertek5 / 2).ToString("#,##0");
						m_PdfReport.r[1].adat[7] = (sor.Ertek6 / 2).ToString("#,##0");
						Sor = (sor.Ertek1 + sor.Ertek2 + sor.Ertek3 + sor.Ertek4 + sor.Ertek5 + sor.Ertek6) / 2;
					} else {
						// All other codes, and every code before 2020, are shown at full value.
						m_PdfReport.r[1].adat[1] = sor.Megnevezes;
						m_PdfReport.r[1].adat[2] = sor.Ertek1.ToString("#,##0");
						m_PdfReport.r[1].adat[3] = sor.Ertek2.ToString("#,##0");
						m_PdfReport.r[1].adat[4] = sor.Ertek3.ToString("#,##0");
						m_PdfReport.r[1].adat[5] = sor.Ertek4.ToString("#,##0");
						m_PdfReport.r[1].adat[6] = sor.Ertek5.ToString("#,##0");
						m_PdfReport.r[1].adat[7] = sor.Ertek6.ToString("#,##0");
						Sor = sor.Ertek1 + sor.Ertek2 + sor.Ertek3 + sor.Ertek4 + sor.Ertek5 + sor.Ertek6;
					}
					// figykell decides whether this row's values go into the totals; it does not
					// affect what is displayed in the row.
					bool figykell = false;
					// 0 (NF) never counts and 1 (MF) always counts. 2 (TF) counts only when the
					// code is in one of three prgvar lists and the worker's matching flag is set.
					// The lists are checked in order, and the first list that contains the code
					// decides.
					switch (sor.Figyelem) {
						case 0:
							m_PdfReport.r[1].adat[9] = "NF";
							break;
						case 1:
							m_PdfReport.r[1].adat[9] = "MF";
							figykell = true;
							break;
						case 2:
							m_PdfReport.r[1].adat[9] = "TF";
							if (prgvar.TavolletiVasarnapPotlek.Contains(sor.Jogcimkod)) {
								if (adatsor.VasarnapipotlekKell) {
									figykell = true;
								}
							} else if (prgvar.TavolletiKeszenletiPotlek.Contains(sor.Jogcimkod)) {
								if (adatsor.KeszenletipotlekKell) {
									figykell = true;
								}
							} else if (prgvar.TavolletiMuszakEsEjszakaiPotlek.Contains(sor.Jogcimkod)) {
								if (adatsor.MuszakpotlekKell) {
									figykell = true;
								}
							}
							break;
					}
					// Counted rows are added using the same divisor as the display, so the totals
					// agree with the rows shown above them.
					if (figykell) {
						if ((evjel > 2019) && (sor.Jogcimkod == "1016")) {
							Ertek1 += sor.Ertek1 / 3;
							Ertek2 += sor.Ertek2 / 3;
							Ertek3 += sor.Ertek3 / 3;
							Ertek4 += sor.Ertek4 / 3;
							Ertek5 += sor.Ertek5 / 3;
							Ertek6 += sor.Ertek6 / 3;
							// Only a counted row adds Sor to Osszeg.
							Sor = (sor.Ertek1 + sor.Ertek2 + sor.Ertek3 + sor.Ertek4 + sor.Ertek5 + sor.Ertek6) / 3;
							Osszeg += Sor;

						} else if ((evjel > 2019) && (sor.Jogcimkod == "1017")) {
							Ertek1 += sor.Ertek1 / 2;
							Ertek2 += sor.Ertek2 / 2;
							Ertek3 += sor.Ertek3 / 2;
							Ertek4 += sor.Ertek4 / 2;
							Ertek5 += sor.Ertek5 / 2;
							Ertek6 += sor.Ertek6 / 2;
							Sor = (sor.Ertek1 + sor.Ertek2 + sor.Ertek3 + sor.Ertek4 + sor.Ertek5 + sor.Ertek6) / 2;
							Osszeg += Sor;

						} else {
							Ertek1 += sor.Ertek1;
							Ertek2 += sor.Ertek2;
							Ertek3 += sor.Ertek3;
							Ertek4 += sor.Ertek4;
							Ertek5 += sor.Ertek5;
							Ertek6 += sor.Ertek6;
							Sor = sor.Ertek1 + sor.Ertek2 + sor.Ertek3 + sor.Ertek4 + sor.Ertek5 + sor.Ertek6;
							Osszeg += Sor;
						}
					}
					// The row sum is shown even when the row is not counted, so a printed NF row
					// still shows its amount.
					m_PdfReport.r[1].adat[8] = Sor.ToString("#,##0");
					// When CsakKipipaltTavolleti is nonzero, only counted rows are printed, but
					// uncounted rows are still evaluated.
					if (figykell || par.CsakKipipaltTavolleti == 0) {
						m_PdfReport.TablazatSorRajzol(1, pkiirt);
						pkiirt = false;
					}
				}
				// The totals row appears only when at least one allowance row was printed for this
				// worker.
				if (!pkiirt) {
					// Pótlékok összesen
					m_PdfReport.Vonalrajzol(0.0, 100.0);
					m_PdfReport.r[1].adat[0] = string.Empty;
					m_PdfReport.r[1].adat[1] = "Pótlékok összesen";
					m_PdfReport.r[1].adat[2] = Ertek1.ToString("#,##0");
					m_PdfReport.r[1].adat[3] = Ertek2.ToString("#,##0");
					m_PdfReport.r[1].adat[4] = Ertek3.ToString("#,##0");
					m_PdfReport.r[1].adat[5] = Ertek4.ToString("#,##0");
					m_PdfReport.r[1].adat[6] = Ertek5.ToString("#,##0");
					m_PdfReport.r[1].adat[7] = Ertek6.ToString("#,##0");
					m_PdfReport.r[1].adat[8] = Osszeg.ToString("#,##0");
					m_PdfReport.r[1].adat[9] = "";
					m_PdfReport.TablazatSorRajzol(1, false);
				}
				// The explanatory paragraphs are written only when the worker has statutory (TF)
				// determinations.
				if (adatsor.VanTorvenySzerintMeghatarozott == true) {
					m_PdfReport.Soremeles(5.0);
					string Szoveg = string.Empty;
					Szoveg = "Vasárnapok száma időszakban: " + adatsor.Vasarnapokszama.ToString() + "  Vasárnap dolgozott napok: " + adatsor.PotlekosVasarnapok.ToString();
					if (adatsor.VasarnapipotlekKell) {
						Szoveg = Szoveg + ". Az irányadó időszakban legalább a vasárnapok egyharmadában beosztás szerinti munkaidejében munkát végzett, a vasárnapi pótlékot törvény szerint figyelembe kell venni.";
					} else {
						Szoveg = Szoveg + ". Az irányadó időszakban nem végzett legalább a vasárnapok egyharmadában beosztás szerinti munkaidejében munkát, a vasárnapi pótlékot törvény szerint nem kell figyelembe.";
					}
					m_PdfReport.r[5].adat[0] = Szoveg;
					m_PdfReport.TablazatSorRajzol(5, false);
					Szoveg = "Beosztás szerinti munkaidő óra: " + adatsor.BeosztasSzerintiOra.ToString() + " Műszak- vagy éjszakai bérpotlékra " +
						"jogosító idószakban végzett munkaóra: " + adatsor.MuszakPotlekosOra.ToString();
					if (adatsor.MuszakpotlekKell) {
						Szoveg = Szoveg + ". Az irányadó időszakban legalább a beosztás szerinti munkaideje 30 százalékának " +
							"megfelelő tartamban műszak- vagy éjszakai bérpótlékra jogosító időszakban végzett munkát, a műszak és éjszakai bérpótékot " +
							"törvény szerint figyelembe kell venni.";
					} else {
						Szoveg = Szoveg + ". Az irányadó időszakban nem végzett legalább a beosztás szerinti munkaideje 30 százalékának " +
							"megfelelő tartamban műszak- vagy éjszakai bérpótlékra jogosító időszakban munkát, a műszak és éjszaki bérpótlékot " +
							"törvény szerint nem kell figyelembe.";
					}
					m_PdfReport.r[5].adat[0] = Szoveg;
					m_PdfReport.TablazatSorRajzol(5, false);
					// The monthly average is the standby hours divided by HonapokSzama and rounded
					// to a whole number. For example, 300 hours over 3 months shows 100.
					Szoveg = "Ügyelet és készenlét órák száma időszakban: " + adatsor.KeszenletiPotlekOrak.ToString() + " Átlagos havi ügyelet és készenét: " + Math.Round((adatsor.KeszenletiPotlekOrak / adatsor.HonapokSzama), 0).ToString();
					if (adatsor.KeszenletipotlekKell) {
						Szoveg = Szoveg + ". Az irányadó időszakban ügyelet illetve készenléti órák száma elérte az átlagos 96 órát, az ügyelet és készenlét tartamára kifizetett bérpótékot " +
							"törvény szerint figyelembe kell venni.";
					} else {
						Szoveg = Szoveg + ". Az irányadó időszakban ügyelet illetve készenléti órák száma nem érte el az átlagos 96 órát, az ügyelet és készenlét tartamára kifizetett bérpótékot " +
							"törvény szerint nem kell figyelembe venni.";
					}
					m_PdfReport.r[5].adat[0] = Szoveg;
					m_PdfReport.TablazatSorRajzol(5, false);
					m_PdfReport.Vonalrajzol(0.0, 100.0);
					m_PdfReport.Soremeles(2.0);
				}
				// Sor is reused here for the previous-allowance sum, and that value goes into
				// Itthon below.
				Sor = adatsor.ElozoPotlekok.Ertek1 +
					adatsor.ElozoPotlekok.Ertek2 +
					adatsor.ElozoPotlekok.Ertek3 +
					adatsor.ElozoPotlekok.Ertek4 +
					adatsor.ElozoPotlekok.Ertek5 +
					adatsor.ElozoPotlekok.Ertek6;
				// The "Előző pótlék" row is shown only when the six previous values do not sum to
				// zero; it is not added to Osszeg.
				if (Sor != 0) {
					m_PdfReport.r[1].adat[0] = string.Empty;
					m_PdfReport.r[1].adat[1] = "Előző pótlék";
					m_PdfReport.r[1].adat[2] = adatsor.ElozoPotlekok.Ertek1.ToString("#,##0");
					m_PdfReport.r[1].adat[3] = adatsor.ElozoPotlekok.Ertek2.ToString("#,##0");
					m_PdfReport.r[1].adat[4] = adatsor.ElozoPotlekok.Ertek3.ToString("#,##0");
					m_PdfReport.r[1].adat[5] = adatsor.ElozoPotlekok.Ertek4.ToString("#,##0");
					m_PdfReport.r[1].adat[6] = adatsor.ElozoPotlekok.Ertek5.ToString("#,##0");
					m_PdfReport.r[1].adat[7] = adatsor.ElozoPotlekok.Ertek6.ToString("#,##0");
					m_PdfReport.r[1].adat[8] = Sor.ToString("#,##0");
					m_PdfReport.r[1].adat[9] = "";
					m_PdfReport.TablazatSorRajzol(1, pkiirt);
					pkiirt = false;
				}
				// Pótlékok összesen
				Itthon = Osszeg + Sor;
				if (Itthon != 0) {
					m_PdfReport.Vonalrajzol(0.0, 100.0);
					m_PdfReport.r[3].adat[0] = "Összesen";
					m_PdfReport.r[3].adat[1] = Itthon.ToString("#,##0");
					m_PdfReport.TablazatSorRajzol(3, false);
				}
				// The accumulators are reset so that the second block sums hours or days instead
				// of money. Itthon keeps the money total. OrakLettek is read only in the pre-2020
				// branch.
				bool OrakLettek = false;
				Sor = 0.0;
				Ertek1 = 0.0;
				Ertek2 = 0.0;
				Ertek3 = 0.0;
				Ertek4 = 0.0;
				Ertek5 = 0.0;
				Ertek6 = 0.0;
				Osszeg = 0.0;
				// From 2020 on, the block shows hours with two decimals and an "Órák:" heading;
				// earlier years show whole days under "Napok:".
				if (evjel > 2019) {
					if (adatsor.NoveloNapok.Count != 0) {
						OrakLettek = true;

						m_PdfReport.r[2].adat[0] = "Órák:";
						m_PdfReport.r[2].adat[1] = string.Empty;
						m_PdfReport.r[2].adat[2] = string.Empty;
						m_PdfReport.r[2].adat[3] = string.Empty;
						m_PdfReport.TablazatSorRajzol(2, false);
						// Every increasing row is added, with no counting rule like the one
						// applied to allowances.
						foreach (TavolletiErtekek nsor in adatsor.NoveloNapok) {
							Ertek1 += nsor.Ertek1;
							Ertek2 += nsor.Ertek2;
							Ertek3 += nsor.Ertek3;
							Ertek4 += nsor.Ertek4;
							Ertek5 += nsor.Ertek5;
							Ertek6 += nsor.Ertek6;
							Sor = nsor.Ertek1 + nsor.Ertek2 + nsor.Ertek3 + nsor.Ertek4 + nsor.Ertek5 + nsor.Ertek6;
							Osszeg += Sor;
							m_PdfReport.r[1].adat[0] = nsor.Jogcimkod;
							// Codes in prgvar.TavolletiNoveloNapok get a suffix marking them as an
							// hour count derived from that item.
							if (prgvar.TavolletiNoveloNapok.Contains(nsor.Jogcimkod)) {
								m_PdfReport.r[1].adat[1] = nsor.Megnevezes + " -ból számolt óraszám";
							} else {
								m_PdfReport.r[1].adat[1] = nsor.Megnevezes;
							}
							m_PdfReport.r[1].adat[2] = nsor.Ertek1.ToString("#,##0.00");
							m_PdfReport.r[1].adat[3] = nsor.Ertek2.ToString("#,##0.00");
							m_PdfReport.r[1].adat[4] = nsor.Ertek3.ToString("#,##0.00");
							m_PdfReport.r[1].adat[5] = nsor.Ertek4.ToString("#,##0.00");
							m_PdfReport.r[1].adat[6] = nsor.Ertek5.ToString("#,##0.00");
							m_PdfReport.r[1].adat[7] = nsor.Ertek6.ToString("#,##0.00");
							m_PdfReport.r[1].adat[8] = Sor.ToString("#,##0.00");
							m_PdfReport.r[1].adat[9] = "";
							m_PdfReport.TablazatSorRajzol(1, pkiirt);
							pkiirt = false;
						}
					}
					// From 2020 on, the decreasing rows always get their own "Csökkentő órák:"
					// heading.
					if (adatsor.CsokkentoNapok.Count != 0) {
						m_PdfReport.r[2].adat[0] = "Csökkentő órák:";
						m_PdfReport.r[2].adat[1] = string.Empty;
						m_PdfReport.r[2].adat[2] = string.Empty;
						m_PdfReport.r[2].adat[3] = string.Empty;
						m_PdfReport.TablazatSorRajzol(2, false);
						Sor = 0.0;
						foreach (TavolletiErtekek csokksor in adatsor.CsokkentoNapok) {
							// Decreasing rows are subtracted, so Osszeg ends as the increases
							// minus the decreases. For example, 160 + 168 - 8 = 320.
							Ertek1 -= csokksor.Ertek1;
							Ertek2 -= csokksor.Ertek2;
							Ertek3 -= csokksor.Ertek3;
							Ertek4 -= csokksor.Ertek4;
							Ertek5 -= csokksor.Ertek5;
							Ertek6 -= csokksor.Ertek6;
							Sor = csokksor.Ertek1 + csokksor.Ertek2 + csokksor.Ertek3 + csokksor.Ertek4 + csokksor.Ertek5 + csokksor.Ertek6;
							Osszeg -= Sor;
							m_PdfReport.r[1].adat[0] = csokksor.Jogcimkod;
							if (prgvar.TavolletiCsokkentoNapok.Contains(csokksor.Jogcimkod)) {
								m_PdfReport.r[1].adat[1] = csokksor.Megnevezes + " -ból számolt óraszám";
							} else {
								m_PdfReport.r[1].adat[1] = csokksor.Megnevezes;
							}
							m_PdfReport.r[1].adat[2] = csokksor.Ertek1.ToString("#,##0.00");
							m_PdfReport.r[1].adat[3] = csokksor.Ertek2.ToString("#,##0.00");
							m_PdfReport.r[1].adat[4] = csokksor.Ertek3.ToString("#,##0.00");
							m_PdfReport.r[1].adat[5] = csokksor.Ertek4.ToString("#,##0.00");
							m_PdfReport.r[1].adat[6] = csokksor.Ertek5.ToString("#,##0.00");
							m_PdfReport.r[1].adat[7] = csokksor.Ertek6.ToString("#,##0.00");
							m_PdfReport.r[1].adat[8] = Sor.ToString("#,##0.00");
							m_PdfReport.TablazatSorRajzol(1, pkiirt);
							pkiirt = false;
						}
					}
					// pkiirt can already be false from the allowance block, so this totals row is
					// drawn whenever any r[1] row was drawn for this worker.
					if (!pkiirt) {
						// Órák összesen
						m_PdfReport.Vonalrajzol(0.0, 100.0);
						m_PdfReport.r[1].adat[0] = string.Empty;
						m_PdfReport.r[1].adat[1] = "Órák összesen";
						m_PdfReport.r[1].adat[2] = Ertek1.ToString("#,##0.00");
						m_PdfReport.r[1].adat[3] = Ertek2.ToString("#,##0.00");
						m_PdfReport.r[1].adat[4] = Ertek3.ToString("#,##0.00");
						m_PdfReport.r[1].adat[5] = Ertek4.ToString("#,##0.00");
						m_PdfReport.r[1].adat[6] = Ertek5.ToString("#,##0.00");
						m_PdfReport.r[1].adat[7] = Ertek6.ToString("#,##0.00");
						m_PdfReport.r[1].adat[8] = Osszeg.ToString("#,##0.00");
						m_PdfReport.r[1].adat[9] = "";
						m_PdfReport.TablazatSorRajzol(1, false);
					}
				} else {
					if (adatsor.NoveloNapok.Count != 0) {
						OrakLettek = true;

						m_PdfReport.r[2].adat[0] = "Napok:";
						m_PdfReport.r[2].adat[1] = string.Empty;
						m_PdfReport.r[2].adat[2] = string.Empty;
						m_PdfReport.r[2].adat[3] = string.Empty;
						m_PdfReport.TablazatSorRajzol(2, false);
						foreach (TavolletiErtekek nsor in adatsor.NoveloNapok) {
							Ertek1 += nsor.Ertek1;
							Ertek2 += nsor.Ertek2;
							Ertek3 += nsor.Ertek3;
							Ertek4 += nsor.Ertek4;
							Ertek5 += nsor.Ertek5;
							Ertek6 += nsor.Ertek6;
							Sor = nsor.Ertek1 + nsor.Ertek2 + nsor.Ertek3 + nsor.Ertek4 + nsor.Ertek5 + nsor.Ertek6;
							Osszeg += Sor;
							m_PdfReport.r[1].adat[0] = nsor.Jogcimkod;
							m_PdfReport.r[1].adat[1] = nsor.Megnevezes;
							m_PdfReport.r[1].adat[2] = nsor.Ertek1.ToString("#,##0");
							m_PdfReport.r[1].adat[3] = nsor.Ertek2.ToString("#,##0");
							m_PdfReport.r[1].adat[4] = nsor.Ertek3.ToString("#,##0");
							m_PdfReport.r[1].adat[5] = nsor.Ertek4.ToString("#,##0");
							m_PdfReport.r[1].adat[6] = nsor.Ertek5.ToString("#,##0");
							m_PdfReport.r[1].adat[7] = nsor.Ertek6.ToString("#,##0");
							m_PdfReport.r[1].adat[8] = Sor.ToString("#,##0");
							m_PdfReport.r[1].adat[9] = "";
							m_PdfReport.TablazatSorRajzol(1, pkiirt);
							pkiirt = false;
						}
					}
					if (adatsor.CsokkentoNapok.Count != 0) {
						// Before 2020, increases and decreases share one "Napok:" heading. It is
						// printed here only when no increasing rows printed it already.
						if (!OrakLettek) {
							m_PdfReport.r[2].adat[0] = "Napok:";
							m_PdfReport.r[2].adat[1] = string.Empty;
							m_PdfReport.r[2].adat[2] = string.Empty;
							m_PdfReport.r[2].adat[3] = string.Empty;
							m_PdfReport.TablazatSorRajzol(2, false);
						}
						Sor = 0.0;
						foreach (TavolletiErtekek csokksor in adatsor.CsokkentoNapok) {
							Ertek1 -= csokksor.Ertek1;
							Ertek2 -= csokksor.Ertek2;
							Ertek3 -= csokksor.Ertek3;
							Ertek4 -= csokksor.Ertek4;
							Ertek5 -= csokksor.Ertek5;
							Ertek6 -= csokksor.Ertek6;
							Sor = csokksor.Ertek1 + csokksor.Ertek2 + csokksor.Ertek3 + csokksor.Ertek4 + csokksor.Ertek5 + csokksor.Ertek6;
							Osszeg -= Sor;
							m_PdfReport.r[1].adat[0] = csokksor.Jogcimkod;
							m_PdfReport.r[1].adat[1] = csokksor.Megnevezes;
							m_PdfReport.r[1].adat[2] = csokksor.Ertek1.ToString("#,##0");
							m_PdfReport.r[1].adat[3] = csokksor.Ertek2.ToString("#,##0");
							m_PdfReport.r[1].adat[4] = csokksor.Ertek3.ToString("#,##0");
							m_PdfReport.r[1].adat[5] = csokksor.Ertek4.ToString("#,##0");
							m_PdfReport.r[1].adat[6] = csokksor.Ertek5.ToString("#,##0");
							m_PdfReport.r[1].adat[7] = csokksor.Ertek6.ToString("#,##0");
							m_PdfReport.r[1].adat[8] = Sor.ToString("#,##0");
							m_PdfReport.TablazatSorRajzol(1, pkiirt);
							pkiirt = false;
						}
					}
					if (!pkiirt) {
						// Napok összesen
						m_PdfReport.Vonalrajzol(0.0, 100.0);
						m_PdfReport.r[1].adat[0] = string.Empty;
						m_PdfReport.r[1].adat[1] = "Napok összesen";
						m_PdfReport.r[1].adat[2] = Ertek1.ToString("#,##0");
						m_PdfReport.r[1].adat[3] = Ertek2.ToString("#,##0");
						m_PdfReport.r[1].adat[4] = Ertek3.ToString("#,##0");
						m_PdfReport.r[1].adat[5] = Ertek4.ToString("#,##0");
						m_PdfReport.r[1].adat[6] = Ertek5.ToString("#,##0");
						m_PdfReport.r[1].adat[7] = Ertek6.ToString("#,##0");
						m_PdfReport.r[1].adat[8] = Osszeg.ToString("#,##0");
						m_PdfReport.r[1].adat[9] = "";
						m_PdfReport.TablazatSorRajzol(1, false);
					}
				}
				// Sor is reused again, this time for the previous hours or days, and it is added
				// into the divisor below.
				Sor = adatsor.ElozoNapok.Ertek1 +
					adatsor.ElozoNapok.Ertek2 +
					adatsor.ElozoNapok.Ertek3 +
					adatsor.ElozoNapok.Ertek4 +
					adatsor.ElozoNapok.Ertek5 +
					adatsor.ElozoNapok.Ertek6;
				if (evjel > 2019) {
					// The previous-hours row is drawn only for a nonzero sum. pkiirt is passed but
					// is not cleared afterwards.
					if (Sor != 0) {
						m_PdfReport.r[1].adat[0] = string.Empty;
						m_PdfReport.r[1].adat[1] = "Előző órák";
						m_PdfReport.r[1].adat[2] = adatsor.ElozoNapok.Ertek1.ToString("#,##0.00");
						m_PdfReport.r[1].adat[3] = adatsor.ElozoNapok.Ertek2.ToString("#,##0.00");
						m_PdfReport.r[1].adat[4] = adatsor.ElozoNapok.Ertek3.ToString("#,##0.00");
						m_PdfReport.r[1].adat[5] = adatsor.ElozoNapok.Ertek4.ToString("#,##0.00");
						m_PdfReport.r[1].adat[6] = adatsor.ElozoNapok.Ertek5.ToString("#,##0.00");
						m_PdfReport.r[1].adat[7] = adatsor.ElozoNapok.Ertek6.ToString("#,##0.00");
						m_PdfReport.r[1].adat[8] = Sor.ToString("#,##0.00");
						m_PdfReport.r[1].adat[9] = "";
						m_PdfReport.TablazatSorRajzol(1, pkiirt);
					}
					// Órák összesen
					double Oszto = Osszeg + Sor;
					// A zero divisor skips both result lines, so the division below never divides
					// by zero.
					if (Oszto != 0) {
						m_PdfReport.Vonalrajzol(0.0, 100.0);
						m_PdfReport.r[3].adat[0] = "Osztószám";
						m_PdfReport.r[3].adat[1] = Oszto.ToString("#,##0.00");
						m_PdfReport.TablazatSorRajzol(3, false);
						m_PdfReport.Vonalrajzol(0.0, 100.0);
						m_PdfReport.r[3].adat[0] = "A távolléti díj emelő összege egy órára:";
						// The per-hour amount is Itthon / Oszto. For example, 150000 / 320 =
						// 468.75, printed as 469.
						m_PdfReport.r[3].adat[1] = (Itthon / Oszto).ToString("#,##0");
						m_PdfReport.TablazatSorRajzol(3, false);
					}
					// Set after the whole block is written, so every later worker is preceded by a
					// page break or a separator.
					elsolap = false;
				} else {
					if (Sor != 0) {
						m_PdfReport.r[1].adat[0] = string.Empty;
						m_PdfReport.r[1].adat[1] = "Előző napok";
						m_PdfReport.r[1].adat[2] = adatsor.ElozoNapok.Ertek1.ToString("#,##0");
						m_PdfReport.r[1].adat[3] = adatsor.ElozoNapok.Ertek2.ToString("#,##0");
						m_PdfReport.r[1].adat[4] = adatsor.ElozoNapok.Ertek3.ToString("#,##0");
						m_PdfReport.r[1].adat[5] = adatsor.ElozoNapok.Ertek4.ToString("#,##0");
						m_PdfReport.r[1].adat[6] = adatsor.ElozoNapok.Ertek5.ToString("#,##0");
						m_PdfReport.r[1].adat[7] = adatsor.ElozoNapok.Ertek6.ToString("#,##0");
						m_PdfReport.r[1].adat[8] = Sor.ToString("#,##0");
						m_PdfReport.r[1].adat[9] = "";
						m_PdfReport.TablazatSorRajzol(1, pkiirt);
					}
					// Napok összesen
					double Oszto = Osszeg + Sor;
					if (Oszto != 0) {
						m_PdfReport.Vonalrajzol(0.0, 100.0);
						m_PdfReport.r[3].adat[0] = "Osztószám";
						m_PdfReport.r[3].adat[1] = Oszto.ToString("#,##0.00");
						m_PdfReport.TablazatSorRajzol(3, false);
						m_PdfReport.Vonalrajzol(0.0, 100.0);
						m_PdfReport.r[3].adat[0] = "A távolléti díj emelő összege egy napra:";
						// The per-day amount is Itthon / Oszto, printed as a whole number.
						m_PdfReport.r[3].adat[1] = (Itthon / Oszto).ToString("#,##0");
						m_PdfReport.TablazatSorRajzol(3, false);
					}
					elsolap = false;
				}
			}
			// Finalizing and marking the report for saving happen once, after all workers have
			// been written; both come before pdfSave.
			m_PdfReport.Veglegesit();
			m_PdfReport.kellsave = true;
			fajl = new byte[1];
			// Only the boolean result of pdfSave decides the return value; any failure returns
			// false with the Hungarian error text.
			if (!m_PdfReport.pdfSave(ref fajl)) {
				Ok = false;
				_errormess = "Hiba történt a Pdf mentése közben.";
			}
			return Ok;
		}
	}
}
