/*
 * Wraps a JogcimMegjegyze note row for editable data binding, exposing its year, code, modifier,
 * status, modification date and text as notifying properties. The modifier and status names are
 * looked up in two static lists shared by every instance. Both lists start empty, so the name
 * properties return null until the lists are assigned. BeginEdit snapshots seven fields,
 * CancelEdit copies them back onto the same record and notifies the bound properties, and EndEdit
 * discards the snapshot. The edit-mode flag changes only through its property, and the
 * required-text rule is enforced only while that flag is true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace berdotnet
{
    public class EditableJogcimMegjegyzesRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        private JogcimMegjegyze m_Record;
        private JogcimMegjegyze m_Cache;

        /// <summary>
        /// Static, so assigning Modositok affects all instances at once. Until then the list is
        /// empty and ModositoNev yields null.
        /// </summary>
        private static List<MegjegyzesModositoAdat> m_Modositok = new List<MegjegyzesModositoAdat>();
        private static List<KodTablaClass> m_Statuszok = new List<KodTablaClass>();

        private bool m_UjJogcimMegj = false;
        /// <summary>
        /// Gates validation. BeginEdit and EndEdit do not touch it, so callers must set InEditMode
        /// themselves.
        /// </summary>
        private bool m_InEditMode = false;

        private berdataprovider dbclient = null;

        #region Constructors

        /// <summary>
        /// Constructor for a new note: it fixes the year and code, starts statusz at 1 and marks
        /// the record as new.
        /// </summary>
        public EditableJogcimMegjegyzesRecord(berdataprovider DBClient, Int16 ev, string jogcimkod)
        {
            dbclient = DBClient;
            m_Record = new JogcimMegjegyze();
            m_Record.jogcimkod = jogcimkod;
            m_Record.ev = ev;
            m_Record.statusz = 1;
            m_InEditMode = false;
            m_UjJogcimMegj = true;
        }

        public EditableJogcimMegjegyzesRecord(berdataprovider DBClient, JogcimMegjegyze megj)
        {
            dbclient = DBClient;
            m_Record = megj;
            m_InEditMode = false;
            m_UjJogcimMegj = false;
        }

        #endregion

        #region Properties
        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                // There is no equality check, so setting the same value still raises a
                // notification.
                m_InEditMode = value;

                FirePropertyChanged("InEditMode");
            }
        }

        public JogcimMegjegyze Record => m_Record;

        public bool UjJogcimMegj
        {
            get { return m_UjJogcimMegj; }
            set
            {
                if (m_UjJogcimMegj == value) return;

                m_UjJogcimMegj = value;

                FirePropertyChanged("UjJogcimMegj");
            }
        }

        public Int16 Ev
        {
            get { return m_Record.ev; }
            set
            {
                if (m_Record.ev == value) return;

                m_Record.ev = value;

                FirePropertyChanged("Ev");
            }
        }

        public string Jogcimkod
        {
            get { return m_Record.jogcimkod; }
            set
            {
                if (m_Record.jogcimkod == value) return;

                m_Record.jogcimkod = value;

                FirePropertyChanged("Jogcimkod");
            }
        }

        public int MegjAzon => m_Record.megj_azon;

        public int Modosito
        {
            get { return m_Record.modosito; }
            set
            {
                if (m_Record.modosito == value) return;

                m_Record.modosito = value;

                FirePropertyChanged("Modosito");
                // The name is derived from the id, so both are notified.
                FirePropertyChanged("ModositoNev");
            }
        }

        public string ModositoNev 
        {
            get
            {
                // Takes the first entry whose ModositoAzon matches; with no match or an empty list
                // the result is null.
                return Modositok.Where(m => m.ModositoAzon == m_Record.modosito).Select(m => m.ModositoNev).FirstOrDefault();
            }
        }

        public static List<MegjegyzesModositoAdat> Modositok { get => m_Modositok; set => m_Modositok = value; }
        public static List<KodTablaClass> Statuszok { get => m_Statuszok; set => m_Statuszok = value; }

        public short Statusz
        {
            get { return m_Record.statusz; }
            set
            {
                if (m_Record.statusz == value) return;

                m_Record.statusz = value;

                FirePropertyChanged("Statusz");
                FirePropertyChanged("StatuszNev");
            }
        }

        public string StatuszNev
        {
            get
            {
                // Same lookup over the shared status list, matching Kod against statusz and giving
                // null when nothing matches.
                return Statuszok.Where(m => m.Kod == m_Record.statusz).Select(m => m.Nev).FirstOrDefault();
            }
        }

        public DateTime ModiDat
        {
            get { return m_Record.modidat; }
            set
            {
                if (m_Record.modidat == value) return;

                m_Record.modidat = value;

                FirePropertyChanged("ModiDat");
            }
        }

        public string Megjegyzes
        {
            get { return m_Record.megjegyzes; }
            set
            {
                if (m_Record.megjegyzes == value) return;

                m_Record.megjegyzes = value;

                FirePropertyChanged("Megjegyzes");
            }
        }

        #endregion

        #region IEditableObject Members

        public override void BeginEdit()
        {
            // Overwrites any existing snapshot on each call, so the restore point is always the
            // state at the most recent BeginEdit.
            m_Cache = new JogcimMegjegyze() { ev = m_Record.ev, jogcimkod = m_Record.jogcimkod, modidat = m_Record.modidat, megj_azon = m_Record.megj_azon, modosito = m_Record.modosito, megjegyzes = m_Record.megjegyzes, statusz = m_Record.statusz };
        }

        public override void CancelEdit()
        {
            // The snapshot's values are copied back, so Record returns the same instance after a
            // cancel.
            if (m_Cache == null) return;
            m_Record.ev = m_Cache.ev;
            m_Record.jogcimkod = m_Cache.jogcimkod;
            m_Record.modidat = m_Cache.modidat;
            // The id is restored too, though no MegjAzon notification is raised below.
            m_Record.megj_azon = m_Cache.megj_azon;
            m_Record.modosito = m_Cache.modosito;
            m_Record.megjegyzes = m_Cache.megjegyzes;
            m_Record.statusz = m_Cache.statusz;
            m_Cache = null;

            FirePropertyChanged("Megjegyzes");
            FirePropertyChanged("ModiDat");
            FirePropertyChanged("Statusz");
            FirePropertyChanged("StatuszNev");
            FirePropertyChanged("Modosito");
            FirePropertyChanged("ModositoNev");
            FirePropertyChanged("Jogcimkod");
            FirePropertyChanged("Ev");
        }

        public override void EndEdit()
        {
            m_Cache = null;
        }
        #endregion

        #region IDataErrorInfo Members
        /// <summary>
        /// Returns null for valid values, for any property other than Megjegyzes, and for
        /// everything while edit mode is off.
        /// </summary>
        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }

        public bool IsValid()
        {
            // Only the note text has a rule, so with edit mode off this returns true whatever the
            // text is.
            return (string.IsNullOrEmpty(IsValid(nameof(Megjegyzes))));
        }

        private string IsValid(String propertyName)
        {
            string msg = null;

            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case nameof(Megjegyzes):
                        // Whitespace-only text counts as missing, just like null or empty text.
                        if (string.IsNullOrWhiteSpace(Megjegyzes))
                        {
                            msg = $"A megjegyzést kötelező kitölteni!";
                        }
                        break;
                }
            }
            return msg;
        }

        /// <summary>
        /// No whole-object error is ever reported; only per-property messages are.
        /// </summary>
        public string Error => null;

        #endregion
    }
}
