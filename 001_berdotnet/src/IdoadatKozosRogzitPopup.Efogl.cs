/*
 * Copies the values of a simplified-employment day entered in a popup onto every selected day cell
 * of the grid, saves each cell through dbclient and flags the affected employees with
 * SzfejSetHibas. It also handles deleting a single day, which is either a physical delete or a
 * logical one with flag 1 or 2, and checks that a selection covers only one employee-application.
 * When an expander opens it loads the leave types for the selected row, and it starts the import
 * of a month's time data from a file chosen in a dialog. The handlers share m_DolgAlkok, the
 * selected year and month, the employee filter and dbclient. Every change to a day runs
 * ElozoNapAllit before EfoglNapfrissit, so the row is redrawn with up-to-date previous-day flags.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace berdotnet
{
    public partial class IdoadatKozosRogzitPopup : Window, INotifyPropertyChanged
    {
        #region Closing

        /// <summary>
        /// Runs when the PopupEfoglBeker dialog closes and does nothing unless the dialog set
        /// DialogResult to true, so closing without a result or cancelling writes nothing.
        /// </summary>
        private void PopupEfoglBeker_Closed(object sender, EventArgs e)
        {
            if (sender is PopupEfoglBeker egform)
            {
                // Detaches the handler from the closed dialog instance so that it does not stay
                // attached to that instance.
                egform.Closed -= PopupEfoglBeker_Closed;
                if (egform.DialogResult.HasValue && egform.DialogResult.Value)
                {
                    // beolvassuk az egyszerűsített foglalkoztatási adatokat
                    Efoglalk efrec = new Efoglalk();
                    // Builds a standalone Efoglalk from the dialog's record field by field; the
                    // loop below reads these values instead of the dialog.
                    efrec.dolg_alk_id = egform.EfoglRecord.Record.dolg_alk_id;
                    efrec.ef_azon = egform.EfoglRecord.Record.ef_azon;
                    efrec.ef_tol = egform.EfoglRecord.Record.ef_tol;
                    efrec.ef_ig = egform.EfoglRecord.Record.ef_ig;
                    efrec.ef_netto = egform.EfoglRecord.Record.ef_netto;
                    efrec.ef_kozteher = egform.EfoglRecord.Record.ef_kozteher;
                    efrec.ef_megj = egform.EfoglRecord.Record.ef_megj;
                    efrec.ef_kozepfoku = egform.EfoglRecord.Record.ef_kozepfoku;
                    efrec.ef_ora = egform.EfoglRecord.Record.ef_ora;
                    efrec.fej_datum = egform.EfoglRecord.Record.fej_datum;
                    efrec.ef_nber = egform.EfoglRecord.Record.ef_nber;
                    efrec.ef_potlek =  egform.EfoglRecord.Record.ef_potlek;
                    efrec.ef_bejelent = egform.EfoglRecord.Record.ef_bejelent;
                    // The applied values always describe a day that is not deleted, whatever the
                    // dialog's record holds.
                    efrec.ef_torolt = 0;
                    // végigmegyünk a kiválasztott dolgozókon
                    string hibauz = string.Empty;
                    // Collects the DolgAlkId of every cell whose stored values differ from the new
                    // ones, one entry per changed cell, so the same id can appear several times;
                    // they are flagged month-wide after the loop.
                    List<int> dolgalkids = new List<int>();
                    // SelectedCells holds one entry per selected cell, so a row with three
                    // selected days is visited three times.
                    IList<DataGridCellInfo> selecteditems = DolgalkDataGrid.SelectedCells;
                    foreach (var selecteditem in selecteditems)
                    {
                        EditableDolgalkHaviIdoAdat idoadatrec = selecteditem.Item as EditableDolgalkHaviIdoAdat;
                        // The check runs per cell, so a row that is not simplified-employment and
                        // has three selected cells shows this message three times.
                        if (!idoadatrec.IsEgyszerusitettIdoAdat)
                        {
                            MessageBox.Show(idoadatrec.DolgozoNev + " nem egyszerűsített foglalkoztatott a rá vonatkozó módosítás nem kerül rögzítésre.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                            continue;
                        }
                        DataGridColumn colum = selecteditem.Column;
                        // Display index 0 is not a day column. Day columns map to EfoglalkNaptars
                        // at DisplayIndex - 1 (display index 5 reads element 4), so the mapping
                        // follows each column's current on-screen position.
                        if (colum.DisplayIndex == 0) continue;
                        if (idoadatrec.EfoglalkNaptars == null || idoadatrec.EfoglalkNaptars.Count == 0)
                        {
                            continue;
                        }
                        if (idoadatrec.EfoglalkNaptars[colum.DisplayIndex - 1]==null)
                        {
                            continue;
                        }
                        EditableEfoglalkRecord efnap = idoadatrec.EfoglalkNaptars[colum.DisplayIndex - 1];
                        // Days that cannot be modified are skipped, and so are days with Torolt 1.
                        // A day with Torolt 2 is still overwritten.
                        if (!efnap.Modosithato) continue;
                        if (efnap.Torolt == 1) continue;
                        // Compares before overwriting so that only real changes are flagged later.
                        // Megjegyzes and the dates are not part of the comparison.
                        if (efnap.Netto != efrec.ef_netto ||
                           efnap.Kozteher != efrec.ef_kozteher ||
                           efnap.Record.ef_bejelent != efrec.ef_bejelent ||
                           efnap.Record.ef_kozepfoku != efrec.ef_kozepfoku ||
                           efnap.Potlek != efrec.ef_potlek ||
                           efnap.Ora != efrec.ef_ora||
                           efnap.NemetBer!= efrec.ef_nber)
                        {
                            dolgalkids.Add(efnap.DolgAlkId);
                        }
                        // Overwrites the cell with the dialog's values; Kozepfoku and EfBejelent
                        // are bool properties set from the stored 1/0 values.
                        efnap.Netto = efrec.ef_netto;
                        efnap.Kozepfoku = efrec.ef_kozepfoku == 1;
                        efnap.Kozteher = efrec.ef_kozteher;
                        efnap.NemetBer = efrec.ef_nber;
                        efnap.Potlek = efrec.ef_potlek;
                        efnap.Ora = efrec.ef_ora;
                        efnap.Megjegyzes = efrec.ef_megj;
                        efnap.EfBejelent = efrec.ef_bejelent == 1;
                        // Saves with operation code 1 when the day already existed (EfoglNap) and
                        // 0 otherwise; the delete handler calls the same method with 2. On failure
                        // the loop stops: cells saved earlier stay saved, and the month-wide
                        // flagging below still runs for the ids collected so far.
                        if (!dbclient.EfoglMuv(efnap.Record, (short)(efnap.EfoglNap ? 1 : 0), ref hibauz))
                        {
                            MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauz, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                            break;
                        }
                        else
                        {
                            string figyelmbauz = string.Empty;
                            // Flags the employee with the date ef_tol taken from the dialog's
                            // record, not from the cell's own day. The warning text returned in
                            // figyelmbauz is not shown here.
                            if (!dbclient.SzfejSetHibas(efnap.DolgAlkId, efrec.ef_tol, (short)e_szfejoldal.EfoglFoglalkoztatas, ref hibauz, ref figyelmbauz))
                            {
                                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauz, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                break;
                            }
                            // Marks the day as existing, so the next save of this cell passes
                            // operation code 1, then clears its selection mark and commits the
                            // edit.
                            efnap.EfoglNap = true;
                            efnap.Selected = false;
                            efnap.EndEdit();
                            // Previous-day flags must be recomputed before EfoglNapfrissit so that
                            // the refreshed row shows the new chain of consecutive days.
                            ElozoNapAllit(ref idoadatrec);
                            idoadatrec.EfoglNapfrissit();
                        }
                    }
                    // Second pass uses the year/month overload of SzfejSetHibas. Duplicate ids
                    // lead to repeated calls, and the first failure ends the pass.
                    if (dolgalkids.Count > 0)
                    {
                        foreach (int item in dolgalkids)
                        {
                            if (!dbclient.SzfejSetHibas(item, m_KivalasztottEv, m_KivalasztottHonap, (short)e_szfejoldal.EfoglFoglalkoztatas, ref hibauz))
                            {
                                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauz, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                break;
                            }

                        }
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Static list of filter choices exposed for binding; it is the same collection for every
        /// window instance.
        /// </summary>
        public static ObservableCollection<KodTablaClass> DolgozoSzuresek { get { return m_DolgozoSzuresek; } }
        /// <summary>
        /// Selected employee filter. Setting the value it already holds returns early and avoids a
        /// reload. A new value notifies both this property and MasolGombElerheto, then reloads the
        /// selected month with the new filter.
        /// </summary>
        public short KivalDolgSzures
        {
            get
            {
                return m_KivalDolgSzures;
            }
            set
            {
                if (m_KivalDolgSzures == value) return;
                m_KivalDolgSzures = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KivalDolgSzures"));
                    PropertyChanged(this, new PropertyChangedEventArgs("MasolGombElerheto"));
                }
                HonapBetolt(m_KivalasztottEv, m_KivalasztottHonap, m_KivalDolgSzures);
            }
        }
        /// <summary>
        /// The copy button is enabled for every filter value except 1.
        /// </summary>
        public bool MasolGombElerheto
        {
            get { return m_KivalDolgSzures != 1; }
        }
        #region Szervezet
        /// <summary>
        /// Replacing the list notifies only Szervek. VanSzerv is re-read only when SzervKod
        /// changes.
        /// </summary>
        public List<EditableSzervRecord> Szervek
        {
            get
            {
                return m_Szervek;
            }
            set
            {
                m_Szervek = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Szervek"));
                }
            }
        }
        /// <summary>
        /// The setter notifies on every assignment, even with an unchanged value, and also notifies
        /// VanSzerv so that views re-read it after SzervComboTolt has filled the list.
        /// </summary>
        public int SzervKod
        {
            get { return m_SzervKod; }
            set
            {
                m_SzervKod = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzervKod"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanSzerv"));
                }
            }
        }
        /// <summary>
        /// Fills Szervek by adding to the existing list and returns whether any unit exists.
        /// List&lt;T&gt;.Add raises no change notification, and the list is not cleared first, so a
        /// second call appends the entries again.
        /// </summary>
        public bool SzervComboTolt()
        {
            bool vanszerv = false;
            List<Szerv> szervek = dbclient.GetAllSzerv();
            if (szervek != null && szervek.Count > 0)
            {
                // A synthetic entry with code 0 is added first, so the default selection set below
                // is this all-units entry (code 0).
                Szerv newrecord = new Szerv() { szerv_kod = 0, szerv_megnev = "Összes szervezeti egység" };
                Szervek.Add(new EditableSzervRecord(newrecord));
                foreach (Szerv szerv in szervek)
                {
                    Szervek.Add(new EditableSzervRecord(szerv));
                }
                SzervKod = m_Szervek[0].SzervKod;
                vanszerv = true;
            }
            else
            {
                // With no units, code 0 is kept and the method returns false.
                SzervKod = 0;
            }
            return vanszerv;
        }
        /// <summary>
        /// True when the list has any entry; after a successful fill it holds at least two, the
        /// synthetic entry plus one unit.
        /// </summary>
        public bool VanSzerv
        {
            get
            {
                return m_Szervek.Count > 0;
            }
        }
        /// <summary>
        /// Re-applies the current search key after the unit changes. If the filter dropped the
        /// selected row, the view's current item moves to the first remaining record.
        /// </summary>
        private void SzervCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DolgAlkRecords != null)
            {
                FilterDataBySearchKey(m_searchkey);
                if (DolgalkDataGrid.SelectedItem == null)
                {
                    DolgAlkRecords.MoveCurrentToFirst();
                }
            }
        }
        #endregion
        #region DeleteButtonClicked
        /// <summary>
        /// Deletes one day after confirmation. A day with Torolt 0 leads to further questions: if
        /// the day was not reported, it is deleted physically with operation 2. If it was reported,
        /// it gets logical flag 2 or 1 depending on whether the deletion is reported in time. A day
        /// that is already logically deleted is deleted physically without further questions.
        /// </summary>
        private void HonapDolgEfoglControl_DeleteButtonClicked(object sender, EventArgs e)
        {
            if (sender is HonapDolgEfoglControl honapidoadatControl)
            {
                EditableEfoglalkRecord efnap = honapidoadatControl.NapRecord;
                if (efnap != null)
                {
                    string hibauz = string.Empty;
                    string figyelmuz = string.Empty;
                    if (MessageBox.Show("Biztosan törölni szeretné az egyszerűsített foglalkoztatás napot?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                    {
                        if (efnap.Torolt == 0)
                        {
                            if (MessageBox.Show("Bejelentette a foglalkoztatást a nav felé, amit most törölni szeretne?", "Kérdés", MessageBoxButton.YesNo) == MessageBoxResult.No)
                            {
                                // Physical delete through the same EfoglMuv used for saving, with
                                // operation code 2.
                                if (dbclient.EfoglMuv(efnap.Record, 2, ref hibauz))
                                {
                                    // The flagging step can return a warning in figyelmuz, which
                                    // is appended to the success message and asks for
                                    // recalculation.
                                    if (!dbclient.SzfejSetHibas(efnap.Record.dolg_alk_id, efnap.Record.ef_tol, (short)e_szfejoldal.EfoglFoglalkoztatas, ref hibauz, ref figyelmuz))
                                    {
                                        MessageBox.Show("Hiba történt az adatok törlése közben!" + Environment.NewLine + hibauz, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                    }
                                    else
                                    {
                                        string figyelmbe = string.Empty;
                                        if (!string.IsNullOrEmpty(figyelmuz))
                                        {
                                            figyelmbe = Environment.NewLine + "A dolgozónak volt már számfejtése " + figyelmuz + "dátummal. Kérjük számfejtse újra!";
                                        }
                                        MessageBox.Show("Az egyszerűsített foglalkoztatás nap törlése sikeresen megtörtént." + figyelmbe, "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                                    }
                                    // The local day is marked as not existing whenever the delete
                                    // succeeded, even if flagging failed. Previous-day flags are
                                    // then rebuilt because the chain of consecutive days has
                                    // changed.
                                    efnap.EfoglNap = false;
                                    EditableDolgalkHaviIdoAdat idoadatrec = m_DolgAlkok.Where(d => d.DolgAlkId == efnap.DolgAlkId).FirstOrDefault();
                                    ElozoNapAllit(ref idoadatrec);
                                    idoadatrec.EfoglNapfrissit();
                                }
                                else
                                {
                                    MessageBox.Show("Hiba történt a törlés közben!" + Environment.NewLine + hibauz, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                }
                            }
                            else
                            {
                                if (MessageBox.Show("A nap törlése már be lett/lesz jelentve az adott nap 9 óráig?", "Kérdés", MessageBoxButton.YesNo) == MessageBoxResult.No)
                                {
                                    // Logical delete with flag 2, chosen when the deletion is not
                                    // reported in time.
                                    if (dbclient.EfoglLogikaiTorolAllit(efnap.Record.ef_azon, 2, ref hibauz))
                                    {
                                        if (!dbclient.SzfejSetHibas(efnap.Record.dolg_alk_id, efnap.Record.ef_tol, (short)e_szfejoldal.EfoglFoglalkoztatas, ref hibauz, ref figyelmuz))
                                        {
                                            MessageBox.Show("Hiba történt az adatok logikai törlése közben!" + Environment.NewLine + hibauz, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                        }
                                        else
                                        {
                                            string figyelmuzen = string.Empty;
                                            if (!string.IsNullOrEmpty(figyelmuz))
                                            {
                                                figyelmuzen = Environment.NewLine + "A dolgozónak volt már számfejtése " + figyelmuz + "dátummal. Kérjük számfejtse újra!";
                                            }
                                            MessageBox.Show("Az egyszerűsített foglalkoztatás nap  logikai törlése sikeresen megtörtént." + figyelmuzen, "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                                        }
                                        // A logical delete keeps EfoglNap, so ElozoNapAllit is not
                                        // called; only the displayed state is refreshed.
                                        efnap.Torolt = 2;
                                        EditableDolgalkHaviIdoAdat idoadatrec = m_DolgAlkok.Where(d => d.DolgAlkId == efnap.DolgAlkId).FirstOrDefault();
                                        idoadatrec.EfoglNapfrissit();
                                    }
                                    else
                                    {
                                        MessageBox.Show("Hiba történt a logikai törlés közben!" + Environment.NewLine + hibauz, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                    }
                                }
                                else
                                {
                                    // Logical delete with flag 1, chosen when the deletion is or
                                    // will be reported in time. A day with flag 1 is later skipped
                                    // by the batch edit.
                                    if (dbclient.EfoglLogikaiTorolAllit(efnap.Record.ef_azon, 1, ref hibauz))
                                    {
                                        if (!dbclient.SzfejSetHibas(efnap.Record.dolg_alk_id, efnap.Record.ef_tol, (short)e_szfejoldal.EfoglFoglalkoztatas, ref hibauz, ref figyelmuz))
                                        {
                                            MessageBox.Show("Hiba történt az adatok logikai törlése közben!" + Environment.NewLine + hibauz, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                        }
                                        else
                                        {
                                            string figyelmbe = string.Empty;
                                            if (!string.IsNullOrEmpty(figyelmuz))
                                            {
                                                figyelmbe = Environment.NewLine + "A dolgozónak volt már számfejtése " + figyelmuz + "dátummal. Kérjük számfejtse újra!";
                                            }
                                            MessageBox.Show("Az egyszerűsített foglalkoztatás nap logikai törlése sikeresen megtörtént." + figyelmbe, "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                                        }
                                        efnap.Torolt = 1;
                                        EditableDolgalkHaviIdoAdat idoadatrec = m_DolgAlkok.Where(d => d.DolgAlkId == efnap.DolgAlkId).FirstOrDefault();
                                        idoadatrec.EfoglNapfrissit();
                                    }
                                    else
                                    {
                                        MessageBox.Show("Hiba történt a logikai törlés közben!" + Environment.NewLine + hibauz, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A day that is already logically deleted (Torolt not 0) is removed
                            // physically with operation 2, and previous-day flags are rebuilt as
                            // in the unreported branch.
                            if (dbclient.EfoglMuv(efnap.Record, 2, ref hibauz))
                            {
                                if (!dbclient.SzfejSetHibas(efnap.Record.dolg_alk_id, efnap.Record.ef_tol, (short)e_szfejoldal.EfoglFoglalkoztatas, ref hibauz, ref figyelmuz))
                                {
                                    MessageBox.Show("Hiba történt az adatok törlése közben!" + Environment.NewLine + hibauz, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                }
                                else
                                {
                                    string figyelmbe = string.Empty;
                                    if (!string.IsNullOrEmpty(figyelmuz))
                                    {
                                        figyelmbe = Environment.NewLine + "A dolgozónak volt már számfejtése " + figyelmuz + "dátummal. Kérjük számfejtse újra!";
                                    }
                                    MessageBox.Show("Az egyszerűsített foglalkoztatás nap törlése sikeresen megtörtént." + figyelmbe, "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                                }
                                efnap.EfoglNap = false;
                                EditableDolgalkHaviIdoAdat idoadatrec = m_DolgAlkok.Where(d => d.DolgAlkId == efnap.DolgAlkId).FirstOrDefault();
                                ElozoNapAllit(ref idoadatrec);
                                idoadatrec.EfoglNapfrissit();
                            }
                            else
                            {
                                MessageBox.Show("Hiba történt a törlés közben!" + Environment.NewLine + hibauz, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region EgyszerusitettModositas
        /// <summary>
        /// Returns true only when all selected cells belong to exactly one DolgAlkId and no
        /// surcharge conflict exists. The ref flag reports whether consecutive normal-time cells
        /// have different planned hours, for example 8, 8, 6 sets it to true.
        /// </summary>
        private bool MehetAModositas(ref bool TobbKulonbozotModosit)
        {
            bool onerr = false;
            TobbKulonbozotModosit = false;
            List<int> dolgalkIds = new List<int>();
            IList<DataGridCellInfo> selecteditems = DolgalkDataGrid.SelectedCells;
            bool elso=true;
            Decimal oratervelozo=0;
            int ervenyeskijelolt = 0;
            bool vanpotlek = false;
            foreach (var selecteditem in selecteditems)
            {
                EditableDolgalkHaviIdoAdat idoadatrec = selecteditem.Item as EditableDolgalkHaviIdoAdat;
                // The id is collected before the column check, so a cell in column 0 still counts
                // toward the one-employee rule.
                if (!dolgalkIds.Contains(idoadatrec.DolgAlkId))
                {
                    dolgalkIds.Add(idoadatrec.DolgAlkId);
                }
                DataGridColumn colum = selecteditem.Column;
                if (colum.DisplayIndex == 0) continue;
                if (idoadatrec.Naptars == null || idoadatrec.Naptars.Count == 0)
                {
                    continue;
                }
                if (idoadatrec.Naptars[colum.DisplayIndex - 1]==null)
                {
                    continue;
                }
                // Cells of rows that are not normal time data are counted as valid but take no
                // part in the planned-hours comparison.
                if (idoadatrec.IsNormalIdoAdat)
                {
                    EditableIdoadatRecord Normidoadatrec = idoadatrec.Naptars[colum.DisplayIndex - 1];
                    if (!elso)
                    {
                        // Each cell is compared only with the cell before it, so 8, 6, 8 is caught
                        // at the second cell.
                        if (Normidoadatrec.Tervora != oratervelozo)
                        {
                            TobbKulonbozotModosit = true;
                        }
                    }
                    if (Normidoadatrec.VanPotlek)
                    {
                        vanpotlek = true;
                    }
                    oratervelozo = Normidoadatrec.Tervora;
                    elso = false;
                }
                ervenyeskijelolt++;
            }
            // A single cell with surcharge hours may be edited. Two or more valid cells are
            // refused if any of them has surcharge hours.
            if (vanpotlek && ervenyeskijelolt>1)
            {
                MessageBox.Show("A kijelölt napok között van olyan, amihez már van pótlék óra rögzítve, ezért nem lehet egyszerre módosítani!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            // An empty selection gives a count of 0 and returns false without any message.
            onerr = (dolgalkIds.Count == 1);
            if (dolgalkIds.Count > 1)
            {
                MessageBox.Show("Egyszerre több dolgozó-alkalmazás mód adatai nem módosíthatók!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            return onerr;
        }
        #endregion
        #region CellSelctions
        /// <summary>
        /// Keeps Kivalasztott on the rows in sync with the grid selection. If the selection spans
        /// more than one DolgAlkId, it shows the error and leaves the previous flags unchanged.
        /// </summary>
        private void DolgalkDataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            List<int> dolgalkIds = new List<int>();
            IList<DataGridCellInfo> selecteditems = DolgalkDataGrid.SelectedCells;
            foreach (var selecteditem in selecteditems)
            {
                EditableDolgalkHaviIdoAdat idoadatrec = selecteditem.Item as EditableDolgalkHaviIdoAdat;
                if (!dolgalkIds.Contains(idoadatrec.DolgAlkId))
                {
                    dolgalkIds.Add(idoadatrec.DolgAlkId);
                }
            }
            if (dolgalkIds.Count > 1)
            {
                MessageBox.Show("Egyszerre több dolgozó-alklamazás mód adatai nem módosíthatók!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                // An empty selection clears Kivalasztott on every row.
                foreach (var rekord in m_DolgAlkok)
                {
                    if (dolgalkIds.Contains(rekord.DolgAlkId))
                    {
                        rekord.Kivalasztott = true;
                    }
                    else
                    {
                        rekord.Kivalasztott = false;
                    }
                }
            }
        }
        #endregion
        #region Szabtip
        /// <summary>
        /// Loads the leave types of the selected row for the selected year. If several rows are
        /// marked, the last one in m_DolgAlkok wins, because the loop does not stop at the first
        /// match.
        /// </summary>
        private void LoadDataToSzabtipGrid()
        {
            int alkcimkapcs = 0;
            int dolgalkids = 0;
            foreach (var rekord in m_DolgAlkok)
            {
                if (rekord.Kivalasztott)
                {
                    alkcimkapcs = rekord.Record.AlkKapcs;
                    dolgalkids = rekord.Record.DolgAlkID;
                }
            }
            // Cleared first, so the grid empties when no row is selected (AlkKapcs 0).
            m_Szabtips.Clear();
            if (alkcimkapcs != 0)
            {
                List<SzabadsagAdatKivalasztashoz> szabtips = dbclient.GetAllSzabForAlkKapcs((short)m_KivalasztottEv, alkcimkapcs, dolgalkids);
                foreach (var szabtip in szabtips)
                {
                    // Only types with days remaining are listed. With 20 available and 22 taken
                    // the difference is -2, so the type is listed with the "!" marker; with 20 and
                    // 20 it is hidden.
                    if (szabtip.KivehetoNap - szabtip.KivettNap != 0)
                    {
                        EditableSzabtipRecord newszabtip = new EditableSzabtipRecord(dbclient, new Szabtip() { szabtip_azon = szabtip.SzabtipAzon, szabtip_megnev = szabtip.SzabtipNev, szabtip_arfix = szabtip.ArFix });
                        newszabtip.KivehetoNap = szabtip.KivehetoNap;
                        newszabtip.KivettNap = szabtip.KivettNap;
                        if (szabtip.KivehetoNap - szabtip.KivettNap < 0)
                        {
                            newszabtip.Hibajel = "!";
                            newszabtip.Hibauz = "Kivehető napok száma: " + szabtip.KivehetoNap.ToString() + " Kivett napok száma:" + szabtip.KivettNap.ToString();
                        }
                        m_Szabtips.Add(newszabtip);
                    }
                }
                // Re-fetches the default view of m_Szabtips, sorts it by name and moves the
                // current item to the first entry.
                SzabtipRecords = CollectionViewSource.GetDefaultView(m_Szabtips);
                SzabtipRecords.SortDescriptions.Add(new SortDescription("SzabtipMegnev", ListSortDirection.Ascending));
                SzabtipRecords.Refresh();
                SzabtipRecords.MoveCurrentToFirst();
            }
        }
        /// <summary>
        /// Collapses every other expander in the grid's visual tree, so only the one just opened
        /// stays expanded, then reloads the leave types for the selected row.
        /// </summary>
        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            Expander expanded = sender as Expander;
            List<Expander> expanders = FindVisualChildren<Expander>(DolgalkDataGrid).ToList();
            foreach (var expander in expanders)
            {
                if (expander != expanded)
                {
                    expander.IsExpanded = false;
                }
            }
            LoadDataToSzabtipGrid();
        }
        //Visual Tree enumeráció
        private static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            // Walks the visual tree depth-first and lazily, in pre-order. A matching child is
            // yielded and then searched as well, so nested matches are returned too; a null root
            // yields nothing.
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }
                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }
        #endregion
        #region ElozoNap
        /// <summary>
        /// Sets VanElozoNap on each day of the row. The first day is checked with a database lookup
        /// for the day before the month starts, which for January is the last day of December of
        /// the previous year. Each later day takes the in-memory EfoglNap of the day before it:
        /// with a previous-month day present and days [true, false, true], the flags become [true,
        /// true, false].
        /// </summary>
        private void ElozoNapAllit(ref EditableDolgalkHaviIdoAdat ud)
        {
            DateTime dt = new DateTime(m_KivalasztottEv, m_KivalasztottHonap, 1);
            bool oknap = dbclient.EfoglNapLetezik(ud.DolgAlkId, dt.AddDays(-1));
            foreach (var efnap in ud.EfoglalkNaptars)
            {
                if (oknap)
                {
                    efnap.VanElozoNap = true;
                }
                else
                {
                    efnap.VanElozoNap = false;
                }
                oknap = (efnap.EfoglNap);
            }
        }
        #endregion
        /// <summary>
        /// When the month already has rows, the user must confirm before importing. The import
        /// dialog opens modally, and its result is handled in ImportSource_Closed.
        /// </summary>
        private void BeolvasButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_DolgAlkok.Count > 0)
            {
                if (MessageBox.Show("Ebben a hónapban már vannak időadatok rögzítve. A beolvasást követően lehetősége lesz a korábban rögzített adatok felülírásáról dönteni. Biztos, hogy be szeretné olvasni?", "Kérdés", MessageBoxButton.YesNo) == MessageBoxResult.No)
                {
                    return;
                }
            }
            IdoImportSource importWindow = new IdoImportSource(dbclient);
            importWindow.WindowTitle = "Időadat import fájl kiválasztása";
            importWindow.Owner = Window.GetWindow(this);
            // The handler is attached before ShowDialog, because ShowDialog does not return until
            // the window has closed.
            importWindow.Closed += ImportSource_Closed;
            importWindow.ShowDialog();
        }
        /// <summary>
        /// Acts only when the import dialog closes with true. It loads the chosen file with
        /// IdoadatBetolt_Egyszeru, which reports a fatal error in hiba and per-item messages in
        /// hibauzenetek.
        /// </summary>
        private void ImportSource_Closed(object sender, EventArgs e)
        {
            string filename = string.Empty;
            if (sender is IdoImportSource macroimportsource)
            {
                macroimportsource.Closed -= ImportSource_Closed;
                if (macroimportsource.DialogResult.HasValue && macroimportsource.DialogResult.Value)
                {
                    filename = macroimportsource.ExcelFileName;
                    List<string> hibauzenetek = new List<string>();
                    string hiba = string.Empty;

                    if (IdoadatBetolt_Egyszeru(filename, ref hiba, ref hibauzenetek))
                    {
                        MessageBox.Show("Az időadatok beolvasása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                        // After a successful import the month is reloaded with the current filter,
                        // and HonapNemLetezik is notified so that views re-read it.
                        HonapBetolt(m_KivalasztottEv, m_KivalasztottHonap, m_KivalDolgSzures);
                        PropertyChanged(this, new PropertyChangedEventArgs("HonapNemLetezik"));
                        if (hibauzenetek.Count > 0)
                        {
                            HibauzWindow hwindow = new HibauzWindow();
                            hwindow.WindowTitle = "Időadat importálás során talált figyelmeztetések";
                            hwindow.Owner = Window.GetWindow(this);
                            hwindow.Hibauzenetek = hibauzenetek;
                            // Warnings are shown in a non-modal window, owned by this one, next to
                            // the reloaded data.
                            hwindow.Show();
                        }
                    }
                    else
                    {
                        // On failure a fatal error message takes precedence over the item list. If
                        // both are empty, nothing is shown.
                        if (!string.IsNullOrWhiteSpace(hiba))
                        {
                            MessageBox.Show(hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else
                        {
                            if (hibauzenetek.Count > 0)
                            {
                                HibauzWindow hwindow = new HibauzWindow();
                                hwindow.WindowTitle = "Időadat importálás során talált hibák";
                                hwindow.Owner = Window.GetWindow(this);
                                hwindow.Hibauzenetek = hibauzenetek;
                                hwindow.Show();
                            }
                        }
                    }
                }
            }
        }
    }

}
