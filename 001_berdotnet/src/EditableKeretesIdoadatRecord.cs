/*
 * Wraps one Idoadat row for a given dolg_alk_id and datum as an editable, data-bound model.
 * Property setters write into the row, refresh cached display names looked up through
 * berdataprovider, and raise change notifications for every dependent property. The terv and teny
 * sides mirror each other: each has a fajta code that decides which companion code is required (6
 * a time code, 4 a szabtip code, 5 a fiztav code) and whether hours are entered. BeginEdit
 * snapshots the row and turns on the edit mode in which fajta changes reset codes and hours;
 * CancelEdit restores the snapshot and reloads potlek rows, and EndEdit drops the snapshot and
 * resyncs names. Hour changes run OraChange, which splits the tenyora/tervora difference into
 * Tulmunka or one of three Allasido fields chosen by prgvar.CegAltPar.Allasido, and IDataErrorInfo
 * validation checks the required codes and the selected-day count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace berdotnet {
	/// <summary>
	/// Every notification goes through the ModelBase FirePropertyChanged helper. The data provider
	/// passed in is dereferenced by the second and third constructors and by the code, name and
	/// Datum setters.
	/// </summary>
	public class EditableKeretesIdoadatRecord : ModelBase, IEditableObject, IDataErrorInfo {
		/// <summary>
		/// The wrapped row; every data property reads and writes it directly.
		/// </summary>
		private Idoadat m_Record;
		/// <summary>
		/// Snapshot taken by BeginEdit. It is null outside an edit, which is what lets CancelEdit
		/// return early when no edit is open.
		/// </summary>
		private Idoadat m_Cache;
		/// <summary>
		/// potlek rows for the row's dolg_alk_id and datum, loaded from the provider; Potlekora
		/// sums them.
		/// </summary>
		private List<Idopotlek> m_Potlekok;

		private berdataprovider dbclient = null;

		private bool m_Selected = false;

		/// <summary>
		/// Cached display names for the companion codes, kept in step with the codes by the code
		/// setters, the constructors, CancelEdit and EndEdit; each is empty unless the matching
		/// fajta is selected.
		/// </summary>
		string m_TenyTbNev = string.Empty;
		string m_TenySzabtipNev = string.Empty;
		string m_TenyFiztavNev = string.Empty;
		string m_TervTbNev = string.Empty;
		string m_TervSzabtipNev = string.Empty;
		string m_TervFiztavNev = string.Empty;
		/// <summary>
		/// Calendar day type from dbclient.TbNaptarNapTipus for the current datum; with the first
		/// constructor it stays 0 until Datum changes.
		/// </summary>
		short m_TbNaptarNaptipus = 0;

		/// <summary>
		/// Gates the reset logic in TervFajta and TenyFajta, so loading or restoring a row doesn't
		/// clear codes or hours.
		/// </summary>
		bool m_InEditMode = false;
		/// <summary>
		/// Weekly hours; a fifth of it is the default daily hour value, e.g. 40 gives 8.
		/// </summary>
		short m_hetiora = 0;
		bool m_VanEUOra = false;

		/// <summary>
		/// Available szabtip day counts set from outside; while null, the day-count check in
		/// IsValid is skipped.
		/// </summary>
		int? m_KivehetoSzabNapTerv = null;
		int? m_KivehetoSzabNapTeny = null;
		/// <summary>
		/// Number of selected days compared with the available count in IsValid; starts at 1.
		/// </summary>
		int m_KijeloltNap = 1;

		/// <summary>
		/// szabtip codes as loaded at construction, compared with the current code in the IsValid
		/// day-count check.
		/// </summary>
		string m_eredetitervszabtipkod = string.Empty;
		string m_eredetitenyszabtipkod = string.Empty;

		/// <summary>
		/// Blank record with no provider lookups: datum, fajta codes and hours keep the Idoadat
		/// defaults, the calendar type stays 0 and the potlek list is empty.
		/// </summary>
		public EditableKeretesIdoadatRecord(berdataprovider DBClient) {
			dbclient = DBClient;
			m_Record = new Idoadat();
			m_TenyTbNev = string.Empty;
			m_TenySzabtipNev = string.Empty;
			m_TenyFiztavNev = string.Empty;
			m_TervTbNev = string.Empty;
			m_TervSzabtipNev = string.Empty;
			m_TervFiztavNev = string.Empty;
			m_Potlekok = new List<Idopotlek>();
			m_VanEUOra = false;
		}

		/// <summary>
		/// Builds a new row for one day and fills default fajta codes and hours from the calendar
		/// and the weekly hours.
		/// </summary>
		public EditableKeretesIdoadatRecord(berdataprovider DBClient, int dolgalkid, DateTime datum, short idotipus, short hetiora) {
			dbclient = DBClient;
			m_Record = new Idoadat();
			m_Record.datum = datum;
			m_Record.dolg_alk_id = dolgalkid;
			m_Record.idotipus = idotipus;

			m_TbNaptarNaptipus = dbclient.TbNaptarNapTipus(datum);

			// Both sides start from the calendar day type, except that NaptipusClass.Unnep is
			// turned into 3.
			m_Record.tenyfajta = (short)(m_TbNaptarNaptipus == (short)NaptipusClass.Unnep ? 3 : m_TbNaptarNaptipus);
			m_Record.tervfajta = (short)(m_TbNaptarNaptipus == (short)NaptipusClass.Unnep ? 3 : m_TbNaptarNaptipus);
			m_hetiora = hetiora;
			// Hours are entered only for fajta 0, 4, 5, 11 and 12 (the set TervOraBeker and
			// OraBeker test); those get hetiora / 5, e.g. 38 gives 7.6, and every other fajta gets
			// 0.
			if (m_Record.tervfajta == 0 || m_Record.tervfajta == 4 || m_Record.tervfajta == 5 || m_Record.tervfajta == 11 || m_Record.tervfajta == 12)
				m_Record.tervora = ((decimal)m_hetiora / 5);
			else
				m_Record.tervora = 0;
			if (m_Record.tenyfajta == 0 || m_Record.tenyfajta == 4 || m_Record.tenyfajta == 5 || m_Record.tenyfajta == 11 || m_Record.tenyfajta == 12)
				m_Record.tenyora = ((decimal)m_hetiora / 5);
			else
				m_Record.tenyora = 0;

			m_TenyTbNev = string.Empty;
			m_TenySzabtipNev = string.Empty;
			m_TenyFiztavNev = string.Empty;
			m_TervTbNev = string.Empty;
			m_TervSzabtipNev = string.Empty;
			m_TervFiztavNev = string.Empty;
			// Existing potlek rows and the EU hour flag are read for this dolg_alk_id and day even
			// though the row itself is new.
			m_Potlekok = dbclient.GetIdopotlekForDolgAlkDatum(m_Record.dolg_alk_id, m_Record.datum);
			m_VanEUOra = dbclient.EUOraLetezik(dolgalkid, datum);
			// A fresh row carries no szabtip code here, so the originals are stored as empty
			// strings instead of null.
			m_eredetitervszabtipkod = m_Record.tervszabtipkod == null ? string.Empty : m_Record.tervszabtipkod;
			m_eredetitenyszabtipkod = m_Record.tenyszabtipkod == null ? string.Empty : m_Record.tenyszabtipkod;
		}

		/// <summary>
		/// Wraps an existing row and resolves display names only for the companion code that
		/// matches each side's fajta.
		/// </summary>
		public EditableKeretesIdoadatRecord(berdataprovider DBClient, Idoadat idoadat, short hetiora) {
			dbclient = DBClient;
			m_Record = idoadat;

			// Nested conditional: a different fajta or a blank code gives an empty name; otherwise
			// the provider's lookup result is used.
			m_TenyTbNev = m_Record.tenyfajta == 6 ? string.IsNullOrWhiteSpace(m_Record.tenytbkod) ? string.Empty : dbclient.IdokodNev(m_Record.tenytbkod) : string.Empty;
			m_TenySzabtipNev = m_Record.tenyfajta == 4 ? string.IsNullOrWhiteSpace(m_Record.tenyszabtipkod) ? string.Empty : dbclient.SzabtipNev(m_Record.tenyszabtipkod) : string.Empty;
			m_TenyFiztavNev = m_Record.tenyfajta == 5 ? string.IsNullOrWhiteSpace(m_Record.tenyfiztav) ? string.Empty : dbclient.FiztavNev(m_Record.tenyfiztav) : string.Empty;

			m_TbNaptarNaptipus = dbclient.TbNaptarNapTipus(m_Record.datum);

			m_TervTbNev = m_Record.tervfajta == 6 ? string.IsNullOrWhiteSpace(m_Record.tervtbkod) ? string.Empty : dbclient.IdokodNev(m_Record.tervtbkod) : string.Empty;
			m_TervSzabtipNev = m_Record.tervfajta == 4 ? string.IsNullOrWhiteSpace(m_Record.tervszabtipkod) ? string.Empty : dbclient.SzabtipNev(m_Record.tervszabtipkod) : string.Empty;
			m_TervFiztavNev = m_Record.tervfajta == 5 ? string.IsNullOrWhiteSpace(m_Record.tervfiztav) ? string.Empty : dbclient.FiztavNev(m_Record.tervfiztav) : string.Empty;

			// Missing hours become 0 so Kulonbseg, the hour texts and OraChange work with a value.
			if (!m_Record.tervora.HasValue)
				m_Record.tervora = 0;
			if (!m_Record.tenyora.HasValue)
				m_Record.tenyora = 0;
			m_hetiora = hetiora;

			m_Potlekok = dbclient.GetIdopotlekForDolgAlkDatum(m_Record.dolg_alk_id, m_Record.datum);
			m_VanEUOra = dbclient.EUOraLetezik(m_Record.dolg_alk_id, m_Record.datum);
			// Unlike the second constructor, these keep whatever the row holds, null included, and
			// IsValid compares them with == against the current code.
			m_eredetitervszabtipkod = m_Record.tervszabtipkod;
			m_eredetitenyszabtipkod = m_Record.tenyszabtipkod;
		}

		/// <summary>
		/// A new available count changes the szabtip validation result, so the szabtip code and
		/// name are re-announced to make bound controls query the error indexer again.
		/// </summary>
		public int? KivehetoSzabNapTerv {
			get { return m_KivehetoSzabNapTerv; }
			set {
				if (m_KivehetoSzabNapTerv == value)
					return;

				m_KivehetoSzabNapTerv = value;
				FirePropertyChanged(nameof(KivehetoSzabNapTerv));
				FirePropertyChanged(nameof(TervSzabtipKod));
				FirePropertyChanged(nameof(TervSzabtipNev));
			}
		}

		/// <summary>
		/// Teny counterpart of KivehetoSzabNapTerv, re-announcing the teny szabtip code and name.
		/// </summary>
		public int? KivehetoSzabNapTeny {
			get { return m_KivehetoSzabNapTeny; }
			set {
				if (m_KivehetoSzabNapTeny == value)
					return;

				m_KivehetoSzabNapTeny = value;
				FirePropertyChanged(nameof(KivehetoSzabNapTeny));
				FirePropertyChanged(nameof(TenySzabtipKod));
				FirePropertyChanged(nameof(TenySzabtipNev));
			}
		}

		/// <summary>
		/// Used by the day-count checks in IsValid; a change here re-announces only this property.
		/// </summary>
		public int KijeloltNap {
			get { return m_KijeloltNap; }
			set {
				if (m_KijeloltNap == value)
					return;

				m_KijeloltNap = value;
				FirePropertyChanged(nameof(KijeloltNap));
			}
		}

		public Idoadat Record {
			get {
				return m_Record;
			}
		}

		/// <summary>
		/// Loaded from the provider at construction; the setter only updates the flag and notifies.
		/// </summary>
		public bool VanEUOra {
			get {
				return m_VanEUOra;
			}
			set {
				if (m_VanEUOra == value)
					return;

				m_VanEUOra = value;
				FirePropertyChanged(nameof(VanEUOra));
			}
		}

		/// <summary>
		/// Read from the global prgvar.CegAltPar on every access; true only when its RogzitEUOrat
		/// value is 1.
		/// </summary>
		public bool RogzitEUOrat {
			get {
				return prgvar.CegAltPar.RogzitEUOrat == 1;
			}
		}

		public int DolgAlkId {
			get {
				return m_Record.dolg_alk_id;
			}
		}

		public short Hetiora {
			get {
				return m_hetiora;
			}
		}

		public DateTime Datum {
			get {
				return m_Record.datum;
			}
			// A new date refetches the calendar day type but leaves fajta codes, hours and potlek
			// rows unchanged.
			set {
				if (m_Record.datum == value)
					return;

				m_Record.datum = value;
				m_TbNaptarNaptipus = dbclient.TbNaptarNapTipus(m_Record.datum);

				FirePropertyChanged(nameof(Datum));

				FirePropertyChanged(nameof(NapSorsz));
				FirePropertyChanged(nameof(TbNaptarNapTipus));
				FirePropertyChanged(nameof(DatumLabelSzoveg));
			}
		}

		public string DatumLabelSzoveg {
			get {
				string nev = string.Empty;
				// DayOfWeek's numeric value (Sunday 0 to Saturday 6) is matched against the Kod of
				// prgvar.RovidNapnevek, leaving the name empty when nothing matches. The day
				// number is left-padded to two characters, so the 5th gives " 5 " followed by the
				// short name.
				int iDay = Convert.ToInt32(Enum.ToObject(typeof(DayOfWeek), m_Record.datum.DayOfWeek));
				foreach (KodTablaClass k in prgvar.RovidNapnevek) {
					if (k.Kod == iDay) {
						nev = k.Nev;
						break;  // innen már nem megyünk tovább
					}
				}
				return m_Record.datum.Day.ToString().PadLeft(2) + " " + nev;
			}
		}

		public short TervFajta {
			get {
				return m_Record.tervfajta;
			}
			// There is no equality check here, so storing the same fajta still re-runs the
			// edit-mode logic and all notifications.
			set {
				m_Record.tervfajta = value;

				// Outside edit mode only the fajta is stored. Inside it, companion codes that
				// don't belong to the new fajta are set to empty through their setters, which also
				// empties the cached names.
				if (m_InEditMode) {
					if (m_Record.tervfajta != 6) {
						TervTbKod = string.Empty;
					}
					if (m_Record.tervfajta != 4) {
						TervSzabtipKod = string.Empty;
					}
					if (m_Record.tervfajta != 5) {
						TervFiztav = string.Empty;
					}
					// For hour-bearing fajta a zero Tervora is filled with hetiora / 5, whose
					// setter runs OraChange; a non-zero one is kept and OraChange is called
					// directly so the split follows the new fajta. Other fajta get 0 hours, and if
					// Tervora is already 0 the setter returns early without running OraChange.
					if (m_Record.tervfajta == 0 || m_Record.tervfajta == 4 || m_Record.tervfajta == 5 || m_Record.tervfajta == 11 || m_Record.tervfajta == 12) {
						if (Tervora == 0)
							Tervora = ((decimal)m_hetiora / 5);
						else
							OraChange();
					} else
						Tervora = 0;
				}

				// Every name, hint, requirement and text-type property derived from the fajta is
				// re-announced.
				FirePropertyChanged(nameof(TervFajta));
				FirePropertyChanged(nameof(TervFajtaNev));
				FirePropertyChanged(nameof(TervFajtaRovidNev));
				FirePropertyChanged(nameof(TervSzovegFajta));
				FirePropertyChanged(nameof(TervTbBeker));
				FirePropertyChanged(nameof(TervSzabtipBeker));
				FirePropertyChanged(nameof(TervFiztavBeker));
				FirePropertyChanged(nameof(TervTbKod));
				FirePropertyChanged(nameof(TervTbNev));
				FirePropertyChanged(nameof(TervSzabtipKod));
				FirePropertyChanged(nameof(TervSzabtipNev));
				FirePropertyChanged(nameof(TervFiztav));
				FirePropertyChanged(nameof(TervFiztavNev));
				FirePropertyChanged(nameof(TervKiesSzabtipHint));
				FirePropertyChanged(nameof(TervOraBeker));
			}
		}

		/// <summary>
		/// True for the same fajta set that receives default hours in the constructor and in
		/// TervFajta.
		/// </summary>
		public bool TervOraBeker {
			get {
				return m_Record.tervfajta == 0 || m_Record.tervfajta == 4 || m_Record.tervfajta == 5 || m_Record.tervfajta == 11 || m_Record.tervfajta == 12;
			}
		}

		/// <summary>
		/// Linear search of prgvar.IdoadatNapTipusok by Kod; an unknown fajta gives an empty
		/// string.
		/// </summary>
		public string TervFajtaNev {
			get {
				string s = "";

				foreach (var k in prgvar.IdoadatNapTipusok) {
					if (k.Kod == m_Record.tervfajta) {
						s = k.Nev;
						break;  // innen már nem megyünk tovább
					}
				}
				return s;
			}
		}

		/// <summary>
		/// Same search against the short-name list prgvar.IdoadatNapTipusokRovid.
		/// </summary>
		public string TervFajtaRovidNev {
			get {
				string s = "";

				foreach (var k in prgvar.IdoadatNapTipusokRovid) {
					if (k.Kod == m_Record.tervfajta) {
						s = k.Nev;
						break;  // innen már nem megyünk tovább
					}
				}
				return s;
			}
		}

		public string TervTbKod {
			get {
				return m_Record.tervtbkod;
			}
			// Setting the code recomputes the cached name only while tervfajta is 6; under any
			// other fajta the name becomes empty even for a non-blank code.
			set {
				if (m_Record.tervtbkod == value)
					return;

				m_Record.tervtbkod = value;
				m_TervTbNev = m_Record.tervfajta == 6 ? string.IsNullOrWhiteSpace(m_Record.tervtbkod) ? string.Empty : dbclient.IdokodNev(m_Record.tervtbkod) : string.Empty;
				FirePropertyChanged(nameof(TervTbKod));
				FirePropertyChanged(nameof(TervTbNev));
				FirePropertyChanged(nameof(TervTbNevBeker));
				FirePropertyChanged(nameof(TervKiesSzabtipHint));
			}
		}

		/// <summary>
		/// Fajta 4 and 5 always show 0; otherwise tenyora minus tervora, e.g. 10 - 8 = 2 or 6 - 8 =
		/// -2, and null if either hour value is null.
		/// </summary>
		public decimal? Kulonbseg {
			get {
				if (m_Record.tenyfajta == 4 || m_Record.tenyfajta == 5)
					return (decimal)0;
				else
					return m_Record.tenyora - m_Record.tervora;
			}
		}

		/// <summary>
		/// Sum of potlek_ora over the loaded rows; 0 for an empty or null list.
		/// </summary>
		public decimal Potlekora {
			get {
				if (m_Potlekok == null)
					return 0;
				else
					return m_Potlekok.Select(p => p.potlek_ora).Sum();
			}
		}

		/// <summary>
		/// Potlekok is a plain List, so adding or removing rows raises nothing; callers that change
		/// it call this to refresh the Potlekora display.
		/// </summary>
		public void PotlekoraSzamol() {
			FirePropertyChanged(nameof(Potlekora));
		}

		public decimal? Tervora {
			get {
				return m_Record.tervora;
			}
			// Every real change reruns OraChange, so Tulmunka and the Allasido fields follow the
			// current hours.
			set {
				if (m_Record.tervora == value)
					return;

				m_Record.tervora = value;
				FirePropertyChanged(nameof(Tervora));
				FirePropertyChanged(nameof(Kulonbseg));
				FirePropertyChanged(nameof(TervOraSzovegRovid));

				OraChange();
			}
		}

		/// <summary>
		/// Blank for null or zero, otherwise "#0.##" in the current culture: 7.50 shows as 7.5 and
		/// 8.00 as 8.
		/// </summary>
		public string TervOraSzovegRovid {
			get {
				if (m_Record.tervora != null && m_Record.tervora != 0) {

					decimal d = m_Record.tervora.Value;
					return d.ToString("#0.##");
				}

				return "";
			}
		}

		public string TervTbNev {
			get {
				return m_TervTbNev;
			}
			// Reverse of TervTbKod: a non-blank name is turned into a code with IdokodAzon, while
			// a blank name leaves the stored code as it was.
			set {
				if (m_TervTbNev == value)
					return;

				m_TervTbNev = value;
				if (!string.IsNullOrWhiteSpace(m_TervTbNev))
					m_Record.tervtbkod = dbclient.IdokodAzon(m_TervTbNev);
				FirePropertyChanged(nameof(TervTbNev));
				FirePropertyChanged(nameof(TervTbKod));
				FirePropertyChanged(nameof(TervKiesSzabtipHint));
			}
		}

		/// <summary>
		/// True while no time code is stored, whatever the fajta.
		/// </summary>
		public bool TervTbNevBeker {
			get {
				return string.IsNullOrWhiteSpace(m_Record.tervtbkod);
			}
		}

		/// <summary>
		/// Time code input applies only to fajta 6.
		/// </summary>
		public bool TervTbBeker {
			get {
				return m_Record.tervfajta == 6;
			}
		}

		/// <summary>
		/// TervSzovegFajta is re-announced as well because the code "04" under fajta 4 turns it
		/// into 44.
		/// </summary>
		public string TervSzabtipKod {
			get {
				return m_Record.tervszabtipkod;
			}
			set {
				if (m_Record.tervszabtipkod == value)
					return;

				m_Record.tervszabtipkod = value;
				m_TervSzabtipNev = m_Record.tervfajta == 4 ? string.IsNullOrWhiteSpace(m_Record.tervszabtipkod) ? string.Empty : dbclient.SzabtipNev(m_Record.tervszabtipkod) : string.Empty;
				FirePropertyChanged(nameof(TervSzabtipKod));
				FirePropertyChanged(nameof(TervSzabtipNev));
				FirePropertyChanged(nameof(TervSzabtipNevBeker));
				FirePropertyChanged(nameof(TervKiesSzabtipHint));
				FirePropertyChanged(nameof(TervSzovegFajta));
			}
		}

		/// <summary>
		/// Gives the cached name of the companion code that belongs to the current fajta, or null
		/// for a fajta with none.
		/// </summary>
		public string TervKiesSzabtipHint {
			get {
				if (TervFajta == 4)
					return m_TervSzabtipNev;
				else if (TervFajta == 6)
					return m_TervTbNev;
				else if (TervFajta == 5)
					return m_TervFiztavNev;
				else
					return null;
			}
		}

		public string TervSzabtipNev {
			get {
				return m_TervSzabtipNev;
			}
			// A non-blank name is turned into a code with SzabtipAzon; a blank one leaves the
			// stored code unchanged.
			set {
				if (m_TervSzabtipNev == value)
					return;

				m_TervSzabtipNev = value;
				if (!string.IsNullOrWhiteSpace(m_TervSzabtipNev))
					m_Record.tervszabtipkod = dbclient.SzabtipAzon(m_TervSzabtipNev);
				FirePropertyChanged(nameof(TervSzabtipNev));
				FirePropertyChanged(nameof(TervSzabtipKod));
				FirePropertyChanged(nameof(TervKiesSzabtipHint));
			}
		}

		public bool TervSzabtipNevBeker {
			get {
				return string.IsNullOrWhiteSpace(m_Record.tervszabtipkod);
			}
		}

		/// <summary>
		/// szabtip input applies only to fajta 4.
		/// </summary>
		public bool TervSzabtipBeker {
			get {
				return m_Record.tervfajta == 4;
			}
		}

		public string TervFiztav {
			get {
				return m_Record.tervfiztav;
			}
			set {
				if (m_Record.tervfiztav == value)
					return;

				m_Record.tervfiztav = value;
				// The cached name is filled only while tervfajta is 5.
				m_TervFiztavNev = m_Record.tervfajta == 5 ? string.IsNullOrWhiteSpace(m_Record.tervfiztav) ? string.Empty : dbclient.FiztavNev(m_Record.tervfiztav) : string.Empty;
				FirePropertyChanged(nameof(TervFiztav));
				FirePropertyChanged(nameof(TervFiztavNev));
				FirePropertyChanged(nameof(TervFiztavNevBeker));
				FirePropertyChanged(nameof(TervKiesSzabtipHint));
			}
		}

		public string TervFiztavNev {
			get {
				return m_TervFiztavNev;
			}
			set {
				if (m_TervFiztavNev == value)
					return;

				// A non-blank name is turned into a code with FiztavAzon; a blank one leaves the
				// stored code unchanged.
				m_TervFiztavNev = value;
				if (!string.IsNullOrWhiteSpace(m_TervFiztavNev))
					m_Record.tervfiztav = dbclient.FiztavAzon(m_TervFiztavNev);
				FirePropertyChanged(nameof(TervFiztavNev));
				FirePropertyChanged(nameof(TervFiztav));
				FirePropertyChanged(nameof(TervKiesSzabtipHint));
			}
		}

		public bool TervFiztavNevBeker {
			get {
				return string.IsNullOrWhiteSpace(m_Record.tervfiztav);
			}
		}

		/// <summary>
		/// fiztav input applies only to fajta 5.
		/// </summary>
		public bool TervFiztavBeker {
			get {
				return m_Record.tervfajta == 5;
			}
		}

		public short TenyFajta {
			get {
				return m_Record.tenyfajta.Value;
			}
			// Same shape as the TervFajta setter with extra resets, and likewise without an
			// equality check.
			set {
				m_Record.tenyfajta = value;
				if (m_InEditMode) {
					if (m_Record.tenyfajta != 6) {
						TenyTbKod = string.Empty;
					}
					if (m_Record.tenyfajta != 4) {
						TenySzabtipKod = string.Empty;
					}
					if (m_Record.tenyfajta != 5) {
						TenyFiztav = string.Empty;
					}
					// A zero Tenyora gets the default hetiora / 5. Unlike TervFajta, a non-zero
					// value is left alone without a direct OraChange call.
					if (m_Record.tenyfajta == 0 || m_Record.tenyfajta == 4 || m_Record.tenyfajta == 5 || m_Record.tenyfajta == 11 || m_Record.tenyfajta == 12) {
						if (Tenyora == (decimal)0)
							Tenyora = ((decimal)m_hetiora / 5);
					} else {
						Tenyora = 0;
					}
					// Any fajta other than 0, 11 and 12 zeroes Tulmunka, the overtime, Allasido
					// and Hianyzas fields and empties the potlek list in place; Potlekora is
					// re-announced below.
					if (m_Record.tenyfajta != 0 && m_Record.tenyfajta != 11 && m_Record.tenyfajta != 12) {
						Tulmunka = 0;
						Tulora100 = 0;
						Tulora50 = 0;
						Allasido = 0;
						Allasido0 = 0;
						AllasidoEgy = 0;
						Hianyzas = 0;
						Potlekok.Clear();
					}
					// The zeroing above also wipes what OraChange produced, so for teny fajta 1
					// and 2 on a day whose tervfajta is 0, 11 or 12 it is rerun. Trace: with
					// tervora 8 and Tenyora non-zero, setting fajta 1 makes Tenyora 0 and
					// OraChange puts a shortfall of 8 into an Allasido field, the block above
					// resets it to 0, and this call puts 8 back into the field chosen by
					// CegAltPar.Allasido.
					if (m_Record.tervfajta == 0 || m_Record.tervfajta == 11 || m_Record.tervfajta == 12)
						if (m_Record.tenyfajta == 2 || m_Record.tenyfajta == 1)
							OraChange();
				}

				FirePropertyChanged(nameof(TenyFajta));
				FirePropertyChanged(nameof(TenySzovegFajta));

				FirePropertyChanged(nameof(TenyFajtaNev));
				FirePropertyChanged(nameof(TenyFajtaRovidNev));
				FirePropertyChanged(nameof(FejlecFajta));
				FirePropertyChanged(nameof(TenyTbBeker));
				FirePropertyChanged(nameof(TenySzabtipBeker));
				FirePropertyChanged(nameof(TenyFiztavBeker));
				FirePropertyChanged(nameof(TenyTbKod));
				FirePropertyChanged(nameof(TenyTbNev));
				FirePropertyChanged(nameof(TenySzabtipKod));
				FirePropertyChanged(nameof(TenySzabtipNev));
				FirePropertyChanged(nameof(TenyFiztav));
				FirePropertyChanged(nameof(TenyFiztavNev));
				FirePropertyChanged(nameof(TenyKiesSzabtipHint));
				FirePropertyChanged(nameof(Potlekora));
				FirePropertyChanged(nameof(OraBeker));
			}
		}

		/// <summary>
		/// Teny counterpart of TervOraBeker.
		/// </summary>
		public bool OraBeker {
			get {
				return m_Record.tenyfajta == 0 || m_Record.tenyfajta == 4 || m_Record.tenyfajta == 5 || m_Record.tenyfajta == 11 || m_Record.tenyfajta == 12;
			}
		}

		public string TenyFajtaNev {
			get {
				string s = "";

				foreach (var k in prgvar.IdoadatNapTipusok) {
					if (k.Kod == m_Record.tenyfajta) {
						s = k.Nev;
						break;  // innen már nem megyünk tovább
					}
				}
				return s;
			}
		}

		public string TenyFajtaRovidNev {
			get {
				string s = "";

				foreach (var k in prgvar.IdoadatNapTipusokRovid) {
					if (k.Kod == m_Record.tenyfajta) {
						s = k.Nev;
						break;  // innen már nem megyünk tovább
					}
				}
				return s;
			}
		}

		public decimal? Tenyora {
			get {
				return m_Record.tenyora;
			}
			// Like Tervora, every real change reruns OraChange.
			set {
				if (m_Record.tenyora == value)
					return;

				m_Record.tenyora = value;
				FirePropertyChanged(nameof(Tenyora));
				FirePropertyChanged(nameof(Kulonbseg));
				FirePropertyChanged(nameof(OraSzovegRovid));

				OraChange();
			}
		}

		/// <summary>
		/// Same blank-or-"#0.##" rule as TervOraSzovegRovid, applied to tenyora.
		/// </summary>
		public string OraSzovegRovid {
			get {
				if (m_Record.tenyora != null && m_Record.tenyora != 0) {
					decimal d = m_Record.tenyora.Value;
					return d.ToString("#0.##");
				}

				return "";
			}
		}

		public string TenyTbKod {
			get {
				return m_Record.tenytbkod;
			}
			// The cached name is filled only while tenyfajta is 6.
			set {
				if (m_Record.tenytbkod == value)
					return;

				m_Record.tenytbkod = value;    // melóidő kód
				m_TenyTbNev = m_Record.tenyfajta == 6 ? string.IsNullOrWhiteSpace(m_Record.tenytbkod) ? string.Empty : dbclient.IdokodNev(m_Record.tenytbkod) : string.Empty;

				FirePropertyChanged(nameof(TenyTbKod));
				FirePropertyChanged(nameof(TenyTbNev));
				FirePropertyChanged(nameof(TenyTbNevBeker));
				FirePropertyChanged(nameof(TenyKiesSzabtipHint));
			}
		}

		/// <summary>
		/// Teny counterpart of TervKiesSzabtipHint.
		/// </summary>
		public string TenyKiesSzabtipHint {
			get {
				if (TenyFajta == 4)
					return m_TenySzabtipNev;
				else if (TenyFajta == 6)
					return m_TenyTbNev;
				else if (TenyFajta == 5)
					return m_TenyFiztavNev;
				else
					return null;
			}
		}

		public string TenyTbNev {
			get {
				return m_TenyTbNev;
			}
			// A non-blank name is turned into a code with IdokodAzon; a blank one leaves the
			// stored code unchanged.
			set {
				if (m_TenyTbNev == value)
					return;

				m_TenyTbNev = value;
				if (!string.IsNullOrWhiteSpace(m_TenyTbNev))
					m_Record.tenytbkod = dbclient.IdokodAzon(m_TenyTbNev);  // melóidő kód
				FirePropertyChanged(nameof(TenyTbNev));
				FirePropertyChanged(nameof(TenyTbKod));
				FirePropertyChanged(nameof(TenyKiesSzabtipHint));
			}
		}

		public bool TenyTbNevBeker {
			get {
				return string.IsNullOrWhiteSpace(m_Record.tenytbkod);
			}

		}

		public bool TenyTbBeker {
			get {
				return m_Record.tenyfajta == 6;
			}
		}

		/// <summary>
		/// TenySzovegFajta is re-announced because the code "04" under fajta 4 turns it into 44.
		/// </summary>
		public string TenySzabtipKod {
			get {
				return m_Record.tenyszabtipkod;
			}
			set {
				if (m_Record.tenyszabtipkod == value)
					return;

				m_Record.tenyszabtipkod = value;  // szabadság típus kód
				m_TenySzabtipNev = m_Record.tenyfajta == 4 ? string.IsNullOrWhiteSpace(m_Record.tenyszabtipkod) ? string.Empty : dbclient.SzabtipNev(m_Record.tenyszabtipkod) : string.Empty;
				FirePropertyChanged(nameof(TenySzabtipKod));
				FirePropertyChanged(nameof(TenySzabtipNev));
				FirePropertyChanged(nameof(TenySzabtipNevBeker));
				FirePropertyChanged(nameof(TenyKiesSzabtipHint));
				FirePropertyChanged(nameof(TenySzovegFajta));
			}
		}

		/// <summary>
		/// A non-blank name is turned into a code with SzabtipAzon; a blank one leaves the stored
		/// code unchanged.
		/// </summary>
		public string TenySzabtipNev {
			get {
				return m_TenySzabtipNev;
			}
			set {
				if (m_TenySzabtipNev == value)
					return;

				m_TenySzabtipNev = value;
				if (!string.IsNullOrWhiteSpace(m_TenySzabtipNev))
					m_Record.tenyszabtipkod = dbclient.SzabtipAzon(m_TenySzabtipNev);  // szabadság típus kód
				FirePropertyChanged(nameof(TenySzabtipNev));
				FirePropertyChanged(nameof(TenySzabtipKod));
				FirePropertyChanged(nameof(TenyKiesSzabtipHint));
			}
		}

		public bool TenySzabtipNevBeker {
			get {
				return string.IsNullOrWhiteSpace(m_Record.tenyszabtipkod);
			}
		}

		public bool TenySzabtipBeker {
			get {
				return m_Record.tenyfajta == 4;
			}

		}

		/// <summary>
		/// The cached name is filled only while tenyfajta is 5.
		/// </summary>
		public string TenyFiztav {
			get {
				return m_Record.tenyfiztav;
			}
			set {
				if (m_Record.tenyfiztav == value)
					return;

				m_Record.tenyfiztav = value;    // fízető távollét típus kód
				m_TenyFiztavNev = m_Record.tenyfajta == 5 ? string.IsNullOrWhiteSpace(m_Record.tenyfiztav) ? string.Empty : dbclient.FiztavNev(m_Record.tenyfiztav) : string.Empty;
				FirePropertyChanged(nameof(TenyFiztav));
				FirePropertyChanged(nameof(TenyFiztavNev));
				FirePropertyChanged(nameof(TenyFiztavNevBeker));
				FirePropertyChanged(nameof(TenyKiesSzabtipHint));
			}
		}

		/// <summary>
		/// A non-blank name is turned into a code with FiztavAzon; a blank one leaves the stored
		/// code unchanged.
		/// </summary>
		public string TenyFiztavNev {
			get {
				return m_TenyFiztavNev;
			}
			set {
				if (m_TenyFiztavNev == value)
					return;

				m_TenyFiztavNev = value;
				if (!string.IsNullOrWhiteSpace(m_TenyFiztavNev))
					m_Record.tenyfiztav = dbclient.FiztavAzon(m_TenyFiztavNev);  // fízető távollét típus kód
				FirePropertyChanged(nameof(TenyFiztavNev));
				FirePropertyChanged(nameof(TenyFiztav));
				FirePropertyChanged(nameof(TenyKiesSzabtipHint));
			}
		}

		public bool TenyFiztavNevBeker {
			get {
				return string.IsNullOrWhiteSpace(m_Record.tenyfiztav);
			}
		}

		public bool TenyFiztavBeker {
			get {
				return m_Record.tenyfajta == 5;
			}

		}

		/// <summary>
		/// Day of the month of datum, 1 to 31.
		/// </summary>
		public int NapSorsz {
			get {
				return m_Record.datum.Day;
			}
		}

		/// <summary>
		/// Selection feeds FejlecFajta, so that is re-announced as well.
		/// </summary>
		public bool Selected {
			get {
				return m_Selected;
			}
			set {
				if (m_Selected == value)
					return;

				m_Selected = value;
				FirePropertyChanged(nameof(Selected));
				FirePropertyChanged(nameof(FejlecFajta));
			}
		}

		/// <summary>
		/// Selection overrides everything with FejlecFajtak.Kijelolt; otherwise fajta 4 with
		/// szabtip code "04" maps to 44 and every other case returns tenyfajta itself.
		/// </summary>
		public short FejlecFajta {
			get {
				if (m_Selected)
					return (short)FejlecFajtak.Kijelolt;
				else {
					if (m_Record.tenyfajta == 4 && m_Record.tenyszabtipkod == "04")
						return 44;
					else
						return m_Record.tenyfajta.Value;
				}
			}
		}

		/// <summary>
		/// Same mapping as FejlecFajta without the selection override.
		/// </summary>
		public short TenySzovegFajta {
			get {
				if (m_Record.tenyfajta == 4 && m_Record.tenyszabtipkod == "04")
					return 44;
				else
					return m_Record.tenyfajta.Value;
			}
		}

		/// <summary>
		/// Terv counterpart of TenySzovegFajta.
		/// </summary>
		public short TervSzovegFajta {
			get {
				if (m_Record.tervfajta == 4 && m_Record.tervszabtipkod == "04")
					return 44;
				else
					return m_Record.tervfajta;
			}
		}

		public short TbNaptarNapTipus {
			get {
				return m_TbNaptarNaptipus;
			}
		}

		/// <summary>
		/// The overtime, Allasido and Hianyzas setters only store and notify; OraChange and
		/// TenyFajta write through them, so unchanged values raise nothing.
		/// </summary>
		public decimal? Tulora100 {
			get {
				return m_Record.tulora100;
			}
			set {
				if (m_Record.tulora100 == value)
					return;

				m_Record.tulora100 = value;
				FirePropertyChanged(nameof(Tulora100));
			}
		}

		public decimal? Tulora50 {
			get {
				return m_Record.tulora50;
			}
			set {
				if (m_Record.tulora50 == value)
					return;

				m_Record.tulora50 = value;
				FirePropertyChanged(nameof(Tulora50));
			}
		}

		public decimal? Tulmunka {
			get {
				return m_Record.tulmunka;
			}
			set {
				if (m_Record.tulmunka == value)
					return;

				m_Record.tulmunka = value;
				FirePropertyChanged(nameof(Tulmunka));
			}
		}

		public decimal? Allasido0 {
			get {
				return m_Record.allasido0;
			}
			set {
				if (m_Record.allasido0 == value)
					return;

				m_Record.allasido0 = value;
				FirePropertyChanged(nameof(Allasido0));
			}
		}

		public decimal? AllasidoEgy {
			get {
				return m_Record.allasidoegy;
			}
			set {
				if (m_Record.allasidoegy == value)
					return;

				m_Record.allasidoegy = value;
				FirePropertyChanged(nameof(AllasidoEgy));
			}
		}

		public decimal? Allasido {
			get {
				return m_Record.allasidonormal;
			}
			set {
				if (m_Record.allasidonormal == value)
					return;

				m_Record.allasidonormal = value;
				FirePropertyChanged(nameof(Allasido));
			}
		}

		public decimal? Hianyzas {
			get {
				return m_Record.hianyzas;
			}
			set {
				if (m_Record.hianyzas == value)
					return;

				m_Record.hianyzas = value;
				FirePropertyChanged(nameof(Hianyzas));
			}
		}

		/// <summary>
		/// The public setter changes the mode without taking or dropping a snapshot, unlike
		/// BeginEdit, EndEdit and CancelEdit.
		/// </summary>
		public bool InEditMode {
			get {
				return m_InEditMode;
			}
			set {
				if (m_InEditMode == value)
					return;

				m_InEditMode = value;
				FirePropertyChanged(nameof(InEditMode));
			}
		}

		/// <summary>
		/// Static pass-through to the global prgvar.IdoadatNapTipusok list.
		/// </summary>
		public static System.Collections.ObjectModel.ObservableCollection<KodTablaClass> IdoadatNapTipusok { 
			get {
				return prgvar.IdoadatNapTipusok;
			} 
		}

		/// <summary>
		/// Returns the live list; callers that modify it should then call PotlekoraSzamol.
		/// </summary>
		public List<Idopotlek> Potlekok {
			get {
				return m_Potlekok;
			}
		}

		/// <summary>
		/// Copies the row's stored fields into m_Cache; potlek rows aren't part of the snapshot, so
		/// CancelEdit reloads them instead. A second call replaces the snapshot, and since
		/// m_InEditMode is set directly, no InEditMode notification is raised here.
		/// </summary>
		public override void BeginEdit() {
			m_Cache = new Idoadat {
				dolg_alk_id = m_Record.dolg_alk_id,
				datum = m_Record.datum,
				idotipus = m_Record.idotipus,
				tervfajta = m_Record.tervfajta,
				tervora = m_Record.tervora,
				tervszabtipkod = m_Record.tervszabtipkod,
				tervtbkod = m_Record.tervtbkod,
				tenyfajta = m_Record.tenyfajta,
				tenyora = m_Record.tenyora,
				tenyszabtipkod = m_Record.tenyszabtipkod,
				tenytbkod = m_Record.tenytbkod,
				tulora100 = m_Record.tulora100,
				tulora50 = m_Record.tulora50,
				tulmunka = m_Record.tulmunka,
				allasidonormal = m_Record.allasidonormal,
				vasarnapipotlek = m_Record.vasarnapipotlek,
				potlek100 = m_Record.potlek100,
				potlek50 = m_Record.potlek50,
				tervfiztav = m_Record.tervfiztav,
				tenyfiztav = m_Record.tenyfiztav,
				hianyzas = m_Record.hianyzas,
				allasido0 = m_Record.allasido0,
				allasidoegy = m_Record.allasidoegy
			};

			m_InEditMode = true;
		}

		/// <summary>
		/// The snapshot's values are copied back into the record, so callers holding the Record
		/// reference see the restored values. Calling this without a prior BeginEdit does nothing.
		/// </summary>
		public override void CancelEdit() {
			if (m_Cache == null)
				return;
			m_Record.dolg_alk_id = m_Cache.dolg_alk_id;
			m_Record.datum = m_Cache.datum;
			m_Record.idotipus = m_Cache.idotipus;
			m_Record.tervfajta = m_Cache.tervfajta;
			m_Record.tervora = m_Cache.tervora;
			m_Record.tervszabtipkod = m_Cache.tervszabtipkod;
			m_Record.tervtbkod = m_Cache.tervtbkod;
			m_Record.tenyfajta = m_Cache.tenyfajta;
			m_Record.tenyora = m_Cache.tenyora;
			m_Record.tenyszabtipkod = m_Cache.tenyszabtipkod;
			m_Record.tenytbkod = m_Cache.tenytbkod;
			m_Record.tulora100 = m_Cache.tulora100;
			m_Record.tulora50 = m_Cache.tulora50;
			m_Record.tulmunka = m_Cache.tulmunka;
			m_Record.allasidonormal = m_Cache.allasidonormal;
			m_Record.vasarnapipotlek = m_Cache.vasarnapipotlek;
			m_Record.potlek100 = m_Cache.potlek100;
			m_Record.potlek50 = m_Cache.potlek50;
			m_Record.tervfiztav = m_Cache.tervfiztav;
			m_Record.tenyfiztav = m_Cache.tenyfiztav;
			m_Record.hianyzas = m_Cache.hianyzas;
			m_Record.allasido0 = m_Cache.allasido0;
			m_Record.allasidoegy = m_Cache.allasidoegy;
			// Dropping the snapshot makes a second CancelEdit return early.
			m_Cache = null;

			// Cached names are rebuilt from the restored codes with the constructors'
			// fajta-dependent rule; the backing fields are written directly, so the name setters'
			// code lookups don't run.
			m_TenyTbNev = m_Record.tenyfajta == 6 ? string.IsNullOrWhiteSpace(m_Record.tenytbkod) ? string.Empty : dbclient.IdokodNev(m_Record.tenytbkod) : string.Empty;  // időkód név
			m_TenySzabtipNev = m_Record.tenyfajta == 4 ? string.IsNullOrWhiteSpace(m_Record.tenyszabtipkod) ? string.Empty : dbclient.SzabtipNev(m_Record.tenyszabtipkod) : string.Empty;
			m_TenyFiztavNev = m_Record.tenyfajta == 5 ? string.IsNullOrWhiteSpace(m_Record.tenyfiztav) ? string.Empty : dbclient.FiztavNev(m_Record.tenyfiztav) : string.Empty; // Ft Távollét név
			m_TervTbNev = m_Record.tervfajta == 6 ? string.IsNullOrWhiteSpace(m_Record.tervtbkod) ? string.Empty : dbclient.IdokodNev(m_Record.tervtbkod) : string.Empty; // előtervezett id kód név
			m_TervSzabtipNev = m_Record.tervfajta == 4 ? string.IsNullOrWhiteSpace(m_Record.tervszabtipkod) ? string.Empty : dbclient.SzabtipNev(m_Record.tervszabtipkod) : string.Empty;
			m_TervFiztavNev = m_Record.tervfajta == 5 ? string.IsNullOrWhiteSpace(m_Record.tervfiztav) ? string.Empty : dbclient.FiztavNev(m_Record.tervfiztav) : string.Empty; // előtervezett Ft Távollét név
			m_InEditMode = false;

			// The old list is emptied before being replaced, so anyone still holding it from
			// Potlekok sees it cleared; the fresh list from the provider discards changes to
			// potlek rows.
			m_Potlekok.Clear();
			m_Potlekok = dbclient.GetIdopotlekForDolgAlkDatum(m_Record.dolg_alk_id, m_Record.datum);

			// The restore bypassed every setter, so nearly every bound property is re-announced
			// here.
			FirePropertyChanged(nameof(Datum));

			FirePropertyChanged(nameof(TervFajta));
			FirePropertyChanged(nameof(TervSzovegFajta));
			FirePropertyChanged(nameof(TervFajtaNev));
			FirePropertyChanged(nameof(TervFajtaRovidNev));
			FirePropertyChanged(nameof(TervTbBeker));
			FirePropertyChanged(nameof(TervSzabtipBeker));
			FirePropertyChanged(nameof(TervFiztavBeker));
			FirePropertyChanged(nameof(TervTbKod));
			FirePropertyChanged(nameof(TervTbNev));
			FirePropertyChanged(nameof(TervSzabtipKod));
			FirePropertyChanged(nameof(TervSzabtipNev));
			FirePropertyChanged(nameof(TervFiztav));
			FirePropertyChanged(nameof(TervFiztavNev));
			FirePropertyChanged(nameof(Tervora));
			FirePropertyChanged(nameof(OraSzovegRovid));
			FirePropertyChanged(nameof(TervOraSzovegRovid));
			FirePropertyChanged(nameof(Kulonbseg));
			FirePropertyChanged(nameof(Potlekora));

			FirePropertyChanged(nameof(TenyFajta));
			FirePropertyChanged(nameof(TenyFajtaNev));
			FirePropertyChanged(nameof(TenyFajtaRovidNev));
			FirePropertyChanged(nameof(TenySzovegFajta));
			FirePropertyChanged(nameof(FejlecFajta));
			FirePropertyChanged(nameof(TenyTbBeker));
			FirePropertyChanged(nameof(TenySzabtipBeker));
			FirePropertyChanged(nameof(TenyFiztavBeker));
			FirePropertyChanged(nameof(TenyTbKod));
			FirePropertyChanged(nameof(TenyTbNev));
			FirePropertyChanged(nameof(TenySzabtipKod));
			FirePropertyChanged(nameof(TenySzabtipNev));
			FirePropertyChanged(nameof(TenyFiztav));
			FirePropertyChanged(nameof(TenyFiztavNev));
			FirePropertyChanged(nameof(Tenyora));
			FirePropertyChanged(nameof(Tulora100));
			FirePropertyChanged(nameof(Tulora50));
			FirePropertyChanged(nameof(Tulmunka));
			FirePropertyChanged(nameof(Allasido));
			FirePropertyChanged(nameof(Allasido0));
			FirePropertyChanged(nameof(AllasidoEgy));
			FirePropertyChanged(nameof(Hianyzas));

			FirePropertyChanged(nameof(InEditMode));
			FirePropertyChanged(nameof(TervOraBeker));
			FirePropertyChanged(nameof(OraBeker));
		}

		/// <summary>
		/// Drops the snapshot and keeps the edited values in the row.
		/// </summary>
		public override void EndEdit() {
			m_Cache = null;
			m_InEditMode = false;

			// Names are assigned through the public setters so they notify; a non-blank name is
			// also turned back into a code by the Azon lookups, and a setter whose name is
			// unchanged returns early.
			TenyTbNev = m_Record.tenyfajta == 6 ? string.IsNullOrWhiteSpace(m_Record.tenytbkod) ? string.Empty : dbclient.IdokodNev(m_Record.tenytbkod) : string.Empty;
			TenySzabtipNev = m_Record.tenyfajta == 4 ? string.IsNullOrWhiteSpace(m_Record.tenyszabtipkod) ? string.Empty : dbclient.SzabtipNev(m_Record.tenyszabtipkod) : string.Empty;
			TenyFiztavNev = m_Record.tenyfajta == 5 ? string.IsNullOrWhiteSpace(m_Record.tenyfiztav) ? string.Empty : dbclient.FiztavNev(m_Record.tenyfiztav) : string.Empty;
			TervTbNev = m_Record.tervfajta == 6 ? string.IsNullOrWhiteSpace(m_Record.tervtbkod) ? string.Empty : dbclient.IdokodNev(m_Record.tervtbkod) : string.Empty;
			TervSzabtipNev = m_Record.tervfajta == 4 ? string.IsNullOrWhiteSpace(m_Record.tervszabtipkod) ? string.Empty : dbclient.SzabtipNev(m_Record.tervszabtipkod) : string.Empty;
			TervFiztavNev = m_Record.tervfajta == 5 ? string.IsNullOrWhiteSpace(m_Record.tervfiztav) ? string.Empty : dbclient.FiztavNev(m_Record.tervfiztav) : string.Empty;

			FirePropertyChanged(nameof(InEditMode));
		}

		/// <summary>
		/// IDataErrorInfo per-property error: null means valid, and property names IsValid(string)
		/// doesn't handle always give null.
		/// </summary>
		public string this[string propertyName] { get { return IsValid(propertyName); } }

		/// <summary>
		/// True only when none of the twelve companion code and name checks reports an error.
		/// </summary>
		public bool IsValid() {  // a button-hoz
			return String.IsNullOrEmpty(IsValid(nameof(TenyTbNev))) &&
				  String.IsNullOrEmpty(IsValid(nameof(TenyTbKod))) &&
				  String.IsNullOrEmpty(IsValid(nameof(TenySzabtipNev))) &&
				  String.IsNullOrEmpty(IsValid(nameof(TenySzabtipKod))) &&
				  String.IsNullOrEmpty(IsValid(nameof(TenyFiztavNev))) &&
				  String.IsNullOrEmpty(IsValid(nameof(TenyFiztav))) &&
				  String.IsNullOrEmpty(IsValid(nameof(TervTbNev))) &&
				  String.IsNullOrEmpty(IsValid(nameof(TervTbKod))) &&
				  String.IsNullOrEmpty(IsValid(nameof(TervSzabtipNev))) &&
				  String.IsNullOrEmpty(IsValid(nameof(TervSzabtipKod))) &&
				  String.IsNullOrEmpty(IsValid(nameof(TervFiztavNev))) &&
				  String.IsNullOrEmpty(IsValid(nameof(TervFiztav)));
		}

		/// <summary>
		/// Each field is required only when its side's fajta asks for it (6 time code, 4 szabtip, 5
		/// fiztav); the code and the name variant of a field give the same message.
		/// </summary>
		private string IsValid(string propertyName) {
			string result = null;

			switch (propertyName) {
				case nameof(TenyTbNev):
					if (string.IsNullOrWhiteSpace(TenyTbNev) && TenyFajta == 6) {
						result = "Az időkód kitöltése kötelező!";
					}
					break;
				case nameof(TenyTbKod):
					if (string.IsNullOrWhiteSpace(TenyTbKod) && TenyFajta == 6) {
						result = "Az időkód kitöltése kötelező!";
					}
					break;
				case nameof(TenySzabtipNev):
					if (TenyFajta == 4) {
						if (string.IsNullOrWhiteSpace(TenySzabtipNev)) {
							result = "A szabadság típus kitöltése kötelező!";
						} else {
							// The day-count check runs only when an available count was supplied.
							// The selected count is reduced by one while the code equals the one
							// loaded at construction: 3 selected days against 2 available pass
							// with the original code (3 - 1 = 2) but fail after switching to
							// another code.
							if (m_KivehetoSzabNapTeny != null) {
								int j = m_KijeloltNap;
								if (m_eredetitenyszabtipkod == TenySzabtipKod) {
									j--;
								}

								if (j > m_KivehetoSzabNapTeny) {
									result = "A kijelölt napok száma nagyobb, mint ebből a szabadság típusból kivehető napok száma!";
								}
							}
						}
					}
					break;
				// Same check keyed on the code property instead of the name.
				case nameof(TenySzabtipKod):
					if (TenyFajta == 4) {
						if (string.IsNullOrWhiteSpace(TenySzabtipKod)) {
							result = "A szabadság típus kitöltése kötelező!";
						} else {
							if (m_KivehetoSzabNapTeny != null) {
								int j = m_KijeloltNap;
								if (m_eredetitenyszabtipkod == TenySzabtipKod) {
									j--;
								}

								if (j > m_KivehetoSzabNapTeny) {
									result = "A kijelölt napok száma nagyobb, mint ebből a szabadság típusból kivehető napok száma!";
								}
							}
						}
					}
					break;
				case nameof(TenyFiztavNev):
					if (string.IsNullOrWhiteSpace(TenyFiztavNev) && TenyFajta == 5) {
						result = "A fizetett távollét típus kitöltése kötelező!";
					}
					break;
				case nameof(TenyFiztav):
					if (string.IsNullOrWhiteSpace(TenyFiztav) && TenyFajta == 5) {
						result = "A fizetett távollét típus kitöltése kötelező!";
					}
					break;
				case nameof(TervTbNev):
					if (string.IsNullOrWhiteSpace(TervTbNev) && TervFajta == 6) {
						result = "Az időkód kitöltése kötelező!";
					}
					break;
				case nameof(TervTbKod):
					if (string.IsNullOrWhiteSpace(TervTbKod) && TervFajta == 6) {
						result = "Az időkód kitöltése kötelező!";
					}
					break;
				// The terv side runs the same check with m_KivehetoSzabNapTerv and
				// m_eredetitervszabtipkod.
				case nameof(TervSzabtipNev):
					if (TervFajta == 4) {
						if (string.IsNullOrWhiteSpace(TervSzabtipNev)) {
							result = "A szabadság típus kitöltése kötelező!";
						} else {
							if (m_KivehetoSzabNapTerv != null) {
								int j = m_KijeloltNap;
								if (m_eredetitervszabtipkod == TervSzabtipKod) {
									j--;
								}

								if (j > m_KivehetoSzabNapTerv) {
									result = "A kijelölt napok száma nagyobb, mint ebből a szabadság típusból kivehető napok száma!";
								}
							}
						}
					}
					break;
				case nameof(TervSzabtipKod):
					if (TervFajta == 4) {
						if (string.IsNullOrWhiteSpace(TervSzabtipKod)) {
							result = "A szabadság típus kitöltése kötelező!";
						} else {
							if (m_KivehetoSzabNapTerv != null) {
								int j = m_KijeloltNap;
								if (m_eredetitervszabtipkod == TervSzabtipKod) {
									j--;
								}

								if (j > m_KivehetoSzabNapTerv) {
									result = "A kijelölt napok száma nagyobb, mint ebből a szabadság típusból kivehető napok száma!";
								}
							}
						}
					}
					break;
				case nameof(TervFiztavNev):
					if (string.IsNullOrWhiteSpace(TervFiztavNev) && TervFajta == 5) {
						result = "A fizetett távollét típus kitöltése kötelező!";
					}
					break;
				case nameof(TervFiztav):
					if (string.IsNullOrWhiteSpace(TervFiztav) && TervFajta == 5) {
						result = "A fizetett távollét típus kitöltése kötelező!";
					}
					break;
			}

			return result;
		}

		/// <summary>
		/// No object-level error is reported; all messages come through the indexer.
		/// </summary>
		public string Error {
			get {
				return null;
			}
		}

		/// <summary>
		/// Splits the difference between tenyora and tervora: a surplus goes to Tulmunka and a
		/// shortfall to one Allasido field. E.g. tervora 8 with tenyora 10 gives Tulmunka 2 and no
		/// shortfall, and tenyora 6 gives Tulmunka 0 and a shortfall of 2.
		/// </summary>
		public void OraChange() {
			decimal? tulmunka;
			decimal? allasido;

			tulmunka = 0;
			allasido = 0;

			// With either hour value null, the lifted comparison is false, so the else branch runs
			// and the shortfall is null.
			if (m_Record.tenyora >= m_Record.tervora) {
				tulmunka = m_Record.tenyora - m_Record.tervora;
				allasido = 0;   // allásido
			} else {
				allasido = m_Record.tervora - m_Record.tenyora;   // allasido
				tulmunka = 0;
			}
			Tulmunka = tulmunka;

			// For tervfajta 4, 5 and 6, OraChange sets all three Allasido fields to 0.
			if (m_Record.tervfajta == 4 || m_Record.tervfajta == 6 || m_Record.tervfajta == 5) {
				Allasido = 0;
				AllasidoEgy = 0;
				Allasido0 = 0;
			} else {
				// All three are zeroed first, so only the field chosen by
				// prgvar.CegAltPar.Allasido (0, 1 or 2) carries the shortfall; any other setting
				// leaves all three at 0.
				Allasido = 0;
				AllasidoEgy = 0;
				Allasido0 = 0;
				switch (prgvar.CegAltPar.Allasido) {
					case 0:
						Allasido = allasido;
						break;
					case 1:  // a 0 és egy is pénzbe számol
						Allasido0 = allasido;
						break;
					case 2:  // az egy pénzbe számol, a 0 nem
						AllasidoEgy = allasido;
						break;
				}
			}
		}
	}
}
