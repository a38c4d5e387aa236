/*
 * Shows a modal WPF dialog that edits one EditableSzfejRecord and, when TarolButton is used, runs
 * a chain of checks and writes through the berdataprovider before closing. The constructor opens
 * an edit on the record. Closing the dialog through TarolButton, MegsemButton or any other way
 * ends that edit: EndEdit with DialogResult true after every step succeeds, otherwise CancelEdit.
 * A local flag, lehet, carries success from step to step, so most steps run only while all earlier
 * ones passed. A count of binding validation errors drives Tarolhat, which gates the Alt+T
 * shortcut.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;


namespace berdotnet
	{
	/// <summary>
	/// Interaction logic for UjSzamfejtPopup.xaml
	/// </summary>
	public partial class UjSzamfejtPopup : Window, INotifyPropertyChanged
		{
		private string m_WindowTitle = "";
		private EditableSzfejRecord m_SzfejRecord;
		/// <summary>
		/// Validation_Error adds one per Added event and subtracts one per removal, and Tarolhat is
		/// true only while this is zero.
		/// </summary>
		private int m_ErrorCount = 0;
		berdataprovider dbclient = null;
		/// <summary>
		/// Passed unchanged to IdoadatHonapLetrehoz when a missing month of time records is
		/// created.
		/// </summary>
		private Int16 m_hetiora;
		/// <summary>
		/// Set in TarolButton_Click to 1 when IdokeretIdoszakban reports időkeret_volt and to 0
		/// otherwise, then passed to both IdoadatExist and IdoadatHonapLetrehoz.
		/// </summary>
		private Int16 m_idokeret = 0;

		public UjSzamfejtPopup(berdataprovider DBClient, EditableSzfejRecord szfejrecord, Int16 hetiora)
			{
			InitializeComponent();
			// Binding to the window itself lets the XAML reach WindowTitle, SzfejRecord and
			// Tarolhat directly.
			DataContext = this;
      dbclient = DBClient;
      m_SzfejRecord = szfejrecord;
      m_hetiora = hetiora;
      m_SzfejRecord.BeginEdit();
      // Setting DialogResult closes the window, so a null DialogResult here means the window was
      // closed some other way and the pending edit is discarded.
      this.Closing += (s, e) => { if (this.DialogResult == null) m_SzfejRecord.CancelEdit(); };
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

		public bool Tarolhat
			{
			get
				{
				return m_ErrorCount == 0;
				}
			}

		public EditableSzfejRecord SzfejRecord
			{
			set
				{
				m_SzfejRecord = value;
				if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("SzfejRecord"));
				}
			get
				{
				return m_SzfejRecord;
				}
			}

		private void Validation_Error(object sender, ValidationErrorEventArgs e)
			{
			if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++;
			else m_ErrorCount--;

			// Tarolhat has no setter, so this notification is what makes its bindings re-read the
			// new count.
			if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
			}

		private void TarolButton_Click(object sender, RoutedEventArgs e)
			{
			// When IsValid fails, only a message is shown. The edit stays open and the dialog
			// stays up for correction.
			if (SzfejRecord.IsValid())
				{
				if (!dbclient.TorvenyesNaptarLetezik(SzfejRecord.FejDatum.Year, SzfejRecord.FejDatum.Month))
					{
					MessageBox.Show("Hibás a törvényes munkaidő naptár, kérem frissítse a bér paramétereket");
					return;
					}
				// lehet is the running success flag. Each later block is entered only while it is
				// still true, and its final value chooses between EndEdit and CancelEdit.
				bool lehet = true;
        string warning = string.Empty;
        if (SzfejRecord.Onrevizio)
          {
          warning = "Ha ki van pipálva az Önrevízió miatt létrehozott opció az azt jelenti, hogy "+
           " a számfejtés a vonatkozó beadási időszak után készült el, ezért a bevallás már csak önrevizióként nyújtható be." + Environment.NewLine +
            "Ez esetben a program automatikusan létrehoz egy előzmény rekordot az önrevízió elkészítéséhez, s emiatt a számfejtés már nem törölhető." + Environment.NewLine + "Biztos, hogy Önrevíziós számfejtést szeretne létrehozni?";
          // Cancel on this confirmation stops the whole save. OK leaves lehet true.
          if (MessageBox.Show(warning, "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.Cancel)
            {
            lehet = false;
            }
          }
        if (lehet)
					{
					// string.Contains is a substring test, so the single-letter codes A or Q match
					// here, and likewise C or E and 1 or 2 in the branches below.
					if ("AQ".Contains(m_SzfejRecord.AlkAzon))
						{
            if (dbclient.GetHaviber(m_SzfejRecord.DolgAlkId, m_SzfejRecord.FejDatum) == 0)
							{
							MessageBox.Show(this, "A dolgozónak nincs meghatározva a számfejtés dátumakor érvényes Havi besorolási bére!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
							lehet = false;
							}
						}
					else if (m_SzfejRecord.AlkAzon == "B")
						{
            if (dbclient.GetOraber(m_SzfejRecord.DolgAlkId, m_SzfejRecord.FejDatum) == 0)
							{
							MessageBox.Show(this, "A dolgozónak nincs meghatározva a számfejtés dátumakor érvényes óra bére!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
							lehet = false;
							}
						}
					else if ("CE".Contains(m_SzfejRecord.AlkAzon))
						{
            // Fails only when both the hourly and the monthly amount are zero. Either one being
            // set is enough.
            if ((dbclient.GetOraber(m_SzfejRecord.DolgAlkId, m_SzfejRecord.FejDatum) == 0)
                && (dbclient.GetHaviber(m_SzfejRecord.DolgAlkId, m_SzfejRecord.FejDatum) == 0)
              )
              {
              MessageBox.Show(this, "A dolgozónak nincs meghatározva a számfejtés dátumakor érvényes havi vagy óra bére!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
              lehet = false;
              }
            }
          else if ("12".Contains(m_SzfejRecord.AlkAzon))
						{
            if (dbclient.GetHaviber(m_SzfejRecord.DolgAlkId, m_SzfejRecord.FejDatum) == 0)
              {
              // A zero monthly amount is not an error by itself here: OK keeps lehet true and
              // Cancel stops the save.
              lehet = (MessageBox.Show("Az 1 és 2 alkalmazás módnál az alkalmazottak esetében a besorolási bért és a heti munkaidőt is ki kell tölteni. " +
                "Ha az EKHO - s jövedelmet megbízási díjként szeretné számfejteni, úgy azt a 4 alkalmazás módban tegye meg, ahol nincs besorolási bér és nincs heti munkaidő. " +
                "Létrehozza a számfejtést? ", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK);
              }
            }
          else
            {
            if (m_SzfejRecord.AlkAzon == "X")
              {
              // ElszKezd and ElszVeg are read with .Value here and in later steps, so both must be
              // set by this point or InvalidOperationException is thrown.
              if (!dbclient.NormativaRendben(m_SzfejRecord.DolgAlkId, m_SzfejRecord.ElszKezd.Value))
                {
                MessageBox.Show(this, "A dolgozónak nincs meghatározva az elszámolási időszakban érvényes napi normatívája", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                lehet = false;
                }
              }
            else if ((m_SzfejRecord.AlkAzon == "P") || (m_SzfejRecord.AlkAzon == "V") || (m_SzfejRecord.AlkAzon == "D"))
              {
              if (!dbclient.SzuneteltetesRendben(m_SzfejRecord.DolgAlkId, m_SzfejRecord.ElszKezd.Value, m_SzfejRecord.ElszVeg.Value))
                {
                MessageBox.Show(this, "A cég tevékenység szünetetetése nincs összhangban az időadatokban lévő kiesőidő (51) beállítással. ", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                lehet = false;
                }
              }
              
            }
          // Both currency checks run inside the lehet block even when the code-specific check
          // above has already set lehet false, so one click can show several error messages.
          if (prgvar.CegAltPar.VanDevizasDolgozo == 1)
            {
            // The third argument is 1 for code B and 0 for any other code.
            List<string> devizak = dbclient.DolgalknalHasznaltDevizak(SzfejRecord.DolgAlkId, SzfejRecord.FejDatum, SzfejRecord.AlkAzon == "B" ? (Int16)1 : (Int16)0);
            if (devizak.Count > 0)
              {
              // The loop does not stop at the first missing rate. Each currency without a rate for
              // FejDatum gives its own message.
              foreach (string s in devizak)
                {
                if (!dbclient.BSzfejArfolyamDatumExists(s, SzfejRecord.FejDatum))
                  {
                  MessageBox.Show(this, "A dolgozó bérének van devizában meghatározott része. Nincs megadva a " + s + " árfolyam értéke a számfejtés dátumakor.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                  lehet = false;
                  }
                }
              }
            }
          // Runs only when RogzitEUOrat is 1 and FejDatum's year is at least prgvar.EUValtEv. A
          // year equal to EUValtEv already qualifies.
          if ((prgvar.CegAltPar.RogzitEUOrat == 1) && (SzfejRecord.FejDatum.Year >= prgvar.EUValtEv))
            {
            List<string> devizak = dbclient.DevUJEUOraForDolgAlk(SzfejRecord.DolgAlkId, SzfejRecord.FejDatum, SzfejRecord.ElszKezd.Value, SzfejRecord.ElszVeg.Value);
            if (devizak.Count > 0)
              {
              foreach (string s in devizak)
                {
                if (!dbclient.BSzfejArfolyamDatumExists(s, SzfejRecord.FejDatum))
                  {
                  MessageBox.Show(this, "A dolgozónak van külföldi miniálbéres órája rögzítve. Nincs megadva a " + s + " árfolyam értéke a számfejtés dátumakor.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                  lehet = false;
                  }
                }
              }
            }

          }
				if (lehet)
					{
					DateTime? LastSzfejDate = dbclient.GetLastSzfejDatForDolgAlk(SzfejRecord.DolgAlkId);
					if (LastSzfejDate.HasValue)
						{
						// Only a strictly later stored date asks for confirmation. A stored date
						// equal to FejDatum passes silently, and with no stored record the check
						// is skipped.
						if (LastSzfejDate.Value > SzfejRecord.FejDatum)
							{
							warning = warning = "A megadott számfejtés dátuma korábbi, mint az utolsó tárolt számfejtés dátuma." + Environment.NewLine +
							"Amennyiben korábbi dátummal létrehozza a számfejtést, az befolyásolhatja az azt követő számfejtésekben kiszámolt értékeket." + Environment.NewLine +
							 "(pl. Szociális hozzájárulási adó) és szükségessé válhat a számfejtések átszámoltatása." +
							 Environment.NewLine + "Létrehozzam a korábbi dátummal a számfejtést?";
							if (MessageBox.Show(warning, "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.Cancel)
								{
								lehet = false;
								}
							}
						}
					}
				if (lehet)
					{
          bool időkeret_volt = false;
          bool barmilyen_időkeret = false;
          // Both flags are filled through ref, and only időkeret_volt is read afterwards.
          dbclient.IdokeretIdoszakban(SzfejRecord.DolgAlkId, SzfejRecord.ElszKezd.Value, SzfejRecord.ElszVeg.Value, ref időkeret_volt, ref barmilyen_időkeret);
          m_idokeret = időkeret_volt ? (Int16)1 : (Int16)0;
          DateTime d = SzfejRecord.ElszKezd.Value;
					// Steps month by month from ElszKezd and creates any missing time record. Only
					// months up to and including the month of ElszVeg are visited. For example, 15 Jan to 10 Mar of
					// one year gives Jan, Feb and Mar. A failed month does not stop the loop.
					while ((d.Year < SzfejRecord.ElszVeg.Value.Year) || ((d.Month <= SzfejRecord.ElszVeg.Value.Month) && (d.Year == SzfejRecord.ElszVeg.Value.Year)))
						{
						if (!dbclient.IdoadatExist(SzfejRecord.DolgAlkId, d.Year, d.Month, m_idokeret))
							{
							// warning is reused as the out parameter, so any earlier question text
							// is replaced by the message returned here.
							if (!dbclient.IdoadatHonapLetrehoz(SzfejRecord.DolgAlkId, d.Year, d.Month, m_idokeret, m_hetiora, out warning))
                {
                lehet = false;
                MessageBox.Show(this, "Hiba történt az időadatok létrehozása közben!" + Environment.NewLine + warning, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
							}
						d = d.AddMonths(1);
						}
					}
				if (lehet)
					{
					// UjSzfej selects MuvType.Rogzites for a new record and MuvType.Modositas
					// otherwise, both cast to short.
					if (!dbclient.SzfejMuv(SzfejRecord.Record, SzfejRecord.UjSzfej ? (short)MuvType.Rogzites : (short)MuvType.Modositas, out warning))
						{
						MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + warning, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
						lehet = false;
						}
					}
				if (lehet)
					{
					if (SzfejRecord.Onrevizio)
						{
						// Reached only after SzfejMuv succeeded and only for Onrevizio records,
						// with the fixed arguments 1, today's date and a fixed text.
						if (!dbclient.SzamfejtKorrekcio(SzfejRecord.DolgAlkId, SzfejRecord.FejDatum, 1, DateTime.Today, "Kimaradt számfejtés"))
							{
							MessageBox.Show(this, "Hiba történt az adatok tárolása közben!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
							lehet = false;
							}
						}
					}
				if (lehet)
					{
          if (prgvar.CegAltPar.MunkaszamAtvesz == 1)
            {
            // A failure here shows a message but leaves lehet true, so the dialog still completes
            // with DialogResult true.
            if (!dbclient.MfelbElokeszForDolgAlkToMfelb(SzfejRecord.DolgAlkId, SzfejRecord.FejDatum, out warning))
              {
              MessageBox.Show(this, "A munkaszámos felbontás átvétele sikertelen!" + Environment.NewLine + warning, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
              }
            }
					}
        if (lehet)
          {
          ListaParameter lp = new ListaParameter();
          // Looks up the stored parameters for list code 1001 and the current user. When none
          // exist, a new Berlistapar with that code and user and a fresh ListaParameter are used
          // instead.
          Berlistapar p = dbclient.GetBerListaParam(1001, null, prgvar.Aktuseradat.accnev);
          if (p != null)
            {
            lp = dbclient.BerListaParamXmlbol(p.param);
            }
          else
            {
            p = new Berlistapar();
            p.listakod = 1001;
            p.listaazon = string.Empty;
            p.accnev = prgvar.Aktuseradat.accnev;
            lp = new ListaParameter();
            }
          // Only FizBizDatum is changed, then the parameters are serialized back into p.param
          // before storing.
          lp.FizBizDatum = SzfejRecord.FejDatum;
          p.param = dbclient.BerListaParamXmlbe(lp, p.listakod);
          // The second argument is 1 when an entry with the same code, listaazon and user already
          // exists and 0 otherwise. The results of these calls are not checked.
          if (dbclient.BerListaParamExists(p.listakod, p.listaazon, p.accnev))
            dbclient.BerListaParamMuv(p, 1);
          else
            dbclient.BerListaParamMuv(p, 0);

          // Commits the edit. The Closing handler then sees DialogResult true and leaves the
          // record alone.
          SzfejRecord.EndEdit();
          DialogResult = true;
          }
        else
					{
					// Every step that cleared lehet ends here: the edit is discarded and the
					// window closes with false.
					SzfejRecord.CancelEdit();
					DialogResult = false;
					}
				}
			else
				{
				MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
				}
			}

		private void MegsemButton_Click(object sender, RoutedEventArgs e)
			{
			SzfejRecord.CancelEdit();
			// A non-null DialogResult keeps the Closing handler from calling CancelEdit a second
			// time.
			DialogResult = false;
			}

		private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
			{
			// With Alt held, WPF reports the letter in SystemKey rather than Key, so that is the
			// property switched on.
			if (e.KeyboardDevice.Modifiers == System.Windows.Input.ModifierKeys.Alt)
				{
				switch (e.SystemKey)
					{
					case System.Windows.Input.Key.T:
						// Raising the Click event runs TarolButton_Click as if the button were
						// clicked, but only while no validation errors are counted.
						if (Tarolhat)
							TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
						break;
					case System.Windows.Input.Key.S:
						// Alt+S follows MegsemButton's own IsEnabled state.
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
			// A left-button press that reaches the window starts DragMove, so the window can be
			// dragged by its body.
			MouseLeftButtonDown += delegate
				{
				DragMove();
				};
			}

		}
	}
