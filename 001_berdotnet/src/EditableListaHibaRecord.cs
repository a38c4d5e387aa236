/*
 * Wraps a ListaHiba entry for display in a message list, exposing its type, description and name
 * as properties that call FirePropertyChanged when set. It also supplies an image path chosen from
 * the type. The IEditableObject methods are empty, so edits are not rolled back.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Runtime.Remoting.Metadata.W3cXsd2001;

namespace berdotnet
{
    public class EditableListaHibaRecord : ModelBase, IEditableObject
    {
        ListaHiba m_Record;
        public EditableListaHibaRecord()
        {
            m_Record = new ListaHiba();
        }
        public EditableListaHibaRecord(ListaHiba lhiba)
        {
            // The given object is wrapped without copying, so the setters write into it directly.
            m_Record = lhiba;
        }

        /// <summary>
        /// Az editált szerkesztés alatt álló tábla rekord
        /// </summary>
        public ListaHiba Record
        {
            get { return m_Record; }
        }

        public Int16 HibaTipus
        {
            get { return m_Record.HibaTipus; }
            set
            {
                if (m_Record.HibaTipus == value) return;
                m_Record.HibaTipus = value;
                FirePropertyChanged(nameof(HibaTipus));
                // HibaFajtaJel is derived from HibaTipus, so its change is announced as well.
                FirePropertyChanged(nameof(HibaFajtaJel));
            }
        }

        public string HibaFajtaJel
        {
            get { 
                // Type 1 maps to the warning image, and every other value, including 0, maps to
                // the error image. The strings are WPF component resource paths into the berdotnet
                // assembly.
                if (m_Record.HibaTipus == 1)
                {
                    return "/berdotnet;component/Images/ListaWarning.png";
                }
                else
                {
                    return "/berdotnet;component/Images/ListaError.png";
                }
            }
        }
        public string HibaLeiras
        {
            get { return m_Record.HibaLeiras; }
            set
            {
                if (m_Record.HibaLeiras == value) return;
                m_Record.HibaLeiras = value;
                FirePropertyChanged(nameof(HibaLeiras));
            }
        }

        public string Megnevezes
        {
            get { return m_Record.Megnevezes; }
            set
            {
                if (m_Record.Megnevezes == value) return;
                m_Record.Megnevezes = value;
                FirePropertyChanged(nameof(Megnevezes));
            }
        }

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
