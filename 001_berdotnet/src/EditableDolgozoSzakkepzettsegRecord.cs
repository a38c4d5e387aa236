/*
 * Wraps a BDolgszak qualification entity as an editable row. Its setters write into the wrapped
 * instance and raise change notifications, while dbclient translates between the qualification
 * code and its name. A new row carries only the employee code. BeginEdit, CancelEdit and EndEdit
 * manage a snapshot. Validation runs only while InEditMode is true, and it checks only that a
 * non-blank name is known.
 */
using System;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableDolgozoSzakkepzettsegRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        private BDolgszak m_Record;
        private BDolgszak m_Cache;
        private bool m_UjDolgSzak;
        /// <summary>
        /// Null for a new row and empty for a stored row whose code is 0. Validation treats both as
        /// blank.
        /// </summary>
        private string m_SzakkNev = null;
        private bool m_InEditMode = false;
        private berdataprovider dbclient = null;

        /// <summary>
        /// Only the employee code is set, so the qualification code keeps its default until a name
        /// or code is chosen.
        /// </summary>
        public EditableDolgozoSzakkepzettsegRecord(berdataprovider DBClient, int DolgKod)
        {
            dbclient = DBClient;
            m_Record = new BDolgszak();
            m_Record.dolg_kod = DolgKod;
            m_InEditMode = false;
            m_UjDolgSzak = true;
            m_SzakkNev = null;
        }


        public EditableDolgozoSzakkepzettsegRecord(berdataprovider DBClient, BDolgszak dolgszak)
        {
            dbclient = DBClient;
            m_Record = dolgszak;
            m_InEditMode = false;
            m_UjDolgSzak = false;
            // Code 0 means no qualification, so no lookup is made for it.
            m_SzakkNev = m_Record.szakk_azon == 0 ? "" : dbclient.SzakkNev(m_Record.szakk_azon);
        }

        /// <summary>
        /// Re-announces SzakkNev so the indexer runs again when edit mode turns validation on or
        /// off.
        /// </summary>
        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
                FirePropertyChanged("SzakkNev");
            }
        }

        public BDolgszak Record
        {
            get { return m_Record; }
        }

        public bool UjDolgSzak
        {
            get { return m_UjDolgSzak; }
            set
            {
                if (m_UjDolgSzak == value)
                    return;
                m_UjDolgSzak = value;
                FirePropertyChanged("UjDolgSzak");
            }
        }

        public int SzakkAzon
        {
            get { return m_Record.szakk_azon; }
            set
            {
                if (m_Record.szakk_azon == value)
                    return;
                m_Record.szakk_azon = value;
                // Code 0 clears the name, and any other code is looked up.
                m_SzakkNev = m_Record.szakk_azon == 0 ? "" : dbclient.SzakkNev(m_Record.szakk_azon);
                FirePropertyChanged("SzakkAzon");
                FirePropertyChanged("SzakkNev");
            }
        }

        public string SzakkNev
        {
            get { return m_SzakkNev; }

            set
            {
                if (m_SzakkNev == value)
                    return;
                m_SzakkNev = value;
                // The code is written to the record directly rather than through SzakkAzon, so the
                // typed name stays as entered instead of being rebuilt from the code. A blank name
                // resets the code to 0.
                if (!string.IsNullOrWhiteSpace(m_SzakkNev))
                    m_Record.szakk_azon = dbclient.SzakkAzon(m_SzakkNev);
                else
                    m_Record.szakk_azon = 0;
                FirePropertyChanged("SzakkAzon");
                FirePropertyChanged("SzakkNev");
            }
        }

        public DateTime? DolgSzakDatum
        {
            get { return m_Record.dolgszak_datum; }
            set
            {
                if (m_Record.dolgszak_datum == value)
                    return;
                m_Record.dolgszak_datum = value;

                FirePropertyChanged("DolgSzakDatum");
            }
        }

        public string Vegzettseg
        {
            get { return m_Record.vegzettseg; }
            set {
                if (m_Record.vegzettseg == value)
                    return;
                m_Record.vegzettseg = value;
                FirePropertyChanged("Vegzettseg");
            }
        }

        public string Kibocsato
        {
            get { return m_Record.kibocsato; }
            set{
                if (m_Record.kibocsato == value)
                    return;
                m_Record.kibocsato = value;
                FirePropertyChanged("Kibocsato");
            }
        }

        public string Okiratsz
        {
            get { return m_Record.okiratsz; }
            set{
                if (m_Record.okiratsz == value)
                    return;
                m_Record.okiratsz = value;
                FirePropertyChanged("Okiratsz");
            }
        }

 
        /// <summary>
        /// The snapshot also holds dolg_kod and bdsz_azon, but CancelEdit writes back only the five
        /// editable columns.
        /// </summary>
        public override void BeginEdit()
        {
            m_Cache = new BDolgszak()
            {
                dolg_kod = m_Record.dolg_kod,
                dolgszak_datum = m_Record.dolgszak_datum,
                szakk_azon = m_Record.szakk_azon,
                vegzettseg = m_Record.vegzettseg,
                kibocsato = m_Record.kibocsato,
                okiratsz = m_Record.okiratsz,
                bdsz_azon = m_Record.bdsz_azon
            };
        }

        public override void CancelEdit()
        {
            // Cancel copies the snapshot values back into the original entity. Calling it without
            // BeginEdit fails, as there is no snapshot.
            m_Record.dolgszak_datum = m_Cache.dolgszak_datum;
            m_Record.szakk_azon = m_Cache.szakk_azon;
            m_Record.vegzettseg = m_Cache.vegzettseg;
            m_Record.kibocsato = m_Cache.kibocsato;
            m_Record.okiratsz = m_Cache.okiratsz;
            // The name is rebuilt from the restored code, so a typed name that had no match is not
            // brought back.
            m_SzakkNev = m_Record.szakk_azon == 0 ? "" : dbclient.SzakkNev(m_Record.szakk_azon);
            m_Cache = null;
            FirePropertyChanged("DolgSzakDatum");
            FirePropertyChanged("SzakkAzon");
            FirePropertyChanged("SzakkNev");
            FirePropertyChanged("Vegzettseg");
            FirePropertyChanged("Kibocsato");
            FirePropertyChanged("Okiratsz");
        }

        public override void EndEdit()
        {
            m_Cache = null;
        }

        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }


        /// <summary>
        /// Only the qualification name is checked; every other field always passes.
        /// </summary>
        public bool IsValid()
        {
            bool valid = (
                string.IsNullOrEmpty(IsValid("SzakkNev"))
                );
            return valid;
        }

        private string IsValid(string propertyName)
        {
            string valid = null;
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "SzakkNev":
                        // A blank name passes. Only a non-blank name that the provider does not
                        // know is an error.
                        if (!string.IsNullOrWhiteSpace(SzakkNev))
                        {
                            if (!dbclient.SzakkExists(SzakkNev, false, 0))
                            {
                                valid = "Nem létező szakképzettség!";
                            }

                        }
                        break;
                }
            }
            return valid;
        }


        public string Error
        {
            get
            {
                return null;
            }
        }
    }
}
