/*
 * Wraps a JogviszMin record for one dolg_alk_id as a bindable, editable row and keeps a display
 * name next to the record's jogvisz_bjogvisz_kod code. Setting the code looks the name up with
 * dbclient.BJogviszNev. Setting a non-blank name looks the code up with dbclient.BjogviszKod.
 * Setting Tipus can overwrite the code with a fixed value, which then refreshes the name.
 * BeginEdit snapshots the four record fields, CancelEdit restores them and reloads the name, and
 * EndEdit drops the snapshot. Validation runs only while InEditMode is true. It covers ErvKezd
 * alone: for a new row, JogviszMinExists must not report the same start date.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;

namespace berdotnet {
    public class EditableJogviszMinRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        JogviszMin m_Record = null;
        JogviszMin m_Cache = null;
        bool m_UjJogviszMin = false;
        /// <summary>
        /// Changed only through the InEditMode setter, since BeginEdit and EndEdit leave it alone;
        /// while it is false, every validation returns no error.
        /// </summary>
        bool m_InEditMode = false;
        berdataprovider dbclient = null;
        /// <summary>
        /// Display name for the current code. The BjogviszKod setter, CancelEdit and the second
        /// constructor keep it in step, and it is empty while the code is blank.
        /// </summary>
        string m_BjogviszNev = "";

        /// <summary>
        /// Builds a new row for the given dolg_alk_id with tipus 0 and today as start date. tipus
        /// is written straight into the record, so the Tipus setter's code mapping does not run and
        /// the code keeps the record's default.
        /// </summary>
        public EditableJogviszMinRecord( berdataprovider DBClient, int DolgAlkId)
        {
            dbclient = DBClient;
            m_Record = new JogviszMin();
            m_Record.dolg_alk_id = DolgAlkId;
            m_Record.tipus = 0;
            m_Record.erv_kezd = DateTime.Today;
            m_InEditMode = false;
            m_UjJogviszMin = true;
            m_BjogviszNev = "";
        }

        public EditableJogviszMinRecord(berdataprovider DBClient, JogviszMin jvmin)
        {
            dbclient = DBClient;
            m_Record = jvmin;
            m_InEditMode = false;
            m_UjJogviszMin = false;
            // A blank code skips the provider lookup and leaves the name empty.
            m_BjogviszNev = string.IsNullOrWhiteSpace(m_Record.jogvisz_bjogvisz_kod) ? "" : dbclient.BJogviszNev(m_Record.jogvisz_bjogvisz_kod);
        }

        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
                // BjogviszNevBeker depends on the edit flag, so toggling the flag announces it as
                // well.
                FirePropertyChanged("BjogviszNevBeker");
            }
        }

        public JogviszMin Record { get { return m_Record; } }

        public JogviszMin Cache { get { return m_Cache; } }

        public string BjogviszKod
        {
            get { return m_Record.jogvisz_bjogvisz_kod; }
            set
            {
                if (m_Record.jogvisz_bjogvisz_kod == value) return;
                m_Record.jogvisz_bjogvisz_kod = value;
                // The name is looked up only after the new code is stored; a blank code clears the
                // name without calling the provider.
                m_BjogviszNev = string.IsNullOrWhiteSpace(m_Record.jogvisz_bjogvisz_kod) ? "" : dbclient.BJogviszNev(m_Record.jogvisz_bjogvisz_kod);
                FirePropertyChanged("BjogviszKod");
                FirePropertyChanged("BjogviszNev");
                FirePropertyChanged("BjogviszNevBeker");
                FirePropertyChanged("BjogviszNevGridbe");
            }
        }

        public string BjogviszNev
        {
            get { return m_BjogviszNev; }
            set
            {
                if (m_BjogviszNev == value) return;
                m_BjogviszNev = value;
                // Only a non-blank name is turned into a code; a blank name leaves the stored code
                // unchanged.
                if (!String.IsNullOrWhiteSpace(m_BjogviszNev)) m_Record.jogvisz_bjogvisz_kod = dbclient.BjogviszKod(m_BjogviszNev);
                FirePropertyChanged("BjogviszKod");
                FirePropertyChanged("BjogviszNev");
                FirePropertyChanged("BjogviszNevGridbe");
            }
        }

        public string BjogviszNevGridbe
        {
            // Joins code and name for grid display: code "1342" with name "X" gives "1342 - X",
            // and with both empty the result is " - ".
            get { return m_Record.jogvisz_bjogvisz_kod + " - " + m_BjogviszNev; }
        }

        public bool UjJogviszMin
        {
            get { return m_UjJogviszMin; }
            set
            {
                if (m_UjJogviszMin == value) return;
                m_UjJogviszMin = value;
                FirePropertyChanged("UjJogviszMin");
            }
        }

        public Int16 Tipus
        {
            get { return m_Record.tipus; }
            set
            {
                if (m_Record.tipus == value) return;
                m_Record.tipus = value;
                // Tipus 0 and 4 both map to "1341", 1 maps to "1342" and 3 to "1344"; any other
                // value leaves the code as it was. The assignment goes through the BjogviszKod
                // setter, so the name and grid text refresh too.
                switch (value)
                {
                    case 0:
                    case 4:
                        BjogviszKod = "1341";
                        break;
                    case 1:
                        BjogviszKod = "1342";
                        break;
                    case 3:
                        BjogviszKod = "1344";
                        break;
                }
                FirePropertyChanged("Tipus");
                FirePropertyChanged("TipusNev");
            }
        }

        public string TipusNev
        {
            // Finds the current Tipus by Kod in the shared AtalanyadozoJarulekFizetes table; a
            // value with no entry yields null.
            get { return AtalanyadozoJarulekFizetes.Where(a => a.Kod == Tipus).Select(a => a.Nev).FirstOrDefault(); }
        }
        public bool BjogviszNevBeker
        {
            // True only in edit mode while the code is blank.
            get { return string.IsNullOrWhiteSpace(m_Record.jogvisz_bjogvisz_kod) && m_InEditMode; }
        }
        static public ObservableCollection<KodTablaClassErtekkel> AtalanyadozoJarulekFizetes
        {
            // Static and shared by every row; it is read from prgvar on each access.
            get { return prgvar.AtalanyadozoJarulekFizetes; }
        }

        public DateTime ErvKezd
        {
            get { return m_Record.erv_kezd; }
            set
            {
                if (m_Record.erv_kezd == value) return;
                m_Record.erv_kezd = value;
                FirePropertyChanged("ErvKezd");
            }
        }
        
        public override void BeginEdit()
        {
            // Snapshot of the four record fields; each BeginEdit call replaces any earlier
            // snapshot.
            m_Cache = new JogviszMin { dolg_alk_id = m_Record.dolg_alk_id, erv_kezd = m_Record.erv_kezd, tipus = m_Record.tipus, jogvisz_bjogvisz_kod = m_Record.jogvisz_bjogvisz_kod };   
        }

        public override void CancelEdit()
        {
            // With no snapshot there is nothing to restore, so a cancel without BeginEdit leaves
            // the row and its name untouched.
            if (m_Cache == null) return;
            m_Record.dolg_alk_id = m_Cache.dolg_alk_id;
            m_Record.erv_kezd = m_Cache.erv_kezd;
            m_Record.tipus = m_Cache.tipus;
            m_Record.jogvisz_bjogvisz_kod = m_Cache.jogvisz_bjogvisz_kod;
            m_Cache = null;
            // The restored values went straight into m_Record without any setter running, so each
            // bound property is announced by hand.
            FirePropertyChanged("ErvKezd");
            FirePropertyChanged("Tipus");
            FirePropertyChanged("TipusNev");
            // Must run after m_Record is restored, so the name is looked up from the restored
            // code.
            m_BjogviszNev = string.IsNullOrWhiteSpace(m_Record.jogvisz_bjogvisz_kod) ? "" : dbclient.BJogviszNev(m_Record.jogvisz_bjogvisz_kod);
            FirePropertyChanged("BjogviszKod");
            FirePropertyChanged("BjogviszNev");
            FirePropertyChanged("BjogviszNevGridbe");
        }

        public override void EndEdit()
        {
            // Keeps the current values and drops only the snapshot; InEditMode is left as it is.
            m_Cache = null;
        }
        public string this[string propertyName]
        {
            get
            {
                return IsValid(propertyName);
            }
        }

        public bool IsValid()
        {
            // On failure ErvKezd is announced again, so bindings query the indexer once more and
            // show the message.
            bool valid = string.IsNullOrEmpty(IsValid("ErvKezd"));
            if (!valid)
            {
                FirePropertyChanged("ErvKezd");
            }
            return valid;

        }

        private string IsValid(string propertyName)
        {
            string strErrorMessage = null;
            // Outside edit mode every property reports no error.
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "ErvKezd":
                        if ( ErvKezd == null)
                        {
                            strErrorMessage = "Az érvényesség kezdetét kötelező kitölteni!";
                        } else
                        {
                            // Only new rows are checked for a clashing date; an existing row is
                            // never compared against other rows.
                            if (UjJogviszMin)
                            {
                                // The lookup uses the row's dolg_alk_id and the chosen start date.
                                if (dbclient.JogviszMinExists(m_Record.dolg_alk_id, ErvKezd)) {
                                    strErrorMessage = "Ilyen dátummal már adott meg jogviszony minőséget!";
                                }
                            }
                        }
                        break;
                }
            }

            return strErrorMessage;
        }

        public string Error
        {
            get
            {
                throw new NotImplementedException();
            }
        }
    }
}
