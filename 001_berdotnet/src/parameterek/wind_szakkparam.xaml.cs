using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace berdotnet.parameterek
{
    /// <summary>
    /// Szakképzési paraméterek (treeparam T00435): for the year, month by month, whether the
    /// company is entitled to the vocational training allowance (CegIdoszak.param, read and
    /// edited through EditableSzakkJogRecord).
    /// </summary>
    public partial class wind_szakkparam : UserControl
    {
        private berdataprovider dbclient = null;
        private EditableSzakkJogRecord m_SzakkJogRecord;
        /// <summary>Passed to CegIdoszakMuv on save: 0 when the year had no row yet, 1 when one was loaded.</summary>
        private short m_UjRecord = 0;

        public wind_szakkparam(berdataprovider DBClient, short Ev)
        {
            InitializeComponent();
            DataContext = this;
            dbclient = DBClient;

            CegIdoszak rec = dbclient.GetCegIdoszak(Ev);
            m_UjRecord = (short)(rec == null ? 0 : 1);
            m_SzakkJogRecord = new EditableSzakkJogRecord(dbclient, rec ?? new CegIdoszak() { ev = Ev });

            // One row a month: the month's name and its entitlement, bound to Szakkj_01..12.
            for (int i = 1; i <= 12; i++)
            {
                ComboBox cb = new ComboBox() { ItemsSource = EditableSzakkJogRecord.SzakkJogosTipus, DisplayMemberPath = "Nev", SelectedValuePath = "Kod", Width = 200, Margin = new Thickness(2) };
                cb.SetBinding(ComboBox.SelectedValueProperty, new Binding("SzakkJogRecord.Szakkj_" + i.ToString("00")) { Mode = BindingMode.TwoWay });
                StackPanel sor = new StackPanel() { Orientation = Orientation.Horizontal };
                sor.Children.Add(new TextBlock() { Text = System.Globalization.CultureInfo.GetCultureInfo("hu-HU").DateTimeFormat.GetMonthName(i), Width = 100, VerticalAlignment = VerticalAlignment.Center });
                sor.Children.Add(cb);
                HonapokList.Items.Add(sor);
            }
        }

        public EditableSzakkJogRecord SzakkJogRecord
        {
            get { return m_SzakkJogRecord; }
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string hiba = string.Empty;
            m_SzakkJogRecord.Record.param = dbclient.CegIdoszakParameterXmlbe(m_SzakkJogRecord.SzakkjPar);
            if (dbclient.CegIdoszakMuv(m_SzakkJogRecord.Record, m_UjRecord, ref hiba))
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                m_SzakkJogRecord.EndEdit();
                m_SzakkJogRecord.InEditMode = false;
                m_UjRecord = 1;
            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            m_SzakkJogRecord.CancelEdit();
            m_SzakkJogRecord.InEditMode = false;
        }

        private void ButtonModosit_Click(object sender, RoutedEventArgs e)
        {
            m_SzakkJogRecord.InEditMode = true;
            m_SzakkJogRecord.BeginEdit();
        }
    }
}
