/*
 * Imports one month of per-day time records for the current company from the first worksheet of a
 * Spire.Xls workbook and saves them through dbclient. Cells A1, B1 and C1 must match the company
 * tax number and the selected year and month before any row is read. Consecutive rows that share a
 * worker GUID in column 2 build one DolgAlkImportSeged. Its calendar-seeded day list is then
 * overwritten column by column according to the tag in column 3. Each collected worker then gets
 * derived overtime and idle values, sub-type checks and a day-by-day write, and problems are
 * gathered into hibalist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Xceed.Wpf.Toolkit;
using System.ComponentModel;
using Microsoft.Win32;
using Spire.Xls;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for IdoadatKozosRogzitPopup.xaml
    /// </summary>
    public partial class IdoadatKozosRogzitPopup : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Returns true unless a header check fails or an exception is thrown. Per-record problems
        /// never change the result and come back only through hibalist. That parameter is replaced
        /// with the local list on every path that reaches the end, including the exception path.
        /// After a header mismatch the method returns earlier, so hibalist keeps what the caller
        /// passed in and only errormess holds the reason.
        /// </summary>
        private Boolean IdoadatBetolt(string impfilenev, ref string errormess, ref List<string> hibalist)
        {
            Boolean ret = true;
            // Messages are collected here and copied to the ref parameter only at the end, so
            // callers never see a partly filled list while the import runs.
            List<string> hibaList = new List<string>();
            errormess = string.Empty;
            // Stays 0 until all three header checks pass; only then is it set to the first day
            // column.
            int elsonaposzlop = 0;
            try
            {
                // The wait cursor is cleared by each early return and otherwise by the reset after
                // the catch, so every exit leaves the cursor restored.
                Mouse.OverrideCursor = Cursors.Wait;
                // Supplies ceg_adoszam, the value that cell A1 must equal for the file to be
                // accepted.
                Bceg bceg = dbclient.GetBcegAdatForList();
                Workbook wkb = new Workbook();
                wkb.LoadFromFile(impfilenev);
                // Only the first worksheet is read; any further sheets in the workbook are
                // ignored.
                Worksheet wks=wkb.Worksheets[0];
                // A1 is compared as text against the tax number, while B1 and C1 are converted to
                // integers and compared with the selected year and month. The first mismatch sets
                // errormess and returns false before any database call is made.
                if (wks.Range["A1"].Value2.ToString() != bceg.ceg_adoszam )
                {
                    errormess = "A kiválasztott fájl nem az aktuális cég adatait tartalmazza!";
                    Mouse.OverrideCursor = null;
                    return false;
                }
                else if (Convert.ToInt32(wks.Range["B1"].Value2)!=KivalasztottEv)
                {
                    errormess = "A kiválasztott fájl nem a kiválasztott év adatait tartalmazza!";
                    Mouse.OverrideCursor = null;
                    return false;
                }
                else if (Convert.ToInt32(wks.Range["C1"].Value2) != KivalasztottHonap)
                {
                    errormess = "A kiválasztott fájl nem a kiválasztott hónap adatait tartalmazza!";
                    Mouse.OverrideCursor = null;
                    return false;
                }
                else
                {
                    // Day columns start at column 8, so a day number is column - 8 + 1. For
                    // example, column 8 is day 1 and column 20 is day 13.
                    elsonaposzlop = 8;
                    // For example, a 30-day month gives 8 + 30 - 1 = 37. Every day loop below runs
                    // while the column is at most this value.
                    int utolsonaposzlop = elsonaposzlop + DateTime.DaysInMonth(KivalasztottEv,KivalasztottHonap) - 1;
                    // GUID lookup table for the workers of the selected month; each worker block
                    // in the sheet must match one of these entries to be imported.
                    List<DolgAlkGuid> dolgalkguidlist = dbclient.GetAllGuidForDolgalks(m_KivalasztottEv, KivalasztottHonap);
                    List<DolgAlkImportSeged> dalist = new List<DolgAlkImportSeged>();
                    DolgAlkImportSeged da = null;
                    // Each calendar entry returned here becomes one default Idoadat for every
                    // worker found in the sheet.
                    List<Naptar> naptarlist = dbclient.GetAllNaptar(KivalasztottEv, KivalasztottHonap);
                    // These two values, together with da, carry state from row to row. They
                    // identify the worker block currently being filled.
                    int dolg_alk_id = 0;
                    string oldguidstring = string.Empty;
                    // Rows are scanned from 7 up to and including LastRow. Rows whose column 2 has
                    // no text, or text that does not parse as a GUID, are skipped, so headings and
                    // blank rows are passed over.
                    for (int row = 7; row <=wks.LastRow; row++)
                    {
                        string guidstring = string.Empty;
                        if (!wks.Range[row, 2].HasString) continue;
                        guidstring= wks.Range[row, 2].Value2.ToString();
                        Guid guid;
                        if (!Guid.TryParse(guidstring, out guid)) continue;
                        // A GUID that differs from the previous one closes the current record and
                        // starts a new one. Grouping depends only on adjacency: if a GUID
                        // reappears after another worker's rows, a second record is built and both
                        // are added to dalist.
                        if (guidstring!=oldguidstring)
                        {
                            if (da != null)
                            {
                                dalist.Add(da);
                                da = null;
                            }
                            // The match is a plain string equality between the cell text and
                            // DaGuid. The sheet text must therefore be written exactly as the
                            // stored value, even though it already parsed as a GUID.
                            DolgAlkGuid dag = dolgalkguidlist.Where(l => l.DaGuid == guidstring).FirstOrDefault();
                            // For an unknown GUID, da is already null and oldguidstring is left
                            // unchanged. Every following row with the same GUID therefore repeats
                            // this lookup and adds its own message, and its tag rows are never
                            // processed.
                            if (dag == null)
                            {
                                hibaList.Add("A " + guidstring + " azonosítóhoz nem tartozik dolgozó a cégnél");
                                continue;
                            }
                            else
                            {
                                dolg_alk_id = dag.DolgAlkId;
                                da = new DolgAlkImportSeged(); 
                                da.DolgAlkId = dolg_alk_id;
                                da.Hetiora = dag.Hetiora;
                                da.DolgNev = dag.DolgNev;
                                da.AlkKar = dag.AlkKar;
                                da.BelepDat = dag.BelepDat;
                                da.KilepDat = dag.KilepDat;
                                // Builds a display line from AlkKar followed by the entry and exit
                                // dates in yyyy.MM.dd form. Either side of the dash is left empty
                                // when that date is null.
                                da.InfoSzoveg = da.AlkKar + " " + (da.BelepDat == null ? "" : da.BelepDat.Value.ToString("yyyy.MM.dd")) + " - " + (da.KilepDat == null ? "" : da.KilepDat.Value.ToString("yyyy.MM.dd"));
                                da.Idoadatok = new List<Idoadat>();
                                // Defaults for each day: idotipus 0 (no plan read yet), plan and
                                // actual hours 0, and the actual day type copied from the calendar
                                // naptipus. The tag rows below then overwrite individual fields.
                                foreach (Naptar nt in naptarlist)
                                {
                                    da.Idoadatok.Add(new Idoadat() { datum = nt.datum, dolg_alk_id = dolg_alk_id, idotipus = 0, tervfajta = 0, tervora = 0, tenyora = 0, tenyfajta = nt.naptipus });
                                }
                                da.Potlekok = new List<Idopotlek>();
                                
                                // Updated only after a successful lookup, so a later row with the
                                // same GUID continues filling this record instead of starting a
                                // new one.
                                oldguidstring = guidstring;
                                
                            }
                        }
                        // The row tag sits in column 3. The same row that started a record can
                        // also carry a tag, and a row without a text tag is skipped after any
                        // record change has been made.
                        if (!wks.Range[row, 3].HasString) continue;
                        string infotip1 = wks.Range[row, 3].Value2.ToString();
                        // Tags ending in terv write plan fields, teny write actual fields, and
                        // tervteny write both. Suffix 1 is a day-type name, 2 is hours, and 3, 4
                        // and 5 are numeric codes. Any other tag goes to the supplement handling
                        // under default.
                        switch (infotip1)
                        {
                            case "infido_terv1":
                                // Plan day-type row: each text cell is looked up by Nev among
                                // prgvar.IdoadatNapTipusokRovid. The resulting Kod becomes
                                // tervfajta, and idotipus is set to 1, which later switches the
                                // overtime basis from the weekly hours to the planned hours.
                                int oszlop_terv1 = elsonaposzlop;
                                while (oszlop_terv1<=utolsonaposzlop)
                                {
                                    Spire.Xls.CellRange cell = wks.Range[row, oszlop_terv1];
                                    if (cell.HasString)
                                    {
                                        // Matches the day by the date's day of month. For example,
                                        // column 12 selects the Idoadat entries whose datum.Day is
                                        // 5.
                                        IEnumerable<Idoadat> ilist1 = da.Idoadatok.Where(i => i.datum.Day == oszlop_terv1 - elsonaposzlop+1);
                                        short? ido1 = prgvar.IdoadatNapTipusokRovid.Where(nt=> nt.Nev == cell.Value2.ToString()).Select(nt => nt.Kod).FirstOrDefault();
                                        // Only a non-null code is applied; otherwise the day keeps
                                        // its seeded values.
                                        if (ido1 != null)
                                        {
                                            foreach (Idoadat i in ilist1)
                                            {
                                                i.tervfajta = ido1.Value;
                                                i.idotipus = 1;
                                            }
                                        }
                                    }
                                    oszlop_terv1++;
                                }
                                break;
                            case "infido_terv2":
                                int oszlop_terv2 = elsonaposzlop;
                                while (oszlop_terv2 <= utolsonaposzlop)
                                {
                                    Spire.Xls.CellRange cell = wks.Range[row, oszlop_terv2];
                                    // Plan hours row: only numeric cells are used and text cells
                                    // are ignored. The cell value is converted to decimal and
                                    // stored as tervora.
                                    if (cell.HasNumber)
                                    {
                                        IEnumerable<Idoadat> ilist2 = da.Idoadatok.Where(i => i.datum.Day == oszlop_terv2 - elsonaposzlop+1);
                                        foreach (Idoadat i in ilist2)
                                        {
                                            i.tervora = Convert.ToDecimal(cell.Value2);
                                        }
                                    }
                                    oszlop_terv2++;
                                }
                                break;
                            case "infido_terv3":
                                int oszlop_terv3 = elsonaposzlop;
                                while (oszlop_terv3 <= utolsonaposzlop)
                                {
                                    Spire.Xls.CellRange cell = wks.Range[row, oszlop_terv3];
                                    if (cell.HasNumber)
                                    {
                                        IEnumerable<Idoadat> ilist3 = da.Idoadatok.Where(i => i.datum.Day == oszlop_terv3 - elsonaposzlop+1);
                                        foreach (Idoadat i in ilist3)
                                        {
                                            // The code is formatted with two digits, so a cell
                                            // value of 3 is stored as "03" and 12 as "12".
                                            i.tervszabtipkod = Convert.ToInt16(cell.Value2).ToString("00");
                                        }
                                    }
                                    oszlop_terv3++;
                                }
                                break;
                            case "infido_terv4":
                                int oszlop_terv4 = elsonaposzlop;
                                while (oszlop_terv4 <= utolsonaposzlop)
                                {
                                    Spire.Xls.CellRange cell = wks.Range[row, oszlop_terv4];
                                    if (cell.HasNumber)
                                    {
                                        IEnumerable<Idoadat> ilist4 = da.Idoadatok.Where(i => i.datum.Day == oszlop_terv4 - elsonaposzlop+1);
                                        foreach (Idoadat i in ilist4)
                                        {
                                            // Same column walk as the previous case, storing the
                                            // two-digit code in tervtbkod.
                                            i.tervtbkod = Convert.ToInt16(cell.Value2).ToString("00");
                                        }
                                    }
                                    oszlop_terv4++;
                                }
                                break;
                            case "infido_terv5":
                                int oszlop_terv5 = elsonaposzlop;
                                while (oszlop_terv5 <= utolsonaposzlop)
                                {
                                    Spire.Xls.CellRange cell = wks.Range[row, oszlop_terv5];
                                    if (cell.HasNumber)
                                    {
                                        IEnumerable<Idoadat> ilist5 = da.Idoadatok.Where(i => i.datum.Day == oszlop_terv5 - elsonaposzlop+1);
                                        foreach (Idoadat i in ilist5)
                                        {
                                            // Same column walk again, storing the two-digit code
                                            // in tervfiztav.
                                            i.tervfiztav = Convert.ToInt16(cell.Value2).ToString("00");
                                        }
                                    }
                                    oszlop_terv5++;
                                }
                                break;
                            case "infido_teny1":
                                int oszlop_teny1 = elsonaposzlop;
                                while (oszlop_teny1 <= utolsonaposzlop)
                                {
                                    Spire.Xls.CellRange cell = wks.Range[row, oszlop_teny1];
                                    // Actual day-type row: works like the plan version but sets
                                    // only tenyfajta. It leaves idotipus unchanged, so it does not
                                    // affect which overtime basis is used.
                                    if (cell.HasString)
                                    {
                                        IEnumerable<Idoadat> ilist1 = da.Idoadatok.Where(i => i.datum.Day == oszlop_teny1 - elsonaposzlop+1);
                                        short? ido1 = prgvar.IdoadatNapTipusokRovid.Where(nt => nt.Nev == cell.Value2.ToString()).Select(nt => nt.Kod).FirstOrDefault();
                                        if (ido1 != null)
                                        {
                                            foreach (Idoadat i in ilist1)
                                            {
                                                i.tenyfajta = ido1.Value;
                                            }
                                        }
                                    }
                                    oszlop_teny1++;
                                }
                                break;
                            case "infido_teny2":
                                int oszlop_teny2 = elsonaposzlop;
                                while (oszlop_teny2 <= utolsonaposzlop)
                                {
                                    Spire.Xls.CellRange cell = wks.Range[row, oszlop_teny2];
                                    if (cell.HasNumber)
                                    {
                                        IEnumerable<Idoadat> ilist2 = da.Idoadatok.Where(i => i.datum.Day == oszlop_teny2 - elsonaposzlop+1);
                                        foreach (Idoadat i in ilist2)
                                        {
                                            // Actual hours; numeric cells only, stored as decimal
                                            // in tenyora.
                                            i.tenyora = Convert.ToDecimal(cell.Value2);
                                        }
                                    }
                                    oszlop_teny2++;
                                }
                                break;
                            case "infido_teny3":
                                int oszlop_teny3 = elsonaposzlop;
                                while (oszlop_teny3 <= utolsonaposzlop)
                                {
                                    Spire.Xls.CellRange cell = wks.Range[row, oszlop_teny3];
                                    if (cell.HasNumber)
                                    {
                                        IEnumerable<Idoadat> ilist3 = da.Idoadatok.Where(i => i.datum.Day == oszlop_teny3 - elsonaposzlop+1);
                                        foreach (Idoadat i in ilist3)
                                        {
                                            // Two-digit code for tenyszabtipkod, in the same
                                            // format as the plan codes.
                                            i.tenyszabtipkod = Convert.ToInt16(cell.Value2).ToString("00");
                                        }
                                    }
                                    oszlop_teny3++;
                                }
                                break;
                            case "infido_teny4":
                                int oszlop_teny4 = elsonaposzlop;
                                while (oszlop_teny4 <= utolsonaposzlop)
                                {
                                    Spire.Xls.CellRange cell = wks.Range[row, oszlop_teny4];
                                    if (cell.HasNumber)
                                    {
                                        IEnumerable<Idoadat> ilist4 = da.Idoadatok.Where(i => i.datum.Day == oszlop_teny4 - elsonaposzlop+1);
                                        foreach (Idoadat i in ilist4)
                                        {
                                            // Two-digit code for tenytbkod.
                                            i.tenytbkod = Convert.ToInt16(cell.Value2).ToString("00");
                                        }
                                    }
                                    oszlop_teny4++;
                                }
                                break;
                            case "infido_teny5":
                                int oszlop_teny5 = elsonaposzlop;
                                while (oszlop_teny5 <= utolsonaposzlop)
                                {
                                    Spire.Xls.CellRange cell = wks.Range[row, oszlop_teny5];
                                    if (cell.HasNumber)
                                    {
                                        IEnumerable<Idoadat> ilist5 = da.Idoadatok.Where(i => i.datum.Day == oszlop_teny5 - elsonaposzlop+1);
                                        foreach (Idoadat i in ilist5)
                                        {
                                            // Two-digit code for tenyfiztav.
                                            i.tenyfiztav = Convert.ToInt16(cell.Value2).ToString("00");
                                        }
                                    }
                                    oszlop_teny5++;
                                }
                                break;
                            case "infido_tervteny1":
                                int oszlop_tervteny1 = elsonaposzlop;
                                while (oszlop_tervteny1 <= utolsonaposzlop)
                                {
                                    Spire.Xls.CellRange cell = wks.Range[row, oszlop_tervteny1];
                                    if (cell.HasString)
                                    {
                                        IEnumerable<Idoadat> ilist1 = da.Idoadatok.Where(i => i.datum.Day == oszlop_tervteny1 - elsonaposzlop+1);
                                        short? ido1 = prgvar.IdoadatNapTipusokRovid.Where(nt => nt.Nev == cell.Value2.ToString()).Select(nt => nt.Kod).FirstOrDefault();
                                        if (ido1!=null)
                                        {
                                            foreach (Idoadat i in ilist1)
                                            {
                                                // Combined day-type row: one text cell sets both the
                                                // plan and the actual type, and also sets idotipus
                                                // to 1.
                                                i.tervfajta = ido1.Value;
                                                i.tenyfajta = ido1.Value;
                                                i.idotipus = 1;
                                            }
                                        }
                                    }
                                    oszlop_tervteny1++;
                                }
                                break;
                            case "infido_tervteny2":
                                int oszlop_tervteny2 = elsonaposzlop;
                                while (oszlop_tervteny2 <= utolsonaposzlop)
                                {
                                    Spire.Xls.CellRange cell = wks.Range[row, oszlop_tervteny2];
                                    if (cell.HasNumber)
                                    {
                                        IEnumerable<Idoadat> ilist2 = da.Idoadatok.Where(i => i.datum.Day == oszlop_tervteny2 - elsonaposzlop+1);
                                        foreach (Idoadat i in ilist2)
                                        {
                                            // Combined hours row: the same number goes into both
                                            // actual and planned hours. For that day, the overtime
                                            // step with idotipus 1 then finds no difference.
                                            i.tenyora = Convert.ToDecimal(cell.Value2);
                                            i.tervora = Convert.ToDecimal(cell.Value2);
                                        }
                                    }
                                    oszlop_tervteny2++;
                                }
                                break;
                            case "infido_tervteny3":
                                int oszlop_tervteny3 = elsonaposzlop;
                                while (oszlop_tervteny3 <= utolsonaposzlop)
                                {
                                    Spire.Xls.CellRange cell = wks.Range[row, oszlop_tervteny3];
                                    if (cell.HasNumber)
                                    {
                                        IEnumerable<Idoadat> ilist3 = da.Idoadatok.Where(i => i.datum.Day == oszlop_tervteny3 - elsonaposzlop+1);
                                        foreach (Idoadat i in ilist3)
                                        {
                                            // The same two-digit code is written to both the plan
                                            // and the actual field.
                                            i.tervszabtipkod = Convert.ToInt16(cell.Value2).ToString("00");
                                            i.tenyszabtipkod = Convert.ToInt16(cell.Value2).ToString("00");
                                        }
                                    }
                                    oszlop_tervteny3++;
                                }
                                break;
                            case "infido_tervteny4":
                                int oszlop_tervteny4 = elsonaposzlop;
                                while (oszlop_tervteny4 <= utolsonaposzlop)
                                {
                                    Spire.Xls.CellRange cell = wks.Range[row, oszlop_tervteny4];
                                    if (cell.HasNumber)
                                    {
                                        IEnumerable<Idoadat> ilist4 = da.Idoadatok.Where(i => i.datum.Day == oszlop_tervteny4 - elsonaposzlop+1);
                                        foreach (Idoadat i in ilist4)
                                        {
                                            // The same two-digit code is written to both the plan
                                            // and the actual field.
                                            i.tervtbkod = Convert.ToInt16(cell.Value2).ToString("00");
                                            i.tenytbkod = Convert.ToInt16(cell.Value2).ToString("00");
                                        }
                                    }
                                    oszlop_tervteny4++;
                                }
                                break;
                            case "infido_tervteny5":
                                int oszlop_tervteny5 = elsonaposzlop;
                                while (oszlop_tervteny5 <= utolsonaposzlop)
                                {
                                    Spire.Xls.CellRange cell = wks.Range[row, oszlop_tervteny5];
                                    if (cell.HasNumber)
                                    {
                                        IEnumerable<Idoadat> ilist5 = da.Idoadatok.Where(i => i.datum.Day == oszlop_tervteny5 - elsonaposzlop+1);
                                        foreach (Idoadat i in ilist5)
                                        {
                                            // The same two-digit code is written to both the plan
                                            // and the actual field.
                                            i.tenyfiztav = Convert.ToInt16(cell.Value2).ToString("00");
                                            i.tervfiztav = Convert.ToInt16(cell.Value2).ToString("00");
                                        }
                                    }
                                    oszlop_tervteny5++;
                                }
                                break;
                            default:
                                // Supplement pair: this row's tag must be longer than 11
                                // characters and start with "infpotlek1_", and the tag two rows
                                // below must start with "infpotlek2_". The first row holds the
                                // supplement code and the lower row holds the hours, while the row
                                // in between is not read here. The lower row is visited again
                                // later and falls through this default branch without effect.
                                if (infotip1.Length>11)
                                {
                                    if (infotip1.Substring(0, 11) == "infpotlek1_")
                                    {
                                        string infotip2 = wks.Range[row + 2, 3].Value2.ToString();
                                        if (infotip2.Length > 11)
                                        {
                                            if (infotip2.Substring(0, 11) == "infpotlek2_")
                                            {
                                                int oszlop_potlek = elsonaposzlop;
                                                while (oszlop_potlek<=utolsonaposzlop)
                                                {
                                                    Spire.Xls.CellRange potleknevcell = wks.Range[row, oszlop_potlek];
                                                    Spire.Xls.CellRange potlekoracell = wks.Range[row+2, oszlop_potlek];
                                                    // A supplement is recorded only when both the code
                                                    // cell and the hours cell in the same column are
                                                    // numeric.
                                                    if (potleknevcell.HasNumber && potlekoracell.HasNumber)
                                                    {
                                                        // Column 10 gives day 3 of the selected month, and a
                                                        // code of 7 is stored as "0007". Hours are stored as
                                                        // decimal, and a numeric 0 is kept here and reported
                                                        // later.
                                                        da.Potlekok.Add(new Idopotlek() { dolg_alk_id = dolg_alk_id, datum = new DateTime(m_KivalasztottEv,m_KivalasztottHonap,oszlop_potlek-elsonaposzlop+1),jogcimkod = Convert.ToInt16(potleknevcell.Value2).ToString("0000"), potlek_ora = Convert.ToDecimal(potlekoracell.Value2) });
                                                    }
                                                    oszlop_potlek++;
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                        }
                    }
                    // The loop adds a record only when the GUID changes, so the last worker's
                    // record is added here.
                    if (da != null)
                    {
                        dalist.Add(da);
                    }
                    // Writing stage: each record first has its day values derived and checked, and
                    // is then saved day by day, followed by its supplements.
                    foreach(DolgAlkImportSeged dai in dalist)
                    {
                        // Holds a day's shortfall, meaning hours below the expected amount; it is
                        // reset for every day.
                        decimal? tulmnk = 0;
                        string hiba = string.Empty;
                        // Called once per worker with the selected year and month, before any of
                        // that worker's days are written. A false result only records its message,
                        // and the days are still written afterwards.
                        if(!dbclient.IdoadatHonapTorol(dai.DolgAlkId, KivalasztottEv, KivalasztottHonap, ref hiba))
                        {
                            hibaList.Add(hiba);
                        }
                        foreach (Idoadat id in dai.Idoadatok)
                        {
                            // Actual hours are kept only for day types 0, 4, 5, 11 and 12; all
                            // other types are saved with 0 actual hours.
                            if (id.tenyfajta != 0 && id.tenyfajta != 4 && id.tenyfajta != 5 && id.tenyfajta != 11 && id.tenyfajta != 12 && id.tenyfajta != 12)
                            {
                                id.tenyora = 0;
                            }
                            tulmnk = 0;
                            // Overtime and shortfall are worked out only for day types 0, 11 and
                            // 12.
                            if (id.tenyfajta == 0 || id.tenyfajta == 11 || id.tenyfajta == 12)
                            {
                                // With idotipus 0 no plan came from the sheet, so the daily norm
                                // is Hetiora divided by 5. For example, 40 weekly hours give 8:
                                // worked 10 yields tulmunka 2, and worked 6 yields a shortfall of
                                // 2. When Hetiora is null, neither value is assigned.
                                if (id.idotipus == 0)
                                {
                                    if (dai.Hetiora != null)
                                    {
                                        decimal napiora = (decimal)(dai.Hetiora.Value / 5);
                                        if (id.tenyora >= napiora)
                                        {
                                            id.tulmunka = (id.tenyora - napiora);
                                            tulmnk = 0;
                                        }
                                        else
                                        {
                                            tulmnk = napiora - id.tenyora;
                                            id.tulmunka = 0;
                                        }

                                    }
                                }
                                else if (id.idotipus == 1)
                                {
                                    // With a plan day type from the sheet, the planned hours are
                                    // the norm. For example, planned 8 and worked 6 give a
                                    // shortfall of 2 and tulmunka 0.
                                    if (id.tenyora >= id.tervora)
                                    {
                                        id.tulmunka = id.tenyora - id.tervora;
                                        tulmnk = 0;
                                    }
                                    else
                                    {
                                        tulmnk = id.tervora - id.tenyora;
                                        id.tulmunka = 0;
                                    }
                                }
                                // All three idle fields are cleared first. A non-zero shortfall
                                // then goes into exactly one of them, chosen by
                                // CegAltPar.Allasido, and any value other than 0, 1 or 2 leaves
                                // all three at 0.
                                id.allasidonormal = 0;
                                id.allasido0 = 0;
                                id.allasidoegy = 0;
                                if (tulmnk != 0)
                                {
                                    switch (prgvar.CegAltPar.Allasido)
                                    {
                                        case 0:
                                            id.allasidonormal =tulmnk;
                                            break;
                                        case 1:
                                            id.allasido0 = tulmnk;
                                            break;
                                        case 2:
                                            id.allasidoegy = tulmnk;
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                // Other day types get every overtime, idle and absence amount
                                // cleared, so nothing derived is stored for them.
                                id.tulmunka = 0;
                                id.tulora100 = 0;
                                id.tulora50 = 0;
                                id.allasidonormal = 0;
                                id.allasido0 = 0;
                                id.allasidoegy = 0;
                                id.hianyzas = 0;
                            }
                            // Types 4, 5 and 6 need their matching sub-type code, on both the
                            // actual and the plan side. A missing code only adds a message naming
                            // the worker and date, and the day is still written below.
                            if (id.tenyfajta == 4 && String.IsNullOrWhiteSpace(id.tenyszabtipkod))
                            {
                                hibaList.Add(dai.DolgNev + ": " + id.datum.ToString("yyyy.MM.dd") + " Nincs megadva a szabadság típusa ");
                            }
                            if (id.tenyfajta == 5 && String.IsNullOrWhiteSpace(id.tenyfiztav))
                            {
                                hibaList.Add(dai.DolgNev + ": " + id.datum.ToString("yyyy.MM.dd") + " Nincs megadva a fizetett távollét típusa ");
                            }
                            if (id.tenyfajta == 6 && String.IsNullOrWhiteSpace(id.tenytbkod))
                            {
                                hibaList.Add(dai.DolgNev + ": " + id.datum.ToString("yyyy.MM.dd") + " Nincs megadva a kieső idő típusa ");
                            }
                            if (id.tervfajta == 4 && String.IsNullOrWhiteSpace(id.tervszabtipkod))
                            {
                                hibaList.Add(dai.DolgNev + ": " + id.datum.ToString("yyyy.MM.dd") + " Nincs megadva a terv szabadság típusa ");
                            }
                            if (id.tervfajta == 5 && String.IsNullOrWhiteSpace(id.tervfiztav))
                            {
                                hibaList.Add(dai.DolgNev + ": " + id.datum.ToString("yyyy.MM.dd") + " Nincs megadva a terv fizetett távollét típusa ");
                            }
                            if (id.tervfajta == 6 && String.IsNullOrWhiteSpace(id.tervtbkod))
                            {
                                hibaList.Add(dai.DolgNev + ": " + id.datum.ToString("yyyy.MM.dd") + " Nincs megadva a terv kieső idő típusa ");
                            }
                            // Each day is saved separately with 0 as the second argument. A
                            // failure is reported with the worker's name and does not stop the
                            // remaining days.
                            if (!dbclient.IdoadatMuv(id, 0, ref hiba))
                            {
                                hibaList.Add(dai.DolgNev + ":" + hiba);
                            }
                        }
                        foreach (Idopotlek ip in dai.Potlekok)
                        {
                            // Supplements with 0 hours are not saved and are reported instead; the
                            // others are saved one by one, and failures are collected.
                            if (ip.potlek_ora != 0)
                            {
                                if (!dbclient.IdopotlekMuv(ip, 0, ref hiba))
                                {
                                    hibaList.Add(dai.DolgNev + ":" + hiba);
                                }
                            }
                            else
                            {
                                hibaList.Add(dai.DolgNev + ": " + ip.datum.ToString("yyyy.MM.dd") + " Nincs megadva a pótlék óra ");
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // The full exception text becomes errormess and the result turns false. Messages
                // gathered before the exception are still returned through hibalist.
                errormess = ex.ToString();
                ret =  false;
            }
            // Runs after both the normal path and the catch, so the wait cursor is always cleared
            // before returning.
            Mouse.OverrideCursor = null;
            hibalist = hibaList;
            return ret;
        }
    }
}
