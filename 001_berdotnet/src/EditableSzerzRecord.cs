/*
 * Wraps an employee contract (Szerz) for editable data binding and keeps the contract-type code
 * and its display name in step, using provider lookups in both directions. Validation runs only
 * while InEditMode is true. It checks that a type is chosen and that the same type and date are
 * not already assigned to the same employee, asking the provider unless the values are unchanged
 * since BeginEdit. Setters also raise notifications for neighbouring properties, so bound controls
 * re-query the duplicate check whenever the type or date changes.
 */
using System;
using System.Windows;
using System.ComponentModel;
using berdotnet;


namespace berdotnet
{
    public class EditableSzerzRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        private Szerz m_Record;
        /// <summary>
        /// Snapshot from BeginEdit. It serves rollback and DuplikaltSzerz's unchanged-values test,
        /// and is exposed through Cache. It is null outside an edit.
        /// </summary>
        private Szerz m_Cache;
        private bool m_UjSzerz;
        private bool m_InEditMode = false;


        /// <summary>
        /// Display name for szerztip_kod, held outside the record. It is empty when the code is 0.
        /// </summary>
        private string m_SzerztipNev = string.Empty;
        private berdataprovider dbclient = null;

        /// <summary>
        /// New contract for the given employee. Type 0 means none is chosen yet, the date defaults
        /// to today, and UjSzerz is true, so every duplicate check asks the provider.
        /// </summary>
        public EditableSzerzRecord(berdataprovider DBClient, int DolgAlkId)
        {
            dbclient = DBClient;
            m_Record = new Szerz();
            m_Record.dolg_alk_id = DolgAlkId;
            m_Record.szerztip_kod = 0;
            m_Record.szerz_datum = DateTime.Today;
            m_InEditMode = false;
            m_UjSzerz = true;
            m_SzerztipNev = string.Empty;
        }

        public EditableSzerzRecord(berdataprovider DBClient, Szerz szerz)
        {
            dbclient = DBClient;
            m_Record = szerz;
            m_InEditMode = false;
            m_UjSzerz = false;
            // A code of 0 skips the provider lookup and leaves the name empty.
            m_SzerztipNev = m_Record.szerztip_kod == 0 ? "" : dbclient.SzerztipNev(m_Record.szerztip_kod);
        }

        #region Public Properties

