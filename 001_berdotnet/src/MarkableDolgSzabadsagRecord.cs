/*
 * Wraps a DolgAlkSzabadsag record for data binding. Most of its values pass through read-only, and
 * only the Kijelol mark can be changed, which raises a change notice through FirePropertyChanged.
 * The constructor that takes a record wraps each entry of its Szabadsagok list in an
 * EditableSzabadsagSegedRecord and publishes the default collection view of those wrappers as
 * SzabadsagRecords. The two totals are summed from those wrappers each time they are read.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows.Data;

namespace berdotnet
{
    public class MarkableDolgSzabadsagRecord : ModelBase, IEditableObject
    {
        private DolgAlkSzabadsag m_Record;

        /// <summary>
        /// Filled only once, at construction, so entries added later to the record's own list show
        /// up in Szabadsagok but not here or in the totals.
        /// </summary>
        private ObservableCollection<EditableSzabadsagSegedRecord> m_Szabadsagok = new ObservableCollection<EditableSzabadsagSegedRecord>();
        private ICollectionView m_SzabadsagokView = null;

        /// <summary>
        /// Leaves the wrapper list empty and SzabadsagRecords null, so both totals read 0.
        /// </summary>
        public MarkableDolgSzabadsagRecord()
        {
            m_Record = new DolgAlkSzabadsag();
        }
        public MarkableDolgSzabadsagRecord(DolgAlkSzabadsag dszab)
        {
            m_Record = dszab;
            SzabadsagAdd();
            SzabadsagRecords = CollectionViewSource.GetDefaultView(m_Szabadsagok);
        }

        private void SzabadsagAdd() {
            foreach (SzabadsagSeged s in m_Record.Szabadsagok) {
                m_Szabadsagok.Add(new EditableSzabadsagSegedRecord(s));
            }
        }

        public DolgAlkSzabadsag Record { get { return m_Record; } }
        public int DolgKod { get { return m_Record.DolgKod;  } }
        public int DolgAlkId { get { return m_Record.DolgAlkId; } }

        public int AlkKapcs { get { return m_Record.AlkKapcs; } }

        public string DolgNev { get { return m_Record.DolgNev; } }

        public string AlkAzon { get { return m_Record.AlkAzon; } }
        public DateTime? DolgAlkBelep { get { return m_Record.DolgAlkBelep; } }

        public DateTime? DolgAlkKilep { get { return m_Record.DolgAlkKilep; } }

        public List<SzabadsagSeged> Szabadsagok { get { return m_Record.Szabadsagok; } }

        public bool Kijelol {
            get { return m_Record.Kijelol; }
            set {
                m_Record.Kijelol = value;
                FirePropertyChanged("Kijelol");
            }
        }

        public short FigyelembevettNapok { get { return m_Record.FigyelembevettNapok; } }

        public short FizetesNelkuliNapok { get { return m_Record.FizetesNelkuliNapok; } }

        public ICollectionView SzabadsagRecords {
            get { return m_SzabadsagokView; }
            set {
                m_SzabadsagokView = value;
                FirePropertyChanged("SzabadsagRecords");
            }
        }

        public int OsszEvesSzab
        {
            // Recomputed on every get and raises no change notice of its own; for wrappers whose
            // Eves values are 20 and 5 it returns 25.
            get { return m_Szabadsagok.Select(sz => sz.Eves).Sum();   }
        }

        public int OsszAranyosSzab
        {
            get { return m_Szabadsagok.Select(sz => sz.Aranyos).Sum(); }
        }


        #region IEditableObject Members

        /// <summary>
        /// Empty overrides, so edit calls made through IEditableObject change nothing here.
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


        #endregion
    }
}
