/*
 * Opens a year: the OK handler checks whether an Idoszak record and a CegIdoszak record already
 * exist for the year passed to the constructor, and creates whichever is missing through the
 * shared data provider. It closes with DialogResult true only when every step succeeds. The year
 * is kept in m_EvToOpen, and the window serves as its own DataContext so that XAML can bind to
 * WindowTitle and EvToOpen.
 */
using System;
using System.Windows;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for IdoszakokPopup.xaml
    /// </summary>
    public partial class IdoszakokPopup : Window,System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private string m_WindowTitle = "";
        /// <summary>
        /// Data provider handed over by the opener; every existence check and creation call in
        /// TarolButton_Click goes through it.
        /// </summary>
        private berdataprovider dbclient = null;
        private short m_EvToOpen = default;

        public IdoszakokPopup(berdataprovider DBClient,short Ev)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            m_EvToOpen = Ev;
        }

        public string WindowTitle
        {
            get
            {
                return m_WindowTitle;
            }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public short EvToOpen
        {
            get
            {
                return m_EvToOpen;
            }
            set
            {
                m_EvToOpen = value;
                if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("EvToOpen"));
            }
        }

        /// <summary>
        /// For Ev = 2024 with neither record present, both are created: an Idoszak_ber with id
        /// 2024, name "2024", running from 2024-01-01 to 2024-12-31, and a CegIdoszak with ev 2024.
        /// If only one record exists, only the other is created; if both exist, the user is stopped
        /// and the dialog stays open.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // The same string is passed by ref to every provider call and appended to the error
            // message, so the user sees whatever text those calls left in it.
            string cmdstr = string.Empty;
            var idoszakkel = this.dbclient.IdoszakExists(m_EvToOpen);
            var cegidoszakkel = this.dbclient.CegIdoszakExists(m_EvToOpen);
            if (idoszakkel && cegidoszakkel)
            {
                MessageBox.Show("Ezt az évet már megnyitotta!",
                    "Hiba",
                    MessageBoxButton.OK,MessageBoxImage.Stop);
                return;
            }
            // Starts true and is only ever cleared, so one failed step marks the whole opening as
            // failed even though the later steps still run.
            bool sikeres = true;
            if (!idoszakkel)
            {
                // new DateTime throws ArgumentOutOfRangeException for a year below 1 or above
                // 9999, before the create call is reached.
                Idoszak_ber idoszakRecord = new Idoszak_ber
                {
                    idoszak_azonosito = m_EvToOpen,
                    idoszak_nev = m_EvToOpen.ToString(),
                    idoszak_kezdete = new DateTime(m_EvToOpen, 1, 1),
                    idoszak_vege = new DateTime(m_EvToOpen, 12, 31),
                    hpparam = null
                };
                // The global active period id already points at the new year while the create
                // calls run.
                prgvar.Aktidoszak_id = m_EvToOpen;
                // Idoszak létrehozása (aktiválása)
                if (!this.dbclient.IdoszakLetrehozElozoEvAlapjan(idoszakRecord, ref cmdstr))
                {
                    sikeres = false;
                }
                else
                {
                    // User lists are copied from the previous year only when the period record was
                    // created successfully and IsPelnevexas is false.
                    if (!prgvar.IsPelnevexas)
                    {
                        if (!this.dbclient.FelhListakAttoltElozoEvbol(m_EvToOpen, ref cmdstr))
                            sikeres = false;
                    }
                }
            }

            if (!cegidoszakkel)
            {
                CegIdoszak cegIdoszakRecord = new CegIdoszak
                {
                    ev = m_EvToOpen,
                    param = null
                };
                //Ceg idoszak létrehozása (aktiválása)
                if (!this.dbclient.CegIdoszakElozoEvAlapjan(cegIdoszakRecord, ref cmdstr))
                {
                    sikeres = false;
                }
            }

            // Success sets the active period again and closes the dialog with true. On failure the
            // dialog stays open, so pressing OK again re-checks existence and creates only what is
            // still missing.
            if (sikeres)
            {
                prgvar.Aktidoszak_id = m_EvToOpen;
                MessageBox.Show("Az év létrehozása sikeresen megtörtént.",
                    "Információ",
                    MessageBoxButton.OK,
                    MessageBoxImage.Information);
                this.DialogResult = true;
            }
            else
            {
                MessageBox.Show("Hiba történt az év nyitás közben!" + Environment.NewLine + cmdstr,
                    "Hiba",
                    MessageBoxButton.OK,
                    MessageBoxImage.Stop);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // ALT-T esemény kezelése
            if (e.KeyboardDevice.Modifiers == System.Windows.Input.ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case System.Windows.Input.Key.T:
                        this.TarolButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, this.TarolButton));
                        break;
                    default:
                        break;
                }
            }

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Drag & Move
            this.MouseLeftButtonDown += (a, b) =>
            {
                this.DragMove();
            };
        }

    }
}
