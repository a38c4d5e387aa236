/*
 * Copies one employee's monthly time data for the selected year and month to other employees who
 * have the same weekly hours. The copy button handler takes the first ticked row from m_DolgAlkok
 * as the source and stores it in m_MasoltHaviadat. It then checks that the source's day records
 * suit the current employee filter, m_KivalDolgSzures, and asks the user to confirm. Next it opens
 * a modal picker listing the eligible target rows from DolgAlkRecords. When that picker closes
 * with OK, the Closed handler sends the source id, year, month and chosen target ids to dbclient.
 * It then reloads the month. The two handlers share m_MasoltHaviadat, m_KivalasztottEv,
 * m_KivalasztottHonap and m_KivalDolgSzures, so these must not change between the button click and
 * the picker closing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Media.Animation;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for IdoadatKozosRogzitPopup.xaml
    /// </summary>
    public partial class IdoadatKozosRogzitPopup : Window, INotifyPropertyChanged
    {
        #region Változók és tulajdonságok
        /// <summary>
        /// Employee filter options shared by every instance. Each Kod is the value that
        /// m_KivalDolgSzures holds, and the copy logic branches on it: 2 and 5 read the Nap*Record
        /// days, 3 reads KeretesNap*Record, and 4 reads EfoglalkNap*Record and saves through
        /// EfoglMasol. Code 1 ("all") matches none of the day-type checks.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_DolgozoSzuresek = new ObservableCollection<KodTablaClass>
                    {new KodTablaClass {Kod = 1, Nev = "Összes dolgozó-alkalmazás mód" },
                    new KodTablaClass {Kod = 2, Nev = "Normál munkaidőben foglalkoztatottak" },
                    new KodTablaClass {Kod = 3, Nev = "Munkaidőkeretes dolgozók" },
                    new KodTablaClass {Kod = 4, Nev = "Egyszerűsített foglalkoztatottak" },
                    new KodTablaClass {Kod = 5, Nev = "Tanulók" },

                    };

        #endregion
        #region kódok
        /// <summary>
        /// Validates the source employee and opens the target picker. The copy itself happens in
        /// dolgalkkijel_Closed. Every validation failure shows a message and returns before the
        /// picker opens, so the handler leaves nothing else half set up.
        /// </summary>
        private void MasolButton_Click(object sender, RoutedEventArgs e)
        {
            // The field is reset first so that a stale source from an earlier copy is never reused
            // when nothing is ticked now.
            m_MasoltHaviadat = null;
            // Only the first ticked row becomes the source; any further ticked rows are ignored
            // because of the break.
            foreach (var record in m_DolgAlkok)
            {
                if (record.Kivalasztott) { m_MasoltHaviadat = record; break; }
            }
            if (m_MasoltHaviadat == null)
            {
                MessageBox.Show("Nincs kiválasztott időadat.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            // Each filter mode keeps its days in a different set of record properties. The Nap1
            // record of the matching set stands in for "this month has time data". Under filter 1
            // none of these three guards applies, and neither do the day-type scans below.
            if (m_KivalDolgSzures == 2 || m_KivalDolgSzures == 5)
            {
                if (m_MasoltHaviadat.Nap1Record == null)
                {
                    MessageBox.Show("A kiválasztott dolgozónak nincsenek időadatai.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

            }
            // Filter 3 rows carry their days in the KeretesNap*Record properties, so the presence
            // check looks there.
            if (m_KivalDolgSzures == 3)
            {
                if (m_MasoltHaviadat.KeretesNap1Record == null)
                {
                    MessageBox.Show("A kiválasztott dolgozónak nincsenek időadatai.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

            }
            // Filter 4 has only this presence check; no day-type scan follows for it, so
            // confirmation comes next.
            if (m_KivalDolgSzures == 4)
            {
                if (m_MasoltHaviadat.EfoglalkNap1Record == null)
                {
                    MessageBox.Show("A kiválasztott dolgozónak nincsenek időadatai.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

            }
            // Set to false only when the user declines to copy leave days. A false value skips the
            // final confirmation and the picker without any further message.
            bool masolasOk = true;
            if (m_KivalDolgSzures == 2 || m_KivalDolgSzures == 5)
            {
                // Day-type codes that block copying outright; the message below describes them as
                // lost time, paid absence and not-yet or no-longer employed. Days 1–28 are read
                // without a null check, so they must exist whenever Nap1Record exists. Days 29–31
                // are null-checked because shorter months may lack them. For example, in a 30-day
                // month Nap31Record is null and that term evaluates to false.
                List<int> kieso = new List<int> { 5, 6, 7 };
                if (kieso.Contains(m_MasoltHaviadat.Nap1Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.Nap2Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.Nap3Record.TenyFajta) ||
                kieso.Contains(m_MasoltHaviadat.Nap4Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.Nap5Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.Nap6Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.Nap7Record.TenyFajta) ||
                kieso.Contains(m_MasoltHaviadat.Nap8Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.Nap9Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.Nap10Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.Nap11Record.TenyFajta) ||
                kieso.Contains(m_MasoltHaviadat.Nap12Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.Nap13Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.Nap14Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.Nap15Record.TenyFajta) ||
                kieso.Contains(m_MasoltHaviadat.Nap16Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.Nap17Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.Nap18Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.Nap19Record.TenyFajta) ||
                kieso.Contains(m_MasoltHaviadat.Nap20Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.Nap21Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.Nap22Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.Nap23Record.TenyFajta) ||
                kieso.Contains(m_MasoltHaviadat.Nap24Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.Nap25Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.Nap26Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.Nap27Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.Nap28Record.TenyFajta) ||
                (m_MasoltHaviadat.Nap29Record != null && kieso.Contains(m_MasoltHaviadat.Nap29Record.TenyFajta)) || (m_MasoltHaviadat.Nap30Record != null && kieso.Contains(m_MasoltHaviadat.Nap30Record.TenyFajta)) || (m_MasoltHaviadat.Nap31Record != null && kieso.Contains(m_MasoltHaviadat.Nap31Record.TenyFajta)))
                {
                    MessageBox.Show("Kiválasztott dolgozó időadatai nem másolható naptípusokat tartalmaznak ( kieső idő,fizetett távollét, már/még nem dolgozik).", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                // Code 4 marks the days the question describes as leave. Unlike the blocking
                // codes, these only trigger an OK/Cancel question, and Cancel clears masolasOk.
                // The question also warns that the remaining leave balance of the target employees
                // is not checked.
                List<int> sza_esz = new List<int> { 4 };
                if (sza_esz.Contains(m_MasoltHaviadat.Nap1Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.Nap2Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.Nap3Record.TenyFajta) ||
                sza_esz.Contains(m_MasoltHaviadat.Nap4Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.Nap5Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.Nap6Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.Nap7Record.TenyFajta) ||
                sza_esz.Contains(m_MasoltHaviadat.Nap8Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.Nap9Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.Nap10Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.Nap11Record.TenyFajta) ||
                sza_esz.Contains(m_MasoltHaviadat.Nap12Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.Nap13Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.Nap14Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.Nap15Record.TenyFajta) ||
                sza_esz.Contains(m_MasoltHaviadat.Nap16Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.Nap17Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.Nap18Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.Nap19Record.TenyFajta) ||
                sza_esz.Contains(m_MasoltHaviadat.Nap20Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.Nap21Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.Nap22Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.Nap23Record.TenyFajta) ||
                sza_esz.Contains(m_MasoltHaviadat.Nap24Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.Nap25Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.Nap26Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.Nap27Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.Nap28Record.TenyFajta) ||
                (m_MasoltHaviadat.Nap29Record != null && sza_esz.Contains(m_MasoltHaviadat.Nap29Record.TenyFajta)) || (m_MasoltHaviadat.Nap30Record != null && sza_esz.Contains(m_MasoltHaviadat.Nap30Record.TenyFajta)) || (m_MasoltHaviadat.Nap31Record != null && sza_esz.Contains(m_MasoltHaviadat.Nap31Record.TenyFajta)))
                    if (MessageBox.Show("A kiválasztott dolgozó időadatai szabadság napokat tartalmaznak. A szabadság adatokat kérjük csak kellő körültekintéssel másolja, mert a program nem ellenőrzi,hogy az adott szabadság típusból van-e elegendő kivehető napja annak a dolgozónak, akihez átmásolja az időadatokat. Szeretné átmásolni a szabadság adatokkal együtt az időadatokat?  ", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                        masolasOk = false;

            }
            // Same two scans as for filters 2 and 5, but over the KeretesNap*Record days, with the
            // same null handling for days 29–31.
            if (m_KivalDolgSzures == 3)
            {
                List<int> kieso = new List<int> { 5, 6, 7 };
                if (kieso.Contains(m_MasoltHaviadat.KeretesNap1Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.KeretesNap2Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.KeretesNap3Record.TenyFajta) ||
                kieso.Contains(m_MasoltHaviadat.KeretesNap4Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.KeretesNap5Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.KeretesNap6Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.KeretesNap7Record.TenyFajta) ||
                kieso.Contains(m_MasoltHaviadat.KeretesNap8Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.KeretesNap9Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.KeretesNap10Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.KeretesNap11Record.TenyFajta) ||
                kieso.Contains(m_MasoltHaviadat.KeretesNap12Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.KeretesNap13Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.KeretesNap14Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.KeretesNap15Record.TenyFajta) ||
                kieso.Contains(m_MasoltHaviadat.KeretesNap16Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.KeretesNap17Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.KeretesNap18Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.KeretesNap19Record.TenyFajta) ||
                kieso.Contains(m_MasoltHaviadat.KeretesNap20Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.KeretesNap21Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.KeretesNap22Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.KeretesNap23Record.TenyFajta) ||
                kieso.Contains(m_MasoltHaviadat.KeretesNap24Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.KeretesNap25Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.KeretesNap26Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.KeretesNap27Record.TenyFajta) || kieso.Contains(m_MasoltHaviadat.KeretesNap28Record.TenyFajta) ||
                (m_MasoltHaviadat.KeretesNap29Record != null && kieso.Contains(m_MasoltHaviadat.KeretesNap29Record.TenyFajta)) || (m_MasoltHaviadat.KeretesNap30Record != null && kieso.Contains(m_MasoltHaviadat.KeretesNap30Record.TenyFajta)) || (m_MasoltHaviadat.KeretesNap31Record != null && kieso.Contains(m_MasoltHaviadat.KeretesNap31Record.TenyFajta)))
                {
                    MessageBox.Show("Kiválasztott dolgozó időadatai nem másolható naptípusokat tartalmaznak ( kieső idő,fizetett távollét, már/még nem dolgozik).", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                List<int> sza_esz = new List<int> { 4 };
                if (sza_esz.Contains(m_MasoltHaviadat.KeretesNap1Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.KeretesNap2Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.KeretesNap3Record.TenyFajta) ||
                sza_esz.Contains(m_MasoltHaviadat.KeretesNap4Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.KeretesNap5Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.KeretesNap6Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.KeretesNap7Record.TenyFajta) ||
                sza_esz.Contains(m_MasoltHaviadat.KeretesNap8Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.KeretesNap9Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.KeretesNap10Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.KeretesNap11Record.TenyFajta) ||
                sza_esz.Contains(m_MasoltHaviadat.KeretesNap12Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.KeretesNap13Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.KeretesNap14Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.KeretesNap15Record.TenyFajta) ||
                sza_esz.Contains(m_MasoltHaviadat.KeretesNap16Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.KeretesNap17Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.KeretesNap18Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.KeretesNap19Record.TenyFajta) ||
                sza_esz.Contains(m_MasoltHaviadat.KeretesNap20Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.KeretesNap21Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.KeretesNap22Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.KeretesNap23Record.TenyFajta) ||
                sza_esz.Contains(m_MasoltHaviadat.KeretesNap24Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.KeretesNap25Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.KeretesNap26Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.KeretesNap27Record.TenyFajta) || sza_esz.Contains(m_MasoltHaviadat.KeretesNap28Record.TenyFajta) ||
                (m_MasoltHaviadat.KeretesNap29Record != null && sza_esz.Contains(m_MasoltHaviadat.KeretesNap29Record.TenyFajta)) || (m_MasoltHaviadat.KeretesNap30Record != null && sza_esz.Contains(m_MasoltHaviadat.KeretesNap30Record.TenyFajta)) || (m_MasoltHaviadat.KeretesNap31Record != null && sza_esz.Contains(m_MasoltHaviadat.KeretesNap31Record.TenyFajta)))
                    if (MessageBox.Show("A kiválasztott dolgozó időadatai szabadság napokat tartalmaznak. A szabadság adatokat kérjük csak kellő körültekintéssel másolja, mert a program nem ellenőrzi,hogy az adott szabadság típusból van-e elegendő kivehető napja annak a dolgozónak, akihez átmásolja az időadatokat. Szeretné átmásolni a szabadság adatokkal együtt az időadatokat?  ", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                        masolasOk = false;

            }


            // Reached with masolasOk true either when no leave days were found or when the user
            // accepted copying them.
            if (masolasOk)
            {
                if (MessageBox.Show("Biztosan másolni szeretné " + m_MasoltHaviadat.DolgozoNev + " időadatait?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    // Builds the picker rows fresh on every copy. Each row starts with Kijelolt
                    // false, so the user must actively tick the targets.
                    ObservableCollection<DolgalkKijelAdatIdoadatMasolashoz> masolDolgAlkok = new ObservableCollection<DolgalkKijelAdatIdoadatMasolashoz>();
                    foreach (EditableDolgalkHaviIdoAdat dolgment in DolgAlkRecords)
                    {
                        // Targets are every row in DolgAlkRecords except the source itself, and
                        // only those whose Record.Hetiora equals the source's. For example, with a
                        // source at 40 weekly hours, a 40-hour colleague is listed and a 30-hour
                        // one is not. If no row qualifies, the picker opens with an empty list.
                        if (dolgment.DolgAlkId != m_MasoltHaviadat.DolgAlkId && dolgment.Record.Hetiora == m_MasoltHaviadat.Record.Hetiora)
                        {
                            DolgalkKijelAdatIdoadatMasolashoz ujsor = new DolgalkKijelAdatIdoadatMasolashoz { DolgAlkId = dolgment.DolgAlkId, DolgozoNev = dolgment.DolgozoNev, AlkMegnev = dolgment.AlkMegnev, BelepKilepSzoveg = dolgment.BelepKilepSzoveg, Hetiora = dolgment.Record.Hetiora, Kijelolt = false };
                            masolDolgAlkok.Add(ujsor);
                        }
                    }
                    DolgalkKijelIdoadatMasolashoz dolgkij = new DolgalkKijelIdoadatMasolashoz(masolDolgAlkok);
                    // Window.GetWindow(this) supplies the owner, so the picker stays in front of
                    // this popup and is centred on it.
                    dolgkij.Owner = Window.GetWindow(this);

                    // The title repeats the source name and the chosen year and month, so the user
                    // can see what will be overwritten.
                    dolgkij.WindowTitle = m_MasoltHaviadat.DolgozoNev + " dolgozóéval megegyező időadatok másolása a következő dolgozókhoz " + m_KivalasztottEv.ToString() + " év " + m_KivalasztottHonap.ToString() + " hónap";
                    // The handler is attached before ShowDialog. ShowDialog blocks until the
                    // picker closes, and Closed fires during that call, so the copy runs before
                    // this method returns.
                    dolgkij.Closed += dolgalkkijel_Closed;
                    dolgkij.ShowDialog();
                }
            }


        }
        /// <summary>
        /// Runs once when the picker closes and performs the actual copy through dbclient, but only
        /// if the picker returned DialogResult true. A null or false result does nothing and skips
        /// the reload.
        /// </summary>
        private void dolgalkkijel_Closed(object sender, EventArgs e)
        {


            DolgalkKijelIdoadatMasolashoz kijelPopup = sender as DolgalkKijelIdoadatMasolashoz;
            if (kijelPopup != null)
            {
                // Detaching keeps the picker from holding a reference back to this window; a new
                // picker is created and subscribed on each copy.
                kijelPopup.Closed -= dolgalkkijel_Closed;
                if (kijelPopup.DialogResult.HasValue && kijelPopup.DialogResult.Value)
                {
                    // Collects the ids of ticked rows only. If the user confirms without ticking
                    // anything, an empty list is still passed to dbclient.
                    List<int> masolDolgAlkok = new List<int>();
                    foreach (DolgalkKijelAdatIdoadatMasolashoz d1 in kijelPopup.DolgAlkRecords)
                    {
                        if (d1.Kijelolt)
                        {
                            masolDolgAlkok.Add(d1.DolgAlkId);
                        }
                    }


                    // dbclient fills this by reference on failure, and it is appended to the error
                    // message shown to the user.
                    string hibaszoveg = String.Empty;
                    // Filter 4 saves through EfoglMasol and every other filter through
                    // IdoadatMasol. Both receive the same source id, year, month and target list.
                    // The bool result decides between the success message and the error message.
                    if (m_KivalDolgSzures != 4)
                    {
                        if (dbclient.IdoadatMasol(m_MasoltHaviadat.DolgAlkId, m_KivalasztottEv, m_KivalasztottHonap, masolDolgAlkok, ref hibaszoveg))
                        {
                            MessageBox.Show("Az időadatok másolása sikeresen megtörtént.", "Informació", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {
                            MessageBox.Show("Hiba történt az időadatok másolása közben" + Environment.NewLine + hibaszoveg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                    else
                    {
                        if (dbclient.EfoglMasol(m_MasoltHaviadat.DolgAlkId, m_KivalasztottEv, m_KivalasztottHonap, masolDolgAlkok, ref hibaszoveg))
                        {
                            MessageBox.Show("Az időadatok másolása sikeresen megtörtént.", "Informació", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {
                            MessageBox.Show("Hiba történt az időadatok másolása közben" + Environment.NewLine + hibaszoveg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                    // The month is reloaded after both success and failure, so the grid shows
                    // whatever the database now holds for the current filter.
                    HonapBetolt(m_KivalasztottEv, m_KivalasztottHonap, m_KivalDolgSzures);
                }
            }

        }

        #endregion
    }
}
