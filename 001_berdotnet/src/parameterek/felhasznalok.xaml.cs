/*
 * Manages user groups and their users in two linked grids. Window_Loaded fills dgGroupItems. Each
 * group selection reloads dgItems with that group's users and sets which buttons are enabled.
 * Create, modify and delete each open a popup or a confirmation, then call the provider with an
 * operation code held in Groupmuv or Usermuv: 0 creates, 1 modifies, 2 deletes. The matching
 * completion handler reads that code back to interpret the result, then reloads the grid and
 * reselects the returned id. Rights popups read and write the permission lists of the selected
 * user or group. The record with id 1 is protected from deletion and rights editing in both grids.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace berdotnet.parameterek
{
    public partial class felhasznalok : UserControl
    {
        private berdataprovider dbclient = null;
        /// <summary>
        /// Operation code of the group action in progress. It is set by the click handler and read
        /// again by OnUserGroupDialogClosed and dbclient_UserGroupMuvCompleted, so it has to be set
        /// before the provider call.
        /// </summary>
        private Int16 Groupmuv = 0;
        private Int16 Usermuv = 0;
        /// <summary>
        /// Group id to reselect after dbclient_GaetAllUsergroup reloads the grid. When it is zero,
        /// the first row is selected instead.
        /// </summary>
        private Int32 krgroupid = 0;
        /// <summary>
        /// User id to reselect after the user grid reloads. Group selection resets it to zero, so
        /// switching groups selects the first user.
        /// </summary>
        private Int32 kruserid = 0;

        public felhasznalok(berdataprovider DBClient)
        {
            InitializeComponent();
            dbclient = DBClient;
            this.Loaded += new RoutedEventHandler(felhasznalok_Loaded);
        }

        void felhasznalok_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler detaches itself, so it runs at most once per instance.
            this.Loaded -= new RoutedEventHandler(felhasznalok_Loaded);
        }

        private void dbclient_GaetAllGroupInUser(int uid)
        {
            // When the list has rows, one row is selected and scrolled into view, either the row
            // matching kruserid or the first row. An empty list disables delete, rights and
            // modify, while the new-user button is left as it is.
            dgItems.ItemsSource = dbclient.GaetAllGroupInUser(uid);
            if ((dgItems.ItemsSource as List<kruser_ber>).Count > 0)
            {
                List<kruser_ber> lista = (dgItems.ItemsSource as List<kruser_ber>);
                if (kruserid > 0)
                {
                    kruser_ber felhasznalo;
                    // The loop does not stop at the first match, so if an id appears more than
                    // once, the last matching row ends up selected.
                    for (int i = 0; i < lista.Count; i++)
                    {
                        felhasznalo = lista[i];
                        if (felhasznalo.kruserid == kruserid)
                        {
                            dgItems.SelectedItem = felhasznalo;
                            dgItems.UpdateLayout();
                            dgItems.ScrollIntoView(dgItems.SelectedItem, dgItems.Columns[0]);
                        }
                    }
                }
                else
                {
                    dgItems.SelectedItem = lista[0];
                    dgItems.UpdateLayout();
                    dgItems.ScrollIntoView(dgItems.SelectedItem, dgItems.Columns[0]);
                }
            }
            else
            {
                btn_felhasznalodel.IsEnabled = false;
                btn_felhasznalojog.IsEnabled = false;
                btn_felhasznalomodi.IsEnabled = false;
            }
        }

        private void dgItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            btn_felhasznalouj.IsEnabled = true;
            if ((dgItems.ItemsSource as List<kruser_ber>).Count > 0)
            {
                kruser_ber slq = (dgItems.SelectedItem as kruser_ber);
                if (slq != null)
                {
                    // User id 1 can be modified but cannot be deleted and cannot have its rights
                    // edited.
                    btn_felhasznalodel.IsEnabled = (slq.kruserid != 1);
                    btn_felhasznalojog.IsEnabled = (slq.kruserid != 1);
                    btn_felhasznalomodi.IsEnabled = true;
                }
                else
                {
                    btn_felhasznalodel.IsEnabled = false;
                    btn_felhasznalojog.IsEnabled = false;
                    btn_felhasznalomodi.IsEnabled = false;
                }
            }
            else
            {
                btn_felhasznalodel.IsEnabled = false;
                btn_felhasznalojog.IsEnabled = false;
                btn_felhasznalomodi.IsEnabled = false;
            }
        }

        private void btn_felhasznalouj_Click(object sender, RoutedEventArgs e)
        {
            UserPopup UP = new UserPopup();
            UP.txtTitle.Text = "Új felhasználói adat létrehozása";
            ComboBox c = UP.cb_jogkor;
            // The role combo lists the same group objects as dgGroupItems and starts on the
            // selected group. It is then disabled, so a new user always joins the group currently
            // selected.
            List<krusergroup_ber> l = (dgGroupItems.ItemsSource as List<krusergroup_ber>);
            c.ItemsSource = l;
            c.DisplayMemberPath = "ugnev";
            c.SelectedItem = dgGroupItems.SelectedItem;
            c.UpdateLayout();
            c.IsEnabled = false;
            Usermuv = 0;
            UP.dp_devdat.DisplayDate = DateTime.Today;
            UP.Owner = Application.Current.MainWindow;
            UP.ShowDialog();
            if (UP.DialogResult.HasValue && UP.DialogResult.Value)
                OnUserDialogClosed(UP);
        }
        
        private void btn_felhasznalomodi_Click(object sender, RoutedEventArgs e)
        {
            kruser_ber sl = (dgItems.SelectedItem as kruser_ber);
            UserPopup UP = new UserPopup();
            UP.txtTitle.Text = "Felhasználói adat módosítása";
            ComboBox c = UP.cb_jogkor;
            List<krusergroup_ber> l = (dgGroupItems.ItemsSource as List<krusergroup_ber>);
            c.ItemsSource = l;
            c.DisplayMemberPath = "ugnev";
            c.SelectedItem = dgGroupItems.SelectedItem;
            c.UpdateLayout();
            // The group of user id 1 cannot be changed. Other users can be moved to another group.
            c.IsEnabled = (sl.kruserid != 1);
            Usermuv = 1;
            UP.tb_nev.Text = sl.krusernev;
            UP.tb_usernev.Text = sl.accnev;
            // biztszint is converted to Int16 for the popup's sec value, and the popup's sec is
            // written back to biztszint on save.
            UP.sec = Convert.ToInt16(sl.biztszint);
            UP.tb_email.Text = (sl.email != null) ? sl.email : string.Empty;
            UP.tb_sms.Text = (sl.mobilszam != null) ? sl.mobilszam : string.Empty;
            if (sl.ervveg != null)
                UP.dp_devdat.DisplayDate = Convert.ToDateTime(sl.ervveg);
            else
                UP.dp_devdat.DisplayDate = DateTime.Now;
            UP.dp_devdat.Text = sl.ervveg.ToString();
            UP.tb_pass1.Password = (sl.jelszo != null) ? sl.jelszo : string.Empty;
            UP.tb_pass2.Password = (sl.jelszo != null) ? sl.jelszo : string.Empty;
            UP.dp_devdat.DisplayDate = DateTime.Today;
            UP.Owner = Application.Current.MainWindow;
            UP.ShowDialog();
            if (UP.DialogResult.HasValue && UP.DialogResult.Value)
                OnUserDialogClosed(UP);
        }

        private void btn_felhasznalodel_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Töröljem az adatot?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                kruser_ber sl = (dgItems.SelectedItem as kruser_ber);
                Usermuv = 2;
                dbclient_UserMuvCompleted(dbclient.UserMuv(sl, Usermuv));
            }
        }

        private bool OnUserDialogClosed(object sender)
        {
            UserPopup UP = sender as UserPopup;
            kruser_ber sl = new kruser_ber();
            // Only a modify copies the selected user's id. A new record keeps the default id,
            // which the provider answers with the id it assigns.
            if (Usermuv == 1)
                sl.kruserid = (dgItems.SelectedItem as kruser_ber).kruserid;
            sl.krusernev = UP.tb_nev.Text.Trim();
            sl.accnev = UP.tb_usernev.Text.Trim();
            sl.biztszint = UP.sec;
            sl.email = UP.tb_email.Text.Trim();
            sl.jelszo = UP.tb_pass1.Password;
            sl.krusergroupid = (UP.cb_jogkor.SelectedItem as krusergroup_ber).krusergroupid;
            sl.mobilszam = UP.tb_sms.Text.Trim();
            // The expiry date is set only when the date picker has text. Formatting it as
            // yyyy-MM-dd and parsing it again drops any time of day, so the stored value is
            // midnight of the chosen day.
            if (!String.IsNullOrEmpty(UP.dp_devdat.Text))
            {
                DateTime dt = Convert.ToDateTime(UP.dp_devdat.Text);
                sl.ervveg = Convert.ToDateTime(dt.ToString("yyyy-MM-dd"));
            }
            dbclient_UserMuvCompleted(dbclient.UserMuv(sl, Usermuv));
            return true;
        }

        void dbclient_UserMuvCompleted(int Result)
        {
            // A negative result means the store failed. A delete that returns 0 was refused by the
            // provider. Any other result becomes kruserid, and the selected group's users are
            // reloaded so that this user is selected again.
            if (Result >= 0)
            {
                if ((Usermuv == 2)&&(Result == 0))
                {
                    MessageBox.Show("A felhasználó nem törölhető, mert más adatok is tartoznak hozzá!");
                }
                else
                {
                    kruserid = Result;
                    int gid = ((dgGroupItems.SelectedItem as krusergroup_ber).krusergroupid);
                    dbclient_GaetAllGroupInUser(gid);
                }
            }
            else
            {
                MessageBox.Show("Hiba az adat tárolásakor!");
            }
        }

        private void btn_felhasznalojog_Click(object sender, RoutedEventArgs e)
        {
            UserJogPopup UJP = new UserJogPopup();
            kruser_ber sl = (dgItems.SelectedItem as kruser_ber);
            // The popup receives the user's current rights in luj and edits that list.
            // OnUserJogDialogClosed sends the same list back to JogokWrite.
            UJP.luj = dbclient.UserJogokKiolvas(sl.kruserid);
            UJP.txtTitle.Text = sl.krusernev + " felhasználóhoz tartozó ideiglenes jogok";
            UJP.Owner = Application.Current.MainWindow;
            UJP.ShowDialog();
            if (UJP.DialogResult.HasValue && UJP.DialogResult.Value)
                OnUserJogDialogClosed(UJP);
        }

        private bool OnUserJogDialogClosed(object sender)
        {
            UserJogPopup UJP = sender as UserJogPopup;
            kruser_ber sl = new kruser_ber();
            sl.kruserid = (dgItems.SelectedItem as kruser_ber).kruserid;
            dbclient_JogokWriteCompleted(dbclient.JogokWrite(UJP.luj, sl.kruserid));
            return true;
        }

        void dbclient_JogokWriteCompleted(bool Error)
        {
            // Despite the parameter name, a true result from JogokWrite is reported as success and
            // false as a storage error.
            if (!Error)
                MessageBox.Show("Adattárolási hiba!");
            else
                MessageBox.Show("A tárolás sikeres!");
        }

        void dbclient_GaetAllUsergroup()
        {
            dgGroupItems.ItemsSource = dbclient.GaetAllUsergroup();
            if ((dgGroupItems.ItemsSource as List<krusergroup_ber>).Count > 0)
            {
                List<krusergroup_ber> lista = (dgGroupItems.ItemsSource as List<krusergroup_ber>);
                // This follows the same reselect-or-first rule as the user grid, using krgroupid.
                // Because it changes SelectedItem, dgGroupItems_SelectionChanged runs and reloads
                // the user grid as well.
                if (krgroupid > 0)
                {
                    krusergroup_ber csoport;
                    for (int i = 0; i < lista.Count; i++)
                    {
                        csoport = lista[i];
                        if (csoport.krusergroupid == krgroupid)
                        {
                            dgGroupItems.SelectedItem = csoport;
                            dgGroupItems.UpdateLayout();
                            dgGroupItems.ScrollIntoView(dgGroupItems.SelectedItem, dgGroupItems.Columns[0]);
                        }
                    }
                }
                else
                {
                    dgGroupItems.SelectedItem = lista[0];
                    dgGroupItems.UpdateLayout();
                    dgGroupItems.ScrollIntoView(dgGroupItems.SelectedItem, dgGroupItems.Columns[0]);
                }
            }
        }

        private void dgGroupItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int c = (dgGroupItems.ItemsSource as List<krusergroup_ber>).Count;
            krusergroup_ber sl = (dgGroupItems.SelectedItem as krusergroup_ber);
            btn_jogkoruj.IsEnabled = true;
            if (sl != null)
            {
                // Group id 1 cannot be modified, deleted or given rights. The new-group button
                // stays enabled for every selection.
                btn_jogkormodi.IsEnabled = ((c > 0) && (sl.krusergroupid != 1));
                btn_jogkordel.IsEnabled = ((c > 0) && (sl.krusergroupid != 1));
                btn_jogkorjog.IsEnabled = ((c > 0) && (sl.krusergroupid != 1));
                // Clearing kruserid before reloading means the newly shown group's first user is
                // selected, not an id from the previous group.
                kruserid = 0;
                dbclient_GaetAllGroupInUser(sl.krusergroupid);
            }
        }

        private void btn_jogkoruj_Click(object sender, RoutedEventArgs e)
        {
            krusergroup_ber sl = (dgGroupItems.SelectedItem as krusergroup_ber);
            UsergroupPopup UP = new UsergroupPopup();
            UP.txtTitle.Text = "Új felhasználói jogkör adat létrehozása";
            Groupmuv = 0;
            UP.Owner = Application.Current.MainWindow;
            UP.ShowDialog();
            if (UP.DialogResult.HasValue && UP.DialogResult.Value)
                OnUserGroupDialogClosed(UP);
        }

        private void btn_jogkormodi_Click(object sender, RoutedEventArgs e)
        {
            krusergroup_ber sl = (dgGroupItems.SelectedItem as krusergroup_ber);
            UsergroupPopup UP = new UsergroupPopup();
            UP.txtTitle.Text = "Felhasználói jogkör adat módosítása";
            Groupmuv = 1;
            UP.tb_nev.Text = sl.ugnev;
            // The popup shows the stored expiry date. When there is none, its calendar opens on
            // the current date.
            if (sl.ervveg != null)
                UP.dp_devdat.DisplayDate = Convert.ToDateTime(sl.ervveg);
            else
                UP.dp_devdat.DisplayDate = DateTime.Now;
            UP.dp_devdat.Text = sl.ervveg.ToString();
            UP.Owner = Application.Current.MainWindow;
            UP.ShowDialog();
            if (UP.DialogResult.HasValue && UP.DialogResult.Value)
                OnUserGroupDialogClosed(UP);
        }

        private void btn_jogkordel_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Töröljem az adatot?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                krusergroup_ber sl = (dgGroupItems.SelectedItem as krusergroup_ber);
                Groupmuv = 2;
                dbclient_UserGroupMuvCompleted(dbclient.UserGroupMuv(sl, Groupmuv));
            }
        }

        private bool OnUserGroupDialogClosed(object sender)
        {
            UsergroupPopup UP = sender as UsergroupPopup;
            krusergroup_ber sl = new krusergroup_ber();
            // Only a modify copies the selected group's id. A create sends the default id, and
            // OnUserGroupDialogClosed reduces the expiry date to the day in the same way as for
            // users.
            if (Groupmuv == 1)
                sl.krusergroupid = (dgGroupItems.SelectedItem as krusergroup_ber).krusergroupid;
            sl.ugnev = UP.tb_nev.Text.Trim();
            if (!string.IsNullOrEmpty(UP.dp_devdat.Text))
            {
                DateTime dt = Convert.ToDateTime(UP.dp_devdat.Text);
                sl.ervveg = Convert.ToDateTime(dt.ToString("yyyy-MM-dd"));
            }
            dbclient_UserGroupMuvCompleted(dbclient.UserGroupMuv(sl, Groupmuv));
            return true;
        }

        void dbclient_UserGroupMuvCompleted(int Result)
        {
            if (Result >= 0)
            {
                // A delete returning 0 was refused, which the message attributes to users or other
                // usage tied to the group. Other non-negative results become krgroupid and reload
                // the group grid, and that also reloads the user grid through the selection
                // change.
                if ((Groupmuv == 2)&&(Result == 0))
                {
                    MessageBox.Show("A csoport nem törölhető, mert tartozik hozzá felhasználó vagy használt!");
                }
                else
                {
                    krgroupid = Result;
                    dbclient_GaetAllUsergroup();
                }
            }
            else
            {
                MessageBox.Show("Hiba az adat tárolásakor!");
            }
        }

        private void btn_jogkorjog_Click(object sender, RoutedEventArgs e)
        {
            krusergroup_ber sl = (dgGroupItems.SelectedItem as krusergroup_ber);
            UsergroupJogPopup UJP = new UsergroupJogPopup();
            UJP.txtTitle.Text = "Jogkörhöz tartozó jogok";
            // The group's rights are read into the popup's luj list. If the dialog is confirmed,
            // OnUserGroupJogDialogClosed writes the edited list back for the same group id.
            UJP.luj = dbclient.GroupJogokKiolvas(sl.krusergroupid);
            UJP.Owner = Application.Current.MainWindow;
            UJP.ShowDialog();
            if (UJP.DialogResult.HasValue && UJP.DialogResult.Value)
                OnUserGroupJogDialogClosed(UJP);
        }

        private bool OnUserGroupJogDialogClosed(object sender)
        {
            UsergroupJogPopup UJP = sender as UsergroupJogPopup;
            krusergroup_ber sl = new krusergroup_ber();
            sl.krusergroupid = (dgGroupItems.SelectedItem as krusergroup_ber).krusergroupid;
            dbclient_GroupJogokWriteCompleted(dbclient.GroupJogokWrite(UJP.luj, sl.krusergroupid));
            return true;
        }

        void dbclient_GroupJogokWriteCompleted(bool Error)
        {
            // As with user rights, true from GroupJogokWrite is reported as success.
            if (!Error)
                MessageBox.Show("Adattárolási hiba!");
            else
                MessageBox.Show("A tárolás sikeres!");
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Filling the group grid here starts the whole chain: selecting a group loads its
            // users, and selecting a user sets the user buttons.
            dbclient_GaetAllUsergroup();
        }
   }
}
