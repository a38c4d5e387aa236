/*
 * Bindable holder for one numbered site row, with its codes, display names and a child collection
 * of EditableEgyeniBerekAdatlapRecord items. Each setter ignores an equal value and otherwise
 * raises a change notification. The IEditableObject methods are empty, so an edit cannot be rolled
 * back, and a cancel in a bound grid leaves every change in place.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;

namespace berdotnet
{   
    public class EditableEgyeniBerekTelephelyRecord : ModelBase, IEditableObject
    {

        private int m_Sorszam = 0;
        private string m_Szakagazat = string.Empty;
        private string m_Telepules = string.Empty;
        private string m_SzakagazatNev = string.Empty;
        private string m_TelepulesNev = string.Empty;
        /// <summary>
        /// Starts as an empty collection, so the getter returns non-null unless null is assigned
        /// through the setter. Adding or removing items is signalled by the collection itself,
        /// while replacing the collection raises Adatlapok.
        /// </summary>
        private ObservableCollection<EditableEgyeniBerekAdatlapRecord> m_Adatlapok = new ObservableCollection<EditableEgyeniBerekAdatlapRecord>();

        public EditableEgyeniBerekTelephelyRecord()
        {
        }

        public int Sorszam
        {
            get { return m_Sorszam; }
            set
            {
                if (m_Sorszam == value) return;
                m_Sorszam = value;
                FirePropertyChanged("Sorszam");
            }
        }

        public string Szakagazat
        {
            get { return m_Szakagazat; }
            set
            {
                if (m_Szakagazat == value) return;
                m_Szakagazat = value;
                FirePropertyChanged("Szakagazat");
            }
        }

        public string Telepules
        {
            get { return m_Telepules; }
            set
            {
                if (m_Telepules == value) return;
                m_Telepules = value;
                FirePropertyChanged("Telepules");
            }
        }

        public string SzakagazatNev
        {
            get { return m_SzakagazatNev; }
            set
            {
                if (m_SzakagazatNev == value) return;
                m_SzakagazatNev = value;
                FirePropertyChanged("SzakagazatNev");
            }
        }

        public string TelepulesNev
        {
            get { return m_TelepulesNev; }
            set
            {
                if (m_TelepulesNev == value) return;
                m_TelepulesNev = value;
                FirePropertyChanged("TelepulesNev");
            }
        }

        public ObservableCollection<EditableEgyeniBerekAdatlapRecord> Adatlapok
        {
            get { return m_Adatlapok; }
            set
            {
                // Reference comparison: assigning the same collection instance raises nothing.
                if (m_Adatlapok == value) return;
                m_Adatlapok = value;
                FirePropertyChanged("Adatlapok");
            }
        }

        /// <summary>
        /// No snapshot is taken here, so CancelEdit has nothing to restore.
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
