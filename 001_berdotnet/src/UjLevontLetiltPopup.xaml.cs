/*
 * Lets the user create one new EditableDolgLevontLetiltRecord for the worker code, employment id
 * and date given to the constructor, by picking an entry from Letiltok and then one of its
 * breakdowns from Felbontok. The constructor loads Letiltok once. Felbontok starts empty and is
 * rebuilt by LetiltasCombo_SelectionChanged whenever a nonzero LetiltAzon is selected.
 * FelbontotValaszthat and ErteketAdhat gate the later inputs, Validation_Error keeps the error
 * count behind Tarolhat, and TarolButton_Click stores the record and closes the dialog with true
 * only when the provider reports success.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;


namespace berdotnet
	{
	/// <summary>
	/// Interaction logic for UjLevontLetiltPopup.xaml
	/// </summary>
	public partial class UjLevontLetiltPopup : Window, INotifyPropertyChanged
		{
		private string m_WindowTitle = "";
		private EditableDolgLevontLetiltRecord m_DolgLevontLetiltRecord;
		private int m_DolgAlkId;
		private DateTime m_Szamfejtdat;
		private int m_DolgKod;
		/// <summary>
		/// Net number of outstanding binding validation errors: incremented on Added, decremented
		/// on removal; zero makes Tarolhat true.
		/// </summary>
		private int m_ErrorCount = 0;
		private berdataprovider dbclient = null;
		private List<EditableDolgLetiltRecord> m_Letiltok = null;
		/// <summary>
		/// A plain List, so a bound combo only shows new contents when its ItemsSource is
		/// reassigned.
		/// </summary>
		private List<EditableDolgLetiltFelbontRecord> m_Felbontok = null;


		public UjLevontLetiltPopup(berdataprovider DBClient, int DolgKod, int DolgAlkId, DateTime SzamfejtDat)
			{
			InitializeComponent();
			DataContext = this;
      dbclient = DBClient;
      m_DolgAlkId = DolgAlkId;
      m_Szamfejtdat = SzamfejtDat;
      m_DolgKod = DolgKod;
      m_DolgLevontLetiltRecord = new EditableDolgLevontLetiltRecord(dbclient, DolgKod, DolgAlkId, SzamfejtDat);
      m_DolgLevontLetiltRecord.UjDolgLevontLetilt = true;
      m_Letiltok = new List<EditableDolgLetiltRecord>();
      m_Felbontok = new List<EditableDolgLetiltFelbontRecord>();
      // Every entry for the worker code is loaded here once and not refreshed while the dialog is
      // open.
      List<DolgLetilt> l = dbclient.GetLetiltForDolg(m_DolgKod);
      foreach (DolgLetilt ltrl in l)
        {
        m_Letiltok.Add(new EditableDolgLetiltRecord(dbclient, ltrl));
        }

      }

    public event PropertyChangedEventHandler PropertyChanged;

    public string WindowTitle
			{
			set
				{
				m_WindowTitle = value;
				if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
				}
			get
				{
				return m_WindowTitle;
				}
			}

    public List<EditableDolgLetiltRecord> Letiltok
      {
      get
        {
        return m_Letiltok;
        }
      }

    public List<EditableDolgLetiltFelbontRecord> Felbontok
      {
      get
        {
        return m_Felbontok;
        }

      set
        {
        m_Felbontok = value;
        if (PropertyChanged != null)
          {
          PropertyChanged(this, new PropertyChangedEventArgs("Felbontok"));
          }
        }
      }

    public bool Tarolhat
			{
      get
        {
        return m_ErrorCount == 0;
        }

      }

		public bool FelbontotValaszthat
			{
			get
				{
				return m_DolgLevontLetiltRecord.LetiltAzon != 0;
				}
			}

    /// <summary>
    /// Needs both ids nonzero; e.g. LetiltAzon 5 with FelbontAzon 0 gives false.
    /// </summary>
    public bool ErteketAdhat
      {
      get
        {
        return (m_DolgLevontLetiltRecord.LetiltAzon != 0) && (m_DolgLevontLetiltRecord.FelbontAzon != 0);
        }
      }



    public EditableDolgLevontLetiltRecord DolgLevontLetiltRecord
			{
			set
				{
				m_DolgLevontLetiltRecord = value;
				if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("DolgLevontLetiltRecord"));
				}
			get
				{
				return m_DolgLevontLetiltRecord;
				}
			}

		private void Validation_Error(object sender, ValidationErrorEventArgs e)
			{
			if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++;
			else m_ErrorCount--;

			if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
			}

		private void TarolButton_Click(object sender, RoutedEventArgs e)
			{
			if (DolgLevontLetiltRecord.IsValid())
				{
        string hibaszoveg = string.Empty;
        DolgLevontLetiltRecord.LevontFajta = 1;
        // Operation code 0 is passed for this new record. On success the edit is committed and
        // setting DialogResult closes a dialog shown with ShowDialog; on failure the provider's
        // text is shown and the dialog stays open.
        if ((dbclient.DolgLevontLetiltMuv(DolgLevontLetiltRecord.Record, 0, out hibaszoveg)))
					{
					DolgLevontLetiltRecord.EndEdit();
					DialogResult = true;
					}
				else
					{
          MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibaszoveg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
					}
				}
			else
				{
				MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
				}
			}

		private void MegsemButton_Click(object sender, RoutedEventArgs e)
			{
			DolgLevontLetiltRecord.CancelEdit();
			DialogResult = false;
			}

		/// <summary>
		/// With Alt held, WPF reports the letter in SystemKey rather than Key. Alt+T raises the
		/// save button's Click only while Tarolhat is true, and Alt+S raises cancel.
		/// </summary>
		private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
			{
      if (e.KeyboardDevice.Modifiers == System.Windows.Input.ModifierKeys.Alt)
        {
        switch (e.SystemKey)
          {
          case System.Windows.Input.Key.T:
            if (Tarolhat)
              TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
            break;
          case System.Windows.Input.Key.S:
            if (MegsemButton.IsEnabled)
              {
              MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
              }
            break;
          }
        }
			}

		private void Window_Loaded(object sender, RoutedEventArgs e)
			{
			// Pressing the left mouse button anywhere on the window that does not handle the press
			// itself starts a drag move.
			MouseLeftButtonDown += delegate
				{
				DragMove();
				};
			}
    private void LetiltasCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
      {
      // With LetiltAzon 0 the previous breakdown list and selection are left as they are.
      if (m_DolgLevontLetiltRecord.LetiltAzon != 0)
        {
        // The old breakdown id does not belong to the new entry, so it is reset before the list is
        // rebuilt.
        DolgLevontLetiltRecord.FelbontAzon = 0;
        // ItemsSource is detached before Clear and reattached after the refill, so the combo drops
        // the old items and shows the new ones despite the List raising no change notifications.
        FelbontasCombo.ItemsSource = null;
        Felbontok.Clear();
        List<DolgLetiltFelbont> l = dbclient.GetLetiltFelbontForDolgLetilt(m_DolgKod, m_DolgLevontLetiltRecord.LetiltAzon);
  
        foreach (DolgLetiltFelbont ltrl in l)
          {
          Felbontok.Add(new EditableDolgLetiltFelbontRecord(dbclient, ltrl));
          }

        FelbontasCombo.ItemsSource = Felbontok;
        if (PropertyChanged != null)
          {
          // Announces the record so the cleared FelbontAzon shows, and both flags because they
          // depend on the two ids.
          PropertyChanged(this, new PropertyChangedEventArgs("DolgLevontLetiltRecord"));
          PropertyChanged(this, new PropertyChangedEventArgs("FelbontotValaszthat"));
          PropertyChanged(this, new PropertyChangedEventArgs("ErteketAdhat"));
          }
        }
      }

    private void FelbontasCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
      {
      if (PropertyChanged != null)
        {
        PropertyChanged(this, new PropertyChangedEventArgs("ErteketAdhat"));
        }
      }
    }
	}
