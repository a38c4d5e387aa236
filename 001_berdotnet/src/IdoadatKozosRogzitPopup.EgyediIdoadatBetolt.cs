/*
 * Imports one month of per-day time records from an Excel workbook and writes them to the database
 * through dbclient. Each worksheet holds one employee. The method first reads every sheet into
 * DolgAlkImportSeged entries and collects each problem as a message in hibalist. Any problem that
 * sets mehetbetolt to false blocks all writing, while a sheet skipped for a missing tax id or a
 * missing employment only adds a message. The save phase runs after all sheets are read: for each
 * entry it deletes the month's stored records, adjusts hours and leave types against the remaining
 * leave balances, and then saves each day and each non-zero allowance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using System.ComponentModel;
using Xceed.Wpf.Toolkit;

namespace berdotnet
{
	/// <summary>
	/// Interaction logic for IdoadatKozosRogzitPopup.xaml
	/// </summary>
	public partial class IdoadatKozosRogzitPopup : Window, INotifyPropertyChanged
	{
		/// <summary>
		/// Returns true when reading raised no blocking error and no exception escaped. hibalist
		/// can still hold messages when it returns true, because write failures and save-phase
		/// checks add messages without changing the result.
		/// </summary>
		private bool EgyediIdoadatBetolt(string impfilenev, out string errormess, out List<string> hibalist)
		{
			// Set to false by any blocking read error. Once false, it stays false and the save
			// phase is skipped.
			bool mehetbetolt = true;
			// Collects messages locally and is assigned to the out parameter only at the end, so
			// hibalist is set on every return path.
			List<String> hibalist2 = new List<string>();
			errormess = String.Empty;
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;
				Bceg cegad = dbclient.GetBcegAdatForList();
				Spire.Xls.Workbook importWorkbook = new Spire.Xls.Workbook();
				importWorkbook.LoadFromFile(impfilenev);
				var worksheets = importWorkbook.Worksheets;
				// One entry per employment record to save. A sheet can add more than one entry
				// when the employee's employment changes within the month.
				List<DolgAlkImportSeged> importLista = new List<DolgAlkImportSeged>();
				var DolgAlkImportAdat = new DolgAlkImportSeged();
				// Candidate employment records for the selected year and month. Sheets are matched
				// to them by tax id.
				List<EgyediIdoadatImportSeged> alAdatok = dbclient.GetDolgalksForEgyediImport(KivalasztottEv, KivalasztottHonap);
				// Valid allowance codes for the selected year. Row 4 codes are checked against
				// this list.
				var joglista = dbclient.GetAllJogcim(KivalasztottEv, eljkod: 3);
				int ev = KivalasztottEv;
				// Cell A1 of each sheet must equal this text, for example year 2024 and month 3
				// give "2024-03".
				string evho = ev.ToString("0000") + "-" + KivalasztottHonap.ToString("00");
				bool hibaVane = false;
				foreach (Spire.Xls.Core.IWorksheet worksheetbase in worksheets)
				{
					var worksheet = (Spire.Xls.Worksheet)worksheetbase;
					{
						// A sheet for another month stops reading at this sheet, and nothing is
						// saved, because mehetbetolt becomes false.
						string ellenoriztav = ((dynamic)worksheet.Range["A1"].Value2).ToString();
						if (ellenoriztav != evho)
						{
							errormess = "A kiválasztott fájl nem a kiválasztott hónap adatait tartalmazza!";
							mehetbetolt = false;
							break;
						}
						string adoazon = ((dynamic)worksheet.Range["B1"].Value2).ToString();
						string allaskod = ((dynamic)worksheet.Range["C1"].Value2).ToString();
						string dolgnev = ((dynamic)worksheet.Range["D1"].Value2).ToString();
						DolgAlkImportAdat = new DolgAlkImportSeged();
						DolgAlkImportAdat.Idoadatok = new List<Idoadat>();
						DolgAlkImportAdat.Potlekok = new List<Idopotlek>();
						DolgAlkImportAdat.DolgNev = dolgnev;
						// A missing tax id only skips this sheet. It does not set mehetbetolt, so
						// the other sheets can still be saved.
						if (String.IsNullOrWhiteSpace(adoazon))
						{
							hibalist2.Add(dolgnev + " dolgozónak nincs kitöltve az adóazonosítója, nem beolvasható!");
						}
						else
						{
							// Only records with AlkAzon "A" count. Sorting by BelepDat makes
							// First() the earliest record, and the rows are first attached to that
							// record.
							List<EgyediIdoadatImportSeged> dolgozoAdatai = alAdatok.Where(da => da.Adoazon == adoazon && da.AlkAzon == "A").OrderBy(da => da.BelepDat).ToList();
							if (dolgozoAdatai.Count() == 0)
							{
								// Like a missing tax id, this only skips the sheet and does not
								// block the save.
								hibalist2.Add(adoazon + " " + dolgnev + " dolgozónak nincs aktív alkalmazás módja a kiválasztott hónapban, az időadatai nem beolvashatók!");
							}
							else
	                        {
								// The flag is set only for a sheet whose employee has more than
								// one record.
								hibaVane = false;
								if (dolgozoAdatai.Count() > 1)
	                            {
									hibaVane = true;
	                            }
								// aktAdat is the record the current rows belong to. With several
								// records it is replaced when a row's date passes its KilepDat.
								EgyediIdoadatImportSeged aktAdat = dolgozoAdatai.First();
								DolgAlkImportAdat.DolgAlkId = aktAdat.DolgAlkId;
								DolgAlkImportAdat.Hetiora = aktAdat.Hetiora;
								DolgAlkImportAdat.AlkKapcs = aktAdat.AlkKapcs;
								DolgAlkImportAdat.BelepDat = aktAdat.BelepDat;
								DolgAlkImportAdat.KilepDat = aktAdat.KilepDat;
								// keretes becomes the idotipus of every day row. It changes
								// together with aktAdat when the employment switches.
								short keretes = aktAdat.Keretes;
								List<string> potlekjogcimok = new List<string>();
								List<int> potlekoszlopok = new List<int>();
								int lastcolumn = worksheet.LastColumn;
								// Allowance codes are read from row 4, from column 7 up to and
								// including the last column. An unknown code blocks the whole save
								// but is left out of the list.
								for (int col = 7; col <= lastcolumn; col++)
								{
									var potlekerteks = worksheet.Range[4, col];
									string potlekkod = ((dynamic)potlekerteks.Value2).ToString();
									if (!String.IsNullOrWhiteSpace(potlekkod))
									{
										if (joglista.Where(j => j.jogcimkod == potlekkod).Count() > 0)
	                                    {
											// The code list and the column list grow in step, so
											// index k of one matches index k of the other. For
											// example, valid codes in columns 7 and 9 with column
											// 8 blank give codes [c7, c9] and columns [7, 9].
											potlekjogcimok.Add(potlekkod);
											potlekoszlopok.Add(col);
										}
										else
	                                    {
											hibalist2.Add("Hibás pótlék jogcímkód " + potlekkod);
											mehetbetolt = false;
										}
									}
								}
								// Day rows start at row 5. Column 1 is the date, 2 the day type
								// name, 3 the hours, 4 to 6 the codes, and 7 onward the allowance
								// hours.
								for (int row = 5; row <= worksheet.LastRow; row++)
								{
									Idoadat egynap = new Idoadat();
									var datumcell = worksheet.Range[row, 1];
									string datstr = ((dynamic)datumcell.Value2).ToString();
									// A row with an empty date cell is ignored without a message.
									if (String.IsNullOrWhiteSpace(datstr))
									{
										continue;
									}
									else
									{
										try
										{
											// An unparseable date adds a message, blocks the save
											// and skips the row.
											egynap.datum = Convert.ToDateTime(datstr);
										}
										catch
										{
											hibalist2.Add("Hibás dátum " + datstr);
											mehetbetolt = false;
											continue;
										}
										if (hibaVane)
	                                    {
											DateTime vizsgaldat = egynap.datum;
											// Splitting only runs for an employee with several
											// records, and only when this row's date is after the
											// current record's KilepDat. For example, with
											// KilepDat on the 10th and a row dated the 11th, the
											// current record gets filler days from the 11th to the
											// month's end and is closed.
											if (aktAdat != null && vizsgaldat > aktAdat.KilepDat && aktAdat.KilepDat != null)
											{
												// Filler days use type 7 with zero hours for both
												// plan and actual. They cover the rest of the month
												// for the employment that has just ended, starting
												// with this row's date.
												for (DateTime i = egynap.datum; i <= new DateTime(m_KivalasztottEv, KivalasztottHonap, DateTime.DaysInMonth(m_KivalasztottEv, KivalasztottHonap)); i = i.AddDays(1))
												{
													var fuggoIdoadat = new Idoadat();
													fuggoIdoadat.dolg_alk_id = DolgAlkImportAdat.DolgAlkId;
													fuggoIdoadat.idotipus = keretes;
													fuggoIdoadat.datum = i;
													fuggoIdoadat.tenyfajta = 7;
													fuggoIdoadat.tervfajta = 7;
													fuggoIdoadat.tenyora = 0;
													fuggoIdoadat.tervora = 0;
													DolgAlkImportAdat.Idoadatok.Add(fuggoIdoadat);
												}
												// The finished entry is added here. From now on the
												// rows go to a new entry, or are rejected if no
												// record covers the date.
												importLista.Add(DolgAlkImportAdat);
												// The next record is the one whose BelepDat is on or
												// before the row date and whose KilepDat is after it
												// or null.
												aktAdat = dolgozoAdatai.Where(lda => lda.BelepDat <= egynap.datum && (lda.KilepDat > egynap.datum || lda.KilepDat == null)).FirstOrDefault();
												if (aktAdat != null)
												{
													DolgAlkImportAdat = new DolgAlkImportSeged();
													DolgAlkImportAdat.Idoadatok = new List<Idoadat>();
													DolgAlkImportAdat.Potlekok = new List<Idopotlek>();
													DolgAlkImportAdat.DolgNev = dolgnev;
													DolgAlkImportAdat.DolgAlkId = aktAdat.DolgAlkId;
													DolgAlkImportAdat.Hetiora = aktAdat.Hetiora;
													DolgAlkImportAdat.AlkKapcs = aktAdat.AlkKapcs;
													keretes = aktAdat.Keretes;
													DolgAlkImportAdat.BelepDat = aktAdat.BelepDat;
													DolgAlkImportAdat.KilepDat = aktAdat.KilepDat;
													// The new entry gets type 7 filler days from the 1st
													// of the month up to the day before this row, so
													// each employment has an entry for every day of the
													// month.
													for (DateTime i = new DateTime(m_KivalasztottEv, KivalasztottHonap, 1); i < egynap.datum; i = i.AddDays(1))
													{
														var fuggoIdoadat = new Idoadat();
														fuggoIdoadat.dolg_alk_id = DolgAlkImportAdat.DolgAlkId;
														fuggoIdoadat.datum = i.Date;
														fuggoIdoadat.idotipus = keretes;
														fuggoIdoadat.tenyfajta = 7;
														fuggoIdoadat.tervfajta = 7;
														fuggoIdoadat.tenyora = 0;
														fuggoIdoadat.tervora = 0;
														DolgAlkImportAdat.Idoadatok.Add(fuggoIdoadat);
													}
												}
												else
												{
													// If no record covers the date, aktAdat becomes
													// null, so later rows on this sheet are not split
													// again. The save is blocked anyway.
													hibalist2.Add("A megadott dátumon nincs a dolgozónak aktív alkalmazás módja " + datstr);
													mehetbetolt = false;
													continue;
												}
											}
										}
										// The row belongs to whichever entry is current after any
										// split.
										egynap.dolg_alk_id = DolgAlkImportAdat.DolgAlkId;
										egynap.idotipus = keretes;
										//naptipus
										var naptipuscell = worksheet.Range[row, 2];
										try
										{
											// The name in column 2 is matched without regard to
											// case against the short day type names. Its Kod
											// becomes the day type, and a name that is not found
											// gives null.
											var naptipus = prgvar.IdoadatNapTipusokRovid.Where(nt => nt.Nev.ToLower() == ((dynamic)naptipuscell.Value2).ToString().ToLower()).Select(nt => nt.Kod).FirstOrDefault();
											if (naptipus != null)
											{
												egynap.tenyfajta = naptipus;
												// tenyfajta takes the nullable code as it is, and
												// tervfajta takes its value, so plan and actual
												// start equal.
												egynap.tervfajta = naptipus.Value;
											}
											else
											{
												hibalist2.Add("Nem létező naptípus " + ((dynamic)naptipuscell.Value2)?.ToString());
												mehetbetolt = false;
												continue;
											}
										}
										catch
										{
											hibalist2.Add("Hibás naptípus " + ((dynamic)naptipuscell.Value2)?.ToString());
											mehetbetolt = false;
											continue;
										}
										//ledolgozott ora
										var ledolgozottoracell = worksheet.Range[row, 3];
										// An empty hours cell means zero hours. This is not an
										// error.
										if (String.IsNullOrWhiteSpace(((dynamic)ledolgozottoracell.Value2).ToString()))
										{
											egynap.tervora = 0;
											egynap.tenyora = 0;
										}
										else
										{
											try
											{
												string konvstr = ((dynamic)ledolgozottoracell.Value2).ToString();
												// Dots become commas before Convert.ToDecimal, which
												// uses the current culture. With a comma decimal
												// separator, "7.5" becomes "7,5" and reads as 7.5.
												konvstr = konvstr.Replace(".", ",");
												decimal konv = Convert.ToDecimal(konvstr);
												// Rounding is to two decimals with midpoints going
												// away from zero, so 7.125 becomes 7.13. Plan and
												// actual hours start equal.
												egynap.tervora = Math.Round(konv, 2, MidpointRounding.AwayFromZero);
												egynap.tenyora = Math.Round(konv, 2, MidpointRounding.AwayFromZero);
											}
											catch (Exception ex)
											{
												hibalist2.Add("Hibás ledolgozott óra " + ((dynamic)ledolgozottoracell.Value2).ToString() + Environment.NewLine + ex.Message.ToString());
												mehetbetolt = false;
												continue;
											}
										}
										//szabadsag tipus
										var szabtipuscell = worksheet.Range[row, 4];
										string szabtipuskod = ((dynamic)szabtipuscell.Value2).ToString();
										if (!String.IsNullOrWhiteSpace(szabtipuskod))
										{
											try
											{
												// An unknown leave code, or an exception while
												// checking it, blocks the save and skips the row.
												// The same rule holds for columns 5 and 6.
												if (dbclient.SzabtipExists(szabtipuskod))
												{
													egynap.tervszabtipkod = szabtipuskod;
													egynap.tenyszabtipkod = szabtipuskod;
												}
												else
												{
													hibalist2.Add("Nem létező szabadság típus kód" + szabtipuskod);
													mehetbetolt = false;
													continue;
												}
											}
											catch (Exception ex)
											{
												hibalist2.Add("Hibás szabadság típus " + szabtipuskod + Environment.NewLine + ex.Message.ToString());
												mehetbetolt = false;
												continue;
											}
										}
										//kiesoido tipus
										var kiesoidocell = worksheet.Range[row, 5];
										string kiesoidokod = ((dynamic)kiesoidocell.Value2).ToString();
										if (!String.IsNullOrWhiteSpace(kiesoidokod))
										{
											try
											{
												if (dbclient.IdokodExists(kiesoidokod))
												{
													egynap.tervtbkod = kiesoidokod;
													egynap.tenytbkod = kiesoidokod;
												}
												else
												{
													hibalist2.Add("Nem létező kieső idő kód " + kiesoidokod);
													mehetbetolt = false;
													continue;
												}
											}
											catch (Exception ex)
											{
												hibalist2.Add("Hibás kieső idő típus " + kiesoidokod + Environment.NewLine + ex.Message.ToString());
												mehetbetolt = false;
												continue;
											}
										}
										//fizetett tavollet tipus
										var fiztavcell = worksheet.Range[row, 6];
										string fiztavkod = ((dynamic)fiztavcell.Value2).ToString();
										if (!String.IsNullOrWhiteSpace(fiztavkod))
										{
											try
											{
												if (dbclient.FiztavTipExists(fiztavkod))
												{
													egynap.tervfiztav = fiztavkod;
													egynap.tenyfiztav = fiztavkod;
												}
												else
												{
													hibalist2.Add("Nem létező fizetett távollét kód " + fiztavkod);
													mehetbetolt = false;
													continue;
												}
											}
											catch (Exception ex)
											{
												hibalist2.Add("Hibás fizetett távollét típus " + fiztavkod + Environment.NewLine + ex.Message.ToString());
												mehetbetolt = false;
												continue;
											}
										}
										// The day is added before its allowances are read, so a
										// bad allowance value blocks the save but does not drop
										// the day.
										DolgAlkImportAdat.Idoadatok.Add(egynap);

										//potlekok

										for (int pcol = 7; pcol < 7 + potlekjogcimok.Count; pcol++)
										{
											// pcol - 7 indexes the parallel lists, so only columns
											// with a valid row 4 code are read, and empty cells
											// give no allowance.
											var konvcell = worksheet.Range[row, potlekoszlopok[pcol - 7]];
											string konv = ((dynamic)konvcell.Value2).ToString();
											if (!String.IsNullOrWhiteSpace(konv))
											{
												try
												{
													konv = konv.Replace(".", ",");
													var potlek = new Idopotlek()
													{
														dolg_alk_id = egynap.dolg_alk_id,
														datum = egynap.datum,
														jogcimkod = potlekjogcimok.ElementAt(pcol - 7),
														potlek_ora = Math.Round(Convert.ToDecimal(konv), 2, MidpointRounding.AwayFromZero)
													};
													DolgAlkImportAdat.Potlekok.Add(potlek);
												}
												catch (Exception ex)
												{
													hibalist2.Add("Hibás pótlék óra " + potlekjogcimok.ElementAt(pcol - 7) + ": "+ konv + Environment.NewLine + ex.Message.ToString());
													mehetbetolt = false;
												}
											}
										}
									}
								}
								// Adds the last, or only, entry for this sheet.
								importLista.Add(DolgAlkImportAdat);
							}
						}
					}
				}
				// Writing starts only after every sheet has been read without a blocking error, so
				// an error on any sheet leaves all employees untouched.
				if (mehetbetolt)
				{
					foreach (DolgAlkImportSeged alkmodImportAdat in importLista)
					{
						// Remaining days per leave type come from KivehetoNap minus KivettNap.
						// Codes "01", "08" and "04" each feed their own counter, and a missing
						// type leaves its counter at 0.
						var dolgalkszabadsagok = dbclient.GetAllSzabForAlkKapcsAdottHonapNelkul((short)m_KivalasztottEv, alkmodImportAdat.AlkKapcs, m_KivalasztottHonap, alkmodImportAdat.DolgAlkId);
						int keretessz = 0;
						int penzmossz = 0;
						int betegszab = 0;
						var keretesszabadsag = dolgalkszabadsagok.Where(sz => sz.SzabtipAzon == "01").FirstOrDefault();
						if (keretesszabadsag != null)
						{
							keretessz = keretesszabadsag.KivehetoNap - keretesszabadsag.KivettNap;
						}
						var fizetesnelkuliszabadsag = dolgalkszabadsagok.Where(sz => sz.SzabtipAzon == "08").FirstOrDefault();
						if (fizetesnelkuliszabadsag != null)
						{
							penzmossz = fizetesnelkuliszabadsag.KivehetoNap - fizetesnelkuliszabadsag.KivettNap;
						}
						var betegszabadsag = dolgalkszabadsagok.Where(sz => sz.SzabtipAzon == "04").FirstOrDefault();
						if (betegszabadsag != null)
						{
							betegszab = betegszabadsag.KivehetoNap - betegszabadsag.KivettNap;
						}

						string errorsoridoadatok= String.Empty;
						// The month's existing records for this employment are deleted first. A
						// failed delete only adds a message, and saving still goes on.
						if (!dbclient.IdoadatHonapTorol(alkmodImportAdat.DolgAlkId, KivalasztottEv, KivalasztottHonap, ref errorsoridoadatok))
						{
							hibalist2.Add(errorsoridoadatok);
						}
						foreach (var egynap in alkmodImportAdat.Idoadatok)
						{
							// Hours are kept only for day types 0, 4, 5, 11 and 12. Every other
							// type is saved with zero hours.
							if (egynap.tenyfajta != 0 && egynap.tenyfajta != 4 && egynap.tenyfajta != 5 && egynap.tenyfajta != 11 && egynap.tenyfajta != 12)
							{
								egynap.tenyora = 0;
							}
							if (egynap.tervfajta != 0 && egynap.tervfajta != 4 && egynap.tervfajta != 5 && egynap.tervfajta != 11 && egynap.tervfajta != 12)
							{
								egynap.tervora = 0;
							}
							// Types 4 and 5 with no hours get a fifth of the weekly hours, for
							// example Hetiora 40 gives 8.
							if ((egynap.tervfajta == 4 || egynap.tervfajta == 5) && egynap.tervora == 0)
							{
								egynap.tervora = (alkmodImportAdat.Hetiora / 5);
							}
							if ((egynap.tenyfajta == 4 || egynap.tenyfajta == 5) && egynap.tenyora == 0)
							{
								egynap.tenyora = (alkmodImportAdat.Hetiora / 5);
							}
							// The overtime, standby and absence fields are always saved as zero
							// from this import.
							egynap.tulmunka = 0;
							egynap.tulora100 = 0;
							egynap.tulora50 = 0;
							egynap.allasidonormal = 0;
							egynap.allasido0 = 0;
							egynap.allasidoegy = 0;
							egynap.hianyzas = 0;
							// Missing codes for types 4, 5 and 6 only add messages. The day is
							// still saved.
							if (egynap.tenyfajta == 4 && String.IsNullOrWhiteSpace(egynap.tenyszabtipkod))
							{
								hibalist2.Add(alkmodImportAdat.DolgNev + ": " + egynap.datum.ToString("yyyy.MM.dd") + " Nincs megadva a szabadság típusa ");
							}
							if (egynap.tenyfajta == 5 && String.IsNullOrWhiteSpace(egynap.tenyfiztav))
							{
								hibalist2.Add(alkmodImportAdat.DolgNev + ": " + egynap.datum.ToString("yyyy.MM.dd") + " Nincs megadva a fizetett távollét típusa ");
							}
							if (egynap.tenyfajta == 6 && String.IsNullOrWhiteSpace(egynap.tenytbkod))
							{
								hibalist2.Add(alkmodImportAdat.DolgNev + ": " + egynap.datum.ToString("yyyy.MM.dd") + " Nincs megadva a kieső idő típusa ");
							}
							if (egynap.tervfajta == 4 && String.IsNullOrWhiteSpace(egynap.tervszabtipkod))
							{
								hibalist2.Add(alkmodImportAdat.DolgNev + ": " + egynap.datum.ToString("yyyy.MM.dd") + " Nincs megadva a terv szabadság típusa ");
							}
							if (egynap.tervfajta == 5 && String.IsNullOrWhiteSpace(egynap.tervfiztav))
							{
								hibalist2.Add(alkmodImportAdat.DolgNev + ": " + egynap.datum.ToString("yyyy.MM.dd") + " Nincs megadva a terv fizetett távollét típusa ");
							}
							if (egynap.tervfajta == 6 && String.IsNullOrWhiteSpace(egynap.tervtbkod))
							{
								hibalist2.Add(alkmodImportAdat.DolgNev + ": " + egynap.datum.ToString("yyyy.MM.dd") + " Nincs megadva a terv kieső idő típusa ");
							}
							// Each "01" leave day uses one day of the "01" balance. When that is
							// used up, the day is switched to "08" and uses that balance. For
							// example, with balances 1 and 1, three days stay "01", become "08",
							// and then only add a message.
							if (egynap.tervfajta == 4 && egynap.tervszabtipkod == "01")
							{
								if (keretessz > 0)
								{
									keretessz--;
								}
								else if (penzmossz > 0)
								{
									egynap.tervszabtipkod = "08";
									egynap.tenyszabtipkod = "08";
									penzmossz--;
								}
								else
								{
									hibalist2.Add(alkmodImportAdat.DolgNev + ": a kivett szabadság napok száma meghaladja az éves keretet");
								}
							}
							// A "04" day beyond its balance is changed to type 6 with code "11"
							// for both plan and actual.
							if (egynap.tervfajta == 4 && egynap.tervszabtipkod == "04")
	                        {
								if (betegszab >0)
	                            {
									betegszab--;
	                            }
								else
	                            {
									egynap.tervfajta = 6;
									egynap.tenyfajta = 6;
									egynap.tervtbkod = "11";
									egynap.tenytbkod = "11";
								}
	                        }
							// Days outside BelepDat to KilepDat, with a null KilepDat meaning no
							// end, are forced to type 7 with zero hours. This overrides the
							// adjustments above.
							if (egynap.datum < alkmodImportAdat.BelepDat || (egynap.datum > alkmodImportAdat.KilepDat && alkmodImportAdat.KilepDat != null))
							{
								egynap.tervfajta = 7;
								egynap.tenyfajta = 7;
								egynap.tervora = 0;
								egynap.tenyora = 0;
							}
							string errmes = String.Empty;
							// A failed save adds a message with the employee's name and goes on
							// with the next day.
							if (!dbclient.IdoadatMuv(egynap, 0, out errmes))
							{
								hibalist2.Add(alkmodImportAdat.DolgNev + ":" + errmes);
							}
						}
						foreach (Idopotlek potlek in alkmodImportAdat.Potlekok)
						{
							// Allowances with zero hours are not written.
							if (potlek.potlek_ora != 0)
							{
								string errormesk = String.Empty;
								if (!dbclient.IdopotlekMuv(potlek, 0, out errormesk))
								{
									hibalist2.Add(alkmodImportAdat.DolgNev + ":" + errormesk);
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any unexpected exception gives the full exception text as errormess and a false
				// result. Messages collected so far are still returned.
				errormess = ex.ToString();
				mehetbetolt = false;
			}
			// Clearing the cursor here, after the catch, resets it on both the success and the
			// exception path.
			Mouse.OverrideCursor = null;
			hibalist = hibalist2;
			return mehetbetolt;
		}
	}
}
