/*
 * Wraps three kinds of data records (tax form definitions, form frequencies and monthly income
 * breakdowns) in editable view models that expose record fields as properties and raise change
 * notifications through ModelBase. Each wrapper supports IEditableObject: BeginEdit copies the
 * record's fields into a separate cache object, CancelEdit copies them back into the same record,
 * and EndEdit drops the cache. The form wrapper also keeps submission settings in a ListaParameter
 * that defaults to the current calendar month, plus file names and employee id lists. It validates
 * its form identifier, version date and date range through IDataErrorInfo.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace berdotnet
{
	/// <summary>
	/// Edits one ApehNyomt record in place, so changes go straight into the object returned by
	/// Record. Submission settings live in m_FeladParameter and are not part of the record.
	/// </summary>
	public class EditableApehNyomtRecord : ModelBase, IEditableObject, IDataErrorInfo
	{
		/// <summary>
		/// Starts a blank record. The period runs from the first to the last day of today's month.
		/// For example, on 15 March it runs from 1 March to 31 March, and because 3 % 3 == 0 the
		/// quarterly flag is 1. In February it would be 0.
		/// </summary>
		public EditableApehNyomtRecord(berdataprovider DBClient)
		{
			dbclient = DBClient;
			m_Record = new ApehNyomt();
			m_Kotegelt = false;
			m_NyomtKijelolt = false;
			// Months 3, 6, 9 and 12 give 1 and every other month gives 0. The Vegdat setter later
			// recomputes the same flag from the chosen end date.
			short nyednegyed = DateTime.Today.Month % 3 == 0 ? (short)1 : (short)0;
			m_FeladParameter = new ListaParameter()
			{
				Datumtol = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1),
				Datumig = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month)),
				BerSzamfejtett = 1,
				IdoszakbanAktiv = 1,
				BevallasJellege = 0,
				BevallasGyakorisaga = 0,
				NegyedEvesBerenKivuliAtad = nyednegyed
			};
		}

		/// <summary>
		/// Wraps an existing record. The batched flag is derived from it: a non-blank kapcs_azon
		/// means batched. m_NyomtKijelolt is left at its default of false.
		/// </summary>
		public EditableApehNyomtRecord(berdataprovider DBClient, ApehNyomt nyomt)
		{
			dbclient = DBClient;
			m_Record = nyomt;
			m_Kotegelt = string.IsNullOrWhiteSpace(m_Record.kapcs_azon) ? false : true;
			short nyednegyed = DateTime.Today.Month % 3 == 0 ? (short)1 : (short)0;
			m_FeladParameter = new ListaParameter()
			{
				Datumtol = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1),
				Datumig = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month)),
				BerSzamfejtett = 1,
				IdoszakbanAktiv = 1,
				BevallasJellege = 0,
				BevallasGyakorisaga = 0,
				NegyedEvesBerenKivuliAtad = nyednegyed
			};
		}

		private ApehNyomt m_Record;
		/// <summary>
		/// Null outside an edit. BeginEdit fills it and CancelEdit or EndEdit clears it.
		/// </summary>
		private ApehNyomt m_Cache;
		private bool m_UjNyomttip = false;
		private bool m_NyomtKijelolt;
		public ApehNyomt Record
		{
			get { return m_Record; }
		}

		public bool NyomtKijelolt
		{
			get { return m_NyomtKijelolt; }
			set
			{
				if (m_NyomtKijelolt == value) return;
				m_NyomtKijelolt = value;
				FirePropertyChanged("NyomtKijelolt");
			}
		}
		public bool UjNyomttip
		{
			get { return m_UjNyomttip; }
			set
			{
				if (m_UjNyomttip == value) return;
				m_UjNyomttip = value;
				FirePropertyChanged("UjNyomttip");
			}
		}

		public string NyomtipAzon
		{
			get { return m_Record.nyomtip_azon; }
			set
			{
				if (m_Record.nyomtip_azon == value) return;
				m_Record.nyomtip_azon = value;
				FirePropertyChanged("NyomtipAzon");
				FirePropertyChanged("KellNegyedevesBeker");

			}
		}

		public string NyomtAnykNev
		{
			get { return m_Record.nyomt_anyknev; }
			set
			{
				if (m_Record.nyomt_anyknev == value) return;
				m_Record.nyomt_anyknev = value;
				FirePropertyChanged("NyomtAnykNev");
			}
		}

		public string NyomtMegnev
		{
			get { return m_Record.megnev; }
			set
			{
				if (m_Record.megnev == value) return;
				m_Record.megnev = value;
				FirePropertyChanged("NyomtMegnev");
			}
		}

		public short Ev
		{
			get { return m_Record.ev; }
			set
			{
				if (m_Record.ev == value) return;
				m_Record.ev = value;
				FirePropertyChanged("Ev");
			}
		}

		/// <summary>
		/// A null nyomt_fajta reads as 0. The setter compares through int?, so storing 0 over null
		/// still writes the value and notifies.
		/// </summary>
		public short NyomtFajta
		{
			get { return m_Record.nyomt_fajta is null ? (short)0 : (short)m_Record.nyomt_fajta; }
			set
			{
				if ((int?)m_Record.nyomt_fajta == value) return;
				m_Record.nyomt_fajta = value;
				FirePropertyChanged("NyomtFajta");
			}
		}

		/// <summary>
		/// Stored as a short 1 or 0, and null reads as false. The early returns match only a stored
		/// 0 or 1, so a null or other stored value is always overwritten and notified.
		/// </summary>
		public bool Szulo
		{
			get { return m_Record.szulo != null && (int)m_Record.szulo == 1; }
			set
			{
				if (m_Record.szulo != null && (int)m_Record.szulo == 1 && value is true) return;
				if (m_Record.szulo != null && (int)m_Record.szulo == 0 && value is false) return;
				m_Record.szulo = value ? (short)1 : (short)0;
				FirePropertyChanged("Szulo");
			}
		}

		/// <summary>
		/// ApehNyomt and OEPNyomt are two boolean views of nyomt_fajta: 0 means ApehNyomt and 1
		/// means OEPNyomt. Setting either one to false stores the other code, so both names are
		/// raised.
		/// </summary>
		public bool ApehNyomt
		{
			get { return m_Record.nyomt_fajta != null && (int)m_Record.nyomt_fajta == 0; }
			set
			{
				if (m_Record.nyomt_fajta != null && (int)m_Record.nyomt_fajta == 0 && value is true) return;
				if (m_Record.nyomt_fajta != null && (int)m_Record.nyomt_fajta == 1 && value is false) return;
				m_Record.nyomt_fajta = value ? (short)0 : (short)1;
				FirePropertyChanged("ApehNyomt");
				FirePropertyChanged("OEPNyomt");
			}
		}
		public bool OEPNyomt
		{
			get { return m_Record.nyomt_fajta != null && (int)m_Record.nyomt_fajta == 1; }
			set
			{
				if (m_Record.nyomt_fajta != null && (int)m_Record.nyomt_fajta == 1 && value is true) return;
				if (m_Record.nyomt_fajta != null && (int)m_Record.nyomt_fajta == 0 && value is false) return;
				m_Record.nyomt_fajta = value ? (short)1 : (short)0;
				FirePropertyChanged("ApehNyomt");
				FirePropertyChanged("OEPNyomt");
			}
		}


		public short Tablazat
		{
			get { return m_Record.tablazat; }
			set
			{
				if (m_Record.tablazat == value) return;
				m_Record.tablazat = value;
				FirePropertyChanged("Tablazat");
			}
		}

		public string KapcsAzon
		{
			get { return m_Record.kapcs_azon; }
			set
			{
				if (m_Record.kapcs_azon == value) return;
				m_Record.kapcs_azon = value;
				FirePropertyChanged("KapcsAzon");
			}
		}

		/// <summary>
		/// Read-only display text. When szulo is 0 and kapcs_azon is non-blank, for example
		/// kapcs_azon "K1" and nyomtip_azon "X", the result is "K1 - X kötegelt nyomtatvány". In
		/// every other case it is nyomtip_azon alone, which may be null.
		/// </summary>
		public string KapcsoltMegnev
		{
			get { return m_Record.szulo != null && (int)m_Record.szulo == 0 && !string.IsNullOrWhiteSpace(m_Record.kapcs_azon) ? m_Record.kapcs_azon + " - " + m_Record.nyomtip_azon + " kötegelt nyomtatvány" : m_Record.nyomtip_azon; }
		}

		/// <summary>
		/// Turning batching off clears kapcs_azon and sets szulo to 0 in the record. Turning it on
		/// changes only the flag, not the record.
		/// </summary>
		private bool m_Kotegelt = false;
		public bool Kotegelt
		{
			get { return m_Kotegelt; }
			set
			{
				if (m_Kotegelt == value) return;
				m_Kotegelt = value;
				if (!m_Kotegelt)
				{
					m_Record.kapcs_azon = null;
					m_Record.szulo = 0;
				}
				FirePropertyChanged("Kotegelt");
				FirePropertyChanged("KapcsAzon");
				FirePropertyChanged("Szulo");
			}
		}

		public DateTime? NyomtipFriss
		{
			get { return m_Record.nyomtip_friss; }
			set
			{
				if (m_Record.nyomtip_friss == value) return;
				m_Record.nyomtip_friss = value;
				FirePropertyChanged("NyomtipFriss");
			}
		}

		public string NyomtInf
		{
			get { return m_Record.nyomtip_inf; }
			set
			{
				if (m_Record.nyomtip_inf == value) return;
				m_Record.nyomtip_inf = value;
				FirePropertyChanged("NyomtInf");
			}
		}

		public string EgyebPar
		{
			get { return m_Record.egyebpar; }
			set
			{
				if (m_Record.egyebpar == value) return;
				m_Record.egyebpar = value;
				FirePropertyChanged("EgyebPar");
			}
		}

		/// <summary>
		/// Static, so one list is shared by every instance. The codes 0 to 2 are the values a
		/// Tablazat binding can take.
		/// </summary>
		private static ObservableCollection<KodTablaClass> m_TablazatTipusok = new ObservableCollection<KodTablaClass>()
		{
			new KodTablaClass(){Kod = 0, Nev = "Nyomtatvány egy dolgozóra vonatkozó adatokat tartalmaz"},
			new KodTablaClass(){Kod = 1, Nev = "Nyomtatvány több dolgozó adatait tartalmazza"},
			new KodTablaClass(){Kod = 2, Nev = "Nyomtatvány a cég összesített adatait tartalmazza"},
		};
		public static ObservableCollection<KodTablaClass> TablazatTipusok
		{
			get { return m_TablazatTipusok; }
		}

		private static ObservableCollection<KodTablaClass> m_BevallasJellegek = new ObservableCollection<KodTablaClass>()
		{
			new KodTablaClass(){Kod = 0, Nev = "Normál bevallás"},
			new KodTablaClass(){Kod = 1, Nev = "Helyesbítés"},
			new KodTablaClass(){Kod = 2, Nev = "Önellenőrzés"},
		};
		public static ObservableCollection<KodTablaClass> BevallasJellegek
		{
			get { return m_BevallasJellegek; }
		}

		/// <summary>
		/// Returns the shared prgvar.NyomtGyakok collection itself, not a copy.
		/// </summary>
		public static ObservableCollection<KodTablaClass> BevallasGyakok
		{
			get { return prgvar.NyomtGyakok; }
		}

		private short m_FeladTipus = 0;
		/// <summary>
		/// KijNyomt is derived from this value, so it is raised here as well.
		/// </summary>
		public short FeladTipus
		{
			get { return m_FeladTipus; }
			set
			{
				if (m_FeladTipus == value) return;
				m_FeladTipus = value;
				FirePropertyChanged("FeladTipus");
				FirePropertyChanged("KijNyomt");
			}
		}

		public short BevallasJellege
		{
			get { return m_FeladParameter.BevallasJellege; }
			set
			{
				if (m_FeladParameter.BevallasJellege == value) return;
				m_FeladParameter.BevallasJellege = value;
				FirePropertyChanged("BevallasJellege");
			}
		}

		public short BevallasGyakorisaga
		{
			get { return m_FeladParameter.BevallasGyakorisaga; }
			set
			{
				if (m_FeladParameter.BevallasGyakorisaga == value) return;
				m_FeladParameter.BevallasGyakorisaga = value;
				FirePropertyChanged("BevallasGyakorisaga");
			}
		}

		/// <summary>
		/// No equality check, so every set notifies. A later Vegdat change overwrites this value.
		/// </summary>
		public short NegyedEvesBerenKivuliAtad
		{
			get { return m_FeladParameter.NegyedEvesBerenKivuliAtad; }
			set
			{
				m_FeladParameter.NegyedEvesBerenKivuliAtad = value;
				FirePropertyChanged("NegyedEvesBerenKivuliAtad");
			}
		}

		public bool KijNyomt
		{
			get { return m_FeladTipus == 0; }
		}

		public bool KellNegyedevesBeker
		{
			// Reads false while KapcsoltMegnev is null, i.e. for an unlinked form without an
			// identifier. NyomtipAzon also raises this property.
			get { return KapcsoltMegnev?.Contains("08A") == true; }
		}


		/// <summary>
		/// The file name follows the start month only while FeladasFileName still equals
		/// EredetiXmlNev. At first they differ, because one is null and the other is empty. When
		/// they match, the last two characters become the month: "ABC_03" with a May start becomes
		/// "ABC_05". Both fields are updated so they stay equal for the next change, and the name
		/// must be at least two characters long for Substring.
		/// </summary>
		public DateTime? Kezddat
		{
			get { return m_FeladParameter.Datumtol; }
			set
			{
				if (m_FeladParameter.Datumtol == value) return;
				m_FeladParameter.Datumtol = value;

				if (m_EredetiXmlNev == m_FeladasFileName && m_FeladParameter.Datumtol.HasValue)
				{
					m_FeladasFileName = m_EredetiXmlNev.Substring(0, m_EredetiXmlNev.Length - 2) + m_FeladParameter.Datumtol.Value.ToString("MM");
					m_EredetiXmlNev = m_FeladasFileName;
					FirePropertyChanged("FeladasFileName");
				}

				FirePropertyChanged("Kezddat");
				FirePropertyChanged("Vegdat");
			}
		}

		/// <summary>
		/// A non-null end date recomputes the quarterly flag from its month: a 30 June end gives 1
		/// and a 31 May end gives 0. Setting the date to null keeps the previous flag.
		/// </summary>
		public DateTime? Vegdat
		{
			get { return m_FeladParameter.Datumig; }
			set
			{
				if (m_FeladParameter.Datumig == value) return;
				m_FeladParameter.Datumig = value;
				if (m_FeladParameter.Datumig != null)
				{
					short nyednegyedes = m_FeladParameter.Datumig.Value.Month % 3 == 0 ? (short)1 : (short)0;
					m_FeladParameter.NegyedEvesBerenKivuliAtad = nyednegyedes;
					FirePropertyChanged("NegyedEvesBerenKivuliAtad");
				}
				FirePropertyChanged("Kezddat");
				FirePropertyChanged("Vegdat");
			}
		}

		/// <summary>
		/// Stored in the parameter object as a short 1 or 0. Any other stored value reads as false
		/// and is overwritten by the next set.
		/// </summary>
		public bool IdoszakbanAktiv
		{
			get { return m_FeladParameter.IdoszakbanAktiv == 1; }
			set
			{
				if (m_FeladParameter.IdoszakbanAktiv == 1 && value is true || m_FeladParameter.IdoszakbanAktiv == 0 && value is false) return;
				m_FeladParameter.IdoszakbanAktiv = value ? (short)1 : (short)0;
				FirePropertyChanged("IdoszakbanAktiv");
			}
		}

		public bool Berszamfejtett
		{
			get { return m_FeladParameter.BerSzamfejtett == 1; }
			set
			{
				if (m_FeladParameter.BerSzamfejtett == 1 && value is true || m_FeladParameter.BerSzamfejtett == 0 && value is false) return;
				m_FeladParameter.BerSzamfejtett = value ? (short)1 : (short)0;
				FirePropertyChanged("Berszamfejtett");
			}
		}

		private ListaParameter m_FeladParameter;
		/// <summary>
		/// Replacing the parameter object changes what every period property reads, but only
		/// FeladParameter itself is raised here.
		/// </summary>
		public ListaParameter FeladParameter
		{
			get { return m_FeladParameter; }
			set
			{
				if (m_FeladParameter == value) return;
				m_FeladParameter = value;
				FirePropertyChanged("FeladParameter");
			}
		}

		private string m_FeladasFileName;
		public string FeladasFileName
		{
			get { return m_FeladasFileName; }
			set
			{
				if (m_FeladasFileName == value) return;
				m_FeladasFileName = value;
				FirePropertyChanged("FeladasFileName");
			}
		}

		private string m_EredetiXmlNev = string.Empty;
		public string EredetiXmlNev
		{
			get { return m_EredetiXmlNev; }
			set
			{
				if (m_EredetiXmlNev == value) return;
				m_EredetiXmlNev = value;
				FirePropertyChanged("EredetiXmlNev");
			}
		}

		private berdataprovider dbclient = null;

		private List<int> m_NyomtatvanyhozFeladandoDolgozok = new List<int>();
		/// <summary>
		/// Plain lists of employee ids with no change notification. Callers either replace a list
		/// or change it in place.
		/// </summary>
		public List<int> NyomtatvanyhozFeladandoDolgozok
		{
			get { return m_NyomtatvanyhozFeladandoDolgozok; }
			set { m_NyomtatvanyhozFeladandoDolgozok = value; }
		}

		private List<int> m_SzuloNyomtatvanyhozFeladandoDolgozok = new List<int>();
		public List<int> SzuloNyomtatvanyhozFeladandoDolgozok
		{
			get { return m_SzuloNyomtatvanyhozFeladandoDolgozok; }
			set { m_SzuloNyomtatvanyhozFeladandoDolgozok = value; }
		}

		#region IEditableObject Members

		/// <summary>
		/// Copies the eleven record fields into a new object, so later edits to the record do not
		/// reach the cache. Kotegelt, the submission settings and the file names are not copied, so
		/// CancelEdit does not revert them.
		/// </summary>
		public override void BeginEdit()
		{
			m_Cache = new ApehNyomt
			{
				ev = m_Record.ev,
				nyomtip_azon = m_Record.nyomtip_azon,
				nyomt_anyknev = m_Record.nyomt_anyknev,
				nyomt_fajta = m_Record.nyomt_fajta,
				megnev = m_Record.megnev,
				tablazat = m_Record.tablazat,
				kapcs_azon = m_Record.kapcs_azon,
				szulo = m_Record.szulo,
				egyebpar = m_Record.egyebpar,
				nyomtip_friss = m_Record.nyomtip_friss,
				nyomtip_inf = m_Record.nyomtip_inf
			};
		}

		public override void CancelEdit()
		{
			// Copies the snapshot values back into the same Record object, so anyone holding it
			// sees the restored values. This requires a prior BeginEdit.
			m_Record.ev = m_Cache.ev;
			m_Record.nyomtip_azon = m_Cache.nyomtip_azon;
			m_Record.nyomt_anyknev = m_Cache.nyomt_anyknev;
			m_Record.nyomt_fajta = m_Cache.nyomt_fajta;
			m_Record.megnev = m_Cache.megnev;
			m_Record.tablazat = m_Cache.tablazat;
			m_Record.kapcs_azon = m_Cache.kapcs_azon;
			m_Record.szulo = m_Cache.szulo;
			m_Record.egyebpar = m_Cache.egyebpar;
			m_Record.nyomtip_friss = m_Cache.nyomtip_friss;
			m_Record.nyomtip_inf = m_Cache.nyomtip_inf;
			m_Cache = null;
			// Kotegelt is not in the snapshot, so it is derived again from the restored
			// kapcs_azon, as in the constructor.
			m_Kotegelt = string.IsNullOrWhiteSpace(m_Record.kapcs_azon) ? false : true;
			FirePropertyChanged("NyomtipAzon");
			FirePropertyChanged("NyomtAnykNev");
			FirePropertyChanged("NyomtMegnev");
			FirePropertyChanged("Ev");
			FirePropertyChanged("NyomtFajta");
			FirePropertyChanged("Kotegelt");
			FirePropertyChanged("KapcsAzon");
			FirePropertyChanged("Tablazat");
			FirePropertyChanged("ApehNyomt");
			FirePropertyChanged("OEPNyomt");
			FirePropertyChanged("Kotegelt");
			FirePropertyChanged("NyomtipFriss");
			FirePropertyChanged("NyomtInf");
			FirePropertyChanged("EgyebPar");
		}

		/// <summary>
		/// Keeps the edited values already written into the record and only drops the snapshot.
		/// </summary>
		public override void EndEdit()
		{
			m_Cache = null;
		}

		#endregion

		#region IDataErrorInfo Members
		/// <summary>
		/// A null result means the property is valid. Names the switch in IsValid does not handle
		/// always return null.
		/// </summary>
		public string this[string propertyName]
		{
			get { return this.IsValid(propertyName); }
		}

		/// <summary>
		/// Checks only the identifier and the version date. The Kezddat/Vegdat range check applies
		/// only through the indexer.
		/// </summary>
		public bool IsValid()
		{
			return string.IsNullOrEmpty(this.IsValid("NyomtipAzon")) && string.IsNullOrEmpty(this.IsValid("NyomtipFriss"));
		}

		private string IsValid(string propertyName)
		{
			string errorMessage = null;
			switch (propertyName)
			{
				case "NyomtipAzon":
					if (string.IsNullOrWhiteSpace(NyomtipAzon))
					{
						errorMessage = "A nyomtatvány azonosító kitöltése kötelező!";
					}
					break;
				case "Kezddat":
				case "Vegdat":
					// Runs only when both dates are set. For example, a start of 10 May and an end
					// of 1 May gives the range error.
					if (Kezddat.HasValue && Vegdat.HasValue)
						if (Kezddat > Vegdat) errorMessage = "Az intervallum vége nem lehet korábbi, mint az intervallum kezdete!";
					break;
				// A missing date stops with the required-field message, so the future-date check
				// only runs on a value.
				case "NyomtipFriss":
					if (!NyomtipFriss.HasValue)
					{
						errorMessage = "A verzió dátum megadása kötelező!";
						break;
					}
					if (NyomtipFriss > DateTime.Today)
					{
						errorMessage = "A verzió dátuma nem lehet későbbi az aktuális napi dátumnál!";
					}
					break;
			}
			return errorMessage;
		}

		/// <summary>
		/// Always null, so no error is reported for the object as a whole.
		/// </summary>
		public string Error
		{
			get { return null; }
		}
		#endregion
	}


	/// <summary>
	/// Edits one frequency entry. Year, identifier and names are read-only here, and only NyomtGyak
	/// can be changed.
	/// </summary>
	public class EditableApehNyomtGyakRecord : ModelBase, IEditableObject
	{
		/// <summary>
		/// Creates a record holding only the key fields, year and form identifier. The other fields
		/// keep their defaults.
		/// </summary>
		public EditableApehNyomtGyakRecord(berdataprovider DBClient, short Ev, string NyomtipAzon)
		{
			dbclient = DBClient;
			m_Record = new ApehNyomtGyakAdat();
			m_Record.Ev = Ev;
			m_Record.NyomtipAzon = NyomtipAzon;
		}
		public EditableApehNyomtGyakRecord(berdataprovider DBClient, ApehNyomtGyakAdat nygyak)
		{
			dbclient = DBClient;
			m_Record = nygyak;
		}

		private bool m_InEditMode = false;
		public bool InEditMode
		{
			get { return m_InEditMode; }
			set
			{
				if (m_InEditMode == value) return;
				m_InEditMode = value;
				FirePropertyChanged("InEditMode");
			}
		}

		private ApehNyomtGyakAdat m_Record;
		public ApehNyomtGyakAdat Record
		{
			get { return m_Record; }
		}

		public short Ev
		{
			get { return m_Record.Ev; }
		}

		public string NyomtTipAzon
		{
			get { return m_Record.NyomtipAzon; }
		}

		public string NyomtMegnev
		{
			get { return m_Record.NyomtMegnev; }
		}

		public string NyomtAnykNev
		{
			get { return m_Record.NyomtAnykNev; }
		}

		public short NyomtGyak
		{
			get { return m_Record.NyomtipNb; }
			set
			{
				if (m_Record.NyomtipNb == value) return;
				m_Record.NyomtipNb = value;
				FirePropertyChanged("NyomtGyak");
				FirePropertyChanged("NyomtGyakNev");
			}
		}

		/// <summary>
		/// Linear search of the shared frequency list for the code in NyomtipNb, returning the
		/// first match. An empty string means no code matched.
		/// </summary>
		public string NyomtGyakNev
		{
			get
			{
				string nev = "";
				foreach (KodTablaClass gyak in prgvar.NyomtGyakok)
				{
					if ((int?)gyak.Kod == m_Record.NyomtipNb)
					{
						nev = gyak.Nev;
						break;
					}
				}
				return nev;
			}
		}

		public static ObservableCollection<KodTablaClass> NyomtGyakorisagok
		{
			get { return prgvar.NyomtGyakok; }
		}

		private berdataprovider dbclient = null;

		private ApehNyomtGyakAdat m_Cache;

		#region IEditableObject Members

		/// <summary>
		/// Sets the backing field directly, so no InEditMode notification is raised here or in
		/// CancelEdit or EndEdit.
		/// </summary>
		public override void BeginEdit()
		{
			m_InEditMode = true;
			m_Cache = new ApehNyomtGyakAdat
			{
				Ev = m_Record.Ev,
				NyomtipAzon = m_Record.NyomtipAzon,
				NyomtAnykNev = m_Record.NyomtAnykNev,
				NyomtMegnev = m_Record.NyomtMegnev,
				NyomtipNb = m_Record.NyomtipNb,
			};
		}

		/// <summary>
		/// Field-by-field restore mirrors the copy in BeginEdit, which must have run first so that
		/// m_Cache is set.
		/// </summary>
		public override void CancelEdit()
		{
			// Restores the snapshot values. The same BeginEdit precondition applies as in the
			// form record.
			m_Record.Ev = m_Cache.Ev;
			m_Record.NyomtipAzon = m_Cache.NyomtipAzon;
			m_Record.NyomtAnykNev = m_Cache.NyomtAnykNev;
			m_Record.NyomtMegnev = m_Cache.NyomtMegnev;
			m_Record.NyomtipNb = m_Cache.NyomtipNb;
			m_Cache = null;
			m_InEditMode = false;
			FirePropertyChanged("Ev");
			FirePropertyChanged("NyomtTipAzon");
			FirePropertyChanged("NyomtGyak");
			FirePropertyChanged("NyomtGyakNev");
		}

		public override void EndEdit()
		{
			m_Cache = null;
			m_InEditMode = false;
		}

		#endregion
	}

	/// <summary>
	/// Edits one month's row of an income breakdown. Only Bevetel can be changed, and Valtozott
	/// records whether it changed since the last commit or cancel.
	/// </summary>
	public class EditableAtalanyAdozoBevetelBontasRecord : ModelBase, IEditableObject
	{
		public EditableAtalanyAdozoBevetelBontasRecord(berdataprovider DBClient)
		{
			dbclient = DBClient;
			m_Record = new AtalanyBevetelBonta();
		}

		/// <summary>
		/// Builds a zero-income row for a given year, month and period. The int year and month are
		/// cast to short.
		/// </summary>
		public EditableAtalanyAdozoBevetelBontasRecord(berdataprovider DBClient, int Ev, int ho, DateTime datumtol, DateTime datumig)
		{
			dbclient = DBClient;
			m_Record = new AtalanyBevetelBonta();
			m_Record.ev = (short)Ev;
			m_Record.honap = (short)ho;
			m_Record.bevetel = 0;
			m_Record.datumtol = datumtol;
			m_Record.datumig = datumig;
		}

		public EditableAtalanyAdozoBevetelBontasRecord(berdataprovider DBClient, AtalanyBevetelBonta abevetelbontas)
		{
			dbclient = DBClient;
			m_Record = abevetelbontas;
		}

		private bool m_Valtozott = false;
		public bool Valtozott
		{
			get { return m_Valtozott; }
			set
			{
				if (m_Valtozott == value) return;
				m_Valtozott = value;
				FirePropertyChanged("Valtozott");
			}
		}

		private AtalanyBevetelBonta m_Record;
		public AtalanyBevetelBonta Record
		{
			get { return m_Record; }
		}

		private AtalanyBevetelBonta m_Cache;
		public AtalanyBevetelBonta Cache
		{
			get { return m_Cache; }
		}

		private bool m_InEditMode = false;
		public bool InEditMode
		{
			get { return m_InEditMode; }
			set
			{
				if (m_InEditMode == value) return;
				m_InEditMode = value;
				FirePropertyChanged("InEditMode");
			}
		}
		public short Ev
		{
			get { return m_Record.ev; }
		}

		public short Honap
		{
			get { return m_Record.honap; }
		}

		public DateTime Datumtol
		{
			get { return m_Record.datumtol; }
		}

		public DateTime Datumig
		{
			get { return m_Record.datumig; }
		}

		/// <summary>
		/// Looks up the month's name in prgvar.Honapok. An empty string means no code matched.
		/// </summary>
		public string HonapNev
		{
			get
			{
				string nev = "";
				foreach (KodTablaClass gyak in prgvar.Honapok)
				{
					if ((int?)gyak.Kod == m_Record.honap)
					{
						nev += gyak.Nev;
						break;
					}
				}
				return nev;
			}
		}

		/// <summary>
		/// Setting a different amount marks the row as changed through the Valtozott property,
		/// which raises its own notification.
		/// </summary>
		public decimal Bevetel
		{
			get { return m_Record.bevetel; }
			set
			{
				if (m_Record.bevetel == value) return;
				m_Record.bevetel = value;
				Valtozott = true;
				FirePropertyChanged("Bevetel");
			}
		}

		private bool m_IsFocused = false;
		/// <summary>
		/// No equality check, so setting the same value still notifies.
		/// </summary>
		public bool NumerikusErtekIsFocused
		{
			get { return m_IsFocused; }
			set
			{
				m_IsFocused = value;
				FirePropertyChanged("NumerikusErtekIsFocused");
			}
		}

		private berdataprovider dbclient = null;

		#region IEditableObject Members

		/// <summary>
		/// Cache exposes this snapshot publicly. It is null outside an edit.
		/// </summary>
		public override void BeginEdit()
		{
			m_Cache = new AtalanyBevetelBonta
			{
				ev = m_Record.ev,
				honap = m_Record.honap,
				bevetel = m_Record.bevetel,
				datumtol = m_Record.datumtol,
				datumig = m_Record.datumig
			};
		}

		/// <summary>
		/// Needs a prior BeginEdit, because it reads m_Cache. It restores all five fields and
		/// resets the changed flag, but raises only Valtozott and Bevetel.
		/// </summary>
		public override void CancelEdit()
		{
			m_Record.ev = m_Cache.ev;
			m_Record.honap = m_Cache.honap;
			m_Record.bevetel = m_Cache.bevetel;
			m_Record.datumtol = m_Cache.datumtol;
			m_Record.datumig = m_Cache.datumig;
			m_Cache = null;
			m_Valtozott = false;
			FirePropertyChanged("Valtozott");
			FirePropertyChanged("Bevetel");
		}

		/// <summary>
		/// Keeps the new amount and clears the changed flag, so Valtozott marks only edits made
		/// since the last commit.
		/// </summary>
		public override void EndEdit()
		{
			m_Cache = null;
			m_Valtozott = false;
			FirePropertyChanged("Valtozott");
		}

		#endregion
	}

}
