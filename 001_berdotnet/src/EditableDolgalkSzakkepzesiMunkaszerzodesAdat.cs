/*
 * Wraps a SzakkepzesiMunkaszerzodesAdat record for binding. It adds a Kijelolt selection flag and
 * a SzakkepzesiMunkaszerzodesTipus value held outside the record. For an existing record, that
 * value is read from the record's EgyebAdat through the provider; for a new one it stays at 0. The
 * type name is resolved from the shared prgvar list on each read. The edit methods are empty, so
 * edits go straight into the record with no undo.
 */
using System;
using System.Linq;

namespace berdotnet
{
    public class EditableDolgalkSzakkepzesiMunkaszerzodesAdat : ModelBase, System.ComponentModel.IEditableObject
    {
        private SzakkepzesiMunkaszerzodesAdat m_Record;
        /// <summary>
        /// Selection state for this wrapper only. Both constructors start it false, and it is not
        /// stored in the record.
        /// </summary>
        private bool m_Kijelolt;
        /// <remarks>defaultérték</remarks>
        private System.Nullable<Int16> m_SzakkepzesiMunkaSzerzodesTipus = 0;
        private berdataprovider dbclient = null;
        public EditableDolgalkSzakkepzesiMunkaszerzodesAdat(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new SzakkepzesiMunkaszerzodesAdat();
            m_Kijelolt = false;
        }
        public EditableDolgalkSzakkepzesiMunkaszerzodesAdat(berdataprovider DBClient, SzakkepzesiMunkaszerzodesAdat adat)
        {
            dbclient = DBClient;
            m_Record = adat;
            m_Kijelolt = false;
            // The provider turns the record's EgyebAdat into a dolgalkegyebtipus, and only its
            // SzakkepzesiMunkaszerzodesTipus is kept. In the shown code, the setter does not write
            // a changed type back into the record or EgyebAdat.
            dolgalkegyebtipus SzkiAdatok = dbclient.DolgalkEgyedAdatXmlbol(adat.EgyebAdat);
            m_SzakkepzesiMunkaSzerzodesTipus = SzkiAdatok.SzakkepzesiMunkaszerzodesTipus;
        }
        public SzakkepzesiMunkaszerzodesAdat Record
        {
            get { return m_Record; }
        }
        public bool Kijelolt
        {
            get { return m_Kijelolt; }
            set
            {
                if (m_Kijelolt == value) return;
                m_Kijelolt = value;
                FirePropertyChanged("Kijelolt");
            }
        }
        public string Adoazonosito
        {
            get { return m_Record.Adoazonosito; }
            set
            {
                // These pass-through setters have no equality check, so each assignment fires its
                // event.
                m_Record.Adoazonosito = value;
                FirePropertyChanged("Adoazonosito");
            }
        }
        public string Nev
        {
            get { return m_Record.Nev; }
            set
            {
                m_Record.Nev = value;
                FirePropertyChanged("Nev");
            }
        }
        public int DolgKod
        {
            get { return m_Record.DolgKod; }
            set
            {
                m_Record.DolgKod = value;
                FirePropertyChanged("DolgKod");
            }
        }
        public int DolgAlkId
        {
            get { return m_Record.DolgAlkId; }
            set
            {
                m_Record.DolgAlkId = value;
                FirePropertyChanged("DolgAlkId");
            }
        }
        public Nullable<DateTime> BelepDat
        {
            get { return m_Record.BelepDat; }
            set
            {
                m_Record.BelepDat = value;
                FirePropertyChanged("BelepDat");
            }
        }
        public System.Nullable<Int16> SzakkepzesiMunkaszerzodesTipus
        {
            get { return m_SzakkepzesiMunkaSzerzodesTipus; }
            set
            {
                m_SzakkepzesiMunkaSzerzodesTipus = value;
                // The name is announced too because it is derived from this value.
                FirePropertyChanged("SzakkepzesiMunkaszerzodesTipus");
                FirePropertyChanged("SzakkepzesiMunkaszerzodesTipusNev");
            }
        }
        public string SzakkepzesiMunkaszerzodesTipusNev
        {
            get
            {
                // Null and 0 both mean no type and give an empty string. Any other value returns
                // the Nev of the first matching entry, or null if none matches; for example, 5
                // with no entry whose Kod is 5 returns null.
                if ((!m_SzakkepzesiMunkaSzerzodesTipus.HasValue) || (m_SzakkepzesiMunkaSzerzodesTipus == 0))
                {
                    return string.Empty;
                }
                else
                {
                    return
                        (from KodTablaClass t in prgvar.SzakkepzesiMunkaszerzodesTipusok
                         where t.Kod == m_SzakkepzesiMunkaSzerzodesTipus
                         select t.Nev).FirstOrDefault();
                }
            }
        }
        /// <summary>
        /// Empty, so CancelEdit cannot restore earlier values.
        /// </summary>
        public override void BeginEdit()
        {
        }
        public override void CancelEdit()
        {
        }
        public override void EndEdit()
        {
        }
    }
}
