/*
 * Wraps a Tartosalla row for editing. New rows start today with tall_torolt 0 and the type taken
 * from prgvar.CegAltPar.Allasido. They are tied either to a given dolg_alk_id or to 0, while the
 * third constructor edits an existing Tartosalla in place. Properties write through to the wrapped
 * object and notify only on change, and TartosallasTipusNev looks up the type's name in
 * prgvar.Allasidok. BeginEdit, CancelEdit and EndEdit manage the Cache snapshot but never change
 * InEditMode. Validation compares only the two dates and reports errors only while InEditMode is
 * true.
 */
using System;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;

namespace berdotnet
{
    public class EditableTartosallasRecord : ModelBase, IEditableObject, IDataErrorInfo
             {
        private Tartosalla m_Record;
        private Tartosalla m_Cache;
        private bool m_UjTartosallas;
        private bool m_InEditMode = false;
        // Az adatbáziskapcsolat
        private berdataprovider dbclient = null;

        /// <summary>
        /// Applies the defaults for a new row and links it to the given DolgAlkId.
        /// </summary>
        public EditableTartosallasRecord(berdataprovider DBClient, int DolgAlkId)
        {
            dbclient = DBClient;
            m_Record = new Tartosalla();
            m_Record.dolg_alk_id = DolgAlkId;
            m_Record.tall_torolt = 0;
            m_Record.tall_naptol = DateTime.Today;
            m_InEditMode = false;
            m_UjTartosallas = true;
            m_Record.tall_tipus = prgvar.CegAltPar.Allasido;
        }

        /// <summary>
        /// Same defaults as the other new-row constructor, except that dolg_alk_id is set to 0.
        /// </summary>
        public EditableTartosallasRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new Tartosalla();
            m_Record.dolg_alk_id = 0;
            m_Record.tall_torolt = 0;
            m_Record.tall_naptol = DateTime.Today;
            m_InEditMode = false;
            m_UjTartosallas = true;
            m_Record.tall_tipus = prgvar.CegAltPar.Allasido;
        }

        /// <summary>
        /// Edits the passed instance directly; no defaults are applied and the row is marked as not
        /// new.
        /// </summary>
        public EditableTartosallasRecord(berdataprovider DBClient, Tartosalla tall) 
        {
            dbclient = DBClient;
            m_Record = tall;
            m_InEditMode = false;
            m_UjTartosallas = false;
        }

        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        public Tartosalla Record
        {
            get { return m_Record; }
        }

        public Tartosalla Cache
        {
            get { return m_Cache; }
        }

        public bool UjTartosallas
        {
            get { return m_UjTartosallas; }
            set
            {
                if (m_UjTartosallas == value)
                    return;
                m_UjTartosallas = value;
                FirePropertyChanged("UjTartosallas");
            }
        }

        public DateTime TartosallasNaptol
        {
            get { return m_Record.tall_naptol; }
            set
            {
                if (m_Record.tall_naptol == value)
                    return;
                m_Record.tall_naptol = value;
                FirePropertyChanged("TartosallasNaptol");
            }
        }

        public DateTime? TartosallasNapig
        {
            get { return m_Record.tall_napig; }
            set
            {
                if (m_Record.tall_napig == value)
                    return;
                m_Record.tall_napig = value;
                FirePropertyChanged("TartosallasNapig");
            }
        }

        /// <summary>
        /// Returns the collection held in prgvar.Allasidok; TartosallasTipusNev reads from it.
        /// </summary>
        public static ObservableCollection<KodTablaClass> Allasidok
        {
            get { return prgvar.Allasidok; }
        }

        /// <summary>
        /// Also notifies TartosallasTipusNev, which is derived from this value.
        /// </summary>
        public short? TartosallasTipus
        {
            get { return m_Record.tall_tipus; }
            set
            {
                if (m_Record.tall_tipus == value)
                    return;
                m_Record.tall_tipus = value;
                FirePropertyChanged("TartosallasTipus");
                FirePropertyChanged("TartosallasTipusNev");
            }
        }

