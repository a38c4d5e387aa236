/*
 * A WPF control that collects parameters for a work-schedule PDF list, saves them per user and
 * writes the PDF. The constructor loads this user's saved parameters for the list code, or keeps
 * defaults when none are stored. The select button opens an organisational-unit picker when
 * DolgozoSzures is 2, or an employee picker when it is 1. Those selections are kept in m_Szervs
 * and KijeloltDolgkodok and read again by ListaButton_Click and PdfListaIr.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;

namespace berdotnet
{
	public partial class wind_munkaidoterv : UserControl, INotifyPropertyChanged
	{
		// Hány darab ablak-szintű változás gond van
		private int m_ErrorCount = 0;
		/// <summary>
		/// Identifies this list's stored parameters; the same code is used when loading in the
		/// constructor and when saving in ListaButton_Click.
		/// </summary>
		private static int m_ListaKod = 675;

		public event PropertyChangedEventHandler PropertyChanged;

		private EditableListaParameter m_Par;
		private berdataprovider dbclient = null;
		/// <summary>
		/// Employee codes picked in the employee popup, rebuilt on each close of that popup and
		/// passed as the employee filter for the list data.
		/// </summary>
		private List<int> KijeloltDolgkodok = new List<int>();
		/// <summary>
		/// Stays null until the unit picker is first opened; it is then filled once and reused, so
		/// the marks persist between openings.
		/// </summary>
		private ObservableCollection<MarkableSzervRecord> m_Szervs = null;

		public wind_munkaidoterv(berdataprovider DBClient)
		{
			this.InitializeComponent();
			dbclient = DBClient;
			ListaParameter NewPar = new ListaParameter();
			// When nothing is stored, listapar is null and the defaults of a new ListaParameter
			// are kept.
			Berlistapar listapar = dbclient.GetBerListaParam(m_ListaKod, null, prgvar.Aktuseradat.accnev);
			if (listapar != null)
			{
				NewPar = dbclient.BerListaParamXmlbol(listapar.param);
			}
			m_Par = new EditableListaParameter(m_ListaKod, NewPar);
			m_Par.KeszitDat = DateTime.Today;
			this.DataContext = this;
		}

		public EditableListaParameter Par
		{
			get
			{
				return m_Par;
			}
			set
			{
				if (m_Par == value)
					return;
				m_Par = value;
				// Ha PropertyChanged hivatkozás nem üres, akkor meghívjuk
				if (PropertyChanged != null)
					PropertyChanged(this, new PropertyChangedEventArgs("Par"));
			}
		}

		// Csak azért kell, hogy szabályozhassuk a Tárolás Gomb (érvényesség?) állapotát
		// a this.DataContext miatt ez az ablak a ValidationError eseményét szabályozó handler
		// Ha Add, akkor növeljük, ha Remove, akkor csökkentjük a hibák számát
		private void Validation_Error(object sender, ValidationErrorEventArgs e)
		{
			// Each added error raises the count and each removed one lowers it; for example, two
			// added and one removed leaves 1, so Tarolhat is false.
			if (e.Action == ValidationErrorEventAction.Added)
				m_ErrorCount++;
			else
				m_ErrorCount--;
			// Ha PropertyChanged hivatkozás nem üres, akkor meghívjuk
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
		}

		// Tarolhat ReadOnly property
		// Ha a hibák száma 0 akkor "Tarolhat", egyébként nem
		public bool Tarolhat
		{
			get { return m_ErrorCount == 0; }
		}

		private void kijelolButton_Click(object sender, RoutedEventArgs e)
		{
			if (m_Par.DolgozoSzures.HasValue)
			{
				switch (m_Par.DolgozoSzures.Value)
				{
					case 2:
						// Loaded only on first use, with every unit initially unmarked.
						if (m_Szervs == null)
						{
							SzervBetolt();
						}
						// ListaButton_Click and PdfListaIr later read SzervKijelolt from this same
						// collection instance.
						SzervKijelPopup szervKijelPopup = new SzervKijelPopup(m_Szervs);
						szervKijelPopup.WindowTitle = "Szervezeti egységek kijelölése";
						szervKijelPopup.ShowDialog();
						break;
					case 1:
						DolgozoKijelolPopup dkpopup = new DolgozoKijelolPopup(dbclient, KijeloltDolgkodok);
						dkpopup.Owner = Window.GetWindow(this);
						dkpopup.WindowTitle = "Dolgozók kijelölése";
						dkpopup.Closed += dolgkijel_Closed;
						dkpopup.ShowDialog();
						break;
				}
			}
		}

		private void dolgkijel_Closed(object sender, EventArgs e)
		{
			DolgozoKijelolPopup szurlap = sender as DolgozoKijelolPopup;
			if (szurlap != null)
			{
				// Cleared before rebuilding, so employees unmarked in the popup drop out; only
				// records with DolgozoHozzarendelt set are kept.
				KijeloltDolgkodok.Clear();
				foreach (MarkableDolgozoRecord rekord in szurlap.DolgozoRecords)
				{
					if (rekord.DolgozoHozzarendelt)
						KijeloltDolgkodok.Add(rekord.DolgKod);
				}
			}
		}

		private void SzervBetolt()
		{
			m_Szervs = new ObservableCollection<MarkableSzervRecord>();
			List<Szerv> szervek = dbclient.GetAllSzerv();
			foreach (var szerv in szervek)
			{
				m_Szervs.Add(new MarkableSzervRecord(szerv, false));
			}
		}

		// A paraméterek tárolása
		private void ListaButton_Click(object sender, RoutedEventArgs e)
		{
			// A difference above 13 days means more than 14 days counted inclusively; for example,
			// the 1st to the 15th gives 14 and is rejected unless Rovidit is set.
			if (((m_Par.Datumig.Value - m_Par.Datumtol.Value).TotalDays > 13) && !m_Par.Rovidit)
            {
				MessageBox.Show("A listán maximum 14 nap megjelenítésére van lehetőség, ha ennél többet szeretne megjeleníteni válassza a Rövidítéseket használ opciót.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
				return;
			}
			// With a null DolgozoSzures this check and the one below are both false, so no
			// selection is required.
			if (m_Par.DolgozoSzures == 1 && KijeloltDolgkodok.Count == 0)
			{
				MessageBox.Show("Nincs egyetlen dolgozó sem kijelölve a listázáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
				return;
			}
			if (m_Par.DolgozoSzures == 2)
			{
				var szervekSzama = 0;
				if (m_Szervs != null)
				{
					// If the picker was never opened, m_Szervs is null and the count stays 0.
					szervekSzama = m_Szervs.Where(sz => sz.SzervKijelolt).Count();
				}
				if (szervekSzama == 0)
				{
					MessageBox.Show("Nincs egyetlen szervezeti egység sem kijelölve a listázáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
					return;
				}
			}
			Berlistapar listapar = new Berlistapar();
			listapar.listakod = m_ListaKod;
			listapar.listaazon = string.Empty;
			listapar.accnev = prgvar.Aktuseradat.accnev;
			listapar.param = dbclient.BerListaParamXmlbe(m_Par.Record, listapar.listakod);
			// Passes 1 to BerListaParamMuv when a record already exists for this list, identifier
			// and user, and 0 otherwise.
			if (dbclient.BerListaParamExists(listapar.listakod, listapar.listaazon, listapar.accnev))
				dbclient.BerListaParamMuv(listapar, 1);
			else
				dbclient.BerListaParamMuv(listapar, 0);

			// The default name is the company list directory, the list title and today's date as
			// yyyyMMdd; the dialog may replace it.
			string fNezet = prgvar.ListaDirCeg + "Munkaidő beosztás_" + DateTime.Today.ToString("yyyyMMdd") + ".pdf";
			ListaNevBeker nevbekerFelulet = new ListaNevBeker(fNezet);
			nevbekerFelulet.WindowTitle = "Munkaidő beosztás";
			nevbekerFelulet.Owner = Window.GetWindow(this);
			if (nevbekerFelulet.ShowDialog() == true)
			{
				bool megjelenit = nevbekerFelulet.Megjelenit;
				fNezet = nevbekerFelulet.FileNev;
				PdfListaIr(fNezet, megjelenit);
			}
		}

		private void PdfListaIr(string FileNev, bool Megjelenit)
		{
			BerPdf pdfLista = new BerPdf(FileNev, dbclient);
			string hibaTxt = string.Empty;
			bool ret = true;
			// Remains empty unless filtering by organisational unit, in which case only the codes
			// of marked units are collected.
			List<int> szervKodok = new List<int>();
			if (m_Par.DolgozoSzures == 2)
			{
				szervKodok = m_Szervs.Where(sz => sz.SzervKijelolt).Select(sz => sz.SzervKod).ToList();
			}
			// The calendar days of the chosen range are wrapped as editable records and handed to
			// the PDF writer together with the list data.
			var naptNapok = dbclient.GetAllNaptar(m_Par.Datumtol.Value, m_Par.Datumig.Value);
			List<EditableNaptarRecord> naptarNapok = new List<EditableNaptarRecord>();
			foreach (Naptar nnap in naptNapok)
			{
				naptarNapok.Add(new EditableNaptarRecord(nnap));
			}
			List<MunkaidoTervListaAdat> munkaidoTervAdat = dbclient.GetMunkaidoTervListAdat(m_Par.Record, szervKodok, KijeloltDolgkodok);
			// When this returns false, hibaTxt has been filled through the ref parameter and is
			// appended to the error message.
			ret = pdfLista.MunkaidoTervListaIr(munkaidoTervAdat, naptarNapok, m_Par.Record, ref hibaTxt);
			if (ret)
			{
				if (Megjelenit)
				{
					prgvar.PdfView(FileNev, false);
				}
				else
				{
					MessageBox.Show("A lista létrehozása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
				}
			}
			else
			{
				MessageBox.Show("Hiba történt lista létrehozása közben!" + Environment.NewLine + hibaTxt, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}
	}
}
