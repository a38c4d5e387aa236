/*
 * Adapts a MunkVegHely entity for a data grid. Property setters write straight into the wrapped
 * record and raise change notifications. The site is exposed both as an id and as a name, and the
 * two are kept in step through the data provider. A new record starts from an employee id with
 * today's start date and no site, while an existing one is wrapped as given and its site name is
 * looked up once. Validation asks the provider about duplicate start dates and whether the site
 * exists, and the bulk IsValid check re-raises notifications so bound controls show every error at
 * once.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace berdotnet
{
    /// <summary>
    /// Wraps a work-location record for editing in a grid; BeginEdit snapshots the fields,
    /// CancelEdit copies the snapshot back, and IDataErrorInfo reports errors only while
    /// InEditMode is set.
    /// </summary>
    public class EditableMunkVegHelyRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// m_Cache is null outside an edit; it holds the copy made by BeginEdit until EndEdit or
        /// CancelEdit clears it.
        /// </summary>
        MunkVegHely m_Record, m_Cache;
        /// <summary>
        /// Decides whether validation runs the duplicate-start-date query; both constructors set it
        /// to true.
        /// </summary>
        bool m_UjMunkVegHely;
        bool m_InEditMode = false;
        /// <summary>
        /// The site name lives here rather than in the record, so CancelEdit needs the separate
        /// snapshot field below to restore it.
        /// </summary>
        String m_TelephelyNev = string.Empty;
        String m_CacheTelephelyNev = string.Empty;
        berdataprovider dbclient = null;
        /// <summary>
        /// Builds a new, unsaved row. telephely_id 0 stands for no site yet, which is why the name
        /// starts empty, and veszelyes 0 reads as false through Veszelyes.
        /// </summary>
        public EditableMunkVegHelyRecord(berdataprovider DBClient, int DolgAlkId)
        {
            dbclient = DBClient;
            m_Record = new MunkVegHely();
            m_Record.dolg_alk_id = DolgAlkId;
            m_Record.erv_kezd = DateTime.Today;
            m_InEditMode = false;
            m_UjMunkVegHely = true;
            m_Record.telephely_id = 0;
            m_TelephelyNev = string.Empty;
            m_Record.veszelyes = 0;
        }

        public EditableMunkVegHelyRecord(berdataprovider DBClient, MunkVegHely mkor)
        {
            dbclient = DBClient;
            m_Record = mkor;
            m_InEditMode = false;
            m_UjMunkVegHely = true;
            // A zero id skips the provider lookup and leaves the name empty; any other id costs
            // one TelephelyNev call here.
            m_TelephelyNev = m_Record.telephely_id == 0 ? "" : dbclient.TelephelyNev(m_Record.telephely_id);
        }

        /// <summary>
        /// While this is false the indexer returns null for every property. In this class it
        /// changes only through this setter, and BeginEdit does not touch it.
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
                FirePropertyChanged("InEditMode");
            }
        }
        public MunkVegHely Record
        {
            get { return m_Record; }
        }

        public MunkVegHely Cache
        {
            get { return m_Cache; }
        }

        public bool UjMunkVegHely
        {
            get { return m_UjMunkVegHely; }
            set
            {
                if (m_UjMunkVegHely == value) return;
                m_UjMunkVegHely = value;
                FirePropertyChanged("UjMunkVegHely");
            }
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

        public int DolgAlkId
        {
            get { return m_Record.dolg_alk_id; }
        }

        public int TelephelyId
        {
            get { return m_Record.telephely_id; }
            set
            {
                if (m_Record.telephely_id == value) return;
                m_Record.telephely_id = value;
                // The name is refreshed from the new id so both columns agree, and both
                // notifications are raised because either can be bound.
                m_TelephelyNev = m_Record.telephely_id == 0 ? "" : dbclient.TelephelyNev(m_Record.telephely_id);
                FirePropertyChanged("TelephelyId");
                FirePropertyChanged("TelephelyNev");
            }
        }

        public string TelephelyNev
        {
            get { return m_TelephelyNev; }
            set
            {
                if (m_TelephelyNev == value) return;
                m_TelephelyNev = value;
                // A blank or whitespace name leaves telephely_id as it was; otherwise the id is
                // the provider's lookup by name. The record field is written directly rather than
                // through TelephelyId, so the two setters never call each other.
                if (!String.IsNullOrWhiteSpace(m_TelephelyNev)) m_Record.telephely_id = dbclient.TelephelyId(m_TelephelyNev);
                FirePropertyChanged("TelephelyNev");
                FirePropertyChanged("TelephelyId");
            }
        }
        public Boolean Veszelyes
        {
            get { return m_Record.veszelyes == 1; }
            // There is no equality check, so every assignment raises Veszelyes even when the
            // stored 1 or 0 stays the same.
            set
            {
                
                if (value) m_Record.veszelyes = 1;
                else m_Record.veszelyes = 0;
                FirePropertyChanged("Veszelyes");
            }
        }



        /// <summary>
        /// Each listed column is copied into a fresh entity, so later edits to m_Record do not
        /// reach the snapshot.
        /// </summary>
        public override void BeginEdit()
        {

            m_CacheTelephelyNev = m_TelephelyNev;
            m_Cache = new MunkVegHely()
            {
                dolg_alk_id = m_Record.dolg_alk_id,
                erv_kezd = m_Record.erv_kezd,
                telephely_id = m_Record.telephely_id,
                megj = m_Record.megj,
                veszelyes= m_Record.veszelyes
            };
        }

        public override void CancelEdit()
        {
            // The snapshot values are copied back, so Record stays the instance passed in the
            // constructor. CancelEdit needs a prior BeginEdit.
            m_Record.dolg_alk_id = m_Cache.dolg_alk_id;
            m_Record.erv_kezd = m_Cache.erv_kezd;
            m_Record.telephely_id = m_Cache.telephely_id;
            m_Record.megj = m_Cache.megj;
            m_Record.veszelyes = m_Cache.veszelyes;
            m_Cache = null;
            // The site name is restored from its own snapshot alongside the id.
            m_TelephelyNev = m_CacheTelephelyNev;
            FirePropertyChanged("ErvKezd");
            FirePropertyChanged("TelephelyId");
            FirePropertyChanged("TelephelyNev");
            FirePropertyChanged("Veszelyes");
        }

        public override void EndEdit()
        {
            m_Cache = null;
        }

        /// <summary>
        /// IDataErrorInfo indexer: null or empty means valid, and property names not handled in
        /// IsValid also give null.
        /// </summary>
        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }

        }

        // Helyes-e a rekord összes tagja?
        public bool IsValid()
        {
            // The && stops at the first failing property, so the remaining provider queries are
            // skipped. All three notifications are still raised so bindings re-read the indexer
            // for each field.
            bool b = string.IsNullOrEmpty(IsValid("ErvKezd")) && string.IsNullOrEmpty(IsValid("TelephelyId")) && string.IsNullOrEmpty(IsValid("TelephelyNev"));
            if (!b)
            {
                // Figyelmeztetés aggregálása
                FirePropertyChanged("ErvKezd");
                FirePropertyChanged("TelephelyId");
                FirePropertyChanged("TelephelyNev");
            }
            return b;
        }

        // Tulajdonság érvényességének ellenőrzése
        private string IsValid(string propertyName)
        {
            string result = null;
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "ErvKezd":
                        if (ErvKezd == null)
                        {
                            result = "Az érvényesség kezdetét kötelező kitölteni!";
                        }
                        else if (UjMunkVegHely)
                        {
                            // Asks the provider whether this employee already has a work location
                            // starting on the same date.
                            if (dbclient.MunkVegHelyExists(m_Record.dolg_alk_id, ErvKezd))
                            {
                                result = "Ilyen dátummal már adott meg munkavégzés helyet!";
                            }
                        }
                        break;
                    case "TelephelyNev":
                        if (string.IsNullOrWhiteSpace(TelephelyNev))
                        {
                            result = "A munkavégzés helyének megadása kötelező!";
                        }
                        
                        break;
                    case "TelephelyId":
                        // The id is checked with the provider even when it is 0, so the result for
                        // a row with no site depends on TelephelyExists.
                        if (!dbclient.TelephelyExists(TelephelyId))
                        {
                            result = "Nem létező telephely";
                        }
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Always null: no record-level error is reported, only per-property messages through the
        /// indexer.
        /// </summary>
        public string Error
        {
            get { return null; }
        }
    }
}
