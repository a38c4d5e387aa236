/*
 * Handles the list and edit flow of this window. It loads Dolgozo records and, for the current
 * one, Dolgalk records from dbclient into default collection views, keeps the current items in
 * fields such as m_AktDolg, m_AktDolgAlk and m_KivalasztottSzamfejtes, and picks which pane
 * EditAblakHozzaAd shows. Combo and collection-view handlers only copy the chosen value into a
 * field that later actions read. Reload methods detach their grid's SelectionChanged handler while
 * rebuilding, then reattach it. Save buttons detach their own handler, clear Edital, reload lists
 * and rebuild the pane; the open and correction actions check the record and dbclient before
 * showing SzamfejtesWindow modally.
 */
using Ionic.Zip;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Xml.Linq;
using Windows = System.Windows;
using Xceed.Wpf.Toolkit;
namespace berdotnet
{
	/// <summary>
	/// Interaction logic for treedolgozok.xaml
	/// </summary>
	public partial class treedolgozok : Window, INotifyPropertyChanged, IDisposable, IComponentConnector
	{
		/// <summary>
		/// Asks for confirmation and rejects records whose HibasSzamfejt is 2, 4, 9 or 10. It then
		/// gets the next correction version from dbclient for this DolgAlkId and FejDatum. Any
		/// version other than 1 needs a second confirmation. Nothing is stored here:
		/// KorrekcioIndoklaspopup_Closed does the save and reads m_ujverzio, so that field must be
		/// set before the popup opens.
		/// </summary>
		private void KorrekcioButton_Click(object sender, RoutedEventArgs e)
		{
			if (System.Windows.MessageBox.Show("Amennyiben ezt a funkciót választja, a számfejtés korábbi adatai eltárolódnak egy másik táblában, a későbbieken visszanézhetők lesznek, s segítségükkel elkészíthető a korrekciós bevallás." + Environment.NewLine + "Biztosan korrekciós számfejtést szeretne létrehozni?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
			{
				// HibasSzamfejt codes 2, 4, 9 and 10 block the correction until the time data are
				// refreshed. The edit path in KivalasztButton_Click blocks the same codes.
				if (m_KivalasztottSzamfejtes.HibasSzamfejt == 2 || m_KivalasztottSzamfejtes.HibasSzamfejt == 4 || m_KivalasztottSzamfejtes.HibasSzamfejt == 9 || m_KivalasztottSzamfejtes.HibasSzamfejt == 10)
				{
					System.Windows.MessageBox.Show(m_KivalasztottSzamfejtes.HibaSzoveg + Environment.NewLine + "Kérem a számfejtés módosítása előtt frissítse az időadatokat", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
					return;
				}
				VanKivalasztottSzamfejtes = true;
				// Shared with KorrekcioIndoklaspopup_Closed, which passes it on to
				// SzamfejtKorrekcio.
				m_ujverzio = dbclient.UjSzamfejtesKorrekcioVerzio(m_AktDolgAlk.DolgAlkId, m_KivalasztottSzamfejtes.FejDatum);
				bool mehet = true;
				if (m_ujverzio != 1)
				{
					mehet = (System.Windows.MessageBox.Show("Ehhez a számfejtéshez korábban már készített korrekciót." + Environment.NewLine + "Biztosan szeretne létrehozni egy új korrekciós számfejtést?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK);
				}
				if (mehet)
				{
					KorrekcioIndoklasPopup korrekcioIndoklasPopup = new KorrekcioIndoklasPopup();
					korrekcioIndoklasPopup.Owner = this;
					korrekcioIndoklasPopup.WindowTitle = "Számfejtés korrekció";
					// The flow continues in the Closed handler, which detaches itself; Closed
					// fires before ShowDialog returns.
					korrekcioIndoklasPopup.Closed += KorrekcioIndoklaspopup_Closed;
					korrekcioIndoklasPopup.ShowDialog();
				}
			}
		}

		/// <summary>
		/// Saves only when the popup closed with DialogResult true. The correction is stored with
		/// today's date and the popup's OnellMegj text. The selected record is then marked
		/// VanElozmeny and not Attoltott, the current pane (cast to wind_szamfejt) is marked too,
		/// and the editor opens unless a window named SzamfejtesWindow is already open.
		/// </summary>
		private void KorrekcioIndoklaspopup_Closed(object sender, EventArgs e)
		{
			KorrekcioIndoklasPopup korrekcioIndoklasPopup = sender as KorrekcioIndoklasPopup;
			if (korrekcioIndoklasPopup != null)
			{
				// Detached first so the closed popup keeps no delegate pointing back at this
				// window.
				korrekcioIndoklasPopup.Closed -= KorrekcioIndoklaspopup_Closed;
				// DialogResult is a nullable bool; null or false skips the save entirely.
				if (korrekcioIndoklasPopup.DialogResult.HasValue && korrekcioIndoklasPopup.DialogResult.Value)
				{
					if (dbclient.SzamfejtKorrekcio(m_AktDolgAlk.DolgAlkId, m_KivalasztottSzamfejtes.FejDatum, m_ujverzio, DateTime.Today, korrekcioIndoklasPopup.OnellMegj))
					{
						// The record in memory is updated directly; no list is reloaded here.
						m_KivalasztottSzamfejtes.VanElozmeny = true;
						m_KivalasztottSzamfejtes.Attoltott = false;
						(aktusercontrol as wind_szamfejt).VanElozmeny = true;
						// Vanilyenablak activates a window that is already open under this name,
						// so a second copy is never created.
						if (!Vanilyenablak("SzamfejtesWindow"))
						{
							m_KivalasztottSzamfejtes.UjSzfej = false;
							dolgozok.SzamfejtesWindow owner = new dolgozok.SzamfejtesWindow(dbclient, m_AktDolg, m_AktDolgAlk, m_KivalasztottSzamfejtes)
							{
								Owner = this,
								Name = "SzamfejtesWindow"
							};
							owner.ShowDialog();
						}
					}
					else
					{
						System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
					}
				}
			}
		}

		/// <summary>
		/// Reads the year from the label's text; Convert.ToInt32 throws FormatException for
		/// non-numeric content.
		/// </summary>
		private void KivevLabel_ContentChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			MyLabel myLabel = sender as MyLabel;
			if (myLabel != null)
			{
				m_KivalasztottEv = Convert.ToInt32(myLabel.Content.ToString());
			}
		}

		/// <summary>
		/// The selected item must be a KodTablaClass; Kod is nullable and read with .Value, which
		/// throws when Kod is null.
		/// </summary>
		private void HonapCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			ComboBox comboBox = sender as ComboBox;
			if (comboBox.SelectedItem != null)
			{
				KodTablaClass kodTablaClass = comboBox.SelectedItem as KodTablaClass;
				m_KivalasztottHonap = kodTablaClass.Kod.Value;
			}
		}

		/// <summary>
		/// SelectedValue is unboxed straight to short, so the combo's values must be boxed shorts;
		/// a boxed int throws InvalidCastException.
		/// </summary>
		private void fajtaCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (sender != null)
			{
				ComboBox comboBox = sender as ComboBox;
				if (comboBox.SelectedValue != null)
				{
					m_NyomtatvanyFajta = (short)comboBox.SelectedValue;
				}
			}
		}

		/// <summary>
		/// Same unboxing rule as the other short combos; the value goes to m_NyomtatvanyEv.
		/// </summary>
		private void comboBoxidoszak_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (sender != null)
			{
				ComboBox comboBox = sender as ComboBox;
				if (comboBox.SelectedValue != null)
				{
					m_NyomtatvanyEv = (short)comboBox.SelectedValue;
				}
			}
		}

		/// <summary>
		/// Converts through ToString and Convert.ToInt16. Unlike the direct short casts, any value
		/// whose text is a number in short range works here, e.g. a boxed int 12 becomes 12.
		/// </summary>
		private void EvcomboCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if ((sender as ComboBox).SelectedValue != null)
			{
				m_KivalasztottEv = Convert.ToInt16((sender as ComboBox).SelectedValue.ToString());
			}
		}

