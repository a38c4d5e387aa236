/*
 * Lets the user pick a source form from the period one below the active period id and a target
 * form from the active period. It then copies each row's parameter data from source to target
 * wherever the row codes match. The constructor fixes the two periods and fills both form lists
 * through the two selection handlers, which expose them as collection views for binding.
 * AttoltButton_Click reads NyomtBol and NyomtBa as set through binding and loads both formula
 * lists. It asks for confirmation, a second time if the target already holds formulas, and saves
 * each matched target row through the data provider.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_anykkeplettolt.xaml
    /// </summary>
    public partial class wind_anykkeplettolt : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Data provider passed to every record created here; all loading and saving in this
        /// control go through it.
        /// </summary>
        private berdataprovider dbclient = null;
        /// <summary>
        /// Period id the formulas are copied from; starts one below the active period.
        /// </summary>
        private short m_EvBol;
        /// <summary>
        /// Period id the formulas are copied into; starts at the active period.
        /// </summary>
        private short m_EvBe;
        /// <summary>
        /// Codes of the source and target forms; they stay null until set through NyomtBol and
        /// NyomtBa, and AttoltButton_Click passes them straight to the provider.
        /// </summary>
        private string m_NyomtBol;
        private string m_NyomtBa;
        private ICollectionView m_ApehNyomtbolsView = null;
        private ObservableCollection<EditableApehNyomtRecord> m_ApehNyomtbols;
        private ICollectionView m_ApehNyomtbasView = null;
        private ObservableCollection<EditableApehNyomtRecord> m_ApehNyomtbas;
        public event PropertyChangedEventHandler PropertyChanged;

        public wind_anykkeplettolt(berdataprovider DBClient)
        {
            InitializeComponent();
            this.DataContext = this;

            dbclient = DBClient;

            m_EvBe = prgvar.Aktidoszak_id;
            // The cast is needed because subtracting from a short yields an int; with an active
            // period id of 5, EvBe is 5 and EvBol is 4.
            m_EvBol = (short)(prgvar.Aktidoszak_id - 1);

            // Both lists must exist before the handler calls below, because each handler clears
            // its list first.
            m_ApehNyomtbols = new ObservableCollection<EditableApehNyomtRecord>();
            m_ApehNyomtbas = new ObservableCollection<EditableApehNyomtRecord>();

            // Calls the handlers directly with null arguments to fill both lists at start; neither
            // handler reads sender or e.
            comboBoxidoszak1_SelectionChanged(null, null);
            comboBoxidoszak_SelectionChanged(null, null);

        }

        /// <summary>
        /// Source-period form list for binding; the setter raises PropertyChanged so a grid bound
        /// to it picks up the view assigned on each reload.
        /// </summary>
        public ICollectionView ApehNyomtBolRecords
        {
            get
            {
                return m_ApehNyomtbolsView;
            }
            set
            {
                m_ApehNyomtbolsView = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ApehNyomtBolRecords"));
            }
        }

        public ICollectionView ApehNyomtBaRecords
        {
            get
            {
                return m_ApehNyomtbasView;
            }
            set
            {
                m_ApehNyomtbasView = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ApehNyomtBaRecords"));
            }
        }

        public short EvBol
        {
            get
            {
                return m_EvBol;
            }
            set
            {
                m_EvBol = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("EvBol"));
            }
        }

        public short EvBe
        {
            get
            {
                return m_EvBe;
            }
            set
            {
                m_EvBe = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("EvBe"));
            }
        }

        public string NyomtBol
        {
            get
            {
                return m_NyomtBol;
            }
            set
            {
                m_NyomtBol = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("NyomtBol"));
            }
        }

        public string NyomtBa
        {
            get
            {
                return m_NyomtBa;
            }
            set
            {
                m_NyomtBa = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("NyomtBa"));
            }
        }

        /// <summary>
        /// Returns the period list from shared program state as is, with no change notification of
        /// its own.
        /// </summary>
        public List<idoszakwidthparams> Idoszakok
        {
            get
            {
                return prgvar.idoszakok;
            }
        } 

        private void AttoltButton_Click(object sender, RoutedEventArgs e)
        {
            string uzenet = "Ha elindítja ezt a műveletet a program az eredeti nyomtatványból áttölti az új nyomtatványba" + Environment.NewLine;
            uzenet = uzenet + "azoknak a kódú mezőknek a képleteit, amit az eredetiben és az újban is megtalál." + Environment.NewLine;
            uzenet = uzenet + "Ha már rögzített az új nyomtatványba képleteket, nem javasolt elindítani, mert a program felül írja az eredeti nyomtatvány képleteivel." + Environment.NewLine;
            uzenet = uzenet + "Biztos, hogy el szeretné indítani?";

            if (MessageBox.Show(uzenet, "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                // Source rows come from the earlier period and source form, target rows from the
                // later period and target form.
                List<ApehNyomtKeplet> keplends = dbclient.GetAllApehNyomtKeplet(m_EvBol, m_NyomtBol);
                List<ApehNyomtKeplet> keplendso = dbclient.GetAllApehNyomtKeplet(m_EvBe, m_NyomtBa);
                bool vanregiadat = false;
                bool kitolt = true;

                // Stops at the first target row whose parsed parameter holds a non-blank formula;
                // one such row is enough to ask again.
                foreach (ApehNyomtKeplet keplend in keplendso)
                {
                    apehnyomtsorparamtipus spar = dbclient.ApehnyomtparXmlbol(keplend.sorparam);
                    if (!string.IsNullOrWhiteSpace(spar.Keplet))
                    {
                        vanregiadat = true;
                        break;
                    }
                }

                if (vanregiadat)
                {
                    // Cancel here sets kitolt to false, so nothing is written.
                    kitolt = MessageBox.Show("Az új nyomtatványban már vannak felparaméterezett sorok. Biztos, hogy felül szeretné írni?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK;
                }

                if (kitolt)
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                    foreach (ApehNyomtKeplet keplend in keplendso)
                    {
                        // Rows are matched by code; if the source holds a code more than once the
                        // first match wins, and target rows without a match keep their data.
                        ApehNyomtKeplet keplreg = keplends.Where(rk => rk.kod == keplend.kod).FirstOrDefault();
                        if (keplreg != null)
                        {
                            // The whole parameter string is copied, not just the formula, and the
                            // row is then saved with 1 as the mode argument.
                            keplend.sorparam = keplreg.sorparam;
                            string uzenetk = string.Empty;
                            // On the first failed save the provider's message is shown and the
                            // loop stops; rows saved before it stay saved.
                            if (!dbclient.ApehNyomtKepletMuv(keplend, 1, ref uzenetk))
                            {
                                MessageBox.Show("Hiba történt képletek áttöltése közben!" + Environment.NewLine + uzenetk, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                Mouse.OverrideCursor = null;
                                break;
                            }
                        }
                    }
                    // Resets the cursor after a normal finish; after the break it is simply reset
                    // a second time.
                    Mouse.OverrideCursor = null;
                }

            }
        }

        private void comboBoxidoszak1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reloads the target-period forms for EvBe into the existing list, wrapping each row
            // with the shared provider.
            m_ApehNyomtbas.Clear();
            List<ApehNyomt> lista = dbclient.GetAllApehNyomtForEvExport(m_EvBe);
            foreach (ApehNyomt te in lista)
            {
                EditableApehNyomtRecord nr = new EditableApehNyomtRecord(dbclient, te);
                m_ApehNyomtbas.Add(nr);
            }
            ApehNyomtBaRecords = CollectionViewSource.GetDefaultView(m_ApehNyomtbas);

        }

        private void comboBoxidoszak_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same reload for the source period, driven by EvBol.
            m_ApehNyomtbols.Clear();
            List<ApehNyomt> lista = dbclient.GetAllApehNyomtForEvExport(m_EvBol);
            foreach (ApehNyomt te in lista)
            {
                EditableApehNyomtRecord nr = new EditableApehNyomtRecord(dbclient, te);
                m_ApehNyomtbols.Add(nr);
            }
            ApehNyomtBolRecords = CollectionViewSource.GetDefaultView(m_ApehNyomtbols);
        }

    }
}
