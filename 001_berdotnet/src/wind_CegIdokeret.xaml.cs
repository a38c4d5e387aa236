/*
 * Lists the stored time-frame periods, newest start first, and tracks which period is current. For
 * the current period it shows the counts of three kinds of calendar days and a derived hour table.
 * Period records come from the data provider into an ObservableCollection exposed through its
 * default ICollectionView. Each change of the current period runs NapAllit, which first sets the
 * day counts and then rebuilds the hour rows, because those rows depend on the working-day count.
 * New and changed periods are edited in an IdokeretPopup dialog. When the dialog closes,
 * IdokeretPopup_Closed merges the result back into the list and recomputes the day data.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace berdotnet
{
    public partial class wind_cegidokeret : UserControl, INotifyPropertyChanged
   {
      /// <summary>
      /// Backing collection of the period list. Records is the sorted default view over it, and its
      /// CurrentItem is the selected period.
      /// </summary>
      ObservableCollection<EditableIdokeretRecord> m_Idokerets  = null;
      ICollectionView m_IdokeretsView  = null;

      /// <summary>
      /// Rows of the hour table: one row for each weekly-hour value, rebuilt on every call to
      /// LoadDataToOraGrid.
      /// </summary>
      ObservableCollection<EditableIdokeretOraRecord> m_Oras  = null;
      ICollectionView m_OrasView  = null;

      /// <summary>
      /// Day counts for the current period, filled by NapAllit. m_MunkaNapok feeds the KeretOra
      /// calculation.
      /// </summary>
      int m_MunkaNapok = 0;
      int m_PihenoNapok = 0;
      int m_MunkaszunetiNapok = 0;

      private berdataprovider dbclient = null;

      public event PropertyChangedEventHandler PropertyChanged;
 

      public wind_cegidokeret(berdataprovider DBClient)
      {
         InitializeComponent();
         DataContext = this;

         dbclient = DBClient;

         m_Idokerets = new ObservableCollection<EditableIdokeretRecord>();
         m_Oras = new ObservableCollection<EditableIdokeretOraRecord>();
         LoadDataToGrid(null);
         prgvar.NapszinAllit();
      }

      public ICollectionView Records
      {
         get
         {
            return m_IdokeretsView;
         }
         // Both names are raised because VanIdokeret depends on the list behind the view.
         set
         {
            m_IdokeretsView = value;

            if (PropertyChanged != null)
            {
               PropertyChanged(this, new PropertyChangedEventArgs("Records"));
               PropertyChanged(this, new PropertyChangedEventArgs("VanIdokeret"));
            }
         }
      }

      public ICollectionView OraRecords
      {
         get
         {
            return m_OrasView;
         }
         set
         {
            m_OrasView = value;

            if (PropertyChanged != null)
            {
               PropertyChanged(this, new PropertyChangedEventArgs("OraRecords"));
            }
         }
      }

      public bool VanIdokeret 
      {
         get
         {
            // Returns false before the collection exists and for an empty list.
            if (m_Idokerets == null)
               return false;

            return (m_Idokerets.Count > 0);
         }
      }

      /// <summary>
      /// Rebuilds the list from the provider, reapplies the sort, and picks the current item. If
      /// aktrec is null or its id is no longer present, the first row becomes current. Matching
      /// uses KeretAzon rather than the reference, because every row is a new wrapper after the
      /// reload.
      /// </summary>
      private void LoadDataToGrid(EditableIdokeretRecord aktrec)
      {
         m_Idokerets.Clear();
         List<Idokeret> lista = dbclient.GetAllIdokeret();
         foreach (var rec in lista)
         {
             EditableIdokeretRecord erec = new EditableIdokeretRecord(dbclient, rec);
             m_Idokerets.Add(erec);
         }

         Records = CollectionViewSource.GetDefaultView(m_Idokerets);

         // Sorting is set up on the fresh view before the current item is chosen. This is why
         // MoveCurrentToFirst selects the latest start.
         SetOrder();

         Records.Refresh();
         if (aktrec == null)
             Records.MoveCurrentToFirst();
         else
         {
             // Végigmegyünk, amíg a rekord azonosító meg nem egyezik.
             bool ok = false;
             foreach (EditableIdokeretRecord erec in Records)
             {
                 if (erec.KeretAzon == aktrec.KeretAzon)
                 {
                     Records.MoveCurrentTo(erec);
                     ok = true;
                     break;
                 }
             }
             if (!ok) Records.MoveCurrentToFirst();
         }

         // CurrentItem stays null for an empty list, so the day counts and hour table are then
         // left as they were.
         EditableIdokeretRecord rec1 = (EditableIdokeretRecord)Records.CurrentItem;
         if (rec1 != null)
         {
            NapAllit(rec1);
         } 
      }

      /// <summary>
      /// Must run after MunkaNapok holds the current period's value. NapAllit keeps that order.
      /// </summary>
      private void LoadDataToOraGrid()
      {
         m_Oras.Clear();
         List<Int16> lista = dbclient.GetAllHetiOraszamFromDolgAlk();
         foreach (var rec in lista)
         {
            EditableIdokeretOraRecord erec = new EditableIdokeretOraRecord();
            erec.HetiOra = rec;
            // Each weekly-hour value is divided by 5 and multiplied by the number of working days
            // in the period. The decimal cast keeps the fraction: 36 hours with 20 working days
            // gives 7.2 × 20 = 144, where integer division would give 7 × 20 = 140.
            erec.KeretOra = (((decimal)rec/5)*m_MunkaNapok);
            m_Oras.Add(erec);
         }

         OraRecords = CollectionViewSource.GetDefaultView(m_Oras);

         OraRecords.SortDescriptions.Clear() ;
         // The hour rows are shown in ascending order of weekly hours.
         OraRecords.SortDescriptions.Add(new SortDescription("HetiOra",ListSortDirection.Ascending));

         OraRecords.Refresh();
      }


      /// <summary>
      /// Reads the view's CurrentItem rather than the event arguments. The day data follows the
      /// view's current record.
      /// </summary>
      private void IdokeretListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
      {
         EditableIdokeretRecord aktrec = (EditableIdokeretRecord)Records.CurrentItem;
         if (aktrec != null)
         {
            NapAllit(aktrec);
         }
      }

      private void UjIdoszakButton_Click(object sender, RoutedEventArgs e)
      {
         // The new period starts on the day after the last stored period ends, or today if none is
         // stored. It spans as many months as the last period. One day is subtracted so the end is
         // inclusive: a start on the 1st with 3 months ends on the last day of the third month. A
         // month count of 0 would put the end one day before the start.
         IdokeretPopup Win = new IdokeretPopup(dbclient,new EditableIdokeretRecord(dbclient));
         Win.Owner = Window.GetWindow(this);
         Win.WindowTitle = "Új munkaidőkeret időszak";
         Win.IdokeretRecord.UjIdokeret = true;
         
         DateTime? lastkeretdat = dbclient.GetLastIdokeretVegDat();
         Win.IdokeretRecord.KeretKezd = !lastkeretdat.HasValue ? System.DateTime.Today : lastkeretdat.Value.AddDays(1);
         
         int honap = dbclient.GetMonthInLastIdokeret();
         DateTime vegdat = Win.IdokeretRecord.KeretKezd.AddMonths(honap);
         vegdat = vegdat.AddDays(-1);
         Win.IdokeretRecord.KeretVeg = vegdat;
         
         Win.Closed += new EventHandler(IdokeretPopup_Closed);
         Win.ShowDialog();
      }

      private void ModositButton_Click(object sender, RoutedEventArgs e)
      {
         // If the chosen period overlaps stored payroll calculations, the user must confirm with
         // OK before the dialog opens.
         if (m_IdokeretsView.CurrentItem != null)
         {
             bool folytat = true;
             if (dbclient.CegbenVanSzfejIdoszakban(((EditableIdokeretRecord)m_IdokeretsView.CurrentItem).KeretKezd, ((EditableIdokeretRecord)m_IdokeretsView.CurrentItem).KeretVeg))
             {
                 folytat = MessageBox.Show("A kiválasztott időszakban van számfejtés, ha módosítja az időszakot az befolyással lehet a számfejtésekre is. Módosítja?", "Kérdés", System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.OK ? true : false;
             }
             if (folytat)
             {
                 // The dialog receives the current record itself. Its edits therefore already land
                 // in the list, and the Closed handler only has to refresh the view.
                 IdokeretPopup Win = new IdokeretPopup(dbclient, (EditableIdokeretRecord)m_IdokeretsView.CurrentItem);
                 Win.Owner = Window.GetWindow(this);
                 Win.WindowTitle = "Munkaidőkeret időszak módosítás";
                 Win.IdokeretRecord.UjIdokeret = false;
                 Win.Closed += new EventHandler(IdokeretPopup_Closed);
                 Win.ShowDialog();
             }
         }
      }

      /// <summary>
      /// The handler is detached first. Removing a newly built delegate works because delegates
      /// with the same target and method compare equal.
      /// </summary>
      private void IdokeretPopup_Closed(object sender, EventArgs e)
      {
         IdokeretPopup win = sender as IdokeretPopup;
         if (win != null)
         {
            win.Closed -= new EventHandler(IdokeretPopup_Closed);
            if (win.DialogResult.HasValue && win.DialogResult.Value)
            {
               // A new period arrives as a raw record and is wrapped in a fresh
               // EditableIdokeretRecord. Adding it directly to the collection bypasses the Records
               // setter, so both notifications are raised by hand. A changed period only needs
               // Refresh to re-sort the list by its possibly new start date.
               if (win.IdokeretRecord.UjIdokeret)
               {
                  EditableIdokeretRecord erec = new EditableIdokeretRecord(dbclient, win.IdokeretRecord.Record);
                  m_Idokerets.Add(erec);
                  Records.MoveCurrentTo(erec);

                  if (PropertyChanged !=null)
                  {
                      PropertyChanged(this, new PropertyChangedEventArgs("Records"));
                      PropertyChanged(this, new PropertyChangedEventArgs("VanIdokeret"));
                  }
               }
               else
               {
                  Records.Refresh();
               }
            }

            // Runs whatever the dialog result, so the day counts and hour table always match the
            // current period after the dialog closes.
            EditableIdokeretRecord rec1 = (EditableIdokeretRecord)Records.CurrentItem;
            if (rec1 != null)
            {
               NapAllit(rec1);
            }
         }
      }

      /// <summary>
      /// Asks for confirmation with a stronger warning when payroll exists in the period. The
      /// record is removed from the list only after IdokeretMuv, called with operation code 2,
      /// reports success. On failure, the provider's message is shown and the list is left
      /// unchanged.
      /// </summary>
      private void TorolButton_Click(object sender, RoutedEventArgs e)
      {
         bool dotorol = true;
         if (dbclient.CegbenVanSzfejIdoszakban(((EditableIdokeretRecord)m_IdokeretsView.CurrentItem).KeretKezd,((EditableIdokeretRecord)m_IdokeretsView.CurrentItem).KeretVeg))
         {
            dotorol = MessageBox.Show("A kiválasztott időszakban van számfejtés, ha törli az időszakot az befolyással lehet a számfejtésekre is. Biztos törölni szeretné?", "Kérdés", System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.OK;
         }
         else
         {
            dotorol = MessageBox.Show("Biztos törölni szeretné?", "Kérdés", System.Windows.MessageBoxButton.OKCancel) == System.Windows.MessageBoxResult.OK;
         }
         
         if (dotorol)
         {
            EditableIdokeretRecord aktrec = (EditableIdokeretRecord)m_IdokeretsView.CurrentItem;
            string hibauzenet = string.Empty;
            if (!dbclient.IdokeretMuv(aktrec.Record,2, ref hibauzenet))
            {
               MessageBox.Show("Hiba történt törlés közben!"
                               + Environment.NewLine
                               + hibauzenet
                  , "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            else
            {
               m_Idokerets.Remove(aktrec);

               if (PropertyChanged != null)
               {
                  PropertyChanged(this, new PropertyChangedEventArgs("Records"));
                  PropertyChanged(this, new PropertyChangedEventArgs("VanIdokeret"));
               }
            }
         }
      }

      /// <summary>
      /// Reloads from the provider and keeps the selected period current, matched by its id.
      /// </summary>
      private void FrissitButton_Click(object sender, RoutedEventArgs e)
      {
         EditableIdokeretRecord aktrec = (EditableIdokeretRecord)m_IdokeretsView.CurrentItem;
         LoadDataToGrid(aktrec);
      }

      /// <summary>
      /// Each count is taken over the inclusive KeretKezd–KeretVeg range of the given period.
      /// MunkaNapok is assigned before LoadDataToOraGrid so the hour rows use the new working-day
      /// count.
      /// </summary>
      private void NapAllit(EditableIdokeretRecord aktrec)
      {
         MunkaNapok = dbclient.NaptarGetMunkanapokSzama(aktrec.KeretKezd, aktrec.KeretVeg);
         PihenoNapok = dbclient.NaptarGetPihenonapokSzama(aktrec.KeretKezd, aktrec.KeretVeg);
         MunkaszunetiNapok = dbclient.NaptarGetMunkaszunetipokSzama(aktrec.KeretKezd, aktrec.KeretVeg);

         LoadDataToOraGrid();
      }

      public int MunkaNapok
      {
         get
         {
            return m_MunkaNapok;
         }
         // An equal value returns early without notifying. The hour table is still rebuilt by
         // NapAllit either way.
         set
         {
            if (m_MunkaNapok == value)
               return;
            
            m_MunkaNapok = value;

            if (PropertyChanged != null)
            {
               PropertyChanged(this, new PropertyChangedEventArgs("MunkaNapok"));
            }
         }
      }
      public int PihenoNapok
      {
         get
         {
            return m_PihenoNapok;
         }
         set
         {
            if (m_PihenoNapok == value)
               return;

            m_PihenoNapok = value;

            if (PropertyChanged != null)
            {
               PropertyChanged(this, new PropertyChangedEventArgs("PihenoNapok"));
            }
         }
      }
      public int MunkaszunetiNapok
      {
         get
         {
            return m_MunkaszunetiNapok;
         }
         set
         {
            if (m_MunkaszunetiNapok == value)
               return;

            m_MunkaszunetiNapok = value;

            if (PropertyChanged != null)
            {
               PropertyChanged(this, new PropertyChangedEventArgs("MunkaszunetiNapok"));
            }
         }
      }

      /// <summary>
      /// The three colour brushes come straight from prgvar, which the constructor prepares by
      /// calling NapszinAllit.
      /// </summary>
      public SolidColorBrush MunkanapSzin
      {
         get
         {
            return prgvar.MunkanapSzin;
         }
      }
      public SolidColorBrush PihenonapSzin
      {
         get
         {
            return prgvar.PihenonapSzin;
         }
      }
      public SolidColorBrush MunkaszunetinapSzin
      {
         get
         {
            return prgvar.MunkaszunetinapSzin;
         }
      }
      /// <summary>
      /// Descending by KeretKezd, so the latest period comes first in the list and is the one
      /// chosen by MoveCurrentToFirst.
      /// </summary>
      private void SetOrder()
      {
          Records.SortDescriptions.Clear();
          Records.SortDescriptions.Add(new SortDescription("KeretKezd", ListSortDirection.Descending));
      }
   }
}
