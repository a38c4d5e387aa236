/*
 * Handles the import button for time data. If the month already has records, the user must first
 * confirm the import. The user then picks an .xlsx file, which EgyediIdoadatBetolt loads. On
 * success the month is reloaded and any warnings are listed in a separate window. On failure
 * either one error message box or a list of errors is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Microsoft.Win32;
using Xceed.Wpf.Toolkit;
using System.Runtime.CompilerServices;
using System.Data.Entity;

namespace berdotnet
{
    public partial class IdoadatKozosRogzitPopup : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// A fájlból beolvasott időadatok DB-be mentése és a képernyő alsó fele újratöltése az eredménnyel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EgyediBeolvasButton_Click(object sender, RoutedEventArgs e)
        {
            // A non-empty m_DolgAlkok counts as the month already having data, and only then is
            // the confirmation asked; answering No leaves before any file dialog opens.
            if (m_DolgAlkok.Count > 0)
            {
                if (MessageBox.Show("Ebben a hónapban már vannak időadatok rögzítve, ha beolvassa a fájlt a korábban rögzített adatok elveszhetnek. Biztos, hogy be szeretné olvasni?", "Kérdés", MessageBoxButton.YesNo) == MessageBoxResult.No)
                {
                    return;
                }
            }

            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.DefaultExt = ".xlsx";
            openFileDialog1.Filter = "xlsx fájlok (.xlsx)|*.xlsx";
            // The dialog starts in the directory returned by mproc.ExePath(), filtered to .xlsx
            // files only.
            openFileDialog1.InitialDirectory = mproc.ExePath();
            openFileDialog1.Title = "Import fájl kiválasztása";
            Nullable<bool> ret;
            ret = openFileDialog1.ShowDialog();
            String filename = String.Empty;
            // ShowDialog returns a nullable bool, so only an explicit true goes on; cancelling
            // ends the handler with nothing loaded.
            if (ret == true)
            {// Open document 
                filename = openFileDialog1.FileName;
                List<String> hibauzenetek = new List<String>();
                String hibauzenet_ablakhoz = String.Empty;
                // EgyediIdoadatBetolt reports success by its return value and fills both outputs:
                // one message meant for a message box and a list meant for the list window.
                if (EgyediIdoadatBetolt(filename, out hibauzenet_ablakhoz, out hibauzenetek))
                {
                    // Sikeres volt az adatok bemásolása
                    MessageBox.Show("Az időadatok beolvasása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    // The reload reuses the selected year, month and employee filter, and the
                    // change notification makes bindings re-read HonapNemLetezik, since the month
                    // may exist now.
                    HonapBetolt(m_KivalasztottEv, m_KivalasztottHonap, m_KivalDolgSzures);
                    PropertyChanged(this, new PropertyChangedEventArgs("HonapNemLetezik"));
                    // After a successful load the list holds only warnings, shown in a modeless
                    // window owned by this one.
                    if (hibauzenetek.Count > 0)
                    {
                        // Dátum hiba vagy, vagy dolgozó név hiba
                        HibauzWindow hibaablak = new HibauzWindow();
                        hibaablak.WindowTitle = "Időadat importálás során talált figyelmeztetések";
                        hibaablak.Owner = Window.GetWindow(this);
                        hibaablak.Hibauzenetek = hibauzenetek;
                        hibaablak.Show();
                    }
                }
                else
                {
                    // Sikertelen volt az adatok bemásolása
                    if (!String.IsNullOrWhiteSpace(hibauzenet_ablakhoz))
                    {
                        MessageBox.Show(hibauzenet_ablakhoz, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        if (hibauzenetek.Count > 0)
                        {
                            HibauzWindow hibaablak = new HibauzWindow();
                            hibaablak.WindowTitle = "Időadat importálás során talált hibák";
                            hibaablak.Owner = Window.GetWindow(this);
                            hibaablak.Hibauzenetek = hibauzenetek;
                            hibaablak.Show();
                        }
                    }
                }
            }
        }
    }
}
