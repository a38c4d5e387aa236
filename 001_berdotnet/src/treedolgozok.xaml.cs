/*
 * A WPF window that binds to itself and shows an employee list with a second grid of related
 * records beside a navigation tree. It exposes bindable flags, texts and collection views, and
 * raises PropertyChanged for each change so the XAML bindings re-read them. Changing the filter
 * mode either reloads both grids at once or, for mode 4, first asks for a date interval in a modal
 * popup and reloads when that popup closes. Window size, position and state are read from
 * workstation parameters on load and written back on close. Selecting a tree node updates the
 * titles and rebuilds the edit area through EditAblakHozzaAd.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace berdotnet
{
   
   /// <summary>
   /// Interaction logic for treedolgozok.xaml
   /// </summary>
   public partial class treedolgozok : Window, INotifyPropertyChanged, IDisposable
   {
      /// <summary>
      /// Backing list for the first grid; LetszamSzoveg counts it directly and SzurtLetszamSzoveg
      /// walks it against SzurtDolgkodok.
      /// </summary>
      private ObservableCollection<EditableDolgozoRecord> m_Dolgozos;
      private string m_searchkey;
      private List<Alkmod> m_Alkmodok;
      private ObservableCollection<EditableDolgAlkRecord> m_DolgAlkok;
      /// <summary>
      /// Holds the view that DolgozoRecords exposes to the grid binding; it stays null until
      /// something assigns DolgozoRecords.
      /// </summary>
      private ICollectionView? m_DolgozosView = null;
      private bool m_SzemelyesAdatokSelected = true;
      private bool m_AlkmodAlapAdatSelected = false;
      private bool m_SzamfejtesSelected = false;
      private bool m_IdoadatSelected = false;
      private bool m_KeretesIdoadatSelected = false;
      private bool m_EgyszeruIdoadatSelected = false;
      private bool m_JogviszonySelected = false;
      private bool m_KoltseghanyadSelected = false;
      private bool m_NormativaSelected = false;
      public event PropertyChangedEventHandler? PropertyChanged;
      /// <summary>
      /// Field initialisers run before the constructor body, so this takes prgvar.Aktidoszak_id as
      /// it stands when the window object is created.
      /// </summary>
      private short m_NyomtatvanyEv = prgvar.Aktidoszak_id;
      private short m_NyomtatvanyFajta = 0;
      private bool m_Modosithat = false;
      private bool m_Atsorolhat = false;
      private bool m_VanKivalasztottSzamfejtes = false;
      private EditableSzfejRecord? m_KivalasztottSzamfejtes = null;
      int m_Ev;
      public ICollectionView? DolgozoRecords
      {
         get => m_DolgozosView;
         // Replacing the view also raises Modosithat and VanKivalDolg, so controls bound to those
         // re-evaluate against the new list rather than keeping values from the old one.
         set
         { m_DolgozosView = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("DolgozoRecords"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Modosithat"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("VanKivalDolg"));
         }
      }
      EditableDolgozoRecord m_AktDolg=null;
      EditableDolgAlkRecord m_AktDolgAlk=null;
      private ICollectionView? m_DolgAlksView = null;
      public ICollectionView? DolgAlkRecords
      {
         get => m_DolgAlksView;
         // Raising VanDolgAlk together with the view keeps controls bound to "has any rows" in
         // step with a newly assigned list.
         set
         {
            m_DolgAlksView = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("DolgAlkRecords"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("VanDolgAlk"));
         }
      }
      /// <summary>
      /// Counts the underlying collection, not the view, so a filter on DolgAlkRecords that hides
      /// every row still leaves this true while the collection has items.
      /// </summary>
      public bool VanDolgAlk { get => m_DolgAlkok.Count > 0 ; }       
      public bool SzemelyesAdatokSelected
      {
         get => m_SzemelyesAdatokSelected;
         // Unlike JogviszonySelected, this setter has no equality check, so assigning the same
         // value still raises PropertyChanged.
         set
         {
            m_SzemelyesAdatokSelected = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SzemelyesAdatokSelected"));
         }
      }
      public bool AlkmodAlapAdatSelected
      {
         get => m_AlkmodAlapAdatSelected;
         set
         {
            m_AlkmodAlapAdatSelected = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("AlkmodAlapAdatSelected"));
         }
      }
      public bool SzamfejtesSelected
      {
         get => m_SzamfejtesSelected;
         set
         {
            m_SzamfejtesSelected = value;
               PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SzamfejtesSelected"));
         }
      }
      public bool IdoadatSelected
      {
         get => m_IdoadatSelected;
         set
         {
            m_IdoadatSelected = value;
               PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IdoadatSelected"));
         }
      }
      public bool EgyszeruIdoadatSelected
      {
         get => m_EgyszeruIdoadatSelected;
         set
         {
            m_EgyszeruIdoadatSelected = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("EgyszeruIdoadatSelected"));
         }
      }
      public bool JogviszonySelected
      {
         get => m_JogviszonySelected;
         set
         {
            // Returning early on an unchanged value avoids a redundant notification and any
            // binding work it would trigger.
            if (m_JogviszonySelected == value) return;

            m_JogviszonySelected = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("JogviszonySelected"));
         }
      }
      public bool KoltseghanyadSelected
      {
         get => m_KoltseghanyadSelected;
         set
         {
            if (m_KoltseghanyadSelected == value) return;
            m_KoltseghanyadSelected = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KoltseghanyadSelected"));
         }
      }
      public bool NormativaSelected
      {
         get => m_NormativaSelected;
         set
         {
            if (m_NormativaSelected == value) return;
            m_NormativaSelected = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("NormativaSelected"));
         }
      }


      public bool KeretesIdoadatSelected
      {
         get => m_KeretesIdoadatSelected;
         set
         {
            m_KeretesIdoadatSelected = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KeretesIdoadatSelected"));
         }
      }
      bool m_TermeszetesSzemely = true;
      public bool TermeszetesSzemely
      {
         get => m_TermeszetesSzemely;
         set
         {
            m_TermeszetesSzemely = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("TermeszetesSzemely"));
         }
      }
      bool m_Atalanyadozo = false;
      public bool Atalanyadozo
      {
         get => m_Atalanyadozo;
         set
         {
            m_Atalanyadozo = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Atalanyadozo"));
         }
      }
      bool m_No = false;
      public bool No
      {
         get => m_No;
         set
         {
            m_No = value ;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("No"));
         }
      }

      /// <summary>
      /// Computed on every read: false when there is no current record, otherwise true only when
      /// EgyszeruJelleg is neither null nor empty.
      /// </summary>
      public bool EgyszeruDolgozo { get { if (m_AktDolgAlk == null) return false; else   return !string.IsNullOrEmpty( m_AktDolgAlk.EgyszeruJelleg); } }
      bool m_Tanulo = false;
      public bool Tanulo
      {
         get => m_Tanulo;
         set
         {
            m_Tanulo = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Tanulo"));
            // NormativaSzoveg is raised here as well, so the bound label is re-read whenever
            // Tanulo changes.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("NormativaSzoveg"));
         }
      }
      public string NormativaSzoveg
      {
         get
         {
            // The text is chosen by AlkminKod of the current record: "46" and "120" each get their
            // own label, any other code gets the generic one with a colon, and a null record gets
            // the generic label without the colon.
            if (m_AktDolgAlk == null) return "Napi normatíva";
            else if (m_AktDolgAlk.AlkminKod == "46") return "Tanulószerződés alapján igénybe vehető napi normatíva:";
            else if (m_AktDolgAlk.AlkminKod == "120") return "Szakképzési munkaszerződés napi normatíva:";
            else return "Napi normatíva:";
         }
      }
      public string LetszamSzoveg
      {
         get
         {
            return "Létszám: " + m_Dolgozos.Count.ToString() + " fő";
         }

      }
      public string SzurtLetszamSzoveg
      {
         get
         {
            // While KeresSzurt is true, the count is the number of entries in m_Dolgozos whose
            // DolgKod appears in SzurtDolgkodok; otherwise an empty string hides the text.
            // Example: codes 1, 2 and 3 in the list with SzurtDolgkodok {2, 3, 9} give a count of
            // 2.
            if (KeresSzurt)
            {
               int nletszam = 0;
               foreach (EditableDolgozoRecord dolg in m_Dolgozos)
               {

                  // List.Contains scans the whole list, so the cost grows with list size times
                  // filter size; two records with the same DolgKod are each counted.
                  if (SzurtDolgkodok.Contains(dolg.DolgKod)) nletszam++;
               }
               return "Szűrésnek megfelelő létszám: " + nletszam.ToString() + " fő";
            }
            else
            {
               return string.Empty;
            }
         }
      }

      public List<Alkmod> Alkmodok { get => m_Alkmodok; set => m_Alkmodok = value; }
      /// <summary>
      /// Static, so every instance of this window reads the same filter list.
      /// </summary>
      public static ObservableCollection<KodTablaClass>? DolgozoSzuresek { get => m_DolgozoSzuresek; }

      /// <summary>
      /// Filter mode 4 is the interval mode handled in KivalDolgSzures and
      /// SzuresInterVallumBekerwind_Closed.
      /// </summary>
      public bool IntervallumraSzur { get => m_KivalDolgSzures == 4; }

      

      short m_KivalDolgSzures = 1;
      public short KivalDolgSzures
      {
         get => m_KivalDolgSzures;
         // The setter does not compare old and new values, so re-selecting the current mode
         // reloads again, or opens the popup again for mode 4.
         set { m_KivalDolgSzures = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KivalDolgSzures"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IntervallumraSzur"));
            if (m_KivalDolgSzures == 4)
            {
               // The popup is seeded with the current interval so the user edits the previous
               // dates rather than starting empty.
               IntervallumBekerPopup popup = new IntervallumBekerPopup(m_SzuresKezd, m_SzuresVeg);
               popup.Owner = GetWindow(this);
               popup.WindowTitle = "Időintervallum bekérése";
               popup.Closed += SzuresInterVallumBekerwind_Closed;
               // ShowDialog blocks until the popup closes; the reload for mode 4 happens in the
               // Closed handler, not after this call.
               popup.ShowDialog();
            }
            else
            {          
               // Any mode other than 4 reloads both grids immediately, keeping the current record
               // and its related record as the selection to restore.
               LoadDataToDolgGrid(m_AktDolg);
               LoadDataToDolgAlkGrid(m_AktDolg.DolgKod, m_AktDolgAlk);
                
            }
         }
      }
      private void SzuresInterVallumBekerwind_Closed(object? sender, EventArgs e)
      {
         if (sender is IntervallumBekerPopup popup)
         {
            // Detaching the handler stops a popup instance from keeping this window referenced
            // through its Closed event.
            popup.Closed -= SzuresInterVallumBekerwind_Closed;
            // The dates are copied only when the dialog was confirmed; a cancelled or closed popup
            // keeps the previous interval.
            if (popup.DialogResult.HasValue && popup.DialogResult.Value)
            {
               SzuresKezd = popup.SzuresKezd;
               SzuresVeg = popup.SzuresVeg;
            }
            // The grids are reloaded whether or not the dates changed, so switching to mode 4
            // takes effect even after a cancel.
            LoadDataToDolgGrid(m_AktDolg);
            LoadDataToDolgAlkGrid(m_AktDolg.DolgKod, m_AktDolgAlk);
         }
      }
      public DateTime SzuresKezd
      {
         get => m_SzuresKezd;
         set
         {
            // The early return skips notification when the same date is assigned again, for
            // example when the popup returns unchanged dates.
            if (m_SzuresKezd == value) return;
            m_SzuresKezd = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SzuresKezd"));
         }
      }
      public DateTime SzuresVeg
      {
         get => m_SzuresVeg;
         set
         {
            if (m_SzuresVeg == value) return;
            m_SzuresVeg = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SzuresVeg"));
         }
      }


      private int m_KivalasztottEv= System.DateTime.Today.Year;
      private int m_KivalasztottHonap= System.DateTime.Today.Month;
      int Edit_DolgKod=0;
      int Edit_DolgAlkId =0;
      bool Edit_Uj =false;
      string Edit_TreeItem = "T001";
      bool Edit_Modosithat = false;
      bool Edit_Edital = false;
      bool Edit_TermeszetesSzemely = true;
      bool Edit_Atalanyadozo = true;
      bool Edit_Tanulo = true;
      bool Edit_No = false;
      bool Edit_VanNemIdokeretEvben = true;
      bool Edit_VanIdokeretEvben = false;

      bool m_Edital = false;
      bool m_VanNemIdokeretEvben = true;
      bool m_VanIdokeretEvben = false;
      berdataprovider dbclient = null;
      bool m_KeresSzurt = false;
      /// <summary>
      /// Start and end both default to today, so the interval starts as a single day.
      /// </summary>
      private System.DateTime m_SzuresKezd = System.DateTime.Today;

      private System.DateTime m_SzuresVeg = System.DateTime.Today;

      private DolgozoSzuresFeltetel m_SzuresAdatok = new berdotnet.DolgozoSzuresFeltetel();
      /// <summary>
      /// Employee codes matched by SzurtLetszamSzoveg; an empty list gives a count of zero while
      /// KeresSzurt is true.
      /// </summary>
      private List<int> SzurtDolgkodok = new List<int>();
      EditableSzelokeszitRecord? m_AktszamfejtElokeszit = null;
      short m_SzelokeszitSorrend = 0;
      private bool m_MegszuntAlkIsLatszik = false;
      short m_ElokeszitFajta =  0;
      private DateTime? m_FejDatum = null;
      EditableHozottRecord m_AktHozott = null;
      short m_HozottSorrend = 0;
      /// <summary>
      /// These four getters call ujogok.JogaVan on every read and raise no notification, so a
      /// binding only sees the value it reads when it first binds or is refreshed.
      /// </summary>
      public bool MunkaugyElerheto { get => ujogok.JogaVan(640); }
      public bool IdoAdatElerheto { get => ujogok.JogaVan(641); }
      public bool SzamfejtesElerheto { get => ujogok.JogaVan(642); }
      public bool BesberElerheto { get => ujogok.JogaVan(643); }
      public bool VanKivalasztottSzamfejtes
      {
         get => m_VanKivalasztottSzamfejtes;
         set
         {
            if (m_VanKivalasztottSzamfejtes == value) return;
            m_VanKivalasztottSzamfejtes = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("VanKivalasztottSzamfejtes"));
         }
      }
      public bool MegszuntAlkIsLatszik
      {
         get => m_MegszuntAlkIsLatszik;
         set
         {
            // After an actual change, the second grid is reloaded for the current employee and the
            // edit area is rebuilt, so it follows the new list.
            if (m_MegszuntAlkIsLatszik == value) return;
            m_MegszuntAlkIsLatszik = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("MegszuntAlkIsLatszik"));
            LoadDataToDolgAlkGrid(m_AktDolg.DolgKod, m_AktDolgAlk);
            EditAblakHozzaAd(false);
         }
      }
      System.Windows.Controls.UserControl? aktusercontrol = null;
      private int m_ujverzio = 0;
      List<EditableSzervRecord> m_Szervek = new List<EditableSzervRecord>();
      List<EditableIskvegRecord> m_Iskvegek = new List<EditableIskvegRecord>();
      List<EditableMunkakorRecord> m_Munkakorok = new List<EditableMunkakorRecord>();
      List<EditableAllampRecord> m_Allampolgarsagok = new List<EditableAllampRecord>();
      List<EditableUtalasCsoportRecord> m_UtalasCsoportok = new List<EditableUtalasCsoportRecord>();

      /// <summary>
      /// kivald sets the starting filter mode; it is written to the field, not the property, so
      /// construction never opens the interval popup or reloads through that setter.
      /// </summary>
      public treedolgozok(short kivald)
      {
         InitializeComponent();
         // Binding to the window itself makes every public property of this class a binding source
         // for the XAML.
         this.DataContext = this;
         this.Title = "Dolgozók |" + prgvar.Cegnyitasbolcegadat.Nev;
         if (prgvar.IsMinovels)
         { this.Title = this.Title + "  | " + prgvar.Cegnyitasbolcegadat.KozosCatalog; }
         m_Ev =prgvar.Aktidoszak_id;
         m_KivalDolgSzures = kivald;
         // The data provider is created before the two current-record objects because both
         // constructors receive it.
         dbclient = new berdataprovider();

         m_AktDolg = new EditableDolgozoRecord(dbclient);
         m_AktDolgAlk = new EditableDolgAlkRecord(dbclient);
         m_Dolgozos = new ObservableCollection<EditableDolgozoRecord>();
         m_DolgAlkok = new ObservableCollection<EditableDolgAlkRecord>();
         // Both collections exist before this first load, so LetszamSzoveg and VanDolgAlk can read
         // them; null here means no current employee to reselect.
         LoadDataToDolgGrid(null);
         // Read once at construction; IdoImportEnable returns this stored value and never asks the
         // provider again.
         m_IdoImportEnable = dbclient.IdoImportEnable();
      }
      public string akttreeitem = "T001";

      private void Window_Loaded(object sender, RoutedEventArgs e)
      {
         berdotnet.tools.xml_parameterek ha = new berdotnet.tools.xml_parameterek();
         (sender as Window).Height = Convert.ToDouble(ha.Munkaallomas_Paramread("TreeDolgozokHeight", (sender as Window).Height.ToString()));
         (sender as Window).Width = Convert.ToDouble(ha.Munkaallomas_Paramread("TreeDolgozokWidth", (sender as Window).Width.ToString()));
         (sender as Window).Top = Convert.ToDouble(ha.Munkaallomas_Paramread("TreeDolgozokTop", (sender as Window).Top.ToString()));
         (sender as Window).Left = Convert.ToDouble(ha.Munkaallomas_Paramread("TreeDolgozokLeft", (sender as Window).Left.ToString()));
         int ww;
         // The current state is mapped to 0 Normal, 1 Minimized or 2 for any other state, giving
         // the default for the stored key.
         switch ((sender as Window).WindowState)
         {
            case WindowState.Normal:
               {
                  ww = 0;
                  break;
               }

            case WindowState.Minimized:
               {
                  ww = 1;
                  break;
               }

            default:
               {
                  ww = 2;
                  break;
               }
         }
         ww = Convert.ToInt32(ha.Munkaallomas_Paramread("TreeDolgozokWindowState", ww.ToString()));
         // A stored value other than 0, 1 or 2 matches no case and leaves the window state
         // unchanged.
         switch (ww)
         {
            case 0:
               {
                  (sender as Window).WindowState = WindowState.Normal;
                  break;
               }
            case 1:
               {
                  (sender as Window).WindowState = WindowState.Minimized;
                  break;
               }
            case 2:
               {
                  (sender as Window).WindowState = WindowState.Maximized;
                  break;
               }
         }

         // Restores the tree selection named by akttreeitem by checking top-level items and their
         // direct children only; a matching child also expands its parent so it is visible.
         foreach (TreeViewItem item in treeView.Items)
         {
            if (item.Name == akttreeitem)
            {
               item.IsSelected = true;
               item.IsExpanded = true;
            }
            else
            {
               foreach (TreeViewItem item2 in item.Items)
               {
                  if (item2.Name == akttreeitem)
                  {
                     item2.IsSelected = true;
                     item.IsExpanded = true;
                  }
               }
            }
         }
         // Focusing the tree lets keyboard navigation start there right after the window opens.
         treeView.Focus();
      }
      private void Window_Closed(object sender, EventArgs e)
      {
         berdotnet.tools.xml_parameterek ha = new berdotnet.tools.xml_parameterek();
         // Writes back the same keys that Window_Loaded reads, so the next opening restores this
         // size, position and state.
         ha.Munkaallomas_ParamModi("TreeDolgozokHeight", (sender as Window).Height.ToString());
         ha.Munkaallomas_ParamModi("TreeDolgozokWidth", (sender as Window).Width.ToString());
         ha.Munkaallomas_ParamModi("TreeDolgozokTop", (sender as Window).Top.ToString());
         ha.Munkaallomas_ParamModi("TreeDolgozokLeft", (sender as Window).Left.ToString());
         int ww;
         switch ((sender as Window).WindowState)
         {
            case WindowState.Normal:
               {
                  ww = 0;
                  break;
               }

            case WindowState.Minimized:
               {
                  ww = 1;
                  break;
               }

            default:
               {
                  ww = 2;
                  break;
               }
         }
         ha.Munkaallomas_ParamModi("TreeDolgozokWindowState", ww.ToString());
         // The filter mode is stored as well, under its own key.
         ha.Munkaallomas_ParamModi("TreeDolgozokSzures", m_KivalDolgSzures.ToString());
         // Returns focus to the application's main window once this window has closed.
         Application.Current.MainWindow.Focus();
      }


      // Flag: Has Dispose already been called?
      bool disposed = false;

      private void treeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
      {
         // Disposing the override at the end of the method restores the previous cursor, including
         // when an exception leaves the method.
         using var waitcursor = new StackedCursorOverride(Cursors.Wait);
         // A null selection, for example while tree items are being cleared, leaves the titles and
         // edit area unchanged.
         if ((sender as TreeView).SelectedItem != null)
         {
            // The node's Name is remembered in akttreeitem, the same value Window_Loaded uses to
            // reselect a node.
            akttreeitem = ((System.Windows.Controls.TreeViewItem)(sender as TreeView).SelectedItem).Name;
            this.title.Text = ((sender as TreeView).SelectedItem as System.Windows.Controls.TreeViewItem).Header.ToString();
            this.Title = "Dolgozók: " + ((sender as TreeView).SelectedItem as System.Windows.Controls.TreeViewItem).Header.ToString() + " |" + prgvar.Cegnyitasbolcegadat.Nev;
            // The edit area is rebuilt for the newly selected node after both titles show its
            // header.
            EditAblakHozzaAd(false);
         }
      }
      /// <summary>
      /// Exposes the value read from dbclient in the constructor.
      /// </summary>
      public bool IdoImportEnable { get => m_IdoImportEnable; }
      bool m_IdoImportEnable = false;
   }
}
