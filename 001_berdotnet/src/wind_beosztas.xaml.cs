/*
 * A WPF control that lists work schedule templates loaded through the data provider, wraps each
 * one in an EditableBeosztasRecord, and binds them through a collection view whose current item
 * drives every button. New and modify actions open a BeosztasPopup. Its Closed handler then adds
 * the new record, optionally copying an existing calendar, or refreshes the view. Delete first
 * checks whether the template is still in use and asks for confirmation. The calendar button opens
 * a separate popup for the selected template and the period held in m_Ev.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using System.Collections.ObjectModel;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_beosztas.xaml
    /// </summary>
    public partial class wind_beosztas : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing collection. Each item wraps one record returned by GetAllBeosztas, and items are
        /// added or removed here so the view follows.
        /// </summary>
        private ObservableCollection<EditableBeosztasRecord> m_Beosztass;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Default view over m_Beosztass. Its CurrentItem is the selection that the modify, delete
        /// and calendar handlers act on.
        /// </summary>
        private ICollectionView m_BeosztassView = null;

        private berdataprovider dbclient = null;

        /// <summary>
        /// Field initializers run before the constructor body, so this captures
        /// prgvar.Aktidoszak_id once per control. It is passed to the calendar copy and to the
        /// calendar popup.
        /// </summary>
        private Int16 m_Ev = prgvar.Aktidoszak_id;

        public wind_beosztas(berdataprovider DBClient)
        {
            InitializeComponent();

            // Bindings in the XAML resolve BeosztasRecords and VanBeosztas against this control.
            this.DataContext = this;

            dbclient = DBClient;

            // The collection must exist before LoadDataToGrid, which clears it first. Passing null
            // makes the first record current.
            m_Beosztass = new ObservableCollection<EditableBeosztasRecord>();
            LoadDataToGrid(null);
        }

        public ICollectionView BeosztasRecords
        {
            get
            {
                return m_BeosztassView;
            }

            // Raises notifications for both the view and VanBeosztas, but only when something is
            // subscribed to PropertyChanged.
            set
            {
                m_BeosztassView = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("BeosztasRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanBeosztas"));
                }
            }
        }

        /// <summary>
        /// Returns false when the collection is null, otherwise whether it holds any record.
        /// </summary>
        public bool VanBeoasztas
        {
            get
            {
                if (m_Beosztass == null)
                    return false;
                else
                    return m_Beosztass.Count > 0;
            }
        }

        //Observable példány feltöltése adatokkal.
        private void LoadDataToGrid(EditableBeosztasRecord aktrec)
        {
            // Clearing and refilling keeps the same collection instance, so GetDefaultView returns
            // the same view object each time.
            m_Beosztass.Clear();

            List<Beoszta> raccsoport=dbclient.GetAllBeosztas();
            foreach (Beoszta racsor in raccsoport)
            {
                EditableBeosztasRecord aktracsor = new EditableBeosztasRecord(dbclient, racsor);
                m_Beosztass.Add(aktracsor);
            }

            BeosztasRecords = System.Windows.Data.CollectionViewSource.GetDefaultView(m_Beosztass); ;
            BeosztasRecords.Refresh();

            // Restores the selection by matching BeosztasAzon, because the wrappers are rebuilt.
            // If the record is no longer in the list, the first item becomes current.
            if (aktrec == null)
                BeosztasRecords.MoveCurrentToFirst();
            else
            {
                Boolean rekordmegvan = false;
                foreach (EditableBeosztasRecord racselem in BeosztasRecords)
                {
                    if (racselem.BeosztasAzon == aktrec.BeosztasAzon)
                    {
                        BeosztasRecords.MoveCurrentTo(racselem);
                        rekordmegvan = true;
                        break;
                    }
                }
                if (!rekordmegvan)
                    BeosztasRecords.MoveCurrentToFirst();
            }

        }

        void UjBeosztasButton_Click(object sender, RoutedEventArgs e)
        {
            // The popup gets a fresh record and a ToList snapshot of the existing ones. The Closed
            // handler is attached before ShowDialog, so it runs when the dialog ends.
            BeosztasPopup newWindow = new BeosztasPopup(dbclient,new EditableBeosztasRecord (dbclient),m_Beosztass.ToList ());
            newWindow.Owner = Window.GetWindow(this);
            newWindow.WindowTitle = "Új munkaidő beosztás sablon";
            newWindow.BeosztasRecord.UjBeosztas = true;
            newWindow.Closed += BeosztasPopup_Closed;
            newWindow.ShowDialog();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_BeosztassView.CurrentItem != null)
            {
                // Passes the selected wrapper itself, so edits made in the popup change the object
                // already shown in the grid.
                BeosztasPopup newWindow = new BeosztasPopup(dbclient, (EditableBeosztasRecord)m_BeosztassView.CurrentItem, m_Beosztass.ToList());
                newWindow.Owner = Window.GetWindow(this);
                newWindow.WindowTitle = "Munkaidő beosztás sablon módosítása";
                newWindow.BeosztasRecord.UjBeosztas = false;
                newWindow.Closed += BeosztasPopup_Closed;
                newWindow.ShowDialog();
            }
        }

        private void BeosztasPopup_Closed(object sender, EventArgs e)
        {
            BeosztasPopup popup = sender as BeosztasPopup;
            if (popup != null)
            {
                // Detaches itself so each popup instance is handled once. Nothing happens unless
                // DialogResult is true.
                popup.Closed -= BeosztasPopup_Closed;
                if (popup.DialogResult == true)
                {
                    if (popup.BeosztasRecord .UjBeosztas)
                    {
                        String hiba = string.Empty;

                        if (popup.MeglevoAlapjan)
                        {
                            // When the popup was based on an existing template, copies that
                            // template's calendar for period m_Ev to the new BeosztasAzon. A
                            // failure only shows an error; the record is still added below.
                            if (!dbclient.BeosztasNaptarMasol(m_Ev, popup.MasolandoBeosztasAzon, popup.BeosztasRecord.BeosztasAzon, ref hiba))
                            {
                                System.Windows.MessageBox.Show("Hiba történt a naptár másolása közben!" + System.Environment.NewLine + hiba,
                                        "Hiba",  System.Windows.MessageBoxButton.OK,  System.Windows.MessageBoxImage.Error);
                            }
                        }
                        else
                        { 
                        }
                            
                        // Wraps the popup's Record in a new object, appends it and makes it
                        // current, without reloading from the database.
                        EditableBeosztasRecord tmprecord=new EditableBeosztasRecord (dbclient, popup.BeosztasRecord .Record);
                        m_Beosztass.Add(tmprecord);
                        BeosztasRecords.MoveCurrentTo(tmprecord);

                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("BeosztasRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanBeosztas"));
                        }

                    }
                    else
                    {
                        // Edits were made on the shown object itself, so a refresh of the view is
                        // enough here.
                        BeosztasRecords.Refresh();
                    }
                }
            }
        }

        public bool VanBeosztas
        {
            get
            {
                // Unlike VanBeoasztas, this property has no null check. It relies on the
                // constructor having created the collection.
                return (m_Beosztass.Count() > 0);
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            EditableBeosztasRecord tmprec = ((EditableBeosztasRecord)m_BeosztassView .CurrentItem);

            // No selected template means there is nothing to delete.
            if (tmprec == null)
                return;

            // A template still assigned to an employee's employment mode is refused with an
            // information message.
            if (dbclient.BeosztasHasznalt (tmprec.BeosztasAzon))
            {
                System.Windows.MessageBox.Show("Van olyan dolgozó alkalmazás mód, akihez ez a sablon hozzá van rendelve, ezért nem törölhető!",
                                    "Információ", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
            }
            else if (System.Windows.MessageBox.Show("Ha törli a munkaidő beosztás sablont, a hozzárendelt naptár és pótlékok is törlődni fognak. Biztos törölni szeretné?", "Kérdés", // message box title
                                            System.Windows.MessageBoxButton.OKCancel // which buttons to display
                                            ) == System.Windows.MessageBoxResult.OK)
            { 
                String hiba=string .Empty;

                // Removes the template from the collection only after the provider reports a
                // successful delete. On failure the error text from hiba is shown.
                if (!dbclient.BeosztasMuv(tmprec.Record, berdbviewmode.viewmode_delete, ref hiba))
                    {
                        System.Windows.MessageBox.Show("Hiba történt törlés közben!" + System.Environment.NewLine + hiba,
                        "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    }
                    else
                    { 
                        m_Beosztass.Remove(tmprec);
                        
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("BeosztasRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanBeosztas"));
                        }
                    }
            }
        }

        private void NaptarButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_BeosztassView.CurrentItem == null)
                return;

            // Passes the period, the template id, BeosztasOra, and whether more than one template
            // exists. For example, with one template the last argument is false.
            BeosztasNaptarPopup newWindow = new BeosztasNaptarPopup(dbclient, m_Ev,((EditableBeosztasRecord)m_BeosztassView .CurrentItem).BeosztasAzon, ((EditableBeosztasRecord)m_BeosztassView.CurrentItem).BeosztasOra, (m_Beosztass.Count >1));
            // Unlike the other popups, the owner here is the application's main window rather than
            // the window containing this control.
            newWindow.Owner = System.Windows.Application.Current.MainWindow;
            newWindow.Title = "Munkaidő beosztás naptár - " + ((EditableBeosztasRecord)m_BeosztassView .CurrentItem).BeosztasNev;
            newWindow.BeosztasNev = ((EditableBeosztasRecord)m_BeosztassView.CurrentItem).BeosztasNev;
            newWindow.ShowDialog();
        }
    }
}
