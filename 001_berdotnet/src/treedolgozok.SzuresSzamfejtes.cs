/*
 * Drives the employee window's list filtering, edit-state flags, reclassification and group
 * payroll dialogs. A filter run asks dbclient which of the loaded employee codes meet the
 * conditions and stores them in SzurtDolgkodok. The view's predicates then read that list, and the
 * search text in m_searchkey narrows the same list further while KeresSzurt is true. The edit,
 * reclassify, time-data and payroll handlers set a state or pane flag and then call
 * EditAblakHozzaAd(false) to rebuild the edit pane. The group payroll path runs one or two modal
 * dialogs, then SzamfejtClass.CsoportSzamfejt, then a count message and a message window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace berdotnet
{
    public partial class treedolgozok : System.Windows.Window, INotifyPropertyChanged, IDisposable
    {
        private void HozottEditalasVege_Click(object sender, RoutedEventArgs e)
        {
            (sender as Button).Click -= HozottEditalasVege_Click;
            Edital = false;
            // After leaving edit mode, reloads the employment grid for the current employee code
            // and the current employment.
            LoadDataToDolgAlkGrid(m_AktDolg.DolgKod, m_AktDolgAlk);
            EditAblakHozzaAd(false);
        }

        public bool Atsorolhat
        {
            // Yields true only when permission is set, m_Edital is false and a real employee is
            // loaded; with DolgKod 0 it is false even if m_Atsorolhat is true.
            get { return m_Atsorolhat && !m_Edital && m_AktDolg.DolgKod != 0; }
            set
            {
                // Returns early on an unchanged value, so bindings are notified only on real
                // changes; changes to m_Edital or the employee raise no notification here.
                if (m_Atsorolhat == value) return;
                m_Atsorolhat = value;
                PropertyChanged(this, new PropertyChangedEventArgs("Atsorolhat"));
            }
        }

        private void ButtonAtsorol_Click(object sender, RoutedEventArgs e)
        {
            // The popup gets a wrapper built from the current record, and the Closed handler
            // copies only DolgTipus back to m_AktDolg.
            UjDolgozoTipusPopup popup = new UjDolgozoTipusPopup(new EditableDolgozoRecord(dbclient, m_AktDolg.Record));
            popup.Owner = this;
            popup.WindowTitle = "Dolgozó átsorolása";
            // Subscribed before ShowDialog, because ShowDialog blocks until the popup closes.
            popup.Closed += DolgozoTipusAtsorolPopup_Closed;
            popup.ShowDialog();
        }

        private void DolgozoTipusAtsorolPopup_Closed(object sender, EventArgs e)
        {
            UjDolgozoTipusPopup windUj = sender as UjDolgozoTipusPopup;
            if (windUj != null)
            {
                windUj.Closed -= new EventHandler(DolgozoTipusAtsorolPopup_Closed);
                // Only an explicit true result saves; false or null (window closed without
                // confirming) leaves the employee unchanged.
                if (windUj.DialogResult.HasValue && windUj.DialogResult.Value)
                {
                    m_AktDolg.DolgTipus = windUj.DolgozoRecord.DolgTipus;
                    String hiba = String.Empty;
                    // Writes the whole current record with the Update action; on failure dbclient
                    // fills hiba, which is appended to the error message.
                    if (dbclient.DolgozoMuv(m_AktDolg.Record, (int)DbAction.Update, ref hiba))
                    {
                        MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else
                    {
                        MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }

                    // Type 0 counts as a natural person and Neme 1 sets No; both are recomputed
                    // from m_AktDolg whether or not the save succeeded.
                    TermeszetesSzemely = (m_AktDolg.DolgTipus == 0);
                    No = m_AktDolg.Neme == 1;
                    Edital = false;
                    // Returns the edit pane to personal data before it is rebuilt.
                    SzemelyesAdatokSelected = true;
                    EditAblakHozzaAd(false);
                }
            }
        }


        public bool Modosithat
        {
            // Same gate as Atsorolhat: permission flag, not editing, and a nonzero employee code.
            get { return m_Modosithat && !m_Edital && m_AktDolg.DolgKod != 0; }
            set
            {
                if (m_Modosithat == value) return;
                m_Modosithat = value;
                PropertyChanged(this, new PropertyChangedEventArgs("Modosithat"));
            }
        }

        private void ButtonModosit_Click(object sender, RoutedEventArgs e)
        {
            // Enters edit mode and rebuilds the pane; HozottEditalasVege_Click is the matching
            // exit.
            Edital = true;
            EditAblakHozzaAd(false);
        }




        public bool KeresSzurt
        {
            get { return m_KeresSzurt; }
            set
            {
                // No equality check, so every assignment notifies, including SzurtLetszamSzoveg,
                // whose text depends on whether the condition filter is on.
                m_KeresSzurt = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresSzurt"));
                    PropertyChanged(this, new PropertyChangedEventArgs("SzurtLetszamSzoveg"));
                }
            }
        }

        public DolgozoSzuresFeltetel SzuresAdatok
        {
            get { return m_SzuresAdatok; }
            set
            {
                m_SzuresAdatok = value;
                PropertyChanged(this, new PropertyChangedEventArgs("SzuresAdatok"));
            }
        }

        private void SzuresButton_Click(object sender, RoutedEventArgs e)
        {
            // Collects the codes of every loaded employee, so the database query is limited to the
            // list the window already holds.
            List<int> aktDolgKodok = (from d in m_Dolgozos select d.DolgKod).ToList<int>();

            // Passes the conditions, the candidate codes, the selected filter mode and the
            // interval from the interval popup; the returned codes feed both filtered predicates.
            SzurtDolgkodok = this.dbclient.FelteteleknekMegfeleloDolgozok(m_SzuresAdatok, aktDolgKodok, m_KivalDolgSzures, m_SzuresKezd, m_SzuresVeg);

            DolgozoRecords.Filter = null;
            // This predicate ignores m_searchkey, so any name search typed earlier no longer
            // applies until the search text changes again.
            DolgozoRecords.Filter = new System.Predicate<object>(SzurtFilterRecords);
            KeresSzurt = true;

            // If filtering hid the selected row, moves the current item to the first visible
            // record so the detail panes keep an employee.
            if (this.DolgozoListDataGrid.SelectedItem == null)
            {
                this.DolgozoRecords.MoveCurrentToFirst();
            }
        }



        private void SzuresFeltTorolButton_Click(object sender, RoutedEventArgs e)
        {
            // Empties the combo sources, clears their selections and resets the condition object;
            // the active filter and KeresSzurt are left as they are.
            Szervek.Clear();
            Allampolgarsagok.Clear();
            Iskvegek.Clear();
            Munkakorok.Clear();
            UtalasCsoportok.Clear();

            SzervCombo.SelectedIndex = -1;
            AllampCombo.SelectedIndex = -1;
            IskvegCombo.SelectedIndex = -1;
            MunkakorCombo.SelectedIndex = -1;
            UcsopCombo.SelectedIndex = -1;

            SzuresAdatok = new DolgozoSzuresFeltetel();
        }

        /// <summary>
        /// Keeps only records whose code is in SzurtDolgkodok; non-record items are hidden.
        /// </summary>
        private bool SzurtFilterRecords(object obj)
        {
            EditableDolgozoRecord empitem = obj as EditableDolgozoRecord;
            if (empitem != null)
            {
                return SzurtDolgkodok.Contains(empitem.DolgKod);
            }

            return false;
        }

        private void SzuresKikapcsButton_Click(object sender, RoutedEventArgs e)
        {
            // Removes all filtering at once, the name search included, because a view holds only
            // one Filter.
            this.DolgozoRecords.Filter = null;
            KeresSzurt = false;
        }



        private void KeresesTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The key is trimmed and lower-cased, so "  Kov " becomes "kov" before matching.
            String keres = (sender as System.Windows.Controls.TextBox).Text.Trim().ToLower();
            FilterDataBySearchKey(keres);

            if (this.DolgozoListDataGrid.SelectedItem == null)
            {
                this.DolgozoRecords.MoveCurrentToFirst();
            }
        }

        public void FilterDataBySearchKey(String searchKey)
        {
            // Kept in a field because the predicates read it each time the view evaluates an item.
            m_searchkey = searchKey;
            // Cleared before reassigning so the view drops the previous predicate before it
            // evaluates the new key.
            this.DolgozoRecords.Filter = null; // This is needed
            // While the condition filter is on, the name search must also respect SzurtDolgkodok,
            // otherwise typing would bring back filtered-out employees.
            if (!KeresSzurt)
            {
                this.DolgozoRecords.Filter = new System.Predicate<object>(FilterRecords);
            }
            else
            {
                this.DolgozoRecords.Filter = new System.Predicate<object>(SzurtNevFilterRecords);
            }
        }

        private bool FilterRecords(object obj)
        {
            EditableDolgozoRecord empitem = obj as EditableDolgozoRecord;
            if (empitem != null)
            {
                // Prefix match: "kov" keeps "Kovács Anna" but not "Nagy Kovács"; an empty key
                // gives IndexOf 0 for every name, so all records show.
                return (empitem.DolgozoNev.ToLower().IndexOf(m_searchkey) == 0);
            }
            return false;
        }

        private bool SzurtNevFilterRecords(object obj)
        {
            EditableDolgozoRecord empitem = obj as EditableDolgozoRecord;
            if (empitem != null)
            {
                // Both tests must pass: name prefix and membership in the last condition result.
                return (empitem.DolgozoNev.ToLower().IndexOf(m_searchkey) == 0) && SzurtDolgkodok.Contains(empitem.DolgKod);
            }
            return false;
        }

        // Public implementation of Dispose pattern callable by consumers. 
        public void Dispose()
        {
            Dispose(true);
            // Finalization is suppressed because Dispose(true) has already done the cleanup.
            GC.SuppressFinalize(this);
        }

        

        // Protected implementation of Dispose pattern. 
        protected virtual void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls do nothing after the first.
            if (disposed)
                return;

            if (disposing)
            {
                // dbclient is disposed and a full collection is forced only on the explicit
                // Dispose path, not from a finalizer.
                dbclient.Dispose();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }

            // The grid selection handlers are detached on both paths before the object is marked
            // disposed.
            DolgAlkDataGrid.SelectionChanged -= DolgAlkDataGrid_SelectionChanged;
            DolgozoListDataGrid.SelectionChanged -= DolgozoListDataGrid_SelectionChanged;
            disposed = true;
        }

        private void SzamfejtButton_Click(object sender, RoutedEventArgs e)
        {
            // Selects the payroll pane; EditAblakHozzaAd then shows it.
            SzamfejtesSelected = true;
            EditAblakHozzaAd(false);
        }

        private void IdoadatButton_Click(object sender, RoutedEventArgs e)
        {
            // A year with non-time-frame data takes precedence; EgyszeruDolgozo then picks the
            // simple time-data pane. If neither year flag is set, no pane flag changes but the
            // pane is still rebuilt.
            if (m_VanNemIdokeretEvben)
            {
                if (EgyszeruDolgozo)
                    EgyszeruIdoadatSelected = true;
                else
                    IdoadatSelected = true;
            }
            else if (m_VanIdokeretEvben)
                KeretesIdoadatSelected = true;

            EditAblakHozzaAd(false);
        }

        public bool VanIdokeretEvben
        {
            get { return m_VanIdokeretEvben; }
            set
            {
                if (m_VanIdokeretEvben == value) return;
                m_VanIdokeretEvben = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("VanIdokeretEvben"));
                    // Raised so bindings re-read the label; the label itself reads the current
                    // employment's VanIdokeretEvben, not this field.
                    PropertyChanged(this, new PropertyChangedEventArgs("IdoadatRogzitnev"));
                }
            }
        }

        public bool VanNemIdokeretEvben
        {
            get { return m_VanNemIdokeretEvben; }
            set
            {
                if (m_VanNemIdokeretEvben == value) return;
                m_VanNemIdokeretEvben = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("VanNemIdokeretEvben"));
                    PropertyChanged(this, new PropertyChangedEventArgs("IdoadatRogzitnev"));
                }
            }
        }

        public string IdoadatRogzitnev
        {
            // False gives the plain caption; true appends "(nem időkeretes)".
            get { return m_AktDolgAlk.VanIdokeretEvben == false ? "Időadatok rögzítése" : "Időadatok rögzítése (nem időkeretes)"; }
        }

        public bool VanKivalDolg
        {
            get
            {
                // With no view yet, or no current item, reports that no employee is selected.
                if (DolgozoRecords != null)
                {
                    return DolgozoRecords.CurrentItem != null;
                }
                else
                    return false;
            }
        }

        public bool VanKivalDolgAlk
        {
            get
            {
                if (DolgAlkRecords != null)
                {
                    return DolgAlkRecords.CurrentItem != null;
                }
                else
                    return false;
            }
        }

        private void SzuresCombo_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only in Felvtol mode does a double-click open the interval popup, seeded with the
            // current start and end.
            if (m_KivalDolgSzures == (short)DolgozoSzures.Felvtol)
            {
                IntervallumBekerPopup mywinid = new IntervallumBekerPopup(m_SzuresKezd, m_SzuresVeg);
                mywinid.Owner = Window.GetWindow(this);
                mywinid.WindowTitle = "Időintervallum bekérése";
                mywinid.Closed += new EventHandler(SzuresInterVallumBekerwind_Closed);
                mywinid.ShowDialog();
            }
        }


        private void CsoportSzamfejtButton_Click(object sender, RoutedEventArgs e)
        {
            // With EFOKulonSzamfejt 0 there is no type choice, and the regular group dialog opens
            // with false; otherwise the user first picks the type.
            if (prgvar.CegAltPar.EFOKulonSzamfejt == 0)
            {
                UjCsoportSzamfejt windUj = new UjCsoportSzamfejt(dbclient, false);
                windUj.Owner = this;
                windUj.WindowTitle = "Csoportos számfejtés";
                windUj.Closed += new EventHandler(UjCsoportSzamfejt_Closed);
                windUj.ShowDialog();
            }
            else
            {
                CsoportosSzamfejtFajtaPopup windFajtaValaszt = new CsoportosSzamfejtFajtaPopup();
                windFajtaValaszt.Owner = this;
                windFajtaValaszt.WindowTitle = "Csoportos számfejtés";
                // ShowDialog returns a nullable bool; only true continues, and cancel or close
                // does nothing.
                Boolean? result = windFajtaValaszt.ShowDialog();
                if (result == true)
                {
                    // Type 0 opens the regular dialog with true; any other value opens the
                    // simplified-employment dialog.
                    if (windFajtaValaszt.CsoportosFajta == 0)
                    {
                        UjCsoportSzamfejt windUj = new UjCsoportSzamfejt(dbclient, true);
                        windUj.Owner = this;
                        windUj.WindowTitle = "Csoportos számfejtés";
                        windUj.Closed += new EventHandler(UjCsoportSzamfejt_Closed);
                        windUj.ShowDialog();
                    }
                    else
                    {
                        UjEgyszerusitettCsoportosSzamfejtes windUj = new UjEgyszerusitettCsoportosSzamfejtes(dbclient);
                        windUj.Owner = this;
                        windUj.WindowTitle = "Egyszerűsített foglalkoztatás csoportos számfejtés";
                        windUj.Closed += new EventHandler(UjEgyszerusitettCsoportosSzamfejtes_Closed);
                        windUj.ShowDialog();
                    }
                }
            }


        }

        private void UjEgyszerusitettCsoportosSzamfejtes_Closed(object sender, EventArgs e)
        {
            UjEgyszerusitettCsoportosSzamfejtes windUj = sender as UjEgyszerusitettCsoportosSzamfejtes;
            if (windUj != null)
            {
                windUj.Closed -= new EventHandler(UjEgyszerusitettCsoportosSzamfejtes_Closed);
                if (windUj.DialogResult.HasValue && windUj.DialogResult.Value)
                {
                    // Copies the dialog's date, period and mode into the calculator, with
                    // HokoziSzamfejtes 0 and both preparation flags false on this path.
                    SzamfejtClass szfclass = new SzamfejtClass(dbclient);
                    szfclass.Szamfejtdat = windUj.Szamfejtdat;
                    szfclass.ElszKezd = windUj.ElszKezd;
                    szfclass.ElszVeg = windUj.ElszVeg;
                    szfclass.CsoportMod = windUj.CsoportMod;

                    szfclass.HokoziSzamfejtes = 0;

                    szfclass.VanSzamfejtElokeszit = false;
                    szfclass.NincsSzamfejtesHonapban = false;
                    szfclass.EgyszerusitettIdoszakonkent = windUj.IdoszakonkentKulon;

                    Int32 siker = 0;
                    Int32 hiba = 0;
                    // Success and failure counts come back through the ref parameters and are
                    // shown before the detailed messages.
                    szfclass.CsoportSzamfejt(windUj.Feldolgozando, ref siker, ref hiba);
                    MessageBox.Show("Sikeresen elkészült számfejtések száma:" + siker.ToString() + Environment.NewLine + "Hiba miatt nem készült el:" + hiba.ToString(), "Információ",
                                        MessageBoxButton.OK, MessageBoxImage.Information);

                    HibauzWindow hibaUz = new HibauzWindow();
                    hibaUz.Owner = this;
                    hibaUz.Height = 600;
                    hibaUz.Width = 1000;
                    hibaUz.WindowTitle = "Csoportos számfejtés eredménye";
                    hibaUz.Hibauzenetek = szfclass.Uzenetek;
                    // Show, not ShowDialog, so the message window stays open alongside the
                    // employee window.
                    hibaUz.Show();

                }
            }

            // Cleared and the pane rebuilt even when the dialog was cancelled.
            Edit_TreeItem = String.Empty;
            EditAblakHozzaAd(false);
        }


        private void UjCsoportSzamfejt_Closed(object sender, EventArgs e)
        {
            UjCsoportSzamfejt windUj = sender as UjCsoportSzamfejt;
            if (windUj != null)
            {
                windUj.Closed -= new EventHandler(UjCsoportSzamfejt_Closed);
                if (windUj.DialogResult.HasValue && windUj.DialogResult.Value)
                {
                    
                    SzamfejtClass szfclass = new SzamfejtClass(dbclient);
                    szfclass.Szamfejtdat = windUj.Szamfejtdat;
                    szfclass.ElszKezd = windUj.ElszKezd;
                    szfclass.ElszVeg = windUj.ElszVeg;
                    szfclass.CsoportMod = windUj.CsoportMod;

                    szfclass.HokoziSzamfejtes = 0;

                    // Unlike the simplified path, both preparation flags come from the dialog's
                    // choices.
                    szfclass.VanSzamfejtElokeszit = windUj.VanSzamfejtElokeszit;
                    szfclass.NincsSzamfejtesHonapban = windUj.NincsSzamfejtesHonapban;

                    Int32 siker = 0;
                    Int32 hiba = 0;
                    szfclass.CsoportSzamfejt(windUj.Feldolgozando, ref siker, ref hiba);
                    MessageBox.Show("Sikeresen elkészült számfejtések száma:" + siker.ToString() + Environment.NewLine + "Hiba miatt nem készült el:" + hiba.ToString(), 
                        "Információ", MessageBoxButton.OK, MessageBoxImage.Information);

                    HibauzWindow hibaUz = new HibauzWindow();
                    hibaUz.Owner = this;
                    hibaUz.Height = 600;
                    hibaUz.Width = 1000;
                    hibaUz.WindowTitle = "Csoportos számfejtés eredménye";
                    hibaUz.Hibauzenetek = szfclass.Uzenetek;
                    hibaUz.Show();
                }
                    
            }

            Edit_TreeItem = String.Empty;
            EditAblakHozzaAd(false);
        }
    }
}
