/*
 * Lists employees loaded from dbclient for bulk entry of long-term absences or long-term idle
 * time. The employees are shown in a grid sorted by name, and the user ticks them one by one, with
 * all/none buttons or after jumping to a name by prefix. One of two modal dialogs is then opened.
 * When it closes with a true DialogResult, its Closed handler inserts one record per ticked
 * employee, using the dialog's values, and reloads the list. The m_Tartosok collection and its
 * TartosRecords view are shared by every handler, and the Kijelolt flags decide who gets a record.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace berdotnet
{
    public partial class CsoportosTavolletPopup : Window, INotifyPropertyChanged
    {
        // A szerkeszthető tartós távollét rekordok listájának tárolására való:
        private ObservableCollection<EditableCsoportosTavolletAdat> m_Tartosok = null;

        /// <summary>
        /// Raised by the property setters so that bindings, which resolve against this window, pick
        /// up new values such as a replaced TartosRecords view.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        // Az ablak címének tárolására használt privát mező:
        private string m_WindowTitle = "";

        // Az adatbázis evdevioáltatója:
        berdataprovider dbclient = null;
        
        public CsoportosTavolletPopup(berdataprovider DBClient)
        {
            InitializeComponent();
            // Setting DataContext to the window itself lets the XAML bind directly to
            // TartosRecords, WindowTitle and KeresettDolgozo.
            DataContext = this;

            dbclient = DBClient;

            // A tartós távollétek listájának létrehozása:
            m_Tartosok = new ObservableCollection<EditableCsoportosTavolletAdat>();
            // dbclient must already be assigned here because LoadDataToGrid queries it; passing
            // null makes the first sorted row current.
            LoadDataToGrid(null);
        }

        // Rendezés:
        private void SetOrder()
        {
            // Clearing first keeps repeated calls from stacking a second identical sort key on the
            // view.
            TartosRecords.SortDescriptions.Clear();
            TartosRecords.SortDescriptions.Add(new SortDescription("Nev", ListSortDirection.Ascending));
        }

        // Adatok betöltése a gridbe:
        private void LoadDataToGrid(EditableCsoportosTavolletAdat aktrec)
        {
            // Rebuilds the list from scratch, so the previous wrapper objects, and any ticks set
            // on them, are discarded; each row becomes a new EditableCsoportosTavolletAdat built
            // from the query result.
            m_Tartosok.Clear();
            List<CsoportosTavolletAdat> tav = dbclient.CsoportosTartosTavollethezDolgozoLevalogat();
            foreach (CsoportosTavolletAdat d in tav)
            {
                EditableCsoportosTavolletAdat szerk = new EditableCsoportosTavolletAdat(dbclient, d);
                m_Tartosok.Add(szerk);
            }
            // Assigning through the property raises PropertyChanged, so the grid rebinds after
            // every reload.
            TartosRecords = CollectionViewSource.GetDefaultView(m_Tartosok);

            SetOrder();
            TartosRecords.Refresh();

            // The rows are new objects after a reload, so the previous row is found again by
            // DolgAlkId rather than by reference. For example, if aktrec has DolgAlkId 42 and 42
            // is still returned, that row becomes current; otherwise the first row does. Every
            // call in this class passes null.
            if (aktrec == null)
                TartosRecords.MoveCurrentToFirst();
            else
            {
                bool megtal = false;
                // Enumerating the view rather than m_Tartosok walks the rows in name order.
                foreach (EditableCsoportosTavolletAdat d in TartosRecords)
                {
                    if (d.DolgAlkId == aktrec.DolgAlkId)
                    {
                        TartosRecords.MoveCurrentTo(d);
                        megtal = true;
                        break;
                    }
                }
                if (!megtal) TartosRecords.MoveCurrentToFirst();
            }
        }

        // Az ablak nevének lekérdezésére és beállítására szolgáló tulajdonság:
        public string WindowTitle
        {
            get
            {
                return m_WindowTitle;
            }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        // A tartós távollét rekordok nézetének tárolási mezője:
        private ICollectionView m_TartosokView = null;

        // Ehhez kötődik a gridben a tartós távollét rekordok megjelenítése:
        public ICollectionView TartosRecords
        {
            get
            {
                return m_TartosokView;
            }

            set
            {
                m_TartosokView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("TartosRecords"));
                }
            }
        }

        // Az összes jelölése gombnyomásra:
        private void KijelolButton_Click(object sender, RoutedEventArgs e)
        {
            // Sets the flag on every row the view enumerates; no filter is set on the view here,
            // so that is every loaded row.
            foreach (EditableCsoportosTavolletAdat d in TartosRecords)
            {
                d.Kijelolt = true;
            }
        }

        // Az összes jelölésének visszavonása gombnyomásra:
        private void VisszaButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (EditableCsoportosTavolletAdat d in TartosRecords)
            {
                d.Kijelolt = false;
            }
        }

        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }


        private string m_KeresettDolgozo = string.Empty;
        public string KeresettDolgozo
        {
            get
            {
                return m_KeresettDolgozo;
            }
            set
            {
                m_KeresettDolgozo = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresettDolgozo"));
                }
            }
        }

        // Szűrés dolgozó név alapján:
        private void DolgozoKeresesTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Megnézzük, hogy mit kerestek:
            string keresettdolg = (sender as TextBox).Text;
            // Empty text leaves the current row unchanged. The match is a case-insensitive prefix
            // test: the name is cut to the search length, or kept whole if it is shorter. For
            // example, "kov" matches "Kovács Anna" because "KOV" equals "KOV", but not "Ko", since
            // "KO" differs from "KOV". The first match in name order wins, and ScrollIntoView uses
            // the grid's SelectedItem, so the scroll reaches the matched row only if the grid's
            // selection follows the view's current item.
            if (keresettdolg != "")
            {
                foreach (EditableCsoportosTavolletAdat d in TartosRecords)
                {
                    if (d.Nev.Substring(0, Math.Min(keresettdolg.Length, d.Nev.Length)).ToUpper() == keresettdolg.ToUpper())
                    {
                        TartosRecords.MoveCurrentTo(d);
                        TartosDataGrid.ScrollIntoView(TartosDataGrid.SelectedItem);
                        break;
                    }
                }
            }
        }

        // Tartós távollét rögzítése gombnyomásra:
        private void Tartostav_Click(object sender, RoutedEventArgs e)
        {
            // Megnézzük, hogy van-e egyáltalán kijelölt személy:
            if (m_Tartosok.Where(d => d.Kijelolt).Count() == 0)
            {
                MessageBox.Show("Nincs egyetlen dolgozó sem kijelölve", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // The guard above ensures that at least one employee is ticked. Closed is subscribed
            // before ShowDialog because ShowDialog blocks until the dialog has closed, and the
            // insert happens in that handler.
            TartosTavolletPopup tav = new TartosTavolletPopup(dbclient);
            tav.Owner = Window.GetWindow(this);
            tav.WindowTitle = "Tartós távollét rögzítése";
            tav.Closed += TartosTavollet_Closed;
            tav.ShowDialog();
        }

        // Tartós távollét pop-up ablak bezárása, ha be kell szúrni adatokat
        private void TartosTavollet_Closed(object sender, EventArgs e)
        {
            // Unsubscribes first so that the handler is not kept attached to the closed dialog.
            // Only a DialogResult of true inserts anything; the reload at the end runs in every
            // case, so ticks are lost even after a cancel.
            TartosTavolletPopup tavpopup = sender as TartosTavolletPopup;

            if (tavpopup != null)
            {
                tavpopup.Closed -= TartosTavollet_Closed;

                if (tavpopup.DialogResult.HasValue && tavpopup.DialogResult.Value)
                {
                    foreach (EditableCsoportosTavolletAdat d in TartosRecords)
                    {
                        if (d.Kijelolt)
                        {
                            // Every ticked employee gets the same values from the dialog's
                            // TartostavRecord; only dolg_alk_id differs, and the bool
                            // TartostavKorona is stored as 1 or 0.
                            Tartostav t = new Tartostav
                            {
                                dolg_alk_id = d.DolgAlkId,
                                ttav_megj = tavpopup.TartostavRecord.TartostavMegj,
                                ttav_napig = tavpopup.TartostavRecord.TartostavNapig,
                                ttav_naptol = tavpopup.TartostavRecord.TartostavNaptol,
                                ttav_korona = tavpopup.TartostavRecord.TartostavKorona ? (short)1 : (short)0,
                                ido_kodtb = tavpopup.TartostavRecord.Idokod,
                                ttav_torolt = (short)0
                            };

                            // Mentjük az adatokat:
                            string hibauz = string.Empty;
                            if (!dbclient.TartostavMuv(t, 0, ref hibauz))
                            {
                                MessageBox.Show("Hiba történt a tartós távollét rögzítése közben" + Environment.NewLine + d.Nev + ": " + hibauz, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                // Stops at the first failed insert, naming the employee in the
                                // message; records inserted for earlier rows are not undone here.
                                break;
                            }
                        }
                    }
                }
                LoadDataToGrid(null);
            }
        }

        // Tartós állásidő rögzítése gombnyomásra:
        private void Tartosallas_Click(object sender, RoutedEventArgs e)
        {
            // Megnézzük, hogy van-e egyáltalán kijelölt személy:
            if (m_Tartosok.Where(d => d.Kijelolt).Count() == 0)
            {
                MessageBox.Show("Nincs egyetlen dolgozó sem kijelölve", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            TartosAllasPopup tav = new TartosAllasPopup(dbclient);
            tav.Owner = Window.GetWindow(this);
            tav.WindowTitle = "Tartós állásidő rögzítése";
            tav.Closed += TartosAllas_Closed;
            tav.ShowDialog();
        }

        // Tartós állásidő pop-up ablak bezárása, ha be kell szúrni adatokat
        private void TartosAllas_Closed(object sender, EventArgs e)
        {
            // Works like TartosTavollet_Closed, but the reload at the end sits inside the
            // confirmed branch, so after a cancel the list and its ticks stay as they were.
            TartosAllasPopup alpopup = sender as TartosAllasPopup;

            if (alpopup != null)
            {
                alpopup.Closed -= TartosAllas_Closed;

                if (alpopup.DialogResult.HasValue && alpopup.DialogResult.Value)
                {
                    foreach (EditableCsoportosTavolletAdat d in TartosRecords)
                    {
                        if (d.Kijelolt)
                        {
                            // Same pattern as the absence record: the dialog's values are copied
                            // to every ticked employee, and tall_tipus is taken over as it is.
                            Tartosalla t = new Tartosalla
                            {
                                dolg_alk_id = d.DolgAlkId,
                                tall_megj = alpopup.TartosallasRecord.TartosallasMegj,
                                tall_napig = alpopup.TartosallasRecord.TartosallasNapig,
                                tall_naptol = alpopup.TartosallasRecord.TartosallasNaptol,
                                tall_tipus = alpopup.TartosallasRecord.TartosallasTipus,
                                tall_torolt = (short)0
                            };

                            // Mentjük az adatokat:
                            string hibauz = string.Empty;
                            if (!dbclient.TartosallasMuv(t, 0, ref hibauz))
                            {
                                MessageBox.Show("Hiba történt a tartós állásidő rögzítése közben" + Environment.NewLine + d.Nev + ": " + hibauz, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                // The loop ends at the first failure, so employees after the
                                // failing one in name order get no record.
                                break;
                            }
                        }
                    }
                    LoadDataToGrid(null);
                }
            }
        }
    }
}
