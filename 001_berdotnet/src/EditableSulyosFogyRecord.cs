/*
 * Wraps one SulyosFogy record for editing in a bound view. Its properties read and write straight
 * through to the record and raise change notifications. BeginEdit snapshots every field so that
 * CancelEdit can put them back. The IDataErrorInfo indexer checks the start and end dates, but
 * only while InEditMode is true; turning that mode on runs IsValid, which raises the date
 * notifications again so bindings ask for errors. The first constructor builds a new record with
 * defaults and marks it new, which turns on the overlap check for the start date, while the second
 * wraps a given record as an existing one.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace berdotnet
{
    #region EditableSulyosFogyRecord
    /// <summary>
    /// Szerkeztheto szudelt (SulyosFogy) osztaly
    /// </summary>
    public class EditableSulyosFogyRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        #region Private mezok
        /// <summary>
        /// The record being edited. Every property below reads and writes it directly, so the
        /// object passed to the second constructor changes as edits are made.
        /// </summary>
        private SulyosFogy m_Record;
        /// <summary>
        /// Copy made by BeginEdit and cleared by CancelEdit and EndEdit; it is null outside an
        /// edit.
        /// </summary>
        private SulyosFogy m_Cache;
        /// <summary>
        /// True only for a record built by the first constructor. It decides whether the start date
        /// is checked with SulyosFogyIntben.
        /// </summary>
        private bool m_UjSulyosFogy;



        /// <summary>
        /// While this is false, the private IsValid returns null for every property, so no errors
        /// are shown.
        /// </summary>
        private bool m_InEditMode = false;

        /// <summary>
        /// Data provider, used here only by the date checks in IsValid.
        /// </summary>
        private berdataprovider dbclient = null;
        #endregion

        #region Konstruktorok
        /// <summary>
        /// 1. konstruktor - Uj SulyosFogy rekord a parameterben megadott dolgozohoz
        /// </summary>
        /// <param name="DBClient">Adatelerest vegzo objektum</param>

        /// <param name="DolgKod">Dolg_kod</param>
        public EditableSulyosFogyRecord(berdataprovider DBClient, int DolgKod)
        {
            dbclient = DBClient;

            m_Record = new SulyosFogy();

            m_Record.dolg_kod = DolgKod;
            // Defaults: the start is today and sfogy_idosz is 0, the first entry of
            // SulyosFogyHataly. sfogy_jar is on and the other two flags are off.
            m_Record.sfogy_tol = DateTime.Today;
            m_Record.sfogy_idosz = 0;
            m_InEditMode = false;
            m_UjSulyosFogy = true;

            m_Record.sfogy_jar = 1;
            m_Record.rehab_jar = 0;
            m_Record.potszab_jar = 0;
        }

        /// <summary>
        /// 2. konstruktor - A paraméterben megadott SulyosFogy rekord
        /// </summary>
        /// <param name="DBClient">Adatelerest vegzo objektum</param>

        /// <param name="sfogy">Érvényesített példány</param>
        public EditableSulyosFogyRecord(berdataprovider DBClient, SulyosFogy sfogy)
        {
            dbclient = DBClient;
            m_Record = sfogy;

            m_InEditMode = false;
            m_UjSulyosFogy = false;
        }
        #endregion


        /// <summary>
        /// Szerkesztési mód jelző property
        /// </summary>
        public bool InEditMode
        {
            get
            {
                return m_InEditMode;
            }
            set
            {
                m_InEditMode = value;
                // Only switching edit mode on runs validation. IsValid raises the date
                // notifications, so errors appear as soon as editing starts.
                if (m_InEditMode) IsValid();
                FirePropertyChanged("InEditMode");
            }
        }


        /// <summary>
        /// A kezelt SulyosFogy rekord
        /// </summary>
        public SulyosFogy Record
        {
            get
            {
                return m_Record;
            }
        }
        /// <summary>
        /// Code table shared by all instances; SulyosFogyIdoszakosNev maps sfogy_idosz to a display
        /// name through it.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_SulyosFogyHataly = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass() {Kod = 0, Nev = "Végleges"},
            new KodTablaClass() {Kod = 1, Nev = "Időszakos"},
        };
        public static ObservableCollection<KodTablaClass> SulyosFogyHataly
        {
            get
            {
                return m_SulyosFogyHataly;
            }
        }


        #region Properytk

        public bool UjSulyosFogy
        {
            get
            {
                return m_UjSulyosFogy;
            }
            set
            {
                if (m_UjSulyosFogy == value) return;
                m_UjSulyosFogy = value;
                FirePropertyChanged("UjSulyosFogy");
            }
        }
        public DateTime SulyosFogyTol
        {
            get
            {
                return m_Record.sfogy_tol;
            }
            set
            {
                if (m_Record.sfogy_tol == value) return;
                m_Record.sfogy_tol = value;
                FirePropertyChanged("SulyosFogyTol");
            }
        }
        public DateTime? SulyosFogyIg
        {
            get
            {
                return m_Record.sfogy_ig;
            }
            set
            {
                if (m_Record.sfogy_ig == value) return;
                m_Record.sfogy_ig = value;
                FirePropertyChanged("SulyosFogyIg");
            }
        }
        public short? SulyosFogyIdoszakos
        {
            get
            {
                return m_Record.sfogy_idosz;
            }
            set
            {
                if (m_Record.sfogy_idosz == value) return;
                m_Record.sfogy_idosz = value;
                FirePropertyChanged("SulyosFogyIdoszakos");
                // The display name is computed from sfogy_idosz, so it is notified together with
                // the code.
                FirePropertyChanged("SulyosFogyIdoszakosNev");
            }
        }
        public string SulyosFogyIdoszakosNev
        {
            get
            {
                // Linear search of the code table. For example, sfogy_idosz 1 matches the second
                // entry and returns its Nev, while null or a code missing from the table leaves
                // the empty string.
                string nev = "";
                foreach (KodTablaClass kodelem in m_SulyosFogyHataly)
                {
                    if (kodelem.Kod == m_Record.sfogy_idosz)
                    {
                        nev = kodelem.Nev;
                        break;
                    }
                }
                return nev;
            }
        }
        public string SulyosFogyOka
        {
            get
            {
                return m_Record.sfogy_oka;
            }
            set
            {
                if (m_Record.sfogy_oka == value) return;
                m_Record.sfogy_oka = value;
                FirePropertyChanged("SulyosFogyOka");
            }
        }
        public string SulyosFogyIgazolo
        {
            get
            {
                return m_Record.sfogy_igaz;
            }
            set
            {
                if (m_Record.sfogy_igaz == value) return;
                m_Record.sfogy_igaz = value;
                FirePropertyChanged("SulyosFogyIgazolo");
            }
        }
        public bool SulyosFogyJar
        {
            get
            {
                // Only a stored 1 reads as true; any other value, including 0, reads as false.
                return m_Record.sfogy_jar == 1;
            }
            set
            {
                // There is no equality check, so the notification fires even when the value does
                // not change.
                if (value)
                    m_Record.sfogy_jar = 1;
                else
                    m_Record.sfogy_jar = 0;
                FirePropertyChanged("SulyosFogyJar");
            }
        }
        public bool RehabJar
        {
            get
            {
                return m_Record.rehab_jar == 1;
            }
            set
            {
                if (value)
                    m_Record.rehab_jar = 1;
                else
                    m_Record.rehab_jar = 0;
                FirePropertyChanged("RehabJar");
            }
        }
        public bool PotszabJar
        {
            get
            {
                return m_Record.potszab_jar == 1;
            }
            set
            {
                if (value)
                    m_Record.potszab_jar = 1;
                else
                    m_Record.potszab_jar = 0;
                FirePropertyChanged("PotszabJar");
            }
        }

        #endregion

        #region IEditableObject membersNE

        /// <summary>
        /// Snapshot of every field so that CancelEdit can copy it back; a field added to
        /// SulyosFogy has to be added here and in CancelEdit too or it is not restored on cancel.
        /// </summary>
        public override void BeginEdit()
        {
            // Calling BeginEdit again before EndEdit or CancelEdit replaces the snapshot with the
            // current values.
            m_Cache = new SulyosFogy() {
                dolg_kod = m_Record.dolg_kod,
                sfogy_tol = m_Record.sfogy_tol,
                sfogy_ig = m_Record.sfogy_ig,
                sfogy_igaz = m_Record.sfogy_igaz,
                sfogy_idosz = m_Record.sfogy_idosz,
                sfogy_oka = m_Record.sfogy_oka,
                sfogy_jar = m_Record.sfogy_jar,
                rehab_jar = m_Record.rehab_jar,
                potszab_jar = m_Record.potszab_jar
            };
        }

        /// <summary>
        /// Reads m_Cache and then clears it, so BeginEdit must have run since the last EndEdit or
        /// CancelEdit.
        /// </summary>
        public override void CancelEdit()
        {
            // The snapshot values are copied back, so the Record property keeps returning the same
            // object.
            m_Record.dolg_kod = m_Cache.dolg_kod;
            m_Record.sfogy_tol = m_Cache.sfogy_tol;
            m_Record.sfogy_ig = m_Cache.sfogy_ig;
            m_Record.sfogy_igaz = m_Cache.sfogy_igaz;
            m_Record.sfogy_idosz = m_Cache.sfogy_idosz;
            m_Record.sfogy_oka = m_Cache.sfogy_oka;
            m_Record.sfogy_jar = m_Cache.sfogy_jar;
            m_Record.rehab_jar = m_Cache.rehab_jar;
            m_Record.potszab_jar = m_Cache.potszab_jar;
            m_Cache = null;
            // The notifications list the bound properties so that their bindings are refreshed.
            FirePropertyChanged("SulyosFogyTol");
            FirePropertyChanged("SulyosFogyIg");
            FirePropertyChanged("SulyosFogyIdoszakos");
            FirePropertyChanged("SulyosFogyOka");
            FirePropertyChanged("SulyosFogyIgazolo");
            FirePropertyChanged("SulyosFogyJar");
            FirePropertyChanged("RehabJar");
            FirePropertyChanged("PotszabJar");
            // InEditMode and UjSulyosFogy are outside the snapshot, so a cancel leaves them
            // unchanged.
            FirePropertyChanged("SulyosFogyIdoszakosNev");
        }

        public override void EndEdit()
        {
           

            // Committing only discards the snapshot, because the edits already live in m_Record.
            m_Cache = null;
        }
        #endregion

        #region IDataErrorInfo members

        /// <summary>
        /// Binding hook: returns the message from the private IsValid, or null when the property is
        /// valid, has no check, or edit mode is off.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                return IsValid(propertyName);
            }

        }

        /// <summary>
        /// Both dates are checked before the notifications fire. The result is true only when
        /// neither check yields a message.
        /// </summary>
        public bool IsValid()
        {
            bool ok = string.IsNullOrEmpty(IsValid("SulyosFogyTol")) &&
                      string.IsNullOrEmpty(IsValid("SulyosFogyIg"));

            FirePropertyChanged("SulyosFogyTol");
            FirePropertyChanged("SulyosFogyIg");

            return ok;
        }

        /// <summary>
        /// Returns an error message, or null when there is none. Only SulyosFogyTol and
        /// SulyosFogyIg have checks; any other name gets null.
        /// </summary>
        private string IsValid(string propertyName)
        {
            string hibauz = null;
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "SulyosFogyTol":
                        {
                            if (SulyosFogyTol == null)
                            {
                                hibauz = "A súlyos fogyatékosság kezdetét kötelező kitölteni!";
                            }

                            else if (UjSulyosFogy && dbclient.SulyosFogyIntben(m_Record.dolg_kod, SulyosFogyTol))
                            {
                                // The overlap check on the start date runs only for a new record;
                                // an existing record's start is not compared with stored intervals
                                // here.
                                hibauz = "Az érvényesség kezdete beleesik egy korábbi intervallumba";
                            }
                            else
                            {
                                // The end date is optional. When it is set, an end one day before
                                // the start gives the message below, while an end equal to the
                                // start passes.
                                if (SulyosFogyIg != null)
                                {
                                    if (SulyosFogyIg < SulyosFogyTol)
                                    {
                                        hibauz = "A súlyos fogyatékosság kezdete nem lehet későbbi, mint a súlyos fogyatékosság  vége!";
                                    }
                                }
                            }
                            break;
                        }
                    case "SulyosFogyIg":
                        // A null end date passes. When it is set and not before the start, the
                        // whole span is checked with SulyosFogyIntben for every record, new or
                        // existing.
                        if (SulyosFogyIg != null)
                        {
                            if (this.SulyosFogyIg < SulyosFogyTol)
                            {
                                hibauz = "A súlyos fogyatékosság vége nem lehet korábbi, mint a súlyos fogyatékosság kezdete!";
                            }
                            else
                            {

                                if (dbclient.SulyosFogyIntben(m_Record.dolg_kod, SulyosFogyTol, SulyosFogyIg.Value))
                                {
                                    hibauz = "Az érvényesség kezdete beleesik egy korábbi intervallumba";
                                }
                            }

                        }
                        break;
                }
            }
            return hibauz;
        }

        /// <summary>
        /// No object-level error is ever reported; every message comes through the indexer.
        /// </summary>
        public string Error
        {
            get
            {
                return null;
            }


        }
        #endregion
    }
    #endregion
}