        /// <summary>
        /// Returns the Nev of the first Allasidok entry whose Kod equals the type. It returns null
        /// when the type is null or has no matching entry. For example, a type of 2 with a Kod 2
        /// entry gives that entry's name, while a type with no entry gives null.
        /// </summary>
        public string TartosallasTipusNev
        {
            get { return Allasidok.Where(a => a.Kod == TartosallasTipus).Select(a => a.Nev).FirstOrDefault();}
        }

        public String TartosallasMegj
        {
            get { return m_Record.tall_megj; }
            set
            {
                if (m_Record.tall_megj == value)
                    return;
                m_Record.tall_megj = value;
                FirePropertyChanged("TartosallasMegj");
            }
        }

        #region IEditableObject Members

        /// <summary>
        /// Takes a fresh snapshot on every call. It does not switch InEditMode on, so the indexer
        /// and IsValid report errors only if a caller sets InEditMode to true.
        /// </summary>
        public override void BeginEdit()
        {
            m_Cache = new Tartosalla()
            {
                dolg_alk_id = m_Record.dolg_alk_id,
                tall_id = m_Record.tall_id,
                tall_naptol = m_Record.tall_naptol,
                tall_napig = m_Record.tall_napig,
                tall_megj = m_Record.tall_megj,
                tall_tipus = m_Record.tall_tipus,
                tall_torolt = m_Record.tall_torolt
            };
        }

        /// <summary>
        /// Does nothing when there is no snapshot, such as after EndEdit or a previous CancelEdit.
        /// Otherwise it copies all seven fields back into the same instance, clears the snapshot
        /// and re-notifies the edited properties.
        /// </summary>
        public override void CancelEdit()
        {
            if (m_Cache == null)
                return;
            m_Record.dolg_alk_id = m_Cache.dolg_alk_id;
            m_Record.tall_id = m_Cache.tall_id;
            m_Record.tall_naptol = m_Cache.tall_naptol;
            m_Record.tall_napig = m_Cache.tall_napig;
            m_Record.tall_megj = m_Cache.tall_megj;
            m_Record.tall_tipus = m_Cache.tall_tipus;
            m_Record.tall_torolt = m_Cache.tall_torolt;
            m_Cache = null;
            FirePropertyChanged("TartosallasNaptol");
            FirePropertyChanged("TartosallasNapig");
            FirePropertyChanged("TartosallasTipus");
            FirePropertyChanged("TartosallasMegj");
        }

        /// <summary>
        /// Keeps the edited values in Record and only drops the snapshot.
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;
        }

        #region IDataErrorInfo Members

        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }

        /// <summary>
        /// TartosallasTipus has no case in IsValid(string), so it never fails, and only the date
        /// order is actually checked. On failure all four properties are re-notified so each bound
        /// field refreshes its error.
        /// </summary>
        public bool IsValid() 
        {
           bool ret = (String.IsNullOrEmpty(IsValid("TartosallasNaptol")) &&
                    String.IsNullOrEmpty(IsValid("TartosallasNapig")) &&
                    String.IsNullOrEmpty(IsValid("TartosallasTipus")));
           if (!ret)
           {
               FirePropertyChanged("TartosallasNaptol");
               FirePropertyChanged("TartosallasNapig");
               FirePropertyChanged("TartosallasTipus");
               FirePropertyChanged("TartosallasMegj");
           }

           return ret;
        }
        /// <summary>
        /// Both cases use the same test, so a start after the end marks both dates. A null end date
        /// or equal start and end dates pass.
        /// </summary>
        private string IsValid(string propertyName)
        {
            string error = null;
            if (m_InEditMode)
            {
                 switch (propertyName)
                {
                    case "TartosallasNaptol":
                        if ((TartosallasNapig != null) && ((DateTime)TartosallasNapig < TartosallasNaptol))
                        {
                            error = "A tartós állásidő kezdete nem lehet későbbi, mint a tartós állásidő vége!";
                        }
                        
                        break;

                    case "TartosallasNapig":
                        if ((TartosallasNapig != null) && ((DateTime)TartosallasNapig < TartosallasNaptol))
                        {
                            error = "A tartós állásidő vége nem lehet korábbi, mint a tartós állásidő kezdete!";
                        }
                        break;

                }
            }
            return error;
        }
        #endregion
        #region IDataErrorInfo Members

        /// <summary>
        /// Always null; errors are reported only per property through the indexer.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        #endregion

        #endregion

    }
}