        public bool InEditMode
        {
            get => m_InEditMode;
            set
            {
                // There is no equality check: every set raises the event.
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        public Szerz Record
        {
            get { return m_Record; }
        }

        public Szerz Cache
        {
            get { return m_Cache; }
        }

        public bool UjSzerzodes
        {
            get { return m_UjSzerz; }
            set
            {
                if (m_UjSzerz == value) return;
                m_UjSzerz = value;
                FirePropertyChanged("UjSzerzodes");
            }
        }

        public int SzerztipKod
        {
            get => m_Record.szerztip_kod;
            set
            {
                if (m_Record.szerztip_kod == value) return;
                m_Record.szerztip_kod = value;
                // The name is looked up again so that SzerztipNev follows the code. Code 0 clears
                // the name without calling the provider.
                m_SzerztipNev = m_Record.szerztip_kod == 0 ? "" : dbclient.SzerztipNev(m_Record.szerztip_kod);
                FirePropertyChanged("SzerztipKod");
                FirePropertyChanged("SzerztipNev");

            }
        }

        public string SzerztipNev
        {
            get => m_SzerztipNev;
            set
            {
                if (m_SzerztipNev == value) return;
                m_SzerztipNev = value;
                // A blank name leaves the code unchanged; a non-blank name is resolved to a code
                // by the provider. Example: a name whose lookup returns 4 stores 4 in
                // szerztip_kod.
                if (!String.IsNullOrWhiteSpace(m_SzerztipNev)) m_Record.szerztip_kod = dbclient.SzerztipKod(m_SzerztipNev);

                FirePropertyChanged("SzerztipKod");
                FirePropertyChanged("SzerztipNev");
                // SzerzDatum is raised so that its duplicate-check error is re-evaluated for the
                // new type.
                FirePropertyChanged("SzerzDatum");
            }
        }

        public DateTime SzerzDatum
        {
            get => m_Record.szerz_datum;
            set
            {
                if (m_Record.szerz_datum == value) return;
                m_Record.szerz_datum = value;
                FirePropertyChanged("SzerzDatum");
                // SzerztipNev is raised so that its duplicate-check error is re-evaluated for the
                // new date.
                FirePropertyChanged("SzerztipNev");
            }
        }

        public string SzerzTartalom
        {
            get => m_Record.szerz_tart;
            set
            {
                if (m_Record.szerz_tart == value) return;
                m_Record.szerz_tart = value;
                FirePropertyChanged("SzerzTartalom");
            }
        }

        #endregion
        #region Framework Overrides

        /// <summary>
        /// The snapshot does not include the cached type name. CancelEdit looks the name up again
        /// from the restored type code.
        /// </summary>
        public override void BeginEdit()
        {
            m_Cache = new Szerz()
            {
                dolg_alk_id = m_Record.dolg_alk_id,
                szerztip_kod = m_Record.szerztip_kod,
                szerz_datum = m_Record.szerz_datum,
                szerz_tart = m_Record.szerz_tart
            };
        }

        public override void CancelEdit()
        {
            // The snapshot object itself becomes the record instead of being copied into it, so
            // Record afterwards returns that instance.
            m_Record = m_Cache;
            m_Cache = null;
            m_SzerztipNev = m_Record.szerztip_kod == 0 ? "" : dbclient.SzerztipNev(m_Record.szerztip_kod);

            FirePropertyChanged("SzerztipNev");
            FirePropertyChanged("SzerztipKod");
            FirePropertyChanged("SzerzDatum");
            FirePropertyChanged("SzerzTartalom");
        }

        public override void EndEdit()
        {
            // Edits were written straight into m_Record, so committing only drops the snapshot.
            m_Cache = null;
        }

        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }

        public bool IsValid()
        {
            // All three checks can run, and each may query the provider for duplicates.
            bool valid = string.IsNullOrEmpty(IsValid("SzerztipKod")) && string.IsNullOrEmpty(IsValid("SzerzDatum"))
                && string.IsNullOrEmpty(IsValid("SzerztipNev"));
            // On failure, these events make bound controls re-read the indexer and show the
            // messages.
            if (!valid)
            {
                FirePropertyChanged("SzerztipNev");
                FirePropertyChanged("SzerztipKod");
                FirePropertyChanged("SzerzDatum");
            }
            return valid;
        }

        #endregion
        #region Helpers

        private string IsValid(string propertyName)
        {
            string error = null;
            // Outside edit mode every property reports no error, so IsValid() returns true then.
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "SzerztipKod":
                        // 0 is the no-type-chosen value that the new-contract constructor sets.
                        if (SzerztipKod == 0)
                        {
                            error = "Szerződés típus kiválálasztása kötelező!";
                        }
                        else
                        {
                            // Rejects a second contract of the same type with the same date for
                            // the same employee. An existing record that keeps its type and date
                            // is not counted against itself.
                            if (DuplikaltSzerz())
                            {
                                error = "Ezt a szerződés típust ezzel a dátummal már hozzárendelte a dolgozóhoz!";
                            }
                        }
                        break;

                    case "SzerztipNev":
                        if (string.IsNullOrWhiteSpace(SzerztipNev))
                        {
                            error = "Szerződés típus kiválálasztása kötelező!";
                        }
                        else
                        {
                            if (DuplikaltSzerz())
                            {
                                error = "Ezt a szerződés típust ezzel a dátummal már hozzárendelte a dolgozóhoz!";
                            }
                        }
                        break;

                    case "SzerzDatum":
                        if (DuplikaltSzerz())
                        {
                            error = "Ezt a szerződés típust ezzel a dátummal már hozzárendelte a dolgozóhoz!";
                        }
                        break;  
                }
            }

            return error;
        }

        private bool DuplikaltSzerz()
        {
            // Example: an existing contract with type 3 and date D is being edited. While the type
            // and date stay 3 and D, this returns false without a query; once the date changes,
            // the provider is asked. New contracts always go to the provider.
            if (!m_UjSzerz && m_Cache != null && m_Cache.szerztip_kod == SzerztipKod && m_Cache.szerz_datum == SzerzDatum)
                return false;
            return dbclient.DolgAlkSzerzExists(m_Record.dolg_alk_id, SzerztipKod, SzerzDatum);
        }
        #endregion

        public string Error
        {
            // Always null. Errors are reported per property only.
            get { return null; }
        }
    }


}
