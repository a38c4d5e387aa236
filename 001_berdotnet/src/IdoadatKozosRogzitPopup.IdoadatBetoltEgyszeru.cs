/*
 * Imports a single-sheet Excel workbook of monthly time data for the company and month currently
 * selected in the popup and writes it to the database through dbclient. The header row is checked
 * first. The rows are then grouped by GUID into one DolgAlkImportSeged per run of rows, each
 * seeded with a day-by-day Idoadat list from the calendar and the employee's schedule and then
 * overwritten by the typed rows. If any of these employees already have data for the month, the
 * user can pick who is overwritten. Each kept record has its month deleted, its day types and
 * hours recomputed against leave balances, and its Idoadat and Idopotlek rows saved. Problems are
 * gathered into hibalist rather than stopping the import.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.ComponentModel;
using NumericTextBox;
using System.Windows.Controls.Primitives;
using System.Globalization;
using System.Threading;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for IdoadatKozosRogzit.xaml
    /// </summary>
    public partial class IdoadatKozosRogzitPopup : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Returns false only when a header check fails, the user cancels the selection dialog, or
        /// an exception is thrown; per-row problems still return true and are reported through
        /// hibalist. hibalist is assigned only at the normal end, so the early returns leave the
        /// caller's list as it was, while errormess is cleared up front.
        /// </summary>
        private bool IdoadatBetolt_Egyszeru(string impfilenev, ref string errormess, ref List<string> hibalist)
        {
            // The current culture is saved and replaced with the invariant culture so that Convert
            // calls on cell values and the date formatting below do not depend on the user's
            // regional settings; the finally block restores it on every exit path, including the
            // early returns.
            CultureInfo tempculinfo = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                bool feldolgozas_ok = true;
                List<string> hib_lista = new List<string>();
                errormess = string.Empty;
                try
                {
                    // The wait cursor is set here and must be cleared by hand on each exit; the
                    // header checks, the dialog prompt and the end of processing all reset it to
                    // null.
                    Mouse.OverrideCursor = Cursors.Wait;
                    Bceg ceg1 = dbclient.GetBcegAdatForList();
                    Spire.Xls.Workbook workbook1 = new Spire.Xls.Workbook();
                    workbook1.LoadFromFile(impfilenev);
                    Spire.Xls.Worksheet sheet1 = workbook1.Worksheets[0];
                    // Header row contract: A1 must equal the company's ceg_adoszam as text, B1 the
                    // selected year and C1 the selected month. Any exception from reading or
                    // converting these cells is caught by the outer catch and reported through
                    // errormess.
                    if (sheet1.Range["A1"].Value2.ToString() != ceg1.ceg_adoszam)
                    {
                        errormess = "A kiválasztott fájl nem az aktuális cég adatait tartalmazza!";
                        Mouse.OverrideCursor = null;
                        return false;
                    }
                    if (Convert.ToInt32(sheet1.Range["B1"].Value2) != KivalasztottEv)
                    {
                        errormess = "A kiválasztott fájl nem a kiválasztott év adatait tartalmazza!";
                        Mouse.OverrideCursor = null;
                        return false;
                    }
                    if (Convert.ToInt32(sheet1.Range["C1"].Value2) != KivalasztottHonap)
                    {
                        errormess = "A kiválasztott fájl nem a kiválasztott hónap adatait tartalmazza!";
                        Mouse.OverrideCursor = null;
                        return false;
                    }
                    // Day columns start at column 8, so column 8 is day 1. For a 30-day month the
                    // last day column is 8 + 30 - 1 = 37, and the comment column utosm is 39,
                    // leaving one column between the last day and the comment.
                    int elsonaposzlop = 8;
                    int utobbinaposzlop = elsonaposzlop + DateTime.DaysInMonth(KivalasztottEv, (int)KivalasztottHonap) - 1;
                    int utosm = utobbinaposzlop + 2;
                    // dolgalkguidlist maps the GUID strings found in column B to employment
                    // records. naptartomb1 is the month calendar and supplies one Idoadat per day
                    // for every employee.
                    List<DolgAlkGuid> dolgalkguidlist = dbclient.GetAllGuidForDolgalks(m_KivalasztottEv, KivalasztottHonap);
                    List<DolgAlkImportSeged> tombdolgalk = new List<DolgAlkImportSeged>();
                    DolgAlkImportSeged rogzitendo = null;
                    List<Naptar> naptartomb1 = dbclient.GetAllNaptar(KivalasztottEv, (int)KivalasztottHonap);
                    // These locals carry state across rows: rogzitendo is the record being filled,
                    // elozoguid is the GUID of the previous run of rows, and megjegyzesstring
                    // collects comment cells for the current record.
                    int fodolgalkid = 0;
                    string elozoguid = string.Empty;
                    string megjegyzesstring = string.Empty;
                    // Data rows start at row 7. A row is used only if column B holds a string that
                    // parses as a GUID; all other rows are skipped silently.
                    for (int i = 7; i <= sheet1.LastRow; i++)
                    {
                        var aktguidstring = string.Empty;
                        if (sheet1.Range[i, 2].HasString)
                        {
                            aktguidstring = sheet1.Range[i, 2].Value2.ToString();
                            Guid guid1;
                            if (!Guid.TryParse(aktguidstring, out guid1)) continue;
                            // A new record starts whenever the GUID differs from the previous
                            // row's GUID, so all rows for one employee must be contiguous. If a
                            // GUID shows up again later in the sheet, a second, separate record is
                            // built for the same DolgAlkId.
                            if (aktguidstring != elozoguid)
                            {
                                // Before the new record starts, the finished one is closed: its
                                // accumulated comments are attached and it is added to
                                // tombdolgalk.
                                if (rogzitendo != null)
                                {
                                    if (!string.IsNullOrWhiteSpace(megjegyzesstring))
                                    {
                                        rogzitendo.Megjegyzes = " Megjegyzés :" + megjegyzesstring;
                                    }
                                    tombdolgalk.Add(rogzitendo);
                                    rogzitendo = null;
                                    megjegyzesstring = string.Empty;
                                }
                                var dguid = dolgalkguidlist.Where(guid => guid.DaGuid == aktguidstring).FirstOrDefault();
                                // An unknown GUID is logged and the row skipped. elozoguid is not
                                // updated here, so every later row with that GUID goes through
                                // this lookup again.
                                if (dguid == null)
                                {
                                    hib_lista.Add("A " + aktguidstring + " azonosítóhoz nem tartozik dolgozó a cégnél");
                                    continue;
                                }
                                fodolgalkid = dguid.DolgAlkId;
                                rogzitendo = new DolgAlkImportSeged();
                                rogzitendo.DolgAlkId = fodolgalkid;
                                // A missing Hetiora is treated as 0, so the default daily hours
                                // computed below become 0 for that employee.
                                rogzitendo.Hetiora = !dguid.Hetiora.HasValue ? (short?)0 : dguid.Hetiora;
                                rogzitendo.DolgNev = dguid.DolgNev;
                                rogzitendo.AlkKapcs = dguid.AlkKapcs;
                                rogzitendo.BelepDat = dguid.BelepDat;
                                rogzitendo.KilepDat = dguid.KilepDat;
                                rogzitendo.AlkKar = dguid.AlkKar;
                                // InfoSzoveg is "entry - exit", with each date formatted
                                // yyyy.MM.dd. Either side is left empty when the date is null.
                                rogzitendo.InfoSzoveg = (rogzitendo.BelepDat == null ? "" : rogzitendo.BelepDat.Value.ToString("yyyy.MM.dd")) + " - " + (rogzitendo.KilepDat == null ? "" : rogzitendo.KilepDat.Value.ToString("yyyy.MM.dd"));
                                rogzitendo.Idoadatok = new List<Idoadat>();
                                var beosztasnaptar = dbclient.GetDolgalkBeosztasNaptarForMonth(fodolgalkid, KivalasztottEv, KivalasztottHonap);
                                // Each calendar day gets a default Idoadat. Where naptipus is 0,
                                // plan and actual hours are Hetiora / 5 (Hetiora 40 gives 8); on
                                // any other naptipus they are 0. Plan and actual type both start
                                // as the calendar's naptipus, and idotipus starts at 0.
                                foreach (var nap in naptartomb1)
                                {
                                    Idoadat adat1 = new Idoadat
                                    {
                                        datum = nap.datum,
                                        dolg_alk_id = fodolgalkid,
                                        idotipus = 0,
                                        tervfajta = nap.naptipus,
                                        tervora = nap.naptipus == 0 ? ((decimal)rogzitendo.Hetiora.Value / 5) : 0,
                                        tenyora = nap.naptipus == 0 ? ((decimal)rogzitendo.Hetiora.Value / 5) : 0,
                                        tenyfajta = nap.naptipus
                                    };
                                    // If the employee's schedule for the month has an entry for
                                    // this date, its naptipus and ora replace both the plan and
                                    // actual values from the calendar default.
                                    var besnap = beosztasnaptar.Where(bn => bn.datum == nap.datum).FirstOrDefault();
                                    if (besnap != null)
                                    {
                                        adat1.tenyfajta = besnap.naptipus;
                                        adat1.tenyora = besnap.ora;
                                        adat1.tervfajta = besnap.naptipus;
                                        adat1.tervora = besnap.ora;
                                    }
                                    rogzitendo.Idoadatok.Add(adat1);
                                }
                                rogzitendo.Potlekok = new List<Idopotlek>();

                                // elozoguid is updated only after a record was built, so that
                                // following rows with the same GUID fall through straight to the
                                // typed-row handling.
                                elozoguid = aktguidstring;
                            }
                            // The row type comes from column C as text. A GUID row with no text in
                            // column C only starts or continues the record. Rows are applied in
                            // sheet order, so a later row for the same day overwrites values set
                            // by an earlier one.
                            if (sheet1.Range["C" + i.ToString()].HasString)
                            {
                                // The comment cell is read from every typed row and appended with
                                // a leading space; the text is later reported under the employee's
                                // name.
                                var megjcella = sheet1.Range[i, utosm];
                                if (megjcella.HasString)
                                {
                                    megjegyzesstring += " " + megjcella.Value2.ToString();
                                }
                                var adattipus = sheet1.Range["C" + i.ToString()].Value2.ToString();

                                switch (adattipus)
                                {
                                    // Text cells are looked up by Nev in
                                    // prgvar.IdoadatNapTipusokRovid_Import. A match sets the plan
                                    // type for that day and switches idotipus to 1, which selects
                                    // the second branch of the overtime calculation below. Text
                                    // with no match is ignored.
                                    case "infido_terv1":
                                        for (int oszlop1 = elsonaposzlop; oszlop1 <= utobbinaposzlop; oszlop1++)
                                        {
                                            var cella1 = sheet1.Range[i, oszlop1];
                                            if (cella1.HasString)
                                            {
                                                // The column is turned into a day of the month
                                                // (column 8 is day 1, column 9 is day 2) and matched
                                                // against the record's Idoadat list by datum.Day.
                                                var aktnapok = rogzitendo.Idoadatok.Where(ido => ido.datum.Day == oszlop1 - elsonaposzlop + 1);
                                                short? naptipus = prgvar.IdoadatNapTipusokRovid_Import.Where(nt => nt.Nev == cella1.Value2.ToString()).Select(nt => (short?)nt.Kod).FirstOrDefault();
                                                if (naptipus != null)
                                                {
                                                    foreach (var nap in aktnapok)
                                                    {
                                                        nap.tervfajta = naptipus.Value;
                                                        nap.idotipus = 1;
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                    // Numeric cells overwrite the planned hours for their day;
                                    // text and empty cells leave the default in place.
                                    case "infido_terv2":
                                        for (int oszlop1 = elsonaposzlop; oszlop1 <= utobbinaposzlop; oszlop1++)
                                        {
                                            var cella1 = sheet1.Range[i, oszlop1];
                                            if (cella1.HasNumber)
                                            {
                                                var aktnapok = rogzitendo.Idoadatok.Where(ido => ido.datum.Day == oszlop1 - elsonaposzlop + 1);
                                                foreach (var nap in aktnapok)
                                                {
                                                    nap.tervora = Convert.ToDecimal(cella1.Value2);
                                                }
                                            }
                                        }
                                        break;
                                    // Same lookup as the plan-type row, but it sets only the
                                    // actual type and leaves idotipus unchanged.
                                    case "infido_teny1":
                                        for (int oszlop1 = elsonaposzlop; oszlop1 <= utobbinaposzlop; oszlop1++)
                                        {
                                            var cella1 = sheet1.Range[i, oszlop1];
                                            if (cella1.HasString)
                                            {
                                                var aktnapok = rogzitendo.Idoadatok.Where(ido => ido.datum.Day == oszlop1 - elsonaposzlop + 1);
                                                short? naptipus = prgvar.IdoadatNapTipusokRovid_Import.Where(nt => nt.Nev == cella1.Value2.ToString()).Select(nt => (short?)nt.Kod).FirstOrDefault();
                                                if (naptipus != null)
                                                {
                                                    foreach (var nap in aktnapok)
                                                    {
                                                        nap.tenyfajta = (short?)(naptipus.Value);
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                    // Numeric cells overwrite the actual hours for their day.
                                    case "infido_teny2":
                                        for (int oszlop1 = elsonaposzlop; oszlop1 <= utobbinaposzlop; oszlop1++)
                                        {
                                            var cella1 = sheet1.Range[i, oszlop1];
                                            if (cella1.HasNumber)
                                            {
                                                var aktnapok = rogzitendo.Idoadatok.Where(ido => ido.datum.Day == oszlop1 - elsonaposzlop + 1);
                                                foreach (var nap in aktnapok)
                                                {
                                                    nap.tenyora = Convert.ToDecimal(cella1.Value2);
                                                }
                                            }
                                        }
                                        break;
                                    // Writes the matched type into both plan and actual and sets
                                    // idotipus to 1.
                                    case "infido_tervteny1":
                                        for (int oszlop1 = elsonaposzlop; oszlop1 <= utobbinaposzlop; oszlop1++)
                                        {
                                            var cella1 = sheet1.Range[i, oszlop1];
                                            if (cella1.HasString)
                                            {
                                                var aktnapok = rogzitendo.Idoadatok.Where(ido => ido.datum.Day == oszlop1 - elsonaposzlop + 1);
                                                short? naptipus = prgvar.IdoadatNapTipusokRovid_Import.Where(nt => nt.Nev == cella1.Value2.ToString()).Select(nt => (short?)nt.Kod).FirstOrDefault();
                                                if (naptipus != null)
                                                {
                                                    foreach (var nap in aktnapok)
                                                    {
                                                        nap.tervfajta = naptipus.Value;
                                                        nap.tenyfajta = (short?)(naptipus.Value);
                                                        nap.idotipus = 1;
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                    // Writes the numeric value into both the actual and planned
                                    // hours for the day.
                                    case "infido_tervteny2":
                                        for (int oszlop1 = elsonaposzlop; oszlop1 <= utobbinaposzlop; oszlop1++)
                                        {
                                            var cella1 = sheet1.Range[i, oszlop1];
                                            if (cella1.HasNumber)
                                            {
                                                var aktnapok = rogzitendo.Idoadatok.Where(ido => ido.datum.Day == oszlop1 - elsonaposzlop + 1);
                                                foreach (var nap in aktnapok)
                                                {
                                                    nap.tenyora = Convert.ToDecimal(cella1.Value2);
                                                    nap.tervora = Convert.ToDecimal(cella1.Value2);
                                                }
                                            }
                                        }
                                        break;
                                    // Any other row type is a surcharge row if it starts with
                                    // "infpotlek_"; the four characters after that prefix become
                                    // jogcimkod. Each numeric day cell adds one Idopotlek for that
                                    // date with the cell value as potlek_ora.
                                    default:
                                        if (adattipus.Length > 11)
                                        {
                                            if (adattipus.Substring(0, 10) == "infpotlek_")
                                            {
                                                string jogcimkod = adattipus.Substring(10, 4);
                                                for (int oszlop1 = elsonaposzlop; oszlop1 <= utobbinaposzlop; oszlop1++)
                                                {
                                                    var cella1 = sheet1.Range[i, oszlop1];
                                                    if (cella1.HasNumber)
                                                    {
                                                        rogzitendo.Potlekok.Add(new Idopotlek
                                                        {
                                                            dolg_alk_id = fodolgalkid,
                                                            datum = new DateTime(m_KivalasztottEv, (int)m_KivalasztottHonap, oszlop1 - elsonaposzlop + 1),
                                                            jogcimkod = jogcimkod,
                                                            potlek_ora = Convert.ToDecimal(cella1.Value2)
                                                        });
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                }
                            }
                        }
                    }
                    // The last record is not closed by a GUID change, so it is finalised here the
                    // same way.
                    if (rogzitendo != null)
                    {
                        if (!string.IsNullOrWhiteSpace(megjegyzesstring))
                        {
                            rogzitendo.Megjegyzes = " Megjegyzés :" + megjegyzesstring;
                        }
                        tombdolgalk.Add(rogzitendo);
                    }

                    var osszesdolglkid = tombdolgalk.Select(b => b.DolgAlkId).ToList<int>();
                    // VanIdoadatDolgAlkokEvHonap returns the DolgAlkIds that already have data for
                    // the month. If none do, osszesitetts stays true and every record is imported
                    // without asking.
                    List<int> letezoadatok = dbclient.VanIdoadatDolgAlkokEvHonap(osszesdolglkid, KivalasztottEv, KivalasztottHonap);
                    bool osszesitetts = true;
                    if (letezoadatok.Count > 0)
                    {
                        Mouse.OverrideCursor = null;
                        // Answering Yes switches to per-employee selection; answering No keeps
                        // osszesitetts true, so every record's existing month data is overwritten.
                        if (MessageBox.Show(" A beolvasott adatok között vannak olyan dolgozók, akiknek már korábban rögzített időadatokat. Szeretné minden dolgozónál egyesével eldönteni, hogy felülírja-e az adatbázisban lévő időadatokat a beolvasottal? Ha nemmel válaszol, akkor minden időadat felülíródik.", "Kérdés", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                        {
                            osszesitetts = false;
                        }
                        if (!osszesitetts)
                        {
                            // Records that already have data start unticked and the others start
                            // ticked, so by default only existing data is protected.
                            foreach(DolgAlkImportSeged b in tombdolgalk)
                            {
                                if(letezoadatok.Contains(b.DolgAlkId))
                                {
                                    b.VanIdoadat = true;
                                    b.Kijelol = false;
                                }
                                else
                                {
                                    b.VanIdoadat = false;
                                    b.Kijelol = true;
                                }
                            }
                            IdoadatImportDolgozoKijel impkiojelablak = new IdoadatImportDolgozoKijel(tombdolgalk);
                            impkiojelablak.Owner = Window.GetWindow(this);
                            impkiojelablak.WindowTitle = "Beolvasandó dolgozók kijelölése";
                            var eredm = impkiojelablak.ShowDialog();
                            // On OK the dialog's DolgAlks list replaces tombdolgalk, and each
                            // record's Kijelol flag then decides whether it is processed. Closing
                            // the dialog any other way aborts the import before anything is
                            // deleted.
                            if (eredm == true)
                            {
                                tombdolgalk = new List<DolgAlkImportSeged>(impkiojelablak.DolgAlks);
                            }
                            else
                            {
                                errormess = "A felhasználó megszakította a beolvasást.";
                                return false;
                            }
                        }
                        Mouse.OverrideCursor = Cursors.Wait;
                    }
                    foreach (DolgAlkImportSeged b in tombdolgalk)
                    {
                        // In selection mode unticked records are skipped entirely; in overwrite
                        // mode every record is processed.
                        if (!osszesitetts && !b.Kijelol) continue;
                        decimal? allasido = 0;
                        var hibastr = string.Empty;
                        // The employee's existing data for the month is deleted before the new
                        // rows are written. A failed delete is logged, and processing continues
                        // with the inserts anyway.
                        if (!dbclient.IdoadatHonapTorol(b.DolgAlkId, KivalasztottEv, KivalasztottHonap, ref hibastr))
                        {
                            hib_lista.Add(hibastr);
                        }
                        // pihenoszab is the remaining balance of the "04" leave row, computed as
                        // KivehetoNap - KivettNap; it stays 0 if that row is absent.
                        List<SzabadsagAdatKivalasztashoz> szabtomb = dbclient.GetAllSzabForAlkKapcsAdottHonapNelkul((short)m_KivalasztottEv, b.AlkKapcs, m_KivalasztottHonap, b.DolgAlkId);
                        var pihenoszab = 0;
                        var pihszabsor = szabtomb.Where(sz => sz.SzabtipAzon == "04").FirstOrDefault();
                        if (pihszabsor != null)
                        {
                            pihenoszab = pihszabsor.KivehetoNap - pihszabsor.KivettNap;
                        }
                        // The order of this list is the order in which balances are drawn for days
                        // whose actual type is 4. Each Maradeknap is filled below from the
                        // matching szabtomb row and stays 0 when no row exists.
                        List<SzabadsagSegedImporthoz> szabimportseged = new List<SzabadsagSegedImporthoz>();
                        szabimportseged.Add(new SzabadsagSegedImporthoz
                        {
                            SzabtipAzon = "10",
                            Maradeknap = 0
                        });
                        szabimportseged.Add(new SzabadsagSegedImporthoz
                        {
                            SzabtipAzon = "05",
                            Maradeknap = 0
                        });
                        szabimportseged.Add(new SzabadsagSegedImporthoz
                        {
                            SzabtipAzon = "06",
                            Maradeknap = 0
                        });
                        szabimportseged.Add(new SzabadsagSegedImporthoz
                        {
                            SzabtipAzon = "09",
                            Maradeknap = 0
                        });
                        szabimportseged.Add(new SzabadsagSegedImporthoz
                        {
                            SzabtipAzon = "11",
                            Maradeknap = 0
                        });
                        szabimportseged.Add(new SzabadsagSegedImporthoz
                        {
                            SzabtipAzon = "12",
                            Maradeknap = 0
                        });
                        szabimportseged.Add(new SzabadsagSegedImporthoz
                        {
                            SzabtipAzon = "13",
                            Maradeknap = 0
                        });
                        szabimportseged.Add(new SzabadsagSegedImporthoz
                        {
                            SzabtipAzon = "01",
                            Maradeknap = 0
                        });
                        szabimportseged.Add(new SzabadsagSegedImporthoz
                        {
                            SzabtipAzon = "08",
                            Maradeknap = 0
                        });
                        foreach (var szs in szabimportseged)
                        {
                            var szabsor = szabtomb.Where(sz => sz.SzabtipAzon == szs.SzabtipAzon).FirstOrDefault();
                            if (szabsor != null)
                            {
                                szs.Maradeknap = szabsor.KivehetoNap - szabsor.KivettNap;
                            }
                        }

                        // The collected sheet comments are reported through hib_lista prefixed
                        // with the employee's name, so they reach the caller alongside real
                        // errors.
                        if (!string.IsNullOrWhiteSpace(b.Megjegyzes))
                        {
                            hib_lista.Add(b.DolgNev + b.Megjegyzes);
                        }
                        foreach (Idoadat ia in b.Idoadatok)
                        {
                            // Actual hours are kept only for actual types 0, 4, 5, 11, 12, 100 and
                            // 101; every other type has tenyora forced to 0 before the
                            // calculations below.
                            if (!((ia.tenyfajta == 0) || (ia.tenyfajta == 4) || (ia.tenyfajta == 5) || (ia.tenyfajta == 11) || (ia.tenyfajta == 12) || (ia.tenyfajta == 100) || (ia.tenyfajta == 101)))
                            {
                                ia.tenyora = 0;
                            }
                            allasido = 0;
                            // For actual types 0, 11 and 12, the difference between actual and
                            // planned hours is split. A surplus goes to tulora50 when the calendar
                            // naptipus of the date is 0 and to tulora100 otherwise; a shortfall
                            // becomes allasido. Example: plan 8, actual 10 on a naptipus-0 day
                            // gives tulora50 = 2; plan 8, actual 6 gives allasido = 2.
                            if ((ia.tenyfajta == 0) || (ia.tenyfajta == 11) || (ia.tenyfajta == 12))
                            {
                                //Munkanap
                                if (ia.idotipus == 0)
                                {
                                    // In this branch a null tervora counts as 0.
                                    var tervido = ia.tervora ?? 0;
                                    var tenyido = ia.tenyora;
                                    if (tenyido >= tervido)
                                    {
                                        // The lookup uses the month calendar, not the plan type
                                        // stored on the Idoadat. If no calendar row matches,
                                        // FirstOrDefault returns 0 and the surplus goes to
                                        // tulora50.
                                        var nt1 = naptartomb1.Where(n => n.datum == ia.datum).Select(n => n.naptipus).FirstOrDefault();
                                        if (nt1 == 0)
                                        {
                                            ia.tulora50 = tenyido - tervido;
                                        }
                                        else
                                        {
                                            ia.tulora100 = tenyido - tervido;
                                        }
                                        allasido = 0;
                                    }
                                    else
                                    {
                                        allasido = tervido - tenyido;
                                        ia.tulmunka = 0;
                                    }
                                }
                                //szabadság, SZ, B
                                else if (ia.idotipus == 1)
                                {
                                    // Unlike the idotipus 0 branch, tervora is used here without a
                                    // null fallback.
                                    var tervido = ia.tervora;
                                    var tenyido = ia.tenyora;
                                    if (tenyido >= tervido)
                                    {
                                        var nt1 = naptartomb1.Where(n => n.datum == ia.datum).Select(n => n.naptipus).FirstOrDefault();
                                        if (nt1 == 0)
                                        {
                                            ia.tulora50 = tenyido - tervido;
                                        }
                                        else
                                        {
                                            ia.tulora100 = tenyido - tervido;
                                        }
                                        allasido = 0;
                                    }
                                    else
                                    {
                                        allasido = tervido - tenyido;
                                        ia.tulmunka = 0;
                                    }
                                }
                                // All three allasido fields are cleared, and any non-zero
                                // shortfall is written to just one of them, chosen by the company
                                // setting prgvar.CegAltPar.Allasido (0, 1 or 2). Any other setting
                                // value leaves all three at 0.
                                ia.allasidonormal = 0;
                                ia.allasido0 = 0;
                                ia.allasidoegy = 0;
                                if (allasido != 0)
                                {
                                    switch (prgvar.CegAltPar.Allasido)
                                    {
                                        case 0:
                                            ia.allasidonormal = allasido;
                                            break;
                                        case 1:
                                            ia.allasido0 = allasido;
                                            break;
                                        case 2:
                                            ia.allasidoegy = allasido;
                                            break;
                                    }
                                }

                            }
                            else
                            {
                                // For all other actual types, the overtime, allasido and hianyzas
                                // fields are cleared, so the values written never carry figures
                                // from the default or the schedule.
                                ia.tulmunka = 0;
                                ia.tulora100 = 0;
                                ia.tulora50 = 0;
                                ia.allasidonormal = 0;
                                ia.allasido0 = 0;
                                ia.allasidoegy = 0;
                                ia.hianyzas = 0;
                            }

                            // Each actual type 4 day uses one day from the first leave type in
                            // szabimportseged that still has a positive balance. Example: with
                            // "10" at 1 and "05" at 2, the first such day gets "10", the next two
                            // get "05", and a fourth is logged as exceeding the yearly allowance.
                            // The plan code is copied only when the plan type is also 4.
                            if (ia.tenyfajta == 4)
                            {
                                var van1 = false;
                                foreach (var szs in szabimportseged)
                                {
                                    if (szs.Maradeknap > 0)
                                    {
                                        if (ia.tervfajta == 4)
                                        {
                                            ia.tervszabtipkod = szs.SzabtipAzon;
                                        }
                                        ia.tenyszabtipkod = szs.SzabtipAzon;
                                        szs.Maradeknap--;
                                        van1 = true;
                                        break;
                                    }
                                }
                                if (!van1)
                                {
                                    hib_lista.Add(b.DolgNev + ": " + ia.datum.ToString("yyyy.MM.dd") + " jelölt szabadsága meghaladja az éves szabadságnapok számát.");
                                }
                            }

                            // Type 100 days draw on the "04" balance first and become type 4 with
                            // code "04". Once that balance is used up they become type 6 with
                            // tbkod "11". The plan side is converted only if it was also 100. This
                            // check runs after the type 4 allocation above, so converted days do
                            // not consume the szabimportseged balances.
                            if (ia.tenyfajta == 100)
                            {
                                if (pihenoszab > 0)
                                {
                                    ia.tenyfajta = 4;
                                    ia.tenyszabtipkod = "04";
                                    if (ia.tervfajta == 100)
                                    {
                                        ia.tervfajta = 4;
                                        ia.tervszabtipkod = "04";
                                    }
                                    pihenoszab--;
                                }
                                else
                                {
                                    ia.tenyfajta = 6;
                                    ia.tenytbkod = "11";
                                    if (ia.tervfajta == 100)
                                    {
                                        ia.tervfajta = 6;
                                        ia.tervtbkod = "11";
                                    }
                                }
                            }
                            // Type 101 always becomes type 6 with tbkod "I1", on the plan side too
                            // when it was also 101.
                            if (ia.tenyfajta == 101)
                            {
                                ia.tenyfajta = 6;
                                ia.tenytbkod = "I1";
                                if (ia.tervfajta == 101)
                                {
                                    ia.tervfajta = 6;
                                    ia.tervtbkod = "I1";
                                }
                            }
                            // Type 102 is not converted; it is logged and still written as is.
                            if (ia.tenyfajta == 102)
                            {
                                hib_lista.Add(b.DolgNev + ": " + ia.datum.ToString("yyyy.MM.dd") + " Nem meghatározott hiányzás ");
                            }
                            // These checks run after the conversions above and only log a missing
                            // sub-code; the day is still saved.
                            if (ia.tenyfajta == 4)
                            {
                                if (string.IsNullOrWhiteSpace(ia.tenyszabtipkod))
                                {
                                    hib_lista.Add(b.DolgNev + ": " + ia.datum.ToString("yyyy.MM.dd") + " Nincs megadva a szabadság típusa ");
                                }
                            }

                            if (ia.tenyfajta == 5)
                            {
                                if (string.IsNullOrWhiteSpace(ia.tenyfiztav))
                                {
                                    hib_lista.Add(b.DolgNev + ": " + ia.datum.ToString("yyyy.MM.dd") + " Nincs megadva a fizetett távollét típusa ");
                                }
                            }
                            if (ia.tenyfajta == 6)
                            {
                                if (string.IsNullOrWhiteSpace(ia.tenytbkod))
                                {
                                    hib_lista.Add(b.DolgNev + ": " + ia.datum.ToString("yyyy.MM.dd") + " Nincs megadva a kieső idő típusa ");
                                }
                            }
                            // The plan-side sub-codes are checked only when idotipus is 1, that
                            // is, when a plan-type cell from the sheet was applied to the day.
                            if (ia.idotipus == 1)
                            {
                                if (ia.tervfajta == 4)
                                {
                                    if (string.IsNullOrWhiteSpace(ia.tervszabtipkod))
                                    {
                                        hib_lista.Add(b.DolgNev + ": " + ia.datum.ToString("yyyy.MM.dd") + " Nincs megadva a terv szabadság típusa ");
                                    }
                                }
                                if (ia.tervfajta == 5)
                                {
                                    if (string.IsNullOrWhiteSpace(ia.tervfiztav))
                                    {
                                        hib_lista.Add(b.DolgNev + ": " + ia.datum.ToString("yyyy.MM.dd") + " Nincs megadva a terv fizetett távollét típusa ");
                                    }
                                }
                                if (ia.tervfajta == 6)
                                {
                                    if (string.IsNullOrWhiteSpace(ia.tervtbkod))
                                    {
                                        hib_lista.Add(b.DolgNev + ": " + ia.datum.ToString("yyyy.MM.dd") + " Nincs megadva a terv kieső idő típusa ");
                                    }
                                }

                            }
                            // Each day is written individually, and a failed write is logged with
                            // the employee's name while the remaining days continue. The same
                            // hibastr variable is reused across all dbclient calls for this
                            // employee.
                            if (!dbclient.IdoadatMuv(ia, 0, ref hibastr))
                            {
                                hib_lista.Add(b.DolgNev + ":" + hibastr);
                            }
                        }
                        // Surcharges are created only from numeric cells, so a zero here means the
                        // cell held 0. Such entries are logged rather than saved.
                        foreach (var ip in b.Potlekok)
                        {
                            if (ip.potlek_ora != 0)
                            {
                                if (!dbclient.IdopotlekMuv(ip, 0, ref hibastr))
                                {
                                    hib_lista.Add(b.DolgNev + ":" + hibastr);
                                }
                            }
                            else
                            {
                                hib_lista.Add(b.DolgNev + ": " + ip.datum.ToString("yyyy.MM.dd") + " Nincs megadva a pótlék óra ");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    errormess = ex.ToString();
                    feldolgozas_ok = false;
                }
                Mouse.OverrideCursor = null;

                // The messages collected so far are handed back even when an exception occurred.
                hibalist = hib_lista;
                return feldolgozas_ok;
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = tempculinfo;
            }
        }
    }
}