		/// <summary>
		/// Keeps m_KivalasztottSzamfejtes in step with the view. A null current item (empty list or
		/// cursor off the ends) leaves the previous selection in place.
		/// </summary>
		private void SzfejRecords_CurrentChanged(object sender, EventArgs e)
		{
			if ((sender as ICollectionView).CurrentItem != null)
			{
				m_KivalasztottSzamfejtes = (EditableSzfejRecord)(sender as ICollectionView).CurrentItem;
			}
		}

		/// <summary>
		/// Scans all open windows of the application for a matching Name. The first match is
		/// brought forward and true is returned; false means none matched. Callers use this to keep
		/// at most one SzamfejtesWindow open.
		/// </summary>
		private bool Vanilyenablak(string name)
		{
			foreach (Window window in Windows.Application.Current.Windows)
			{
				if (window.Name == name)
				{
					window.Activate();
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Decides how to open the selected calculation. If dbclient reports a later calculation
		/// for the same DolgAlkId, or today is past the cutoff, a three-button box appears: Yes
		/// opens the editor, No opens the read-only viewer, and Cancel does nothing. With no
		/// warning the result stays Yes and the editor path runs.
		/// </summary>
		private void KivalasztButton_Click(object sender, RoutedEventArgs e)
		{
			MessageBoxResult messageBoxResult = MessageBoxResult.Yes;
			if (dbclient.VanDatumnalKesobbiSzamfejtesDolgalkhoz(m_KivalasztottSzamfejtes.DolgAlkId, m_KivalasztottSzamfejtes.FejDatum))
			{
				messageBoxResult = MyMessageBox.ShowYesNoCancel("Ennél a számfejtésnél van későbbi számfejtése a dolgozónak. Amennyiben olyan adatokat szeretne módosítani, ami a már elküldött bevallásokat befolyásolja kérem készítsen korrekciós számfejtést." + Environment.NewLine + "Biztos, hogy szeretné megnyitni a számfejtést?", "Kérdés", "Igen", "Megnézésre", "Mégsem", MessageBoxImage.Question);
			}
			else
			{
				// Cutoff: for FejDatum in month M this is the 12th of M, and AddMonths(1) gives
				// the 12th of M+1. The test is strictly greater, so the warning starts on the
				// 13th. For December, AddMonths rolls into January of the next year.
				DateTime dateTime = new DateTime(m_KivalasztottSzamfejtes.FejDatum.Year, m_KivalasztottSzamfejtes.FejDatum.Month, 12);
				if (DateTime.Today > dateTime.AddMonths(1))
				{
					messageBoxResult = MyMessageBox.ShowYesNoCancel("Túl vagyunk a bevallási időszakon. Amennyiben olyan adatokat szeretne módosítani, ami a már elküldött bevallásokat befolyásolja kérem készítsen korrekciós számfejtést." + Environment.NewLine + "Biztos, hogy szeretné megnyitni a számfejtést?", "Kérdés", "Igen", "Megnézésre", "Mégsem", MessageBoxImage.Question);
				}
			}
			if (messageBoxResult == MessageBoxResult.Yes)
			{
				bool mehet = true;
				// Codes 2, 4, 9 and 10 are blocked here, as for corrections.
				if (m_KivalasztottSzamfejtes.HibasSzamfejt == 2 || m_KivalasztottSzamfejtes.HibasSzamfejt == 4 || m_KivalasztottSzamfejtes.HibasSzamfejt == 9 || m_KivalasztottSzamfejtes.HibasSzamfejt == 10)
				{
					System.Windows.MessageBox.Show(m_KivalasztottSzamfejtes.HibaSzoveg + Environment.NewLine + "Kérem a számfejtés módosítása előtt frissítse az időadatokat", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
					mehet = false;
				}
				// Only for AlkAzon P, D or V does dbclient check the suspension data over ElszKezd
				// to ElszVeg. Both are nullable and read with .Value, so they must be set for
				// these codes. The mehet test comes first, so this check is skipped after an
				// earlier failure.
				if (mehet && (m_KivalasztottSzamfejtes.AlkAzon == "P" || m_KivalasztottSzamfejtes.AlkAzon == "D" || m_KivalasztottSzamfejtes.AlkAzon == "V") && !dbclient.SzuneteltetesRendben(m_KivalasztottSzamfejtes.DolgAlkId, m_KivalasztottSzamfejtes.ElszKezd.Value, m_KivalasztottSzamfejtes.ElszVeg.Value))
				{
					System.Windows.MessageBox.Show("A cég tevékenység szünetetetése nincs összhangban az időadatokban lévő kiesőidő(51) beállítással.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
					mehet = false;
				}
				if (mehet)
				{
					// Set only when the editor path really proceeds.
					VanKivalasztottSzamfejtes = true;
					if (!Vanilyenablak("SzamfejtesWindow"))
					{
						m_KivalasztottSzamfejtes.UjSzfej = false;
						dolgozok.SzamfejtesWindow szamfejtesWindow = new dolgozok.SzamfejtesWindow(dbclient, m_AktDolg, m_AktDolgAlk, m_KivalasztottSzamfejtes)
						{
							Owner = this,
							Name = "SzamfejtesWindow"
						};
						szamfejtesWindow.ShowDialog();
					}
				}
			}
			else if (messageBoxResult == MessageBoxResult.No)
			{
				// The second button opens the record in the read-only viewer, skipping the
				// HibasSzamfejt and suspension checks of the editor path.
				SzamfejtElozmenyMegnez szamfejtElozmenyMegnez = new SzamfejtElozmenyMegnez(dbclient, m_KivalasztottSzamfejtes.DolgAlkId, m_KivalasztottSzamfejtes.FejDatum, 0)
				{
					WindowTitle = "Számfejtés adatainak megtekintése"
				};
				szamfejtElozmenyMegnez.ShowDialog();
			}
		}

		private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (sender != null)
			{
				ComboBox comboBox = sender as ComboBox;
				if (comboBox.SelectedValue != null)
				{
					m_SzelokeszitSorrend = (short)comboBox.SelectedValue;
				}
			}
		}

		private void szelokeszitfajtaCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (sender != null)
			{
				ComboBox comboBox = sender as ComboBox;
				if (comboBox.SelectedValue != null)
				{
					m_ElokeszitFajta = (short)comboBox.SelectedValue;
				}
			}
		}

		/// <summary>
		/// Unboxes a DateTime into the nullable m_FejDatum; with no selection the previous value
		/// stays.
		/// </summary>
		private void fizbizdatCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (sender != null)
			{
				ComboBox comboBox = sender as ComboBox;
				if (comboBox.SelectedValue != null)
				{
					m_FejDatum = new DateTime?((DateTime)comboBox.SelectedValue);
				}
			}
		}

		/// <summary>
		/// Tracks the current item; both grid selection handlers reset this field to null when the
		/// parent selection changes.
		/// </summary>
		private void SzelokeszitRecords_CurrentChanged(object sender, EventArgs e)
		{
			if ((sender as ICollectionView).CurrentItem != null)
			{
				m_AktszamfejtElokeszit = (EditableSzelokeszitRecord)(sender as ICollectionView).CurrentItem;
			}
		}

		/// <summary>
		/// Same pattern for m_AktHozott, also reset to null by the parent selection handlers.
		/// </summary>
		private void HozottRecords_CurrentChanged(object sender, EventArgs e)
		{
			if ((sender as ICollectionView).CurrentItem != null)
			{
				m_AktHozott = (EditableHozottRecord)(sender as ICollectionView).CurrentItem;
			}
		}

		private void HozottsorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (sender != null)
			{
				ComboBox comboBox = sender as ComboBox;
				if (comboBox.SelectedValue != null)
				{
					m_HozottSorrend = (short)comboBox.SelectedValue;
				}
			}
		}

		/// <summary>
		/// The setter raises change notifications for Edital and for Modosithat, so bindings on
		/// Modosithat re-read it whenever edit mode changes.
		/// </summary>
		public bool Edital
		{
			get
			{
				return m_Edital;
			}
			set
			{
				m_Edital = value;
				if ((object)this.PropertyChanged != null)
				{
					this.PropertyChanged(this, new PropertyChangedEventArgs("Edital"));
					this.PropertyChanged(this, new PropertyChangedEventArgs("Modosithat"));
				}
			}
		}

		/// <summary>
		/// Selects the base-data pane and turns on edit mode, then calls EditAblakHozzaAd with
		/// true, the same argument used when a new worker is started.
		/// </summary>
		private void AlkmodAdd_Click(object sender, RoutedEventArgs e)
		{
			AlkmodAlapAdatSelected = true;
			Edital = true;
			EditAblakHozzaAd(true);
		}

		/// <summary>
		/// Refuses when alk_nem_szuntmeg is non-zero or DolgozoAlkalmazasTorolheto returns false.
		/// After confirmation, three dbclient steps run in order: delete all related data,
		/// DolgAlkMuv with operation 2, then DolgAlkFolytTorol. Each step runs only if the previous
		/// one returned true, and the first failure shows hiba.
		/// </summary>
		private void AlkmodTorol_Click(object sender, RoutedEventArgs e)
		{
			bool sikeres = true;
			if (m_AktDolgAlk.Record.alk_nem_szuntmeg != 0)
			{
				System.Windows.MessageBox.Show("A dolgozó-alkalmazás mód nem törölhető, mert kapcsolódik hozzá egy másik alkalmazás mód" + Environment.NewLine + "Ha törölni szeretné a dolgozó-alkalmazás mód  adatait előbb törölje a kapcsolodó alkalmazás módot.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
			}
			else if (!dbclient.DolgozoAlkalmazasTorolheto(m_AktDolgAlk.Record.dolg_alk_id))
			{
				System.Windows.MessageBox.Show("A dolgozó-alkalmazás mód nem törölhető, mert tartozik hozzá számfejtés." + Environment.NewLine + "Ha törölni szeretné a dolgozó-alkalmazás mód  adatait előbb törölje a hozzá kapcsolodó számfejtéseket.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
			}
			else if (System.Windows.MessageBox.Show("Biztosan törölni szeretné a dolgozó alkalmazás módot?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
			{
				string hiba = string.Empty;
				// hiba is passed by ref so dbclient can fill in the error text shown below;
				// DolgAlkFolytTorol takes no such parameter.
				sikeres = dbclient.DeleteDolgozoAlkalmazasOsszesAdat(m_AktDolgAlk.Record.dolg_alk_id, ref hiba);
				if (sikeres)
				{
					sikeres = dbclient.DolgAlkMuv(m_AktDolgAlk.Record, 2, ref hiba);
				}
				if (sikeres)
				{
					sikeres = dbclient.DolgAlkFolytTorol(m_AktDolgAlk.DolgAlkId);
				}
				if (sikeres)
				{
					System.Windows.MessageBox.Show("A dolgozó alkalmazás törlése sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
					// Reloaded without a record to restore, so the first remaining employment
					// becomes current.
					LoadDataToDolgAlkGrid(m_AktDolg.DolgKod);
				}
				else
				{
					System.Windows.MessageBox.Show("Hiba történt a törlés közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
				}
			}
		}

		/// <summary>
		/// Rebuilds m_DolgAlkok for the given worker code, passing m_MegszuntAlkIsLatszik negated
		/// to dbclient. It restores the current item by aktdarec's DolgAlkId, falling back to the
		/// first record. An empty list gives a fresh EditableDolgAlkRecord, so m_AktDolgAlk is
		/// never left null.
		/// </summary>
		private void LoadDataToDolgAlkGrid(int DolgKod, EditableDolgAlkRecord aktdarec = null)
		{
			// Detached during the rebuild so Clear and the cursor moves do not fire the handler.
			// The handler is called once explicitly below and then reattached.
			DolgAlkDataGrid.SelectionChanged -= DolgAlkDataGrid_SelectionChanged;
			m_DolgAlkok.Clear();
			List<Dolgalk> dolgAlkForDolg = dbclient.GetDolgAlkForDolg(DolgKod, !m_MegszuntAlkIsLatszik);
			foreach (Dolgalk item in dolgAlkForDolg)
			{
				EditableDolgAlkRecord editrec = new EditableDolgAlkRecord(dbclient, item);
				m_DolgAlkok.Add(editrec);
			}
			// GetDefaultView returns the same view for the same collection, so bindings keep their
			// view object; Refresh makes it pick up the rebuilt contents.
			DolgAlkRecords = CollectionViewSource.GetDefaultView(m_DolgAlkok);
			DolgAlkRecords.Refresh();
			if (aktdarec == null)
			{
				DolgAlkRecords.MoveCurrentToFirst();
			}
			else
			{
				bool talalt = false;
				// Matches by DolgAlkId, not by reference, because the rebuild created new record
				// objects.
				foreach (EditableDolgAlkRecord dolgAlkRecord in DolgAlkRecords)
				{
					if (dolgAlkRecord.DolgAlkId == aktdarec.DolgAlkId)
					{
						DolgAlkRecords.MoveCurrentTo(dolgAlkRecord);
						talalt = true;
						break;
					}
				}
				if (!talalt)
				{
					DolgAlkRecords.MoveCurrentToFirst();
				}
			}
			if ((EditableDolgAlkRecord)DolgAlkRecords.CurrentItem != null)
			{
				m_AktDolgAlk = (EditableDolgAlkRecord)DolgAlkRecords.CurrentItem;
			}
			else
			{
				m_AktDolgAlk = new EditableDolgAlkRecord(dbclient);
			}
			if ((object)this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs("EgyszeruDolgozo"));
			}
			// Called with null arguments; the handler ignores both and reads
			// DolgAlkRecords.CurrentItem.
			DolgAlkDataGrid_SelectionChanged(null, null);
			DolgAlkDataGrid.SelectionChanged += DolgAlkDataGrid_SelectionChanged;
		}

		/// <summary>
		/// Makes the view's current item the active employment and clears the child selections. It
		/// sets Atalanyadozo for AlkAzon P and Tanulo for AlkAzon X with AlkminKod 46 or 120. It
		/// then moves the selection off any pane that no longer applies, falling back to
		/// AlkmodAlapAdatSelected, before EditAblakHozzaAd(false) rebuilds the pane.
		/// </summary>
		private void DolgAlkDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			m_AktszamfejtElokeszit = null;
			m_AktHozott = null;
			VanKivalasztottSzamfejtes = false;
			if ((EditableDolgAlkRecord)DolgAlkRecords.CurrentItem != null)
			{
				m_AktDolgAlk = (EditableDolgAlkRecord)DolgAlkRecords.CurrentItem;
			}
			else
			{
				m_AktDolgAlk = new EditableDolgAlkRecord(dbclient);
			}
			Atalanyadozo = m_AktDolgAlk.AlkAzon == "P";
			Tanulo = m_AktDolgAlk.AlkAzon == "X" && (m_AktDolgAlk.AlkminKod == "46" || m_AktDolgAlk.AlkminKod == "120");
			VanIdokeretEvben = m_AktDolgAlk.VanIdokeretEvben;
			VanNemIdokeretEvben = m_AktDolgAlk.VanNemIdokeretEvben;
			if (JogviszonySelected && !Atalanyadozo)
			{
				JogviszonySelected = false;
				AlkmodAlapAdatSelected = true;
			}
			if (KoltseghanyadSelected && !Atalanyadozo)
			{
				KoltseghanyadSelected = false;
				AlkmodAlapAdatSelected = true;
			}
			if (NormativaSelected && !Tanulo)
			{
				NormativaSelected = false;
				AlkmodAlapAdatSelected = true;
			}
			// On a time-data tab, m_VanNemIdokeretEvben chooses between the plain tab and the
			// simple tab (EgyszeruDolgozo picks which one); otherwise the framed tab is used.
			if (IdoadatSelected || EgyszeruIdoadatSelected)
			{
				if (m_VanNemIdokeretEvben)
				{
					if (EgyszeruDolgozo)
					{
						EgyszeruIdoadatSelected = true;
						IdoadatSelected = false;
					}
					else
					{
						IdoadatSelected = true;
						EgyszeruIdoadatSelected = false;
					}
					KeretesIdoadatSelected = false;
				}
				else
				{
					KeretesIdoadatSelected = true;
					IdoadatSelected = false;
					EgyszeruIdoadatSelected = false;
				}
			}
			// Runs after the block above, so a pane just moved to framed is checked again. With
			// both flags false, the first block picks framed, and this block then falls back to
			// the plain or simple tab.
			if (KeretesIdoadatSelected)
			{
				if (VanIdokeretEvben)
				{
					KeretesIdoadatSelected = true;
					IdoadatSelected = false;
					EgyszeruIdoadatSelected = false;
				}
				else
				{
					if (EgyszeruDolgozo)
					{
						EgyszeruIdoadatSelected = true;
						IdoadatSelected = false;
					}
					else
					{
						IdoadatSelected = true;
						EgyszeruIdoadatSelected = false;
					}
					KeretesIdoadatSelected = false;
				}
			}
			if ((object)this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs("EgyszeruDolgozo"));
				this.PropertyChanged(this, new PropertyChangedEventArgs("VanKivalDolgAlk"));
			}
			EditAblakHozzaAd(false);
		}

		/// <summary>
		/// In demo mode the add is refused once m_Dolgozos holds more than one record; with 0 or 1
		/// records it proceeds.
		/// </summary>
		private void DolgozoAdd_Click(object sender, RoutedEventArgs e)
		{
			if (prgvar.IsDemo && m_Dolgozos.Count > 1)
			{
				System.Windows.MessageBox.Show("Demó üzemmódban több dolgozó nem rögzíthető!");
				return;
			}
			// The popup gets a fresh record; its Closed handler reads the chosen DolgTipus and
			// Neme from it.
			UjDolgozoTipusPopup ujDolgozoTipusPopup = new UjDolgozoTipusPopup(new EditableDolgozoRecord(dbclient));
			ujDolgozoTipusPopup.Owner = this;
			ujDolgozoTipusPopup.WindowTitle = "Új dolgozó";
			ujDolgozoTipusPopup.Closed += UjDolgozoTipusPopup_Closed;
			ujDolgozoTipusPopup.ShowDialog();
		}

		/// <summary>
		/// On OK, TermeszetesSzemely is set from DolgTipus 0, and No is true only when Neme equals
		/// 1 (a null Neme gives false). Then the personal-data pane opens in edit mode. On cancel
		/// only the worker view is refreshed.
		/// </summary>
		private void UjDolgozoTipusPopup_Closed(object sender, EventArgs e)
		{
			UjDolgozoTipusPopup ujDolgozoTipusPopup = sender as UjDolgozoTipusPopup;
			if (!(ujDolgozoTipusPopup != null))
			{
				return;
			}
			ujDolgozoTipusPopup.Closed -= UjDolgozoTipusPopup_Closed;
			if (ujDolgozoTipusPopup.DialogResult.HasValue && ujDolgozoTipusPopup.DialogResult.Value)
			{
				TermeszetesSzemely = ujDolgozoTipusPopup.DolgozoRecord.DolgTipus == 0;
                short? neme = ujDolgozoTipusPopup.DolgozoRecord.Neme;
                No = ((neme.GetValueOrDefault() == 1) && neme.HasValue);
				Edital = true;
				SzemelyesAdatokSelected = true;
				EditAblakHozzaAd(true);
			}
			else
			{
				DolgozoRecords.Refresh();
			}
		}

		/// <summary>
		/// Proceeds only when DolgozoTorolheto returns true and the user confirms. The ||
		/// short-circuits, so DolgozoMuv with operation 2 runs only after DeleteDolgozoOsszesAdat
		/// succeeds.
		/// </summary>
		private void DolgozoTorol_Click(object sender, RoutedEventArgs e)
		{
			if (!dbclient.DolgozoTorolheto(m_AktDolg.DolgKod))
			{
				System.Windows.MessageBox.Show("A dolgozó nem törölhető, mert tartozik hozzá alkalmazás mód." + Environment.NewLine + "Ha törölni szeretné a dolgozó adatait előbb törölje a hozzá kapcsolodó alkalmazás módokat.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
			}
			else
			{
				if (System.Windows.MessageBox.Show("Biztosan törölni szeretné a dolgozót?", "Kérdés", MessageBoxButton.OKCancel) != MessageBoxResult.OK)
				{
					return;
				}
				string hiba = string.Empty;
				bool sikeres = true;
				if (!dbclient.DeleteDolgozoOsszesAdat(m_AktDolg.Record.dolg_kod, ref hiba) || !dbclient.DolgozoMuv(m_AktDolg.Record, 2, ref hiba))
				{
					sikeres = false;
				}
				if (!sikeres)
				{
					System.Windows.MessageBox.Show("Hiba történt a törlés közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
				}
				else
				{
					System.Windows.MessageBox.Show("A dolgozó törlése sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
					// Reloaded without a record to restore, so the first worker in sort order
					// becomes current.
					LoadDataToDolgGrid();
				}
			}
		}

		/// <summary>
		/// Sets m_AktDolg from the view's current item, or a fresh record when there is none. It
		/// clears the child selections and derives TermeszetesSzemely and No. It then reloads the
		/// employments for dolg_kod, which runs DolgAlkDataGrid_SelectionChanged and its
		/// EditAblakHozzaAd(false) before this method's own call.
		/// </summary>
		private void DolgozoListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			m_AktszamfejtElokeszit = null;
			m_AktHozott = null;
			if ((EditableDolgozoRecord)DolgozoRecords.CurrentItem != null)
			{
				m_AktDolg = (EditableDolgozoRecord)DolgozoRecords.CurrentItem;
			}
			else
			{
				m_AktDolg = new EditableDolgozoRecord(dbclient);
			}
			VanKivalasztottSzamfejtes = false;
			TermeszetesSzemely = (m_AktDolg.DolgTipus == 0);
            short? neme = m_AktDolg.Neme;
            No = (neme.GetValueOrDefault() == 1 && neme.HasValue);
            int dolgKod = m_AktDolg.Record.dolg_kod;
			if ((object)this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs("VanKivalDolg"));
			}
			LoadDataToDolgAlkGrid(dolgKod);
			EditAblakHozzaAd(false);
		}

		/// <summary>
		/// Reloads m_Dolgozos with the current filter fields, sorts it, and restores the current
		/// worker by DolgKod or falls back to the first one. It clears KeresSzurt. Unlike
		/// LoadDataToDolgAlkGrid it does not call its selection handler, so callers that need fresh
		/// employments reload them separately.
		/// </summary>
		private void LoadDataToDolgGrid(EditableDolgozoRecord aktdrec = null)
		{
			DolgozoListDataGrid.SelectionChanged -= DolgozoListDataGrid_SelectionChanged;
			KeresSzurt = false;
			m_Dolgozos.Clear();
			List<Dolgozo> allDolgozo = dbclient.GetAllDolgozo(m_KivalDolgSzures, m_SzuresKezd, m_SzuresVeg);
			foreach (Dolgozo item in allDolgozo)
			{
				EditableDolgozoRecord editrec = new EditableDolgozoRecord(dbclient, item);
				m_Dolgozos.Add(editrec);
			}
			DolgozoRecords = CollectionViewSource.GetDefaultView(m_Dolgozos);
			SetOrder();
			DolgozoRecords.Refresh();
			// An empty result resets both m_AktDolg and m_AktDolgAlk to fresh records so later
			// handlers get non-null objects.
			if (m_Dolgozos == null || m_Dolgozos.Count == 0)
			{
				m_AktDolg = new EditableDolgozoRecord(dbclient);
				m_AktDolgAlk = new EditableDolgAlkRecord(dbclient);
			}
			else
			{
				if (aktdrec == null)
				{
					DolgozoRecords.MoveCurrentToFirst();
					m_AktDolg = (EditableDolgozoRecord)DolgozoRecords.CurrentItem;
					// m_AktDolgAlk is reset because m_DolgAlkok still holds the previous worker's
					// records until it is reloaded.
					m_AktDolgAlk = new EditableDolgAlkRecord(dbclient);
				}
				else
				{
					bool talalt = false;
					foreach (EditableDolgozoRecord dolgozoRecord in DolgozoRecords)
					{
						if (dolgozoRecord.DolgKod == aktdrec.DolgKod)
						{
							DolgozoRecords.MoveCurrentTo(dolgozoRecord);
							talalt = true;
							break;
						}
					}
					if (!talalt)
					{
						DolgozoRecords.MoveCurrentToFirst();
						m_AktDolg = (EditableDolgozoRecord)DolgozoRecords.CurrentItem;
						m_AktDolgAlk = new EditableDolgAlkRecord(dbclient);
					}
				}
				// ScrollIntoView is skipped when the grid has no selected item.
				if (DolgozoListDataGrid.SelectedItem != null)
				{
					DolgozoListDataGrid.ScrollIntoView(DolgozoListDataGrid.SelectedItem);
				}
			}
			if ((object)this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs("VanKivalDolg"));
				this.PropertyChanged(this, new PropertyChangedEventArgs("LetszamSzoveg"));
			}
			DolgozoListDataGrid.SelectionChanged += DolgozoListDataGrid_SelectionChanged;
		}

		/// <summary>
		/// Clears before adding, so repeated reloads keep one ascending key instead of stacking
		/// duplicates.
		/// </summary>
		private void SetOrder()
		{
			DolgozoRecords.SortDescriptions.Clear();
			DolgozoRecords.SortDescriptions.Add(new SortDescription("DolgozoNevTitulusNelkul", ListSortDirection.Ascending));
		}

		private void FrissitButton_Click(object sender, RoutedEventArgs e)
		{
			// Both lists reload around their current records. The employment reload uses m_AktDolg
			// as it stands after the worker reload, which may have fallen back to the first
			// worker.
			LoadDataToDolgGrid(m_AktDolg);
			LoadDataToDolgAlkGrid(m_AktDolg.DolgKod, m_AktDolgAlk);
		}

		/// <summary>
		/// The save handlers detach themselves before anything else, so each attachment fires at
		/// most once. This one then ends edit mode and reloads the worker list around the current
		/// worker.
		/// </summary>
		private void RogzitoButton_Click(object sender, RoutedEventArgs e)
		{
			(sender as Button).Click -= RogzitoButton_Click;
			Edital = false;
			LoadDataToDolgGrid(m_AktDolg);
			EditAblakHozzaAd(false);
		}

		private void UjdolgozoRogzitoButton_Click(object sender, RoutedEventArgs e)
		{
			(sender as Button).Click -= UjdolgozoRogzitoButton_Click;
			Edital = false;
			LoadDataToDolgGrid(m_AktDolg);
			// Also reloads the employments with no record to restore, so the first one becomes
			// current.
			LoadDataToDolgAlkGrid(m_AktDolg.DolgKod);
			EditAblakHozzaAd(false);
		}

		/// <summary>
		/// After the reload, it looks in st for the first AlkalmazasmodAlapAdatok child. If that
		/// child reports ElsoModositandoIdoadatDatum, the year and month fields jump to that date
		/// and the matching time-data tab is selected before the pane is rebuilt.
		/// </summary>
		private void RogzitoAlkAlapButton_Click(object sender, RoutedEventArgs e)
		{
			(sender as Button).Click -= RogzitoAlkAlapButton_Click;
			Edital = false;
			LoadDataToDolgAlkGrid(m_AktDolg.DolgKod, m_AktDolgAlk);
			if (st.Children != null && st.Children.Count > 0)
			{
				foreach (object child in st.Children)
				{
					if (child is dolgozok.AlkalmazasmodAlapAdatok)
					{
						dolgozok.AlkalmazasmodAlapAdatok alkalmazasmodAlapAdatok = child as dolgozok.AlkalmazasmodAlapAdatok;
						if (alkalmazasmodAlapAdatok.ElsoModositandoIdoadatDatum.HasValue)
						{
							m_KivalasztottEv = alkalmazasmodAlapAdatok.ElsoModositandoIdoadatDatum.Value.Year;
							m_KivalasztottHonap = alkalmazasmodAlapAdatok.ElsoModositandoIdoadatDatum.Value.Month;
							// Same choice as in the selection handler: plain or simple tab when
							// non-framed periods exist, otherwise framed; with neither flag no tab
							// changes.
							if (m_VanNemIdokeretEvben)
							{
								if (EgyszeruDolgozo)
								{
									EgyszeruIdoadatSelected = true;
								}
								else
								{
									IdoadatSelected = true;
								}
							}
							else if (m_VanIdokeretEvben)
							{
								KeretesIdoadatSelected = true;
							}
						}
						break;
					}
				}
			}
			EditAblakHozzaAd(false);
		}

		private void EditalasKezd_Click(object sender, RoutedEventArgs e)
		{
			Edital = true;
		}

		private void EditalasVege_Click(object sender, RoutedEventArgs e)
		{
			Edital = false;
		}

		/// <summary>
		/// Ends editing and reloads employments around the current one; the pane is rebuilt only
		/// through the reload's selection handler.
		/// </summary>
		private void MunkaidokeretEditalasVege_Click(object sender, RoutedEventArgs e)
		{
			(sender as Button).Click -= MunkaidokeretEditalasVege_Click;
			Edital = false;
			LoadDataToDolgAlkGrid(m_AktDolg.DolgKod, m_AktDolgAlk);
		}

		/// <summary>
		/// Mirrors the base-data save for the wind_tartostav pane. Here no list is reloaded, and
		/// EditAblakHozzaAd runs only when a date was reported.
		/// </summary>
		private void TartostavEditalasVege_Click(object sender, RoutedEventArgs e)
		{
			(sender as Button).Click -= TartostavEditalasVege_Click;
			Edital = false;
			if (st.Children != null && st.Children.Count > 0)
			{
				foreach (object child in st.Children)
				{
					if (child is wind_tartostav)
					{
						wind_tartostav wind_tartostav = child as wind_tartostav;
						if (wind_tartostav.ElsoModositandoIdoadatDatum.HasValue)
						{
							m_KivalasztottEv = wind_tartostav.ElsoModositandoIdoadatDatum.Value.Year;
							m_KivalasztottHonap = wind_tartostav.ElsoModositandoIdoadatDatum.Value.Month;
							if (m_VanNemIdokeretEvben)
							{
								if (EgyszeruDolgozo)
								{
									EgyszeruIdoadatSelected = true;
								}
								else
								{
									IdoadatSelected = true;
								}
							}
							else if (m_VanIdokeretEvben)
							{
								KeretesIdoadatSelected = true;
							}
							EditAblakHozzaAd(false);
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Ends editing and rebuilds the pane without reloading any list.
		/// </summary>
		private void SzelokeszitEditalasVege_Click(object sender, RoutedEventArgs e)
		{
			(sender as Button).Click -= SzelokeszitEditalasVege_Click;
			Edital = false;
			EditAblakHozzaAd(false);
		}
	}
}
