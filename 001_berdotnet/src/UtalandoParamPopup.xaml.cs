/*
 * Modal WPF dialog that edits an EditableUtalandoRecord and stores it with
 * berdataprovider.UtalandoMuv. It ends the edit only after the database call succeeds, and cancels
 * it on the cancel button or when the window closes without a result. Two buttons open
 * KifSzerkWindow on one of the record's two formula fields, and m_UtalandoParamFajta carries that
 * choice to the Closed handler that writes the result back. Another button opens
 * ValtozoValasztPopup, whose position is remembered between openings and whose chosen text is
 * inserted into tbKozlemeny. Binding validation errors are counted to drive Tarolhat and the Alt+T
 * shortcut.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.SqlServer;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Data.Entity.Validation;

namespace berdotnet
{
	public partial class UtalandoParamPopup : Window, System.ComponentModel.INotifyPropertyChanged
	{
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		private string m_WindowTitle = "";
		public string WindowTitle
		{
			get => m_WindowTitle;
			set
			{
				m_WindowTitle = value;
				if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("WindowTitle"));
			}
		}

		private int m_ErrorCount = 0;
		/// <summary>
		/// True only while the validation error counter kept by Validation_Error is zero.
		/// </summary>
		public bool Tarolhat { get => m_ErrorCount == 0; }

		private EditableUtalandoRecord m_UtalandoRecord;

		public EditableUtalandoRecord UtalandoRecord
		{
			get => m_UtalandoRecord;
			set
			{
				m_UtalandoRecord = value;
				if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("UtalandoRecord"));
			}
		}

		private berdataprovider dbclient = null;

		/// <summary>
		/// Chooses the formula being edited: 0 for UtalandoKeplet, 1 for UtalandoKerekKeplet. It is
		/// set by the two edit buttons and read again in kifwind_Closed, so both sides work on the
		/// same field.
		/// </summary>
		private int m_UtalandoParamFajta = 0;

		//változó mező paraméterek
		private short m_ValtKivalSorrend = 0;
		private short m_ValtKivalSorrendTovabbi = 0;
		private short m_ValtKivalTab = 0;
		private string m_ValtKivalTreeItem = string.Empty;

		public UtalandoParamPopup(berdataprovider DBClient, EditableUtalandoRecord utalandorec)
		{
			this.InitializeComponent();

			this.DataContext = this;

			dbclient = DBClient;

			UtalandoRecord = utalandorec;

			// CancelEdit in MegsemButton_Click relies on this BeginEdit; the X button reaches
			// CancelEdit through the Closing handler below.
			UtalandoRecord.BeginEdit();
			this.Closing += (s, e) => { if (this.DialogResult == null) UtalandoRecord.CancelEdit(); };
		}

		private void TarolButton_Click(object sender, RoutedEventArgs e)
		{
			if (UtalandoRecord.IsValid())
			{
				string errstring = string.Empty;

				//vigyázat! a tárolás előtt hozzunk létre egy utalandoazonosítót, mert ha már a tárolás közben hoznánk létre akkor a
				//'TransactNTC scope'-ban más kapcsolaton lenne a ValtBsorAzon Iroda tábla frissítése
				if (UtalandoRecord.UjUtalando == true) UtalandoRecord.UtalandoAzon =  dbclient.UjUtalandoAzon(prgvar.IsPelnevexas, UtalandoRecord.Ev);
				// New records are inserted with Rogzites and existing ones updated with Modositas;
				// on failure errstring holds the provider's message and the edit stays open.
				if (dbclient.UtalandoMuv(UtalandoRecord.Record, (UtalandoRecord.UjUtalando == true) ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref errstring))
				{
					UtalandoRecord.EndEdit();
					this.DialogResult = true;
				}
				else
				{
					MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + errstring, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
				}
			}
			else
			{
				MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}

		private void MegsemButton_Click(object sender, RoutedEventArgs e)
		{
			UtalandoRecord.CancelEdit();
			this.DialogResult = false;
		}

		private void Validation_Error(object sender, ValidationErrorEventArgs e)
		{
			// ValidationErrorEventAction has only Added and Removed, so the else branch undoes one
			// earlier Added.
			if (e.Action == ValidationErrorEventAction.Added)
				m_ErrorCount++;
			else
				m_ErrorCount--;

			if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Tarolhat"));
		}

		private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
			{
				switch (e.SystemKey)
				{
					case Key.T:
						if (Tarolhat == true) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
						break;
				}
			}
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// Pressing the left button anywhere on the window drags it.
			MouseLeftButtonDown += (a, b) => { DragMove(); };
		}

		private void UtalandoKepletSzerkesztButton_Click(object sender, RoutedEventArgs e)
		{
			m_UtalandoParamFajta = 0;
			Szerkesztes();
		}

		private void UtalandoKerekKepletSzerkesztButton_Click(object sender, RoutedEventArgs e)
		{
			m_UtalandoParamFajta = 1;
			Szerkesztes();
		}

		private void Szerkesztes()
		{
			string kifejezes = string.Empty;
			string title = string.Empty;

			switch (m_UtalandoParamFajta)
			{
				case 0:
					kifejezes = m_UtalandoRecord.UtalandoKeplet;
					title = "Esedékes adó képlete";
					break;
				case 1:
					kifejezes = m_UtalandoRecord.UtalandoKerekKeplet;
					title = "Utalandó adó képlete";
					break;
			}

			KifSzerkWindow kifwind = new KifSzerkWindow(dbclient, kifejezes, m_UtalandoRecord.KifKiert);
			kifwind.Owner = this;

			kifwind.WindowTitle = "Kifejezés szerkesztő - " + title;

			kifwind.Alkkar = string.Empty;
			kifwind.Jogcimkod = string.Empty;
			kifwind.SzamfejtPar = true;
			kifwind.Ev = m_UtalandoRecord.Ev;

			// The dialog is modal, so Closed fires before ShowDialog returns, while
			// m_UtalandoParamFajta still holds this choice.
			kifwind.Closed += kifwind_Closed;

			kifwind.ShowDialog();
		}

		private void kifwind_Closed(object sender, EventArgs e)
		{
			KifSzerkWindow kifwind = sender as KifSzerkWindow;
			if (kifwind != null)
			{
				// Each editor is a new instance, so the handler is detached from the closed
				// window.
				kifwind.Closed -= kifwind_Closed;
				if ((kifwind.DialogResult.HasValue) && (kifwind.DialogResult.Value == true))
				{
					switch (m_UtalandoParamFajta)
					{
						case 0:
							m_UtalandoRecord.UtalandoKeplet = kifwind.Kifejezes;
							break;
						case 1:
							m_UtalandoRecord.UtalandoKerekKeplet = kifwind.Kifejezes;
							break;
					}
				}
			}
		}

		private void ValtozoBeszurButton_Click(object sender, RoutedEventArgs e)
		{
			// The four remembered values let the picker reopen at the order, tab and tree item the
			// previous one was left on.
			ValtozoValasztPopup valtozokiv = new ValtozoValasztPopup(dbclient, m_ValtKivalSorrend, m_ValtKivalSorrendTovabbi, m_ValtKivalTab, m_ValtKivalTreeItem);
			valtozokiv.Owner = this;
			valtozokiv.WindowTitle = "Változók, további adatok kiválasztása";

			valtozokiv.Closed += valtwind_Closed;

			valtozokiv.ShowDialog();
		}

		private void valtwind_Closed(object sender, EventArgs e)
		{
			ValtozoValasztPopup kifwind = sender as ValtozoValasztPopup;
			if (kifwind != null)
			{
				kifwind.Closed -= valtwind_Closed;
				// These are saved even when the picker is cancelled, so browsing is kept without
				// inserting anything.
				m_ValtKivalSorrend = kifwind.Sorrend;
				m_ValtKivalSorrendTovabbi = kifwind.SorrendTovabbi;
				m_ValtKivalTab = kifwind.SelectedTab;
				m_ValtKivalTreeItem = kifwind.AkttreeItem;

				if ((kifwind.DialogResult.HasValue) && (kifwind.DialogResult.Value == true))
				{
					// Inserts at the caret without replacing any selection; for example, text "ab"
					// with caret 1 and chosen text "X" gives "aXb".
					tbKozlemeny.Text = tbKozlemeny.Text.Insert(tbKozlemeny.CaretIndex, kifwind.Kivalstring);
				}
			}
		}
	}
}
