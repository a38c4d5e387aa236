/*
 * Handlers on an employee-by-day month grid that take one day's time data from a popup and write
 * it onto every selected day cell. A double-click opens a popup for the clicked day. The matching
 * Closed handler then walks DolgalkDataGrid.SelectedCells and, for each cell, copies the popup
 * values into the day record and saves it with dbclient.IdoadatMuv. It also syncs the day's
 * Idopotlek rows against the stored ones. Each employee whose data changed is then flagged through
 * SzfejSetHibas for the selected year and month. Regular, keretes and Efoglalk days go through
 * separate paths, and the search box filters the DolgAlkRecords view by name prefix and
 * m_SzervKod.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Xceed.Wpf.Toolkit;
using System.Windows.Forms;

namespace berdotnet
{
    public partial class IdoadatKozosRogzitPopup : Window, INotifyPropertyChanged, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        /// <summary>
        /// Applies the result of a PopupIdoadatNaptipus to the regular (Naptars) days of all
        /// selected cells; rows flagged as egyszerűsített or keretes are skipped with a message.
        /// </summary>
        private void PopupNapTipus_Closed(object sender, EventArgs e)
        {
            PopupIdoadatNaptipus popup = sender as PopupIdoadatNaptipus;

            if (popup != null)
            {
                // Detaches the handler first, so this popup instance runs the save logic only
                // once.
                popup.Closed -= PopupNapTipus_Closed;

                // DialogResult is nullable: both null and false leave every selected cell
                // untouched.
                if (popup.DialogResult.HasValue && popup.DialogResult.Value == true)
                {
                    // Munkaidő
                    Idoadat ido = new Idoadat()
                    {
                        dolg_alk_id = popup.NapRecord.Record.dolg_alk_id,
                        datum = popup.NapRecord.Datum,
                        idotipus = popup.NapRecord.Record.idotipus,
                        tervfajta = popup.NapRecord.Record.tervfajta,
                        tervora = popup.NapRecord.Record.tervora,
                        tervszabtipkod = popup.NapRecord.Record.tervszabtipkod,
                        tervtbkod = popup.NapRecord.Record.tervtbkod,
                        tenyfajta = popup.NapRecord.Record.tenyfajta,
                        tenyora = popup.NapRecord.Record.tenyora,
                        tenyszabtipkod = popup.NapRecord.Record.tenyszabtipkod,
                        tenytbkod = popup.NapRecord.Record.tenytbkod,
                        tulora100 = popup.NapRecord.Record.tulora100,
                        tulora50 = popup.NapRecord.Record.tulora50,
                        tulmunka = popup.NapRecord.Record.tulmunka,
                        allasidonormal = popup.NapRecord.Record.allasidonormal,
                        allasido0 = popup.NapRecord.Record.allasido0,
                        allasidoegy = popup.NapRecord.Record.allasidoegy,
                        vasarnapipotlek = popup.NapRecord.Record.vasarnapipotlek,
                        potlek100 = popup.NapRecord.Record.potlek100,
                        potlek50 = popup.NapRecord.Record.potlek50,
                        tenyfiztav = popup.NapRecord.Record.tenyfiztav,
                        tervfiztav = popup.NapRecord.Record.tervfiztav,
                        hianyzas = popup.NapRecord.Record.hianyzas,
                    };
                    // Passed by ref to every dbclient call in the loop and shown in the error
                    // boxes, so a box shows the last text written by any call so far.
                    string hibauzenet = String.Empty;

                    // Collects dolg_alk_id values whose day or supplement data differ from the
                    // popup. After the loop, each collected id gets SzfejSetHibas for
                    // m_KivalasztottEv and m_KivalasztottHonap.
                    List<int> DolgAlkIdLista = new List<int>();
                    // SelectedCells has one entry per cell, so a row with three selected day cells
                    // is visited three times, once per column.
                    var selectedcells = DolgalkDataGrid.SelectedCells;

                    foreach(DataGridCellInfo cell in selectedcells)
                    {
                        EditableDolgalkHaviIdoAdat cellitem = cell.Item as EditableDolgalkHaviIdoAdat;

                        // The check runs per cell, so selecting five day cells in such a row shows
                        // five message boxes and saves none of them.
                        if (cellitem.IsEgyszerusitettIdoAdat)
                        {
                            System.Windows.MessageBox.Show(cellitem.DolgozoNev + " egyszerűsített foglalkoztatott a rá vonatkozó módosítás nem kerül rögzítésre.",
                                                           "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                            continue;
                        }

                        // Keretes rows are saved only through KeretesIdoadatPopup_Closed; here
                        // they are skipped per cell, just as above.
                        if (cellitem.IsKeretesIdoAdat)
                        {
                            System.Windows.MessageBox.Show(cellitem.DolgozoNev + " munkaidő keretben foglalkoztatott a rá vonatkozó módosítás nem kerül rögzítésre.",
                                                           "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                            continue;
                        }

                        var column = cell.Column;

                        // Day columns start at display position 1, so day column n maps to
                        // Naptars[n - 1]; for example, column 1 is Naptars[0]. The mapping follows
                        // DisplayIndex, which is the column's on-screen position.
                        if (column.DisplayIndex == 0) continue; // Nem foglist
                        // A row with no day list is skipped without a message.
                        if (cellitem.Naptars == null || cellitem.Naptars.Count == 0) continue; 
                        // An empty day slot is skipped silently as well.
                        if (cellitem.Naptars[column.DisplayIndex - 1] == null) continue; 

                        EditableIdoadatRecord nap = cellitem.Naptars[column.DisplayIndex - 1];

                        // Only the actual (teny…), overtime, standby and absence fields are
                        // compared. Any difference marks the employee before the save. Plan fields
                        // and the three potlek fields on Idoadat are neither compared nor copied
                        // in this path.
                        if (nap.TenyFajta != ido.tenyfajta.Value || nap.TenyTbKod != ido.tenytbkod || nap.TenySzabtipKod != ido.tenyszabtipkod || 
                            nap.TenyFiztav != ido.tenyfiztav || nap.Tenyora != ido.tenyora || nap.Tulmunka != ido.tulmunka || nap.Tulora50 != ido.tulora50 ||
                            nap.Tulora100 != ido.tulora100 || nap.Allasido != ido.allasidonormal || nap.Allasido0 != ido.allasido0 || nap.AllasidoEgy != ido.allasidoegy ||
                            nap.Hianyzas != ido.hianyzas)
                            DolgAlkIdLista.Add(nap.DolgAlkId);

                        // The record's properties are set before IdoadatMuv runs, so if the save
                        // fails the in-memory record already holds the popup values.
                        nap.TenyFajta = ido.tenyfajta.Value;
                        nap.TenyTbKod = ido.tenytbkod;
                        nap.TenySzabtipKod = ido.tenyszabtipkod;
                        nap.TenyFiztav = ido.tenyfiztav;
                        // Tenyora takes ido.tenyora.Value, while the other nullable-looking fields
                        // are assigned as they are.
                        nap.Tenyora = ido.tenyora.Value;
                        nap.Tulmunka = ido.tulmunka;
                        nap.Tulora50 = ido.tulora50;
                        nap.Tulora100 = ido.tulora100;
                        nap.Allasido = ido.allasidonormal;
                        nap.Allasido0 = ido.allasido0;
                        nap.AllasidoEgy = ido.allasidoegy;
                        nap.Hianyzas = ido.hianyzas;

                        // Operation code 1 is the same code IdopotlekMuv uses below for rows whose
                        // hours changed. On failure, break stops the remaining cells, but the
                        // SzfejSetHibas loop still runs for ids already collected, including this
                        // cell's id if it differed.
                        if (!dbclient.IdoadatMuv(nap.Record, 1, ref hibauzenet))
                        {
                            System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauzenet, "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                            break;
                        }

                        // Pótlékok rögzítése
                        nap.Potlekok.Clear();
                        // Rebuilds the day's supplement list from the popup's list. dolg_alk_id
                        // and datum are taken from the target day, not the clicked one, so each
                        // selected cell gets its own key.
                        foreach (var potlek in popup.NapRecord.Potlekok)
                        {
                            Idopotlek ujpotlek = new Idopotlek();
                            ujpotlek.dolg_alk_id = nap.Record.dolg_alk_id;
                            ujpotlek.datum = nap.Datum;
                            ujpotlek.jogcimkod = potlek.jogcimkod;
                            ujpotlek.potlek_ora = potlek.potlek_ora;
                            nap.Potlekok.Add(ujpotlek);
                        }

                        // Called after Potlekok is rebuilt, so it works on the new list.
                        nap.PotlekoraSzamol();
                        bool HibaTortent = false;
                        // Diffs stored rows against the new list by jogcimkod. A stored code that
                        // is still present with different hours is updated (1), a stored code that
                        // is gone is deleted (2), and a new code not stored is inserted (0).
                        // Example: stored {A: 2, B: 1}, new {A: 3, C: 1} gives update A to 3,
                        // delete B, insert C.
                        List<Idopotlek> rogzitettPotlekok = dbclient.GetIdopotlekForDolgAlkDatum(nap.Record.dolg_alk_id, nap.Datum);
                        // The code list is captured before any update, and the insert pass below
                        // checks against it.
                        List<string> rogzitettJogcimek = rogzitettPotlekok.Select(p => p.jogcimkod).ToList();
                        foreach (Idopotlek rogzitettpotlek in rogzitettPotlekok)
                        {
                            // Set when any new row shares this stored row's jogcimkod, whether or
                            // not the hours differ.
                            bool VanMarRogzitve = false;
                            foreach (Idopotlek p in nap.Potlekok)
                            {
                                if (p.jogcimkod == rogzitettpotlek.jogcimkod)
                                {
                                    VanMarRogzitve = true;
                                    // Equal hours cause no database call and do not mark the
                                    // employee.
                                    if (rogzitettpotlek.potlek_ora != p.potlek_ora)
                                    {
                                        rogzitettpotlek.potlek_ora = p.potlek_ora;
                                        if (!DolgAlkIdLista.Contains(nap.DolgAlkId))
                                            DolgAlkIdLista.Add(nap.DolgAlkId);
                                        // A failure does not stop the pass; HibaTortent collects
                                        // failures and they are reported once after all calls for
                                        // this day.
                                        if (!dbclient.IdopotlekMuv(rogzitettpotlek, 1, ref hibauzenet))
                                            HibaTortent = true;
                                    }
                                }
                            }
                            // A stored code missing from the new list is removed with operation
                            // code 2.
                            if (!VanMarRogzitve)
                            {
                                // Törlés
                                if (!DolgAlkIdLista.Contains(nap.DolgAlkId))
                                    DolgAlkIdLista.Add(nap.DolgAlkId);
                                if (!dbclient.IdopotlekMuv(rogzitettpotlek, 2, ref hibauzenet))
                                    HibaTortent = true;
                            }
                        }

                        // Second pass: codes present only in the new list are inserted with
                        // operation code 0.
                        foreach (Idopotlek p in nap.Potlekok)
                        {
                            if (!rogzitettJogcimek.Contains(p.jogcimkod))
                            {
                                // Insert
                                if (!DolgAlkIdLista.Contains(nap.DolgAlkId))
                                    DolgAlkIdLista.Add(nap.DolgAlkId);
                                if (!dbclient.IdopotlekMuv(p, 0, ref hibauzenet))
                                    HibaTortent = true;
                            }
                        }

                        // One message per failing day, and break skips the remaining cells.
                        // Operations already done for this day are not undone here.
                        if (HibaTortent)
                        {
                            System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauzenet, "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                            break;
                        }

                        // Reached only when both the day and its supplements saved; on a break,
                        // the failing day stays Selected and in edit.
                        nap.Selected = false;
                        nap.EndEdit();

                        // Runs per committed cell, so the row's refresh sees the day just saved.
                        cellitem.Napfrissit();

                        // Reloaded once for each committed cell, not once per popup.
                        LoadDataToSzabtipGrid();
                    }

                    // Runs after the cell loop ends, whether it ended normally or by break. The
                    // month is passed as int, and the first failing id stops the rest.
                    if (DolgAlkIdLista.Count > 0)
                    {
                        foreach (int id in DolgAlkIdLista)
                            if (!dbclient.SzfejSetHibas(id, m_KivalasztottEv, (int)m_KivalasztottHonap, 1, ref hibauzenet))
                            {
                                System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauzenet, "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                                break;
                            }
                    }
                }

            }
        }


        /// <summary>
        /// The search key is trimmed and lowercased here, which matches the lowercasing of
        /// DolgozoNev in FilterRecords.
        /// </summary>
        private void KeresesTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            m_searchkey = (sender as System.Windows.Controls.TextBox).Text.Trim().ToLower();

            FilterDataBySearchKey(m_searchkey);

            // If nothing is selected after filtering, the view's current item moves to the first
            // row that passes the filter.
            if (DolgalkDataGrid.SelectedItem == null)
                DolgAlkRecords.MoveCurrentToFirst();
        }

        /// <summary>
        /// Stores the key that FilterRecords reads, then makes the view apply the predicate again.
        /// </summary>
        public void FilterDataBySearchKey(string searchKey)
        {
            m_searchkey = searchKey;

            // Clearing and then assigning the filter makes the view re-check every item against
            // the new m_searchkey.
            DolgAlkRecords.Filter = null;
            DolgAlkRecords.Filter = new Predicate<object>(FilterRecords);
        }

        /// <summary>
        /// Prefix match on the lowercased name: the key "kis" passes "Kis Anna" but not "Anna Kis".
        /// An empty key passes every name, because IndexOf("") returns 0. A nonzero m_SzervKod also
        /// requires an equal SzervKod, and objects of other types never pass.
        /// </summary>
        private bool FilterRecords(object obj)
        {
            EditableDolgalkHaviIdoAdat item = obj as EditableDolgalkHaviIdoAdat;

            if (m_SzervKod == 0)
                return item != null && item.DolgozoNev.ToLower().IndexOf(m_searchkey) == 0;
            else
                return item != null && item.DolgozoNev.ToLower().IndexOf(m_searchkey) == 0 && item.SzervKod == m_SzervKod;
        }

        /// <summary>
        /// Opens KeretesIdoadatPopup for the double-clicked keretes day; the result is applied to
        /// all selected cells in KeretesIdoadatPopup_Closed.
        /// </summary>
        private void KeretesHonapNapControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            bool controlpress = false;
            // Returns without opening anything when MehetAModositas returns false; controlpress is
            // filled by ref but not read in this method.
            if (!MehetAModositas(ref controlpress)) return;

            // Only acts when the event's Source is the day control itself.
            if (e.Source is KeretesHonapNapControl)
            {
                (e.Source as KeretesHonapNapControl).NapRecord.Selected = true;
                (e.Source as KeretesHonapNapControl).NapRecord.BeginEdit();

                // The popup gets a new Idoadat built field by field, so edits in the popup do not
                // change the clicked day's Record until the Closed handler copies them back.
                Idoadat m_origidoadat = (e.Source as KeretesHonapNapControl).NapRecord.Record;
                Idoadat ido = new Idoadat()
                {
                    dolg_alk_id = m_origidoadat.dolg_alk_id,
                    datum = m_origidoadat.datum,
                    idotipus = m_origidoadat.idotipus,
                    tervfajta = m_origidoadat.tervfajta,
                    tervora = m_origidoadat.tervora,
                    tervszabtipkod = m_origidoadat.tervszabtipkod,
                    tervtbkod = m_origidoadat.tervtbkod,
                    tenyfajta = m_origidoadat.tenyfajta,
                    tenyora = m_origidoadat.tenyora,
                    tenyszabtipkod = m_origidoadat.tenyszabtipkod,
                    tenytbkod = m_origidoadat.tenytbkod,
                    tulora100 = m_origidoadat.tulora100,
                    tulora50 = m_origidoadat.tulora50,
                    tulmunka = m_origidoadat.tulmunka,
                    allasidonormal = m_origidoadat.allasidonormal,
                    allasido0 = m_origidoadat.allasido0,
                    allasidoegy = m_origidoadat.allasidoegy,
                    vasarnapipotlek = m_origidoadat.vasarnapipotlek,
                    potlek100 = m_origidoadat.potlek100,
                    potlek50 = m_origidoadat.potlek50,
                    tenyfiztav = m_origidoadat.tenyfiztav,
                    tervfiztav = m_origidoadat.tervfiztav,
                    hianyzas = m_origidoadat.hianyzas
                };
                // The clicked day's Hetiora is handed to the editable record together with the
                // copied data.
                short hetiora = (e.Source as KeretesHonapNapControl).NapRecord.Hetiora;

                // Keretes
                EditableKeretesIdoadatRecord recordipopup = new EditableKeretesIdoadatRecord(dbclient, ido, hetiora);
                // Selected cells in column 0 are not days, so they are subtracted: 4 selected
                // cells, one of them in column 0, gives KijeloltNap = 3.
                recordipopup.KijeloltNap = DolgalkDataGrid.SelectedCells.Count;

                foreach (DataGridCellInfo cell in DolgalkDataGrid.SelectedCells)
                    if (cell.Column.DisplayIndex == 0)
                        recordipopup.KijeloltNap -= 1; // Szerv oszlop kivonása

                KeretesIdoadatPopup popup = new KeretesIdoadatPopup(dbclient, recordipopup, null)
                {
                    Owner = this,
                    WindowTitle = "Munkaidőkeretes időadatok karbantartása",
                };
                // The handler is attached before ShowDialog, which blocks until the popup closes.
                popup.Closed += KeretesIdoadatPopup_Closed;
                popup.ShowDialog();
            }
        }

        /// <summary>
        /// Keretes counterpart of PopupNapTipus_Closed. It acts only on IsKeretesIdoAdat rows,
        /// indexes KeretesNaptars, and also copies plan fields and TervFiztav. It refreshes through
        /// KeretesOsszNapfrissit.
        /// </summary>
        private void KeretesIdoadatPopup_Closed(object sender, EventArgs e)
        {
            KeretesIdoadatPopup popup = sender as KeretesIdoadatPopup;

            if (popup != null)
            {
                popup.Closed -= KeretesIdoadatPopup_Closed;

                if (popup.DialogResult.HasValue && popup.DialogResult.Value == true)
                {                    
                    // Keretes
                    Idoadat ido = new Idoadat()
                    {
                        dolg_alk_id = popup.KeretesIdoadatRecord.Record.dolg_alk_id,
                        datum = popup.KeretesIdoadatRecord.Datum,
                        idotipus = popup.KeretesIdoadatRecord.Record.idotipus,
                        tervfajta = popup.KeretesIdoadatRecord.Record.tervfajta,
                        tervora = popup.KeretesIdoadatRecord.Record.tervora,
                        tervszabtipkod = popup.KeretesIdoadatRecord.Record.tervszabtipkod,
                        tervtbkod = popup.KeretesIdoadatRecord.Record.tervtbkod,
                        tenyfajta = popup.KeretesIdoadatRecord.Record.tenyfajta,
                        tenyora = popup.KeretesIdoadatRecord.Record.tenyora,
                        tenyszabtipkod = popup.KeretesIdoadatRecord.Record.tenyszabtipkod,
                        tenytbkod = popup.KeretesIdoadatRecord.Record.tenytbkod,
                        tulora100 = popup.KeretesIdoadatRecord.Record.tulora100,
                        tulora50 = popup.KeretesIdoadatRecord.Record.tulora50,
                        tulmunka = popup.KeretesIdoadatRecord.Record.tulmunka,
                        allasidonormal = popup.KeretesIdoadatRecord.Record.allasidonormal,
                        allasido0 = popup.KeretesIdoadatRecord.Record.allasido0,
                        allasidoegy = popup.KeretesIdoadatRecord.Record.allasidoegy,
                        vasarnapipotlek = popup.KeretesIdoadatRecord.Record.vasarnapipotlek,
                        potlek100 = popup.KeretesIdoadatRecord.Record.potlek100,
                        potlek50 = popup.KeretesIdoadatRecord.Record.potlek50,
                        tervfiztav = popup.KeretesIdoadatRecord.Record.tervfiztav,
                        tenyfiztav = popup.KeretesIdoadatRecord.Record.tenyfiztav,
                        hianyzas = popup.KeretesIdoadatRecord.Record.hianyzas,
                    };
                    string hibauzenet = String.Empty;

                    List<int> DolgAlkIdLista = new List<int>();
                    var selectedcells = DolgalkDataGrid.SelectedCells;

                    foreach (DataGridCellInfo cell in selectedcells)
                    {
                        EditableDolgalkHaviIdoAdat cellitem = cell.Item as EditableDolgalkHaviIdoAdat;

                        // This path checks only the keretes flag; each non-keretes row shows one
                        // message per selected cell.
                        if (!cellitem.IsKeretesIdoAdat)
                        {
                            System.Windows.MessageBox.Show(cellitem.DolgozoNev + " nem munkaidő keretben foglalkoztatott a rá vonatkozó módosítás nem kerül rögzítésre.",
                                                           "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                            continue;                            
                        }

                        var column = cell.Column;

                        // Same column-to-index mapping as the regular path: column n maps to
                        // KeretesNaptars[n - 1].
                        if (column.DisplayIndex == 0) continue; // Nem foglist
                        if (cellitem.KeretesNaptars == null || cellitem.KeretesNaptars.Count == 0) continue;
                        if (cellitem.KeretesNaptars[column.DisplayIndex - 1] == null) continue;

                        EditableKeretesIdoadatRecord nap = cellitem.KeretesNaptars[column.DisplayIndex - 1];

                        // Same comparison as the regular path. The plan fields copied below are
                        // not compared, so a plan-only change marks the employee only if the
                        // supplement pass below finds a difference.
                        if (nap.TenyFajta != ido.tenyfajta.Value || nap.TenyTbKod != ido.tenytbkod || nap.TenySzabtipKod != ido.tenyszabtipkod ||
                            nap.TenyFiztav != ido.tenyfiztav || nap.Tenyora != ido.tenyora || nap.Tulmunka != ido.tulmunka || nap.Tulora50 != ido.tulora50 ||
                            nap.Tulora100 != ido.tulora100 || nap.Allasido != ido.allasidonormal || nap.Allasido0 != ido.allasido0 || nap.AllasidoEgy != ido.allasidoegy ||
                            nap.Hianyzas != ido.hianyzas)
                            DolgAlkIdLista.Add(nap.DolgAlkId);

                        // Selection is cleared before the save here, and again after a successful
                        // save further down.
                        nap.Selected = false;
                        nap.TervFajta = ido.tervfajta;
                        nap.Tervora = ido.tervora;
                        nap.TervTbKod = ido.tervtbkod;
                        nap.TervSzabtipKod = ido.tervszabtipkod;
                        nap.TenyFajta = ido.tenyfajta.Value;
                        nap.Tenyora = ido.tenyora;
                        nap.TenyTbKod = ido.tenytbkod;
                        nap.TenySzabtipKod = ido.tenyszabtipkod;
                        nap.Tulmunka = ido.tulmunka;
                        nap.Tulora100 = ido.tulora100;
                        nap.Tulora50 = ido.tulora50;
                        nap.Allasido = ido.allasidonormal;
                        nap.Allasido0 = ido.allasido0;
                        nap.AllasidoEgy = ido.allasidoegy;
                        nap.TervFiztav = ido.tervfiztav;
                        nap.TenyFiztav = ido.tenyfiztav;
                        nap.Hianyzas = ido.hianyzas;

                        // On failure the remaining cells are skipped, and the header flags still
                        // run for ids already collected.
                        if (!dbclient.IdoadatMuv(nap.Record, 1, ref hibauzenet))
                        {
                            System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauzenet, "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                            break;
                        }

                        // Pótlékok rögzítése
                        nap.Potlekok.Clear();
                        // The supplement list is rebuilt from the popup with each target day's
                        // DolgAlkId and Datum, so every selected day gets its own rows.
                        foreach (var potlek in popup.KeretesIdoadatRecord.Potlekok)
                        {
                            Idopotlek ujpotlek = new Idopotlek();
                            ujpotlek.dolg_alk_id = nap.DolgAlkId;
                            ujpotlek.datum = nap.Datum;
                            ujpotlek.jogcimkod = potlek.jogcimkod;
                            ujpotlek.potlek_ora = potlek.potlek_ora;
                            nap.Potlekok.Add(ujpotlek);
                        }

                        nap.PotlekoraSzamol();
                        bool HibaTortent = false;
                        // Same three-way diff as the regular path: update (1) on changed hours,
                        // delete (2) for codes no longer present, insert (0) for new codes.
                        List<Idopotlek> rogzitettPotlekok = dbclient.GetIdopotlekForDolgAlkDatum(nap.Record.dolg_alk_id, nap.Datum);
                        List<string> rogzitettJogcimek = rogzitettPotlekok.Select(p => p.jogcimkod).ToList();
                        foreach (Idopotlek rogzitettpotlek in rogzitettPotlekok)
                        {
                            bool VanMarRogzitve = false;
                            foreach (Idopotlek p in nap.Potlekok)
                            {
                                if (p.jogcimkod == rogzitettpotlek.jogcimkod)
                                {
                                    VanMarRogzitve = true;
                                    // Unchanged hours cause no call here either.
                                    if (rogzitettpotlek.potlek_ora != p.potlek_ora)
                                    {
                                        rogzitettpotlek.potlek_ora = p.potlek_ora;
                                        if (!DolgAlkIdLista.Contains(nap.DolgAlkId))
                                            DolgAlkIdLista.Add(nap.DolgAlkId);
                                        if (!dbclient.IdopotlekMuv(rogzitettpotlek, 1, ref hibauzenet))
                                            HibaTortent = true;
                                    }
                                }
                            }
                            // Stored codes absent from the new list are deleted.
                            if (!VanMarRogzitve)
                            {
                                // Törlés
                                if (!DolgAlkIdLista.Contains(nap.DolgAlkId))
                                    DolgAlkIdLista.Add(nap.DolgAlkId);
                                if (!dbclient.IdopotlekMuv(rogzitettpotlek, 2, ref hibauzenet))
                                    HibaTortent = true;
                            }
                        }

                        foreach (Idopotlek p in nap.Potlekok)
                        {
                            // Codes not among the stored ones are inserted.
                            if (!rogzitettJogcimek.Contains(p.jogcimkod))
                            {
                                // Insert
                                if (!DolgAlkIdLista.Contains(nap.DolgAlkId))
                                    DolgAlkIdLista.Add(nap.DolgAlkId);
                                if (!dbclient.IdopotlekMuv(p, 0, ref hibauzenet))
                                    HibaTortent = true;                                
                            }
                        }

                        // Failures collected in HibaTortent are reported once for this day, and
                        // then the remaining cells are skipped.
                        if (HibaTortent)
                        {
                            System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauzenet, "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                            break;
                        }

                        nap.Selected = false;
                        // Ends the edit only after the day and all its supplement operations have
                        // succeeded.
                        nap.EndEdit();

                        // Refreshes the row after each committed day.
                        cellitem.KeretesOsszNapfrissit();

                        LoadDataToSzabtipGrid();
                    }

                    // Flags the header for every collected employee in the selected year and
                    // month, and stops at the first failure.
                    if (DolgAlkIdLista.Count > 0)
                    {
                        foreach (int id in DolgAlkIdLista)
                            if (!dbclient.SzfejSetHibas(id, m_KivalasztottEv, (int)m_KivalasztottHonap, 1, ref hibauzenet))
                            {
                                System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauzenet, "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Opens PopupEfoglBeker for the double-clicked Efoglalk day; its result is handled in
        /// PopupEfoglBeker_Closed.
        /// </summary>
        private void HonapDolgEfoglControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            bool controlpress = false;
            if (!MehetAModositas(ref controlpress)) return; 

            // True for zero or one selected cell; with two or more, ef_bejelent is reset and the
            // popup is told to hide that field.
            bool EgyKijeolt = DolgalkDataGrid.SelectedCells.Count < 2;

            if (e.Source is HonapDolgEfoglControl)
            {                                
                var egyszrusitettnaprec = (e.Source as HonapDolgEfoglControl).NapRecord;
                // Days that are not Modosithato, or whose Torolt is nonzero, open nothing.
                if (egyszrusitettnaprec.Modosithato && egyszrusitettnaprec.Torolt == 0)
                {
                    egyszrusitettnaprec.Selected = true;
                    egyszrusitettnaprec.BeginEdit();

                    // The popup works on a new Efoglalk copy, so the clicked record is untouched
                    // until the popup's result is applied. ef_torolt is always 0 in the copy.
                    Efoglalk m_origrecord = (e.Source as HonapDolgEfoglControl).NapRecord.Record;
                    Efoglalk ef = new Efoglalk()
                    {
                        dolg_alk_id = m_origrecord.dolg_alk_id,
                        ef_azon = m_origrecord.ef_azon,
                        ef_tol = m_origrecord.ef_tol,
                        ef_ig = m_origrecord.ef_ig,
                        fej_datum = m_origrecord.fej_datum,
                        ef_megj = m_origrecord.ef_megj,
                        ef_kozteher = m_origrecord.ef_kozteher,
                        ef_netto = m_origrecord.ef_netto,
                        ef_ora = m_origrecord.ef_ora,
                        ef_kozepfoku = m_origrecord.ef_kozepfoku,
                        ef_nber = m_origrecord.ef_nber,
                        ef_potlek = m_origrecord.ef_potlek,
                        ef_bejelent = EgyKijeolt ? m_origrecord.ef_bejelent : (short)0, // Több kijelölt bejelentés mező off
                        ef_torolt = 0
                    };

                    // When the day is not an EfoglNap, the copied ef_kozepfoku is replaced with
                    // the value from UtolsoEgyszeruFoglKozepfoku for this dolg_alk_id and ef_tol.
                    if (!(e.Source as HonapDolgEfoglControl).NapRecord.EfoglNap)
                        ef.ef_kozepfoku = dbclient.UtolsoEgyszeruFoglKozepfoku(ef.dolg_alk_id, ef.ef_tol);

                    // EgyszeruJelleg and Naptipus come from the clicked day and are passed to the
                    // editable record alongside the copy.
                    PopupEfoglBeker efPopup = new PopupEfoglBeker(dbclient, new EditableEfoglalkRecord(dbclient, ef, egyszrusitettnaprec.EgyszeruJelleg, egyszrusitettnaprec.Naptipus))
                    {
                        Owner = this,
                        EgyKijelolt = EgyKijeolt, // csak egy kijelölt cella esetén jelenjen meg a bejelentés mező
                        WindowTitle = "Egyszerűsített foglalkoztatás",
                    };

                    // Subscribed before the blocking ShowDialog call.
                    efPopup.Closed += PopupEfoglBeker_Closed;
                    efPopup.ShowDialog();
                }
            }
        }
    }
}
