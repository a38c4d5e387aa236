/*
 * Hosts an EditableAtalanyAdozoBevetelRecord for XAML binding, with the control itself as
 * DataContext. When the split button is clicked, it opens a modal AtalanyadozoBevetelMegosztas
 * dialog for that record's year and month and passes it the data provider it was built with. The
 * Closed handler only detaches itself from the window that raised it.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;


namespace berdotnet
{
    public partial class AtalanyBevetelControl : UserControl, INotifyPropertyChanged
    {

        // Saját tulajdonságok:
        EditableAtalanyAdozoBevetelRecord m_BevetelRecord = null;
        public event PropertyChangedEventHandler PropertyChanged;

        berdataprovider dbclient = null;

        public AtalanyBevetelControl(berdataprovider DBClient, EditableAtalanyAdozoBevetelRecord brecord)
        {
            InitializeComponent();
            // Bindings in the XAML resolve against this control, so they reach the record through
            // the BevetelRecord property and its change notification.
            this.DataContext = this;
            BevetelRecord = brecord;
            dbclient = DBClient;
        }



        #region = Properties =========================================
        public EditableAtalanyAdozoBevetelRecord BevetelRecord
        {
            get { return m_BevetelRecord; }
            set
            {
                // Reference comparison, so assigning the same record again raises no
                // PropertyChanged event.
                if (m_BevetelRecord == value) return;
                m_BevetelRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("BevetelRecord"));
                }
            }
        }
        #endregion

        private void ButtonMegoszt_Click(object sender, RoutedEventArgs e)
        {
            // Reads Ev and Honap from BevetelRecord, so a record must be assigned before the
            // button is clicked.
            AtalanyadozoBevetelMegosztas peldAtalMeg = new AtalanyadozoBevetelMegosztas(dbclient, BevetelRecord.Ev, BevetelRecord.Honap);
            peldAtalMeg.Owner = System.Windows.Application.Current.MainWindow;
            peldAtalMeg.WindowTitle = "Átalányadozó bevételének megosztása nyugdíjazás esetén";
            peldAtalMeg.Closed += new EventHandler(AtalanyadozoBevetelMegosztasWindow_Closed);
            // ShowDialog blocks here until the split dialog closes, and its Closed handler runs
            // before this returns.
            peldAtalMeg.ShowDialog();

        }

        private void AtalanyadozoBevetelMegosztasWindow_Closed(object sender, EventArgs e)
        {
            AtalanyadozoBevetelMegosztas winn = sender as AtalanyadozoBevetelMegosztas;

            if (winn != null)
            {
                // Removing with a new delegate instance works because delegates compare equal when
                // their target and method match.
                winn.Closed -= new EventHandler(AtalanyadozoBevetelMegosztasWindow_Closed);
            }
        }
    }
}
