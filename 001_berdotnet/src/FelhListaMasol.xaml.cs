using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace berdotnet
{
    /// <summary>
    /// Új felhasználói lista létrehozása egy meglévő (rendszer) lista alapján: a lista fejét és minden
    /// sorát (képletét) átmásolja egy új felhasználói listába. A sablon elérési útja a hívó által adott.
    /// </summary>
    public partial class FelhListaMasol : Window, INotifyPropertyChanged
    {
        private readonly berdataprovider dbclient;
        private readonly short m_Ev;
        private readonly string m_SablonEleresiUt;
        private string m_WindowTitle = string.Empty;
        public event PropertyChangedEventHandler PropertyChanged;

        public FelhListaMasol(berdataprovider DBClient, short ev, string sablonutvonal)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            m_Ev = ev;
            m_SablonEleresiUt = sablonutvonal;
            Listak = new ObservableCollection<EditableKexfejRecord>(dbclient.GetAllBexfej(ev).Select(b => new EditableKexfejRecord(dbclient, b)));
            if (Listak.Count > 0) KivalKexfejId = Listak[0].KexFejId;
        }

        public string WindowTitle { get { return m_WindowTitle; } set { m_WindowTitle = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("WindowTitle")); } }
        public ObservableCollection<EditableKexfejRecord> Listak { get; private set; }
        public int KivalKexfejId { get; set; }
        public string UjKod { get; set; }
        public string UjMegnevezes { get; set; }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            Bexfej forras = dbclient.GetBexfej(m_Ev, KivalKexfejId);
            if (forras == null || string.IsNullOrWhiteSpace(UjKod) || string.IsNullOrWhiteSpace(UjMegnevezes))
            {
                MessageBox.Show(this, "Válassza ki az alap listát, és adja meg az új lista kódját és megnevezését!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            KexfejParameter par = dbclient.KexfejParameterXmlbol(forras.kexfej_param);
            par.SablonEleresiUt = m_SablonEleresiUt;
            Felh_Bexfej uj = new Felh_Bexfej
            {
                kexfejkod = UjKod.Trim(), megnevezes = UjMegnevezes.Trim(), exc_sablonnev = forras.exc_sablonnev,
                exc_ev = forras.exc_ev, exc_verzio = forras.exc_verzio, doktip = forras.doktip,
                kexfej_param = dbclient.KexfejParameterXmlbe(par)
            };
            string hiba = string.Empty;
            if (!dbclient.Felh_BexfejMuv(uj, 0, ref hiba))
            {
                MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            List<Bexsor> sorok = dbclient.GetAllBexsor(forras.kexfejid, "");
            // az alárendelt (ismétlődő táblázat) sorok a szülő range neve alatt állnak
            sorok.AddRange(sorok.Where(f => !string.IsNullOrEmpty(f.range_name)).SelectMany(f => dbclient.GetAllBexsor(forras.kexfejid, f.range_name)).ToList());
            foreach (Bexsor s in sorok)
            {
                Felh_Bexsor fs = new Felh_Bexsor
                {
                    kexfejid = uj.kexfejid, munkafuzet_id = s.munkafuzet_id, range_name = s.range_name, range_col1 = s.range_col1,
                    range_col2 = s.range_col2, range_keplet = s.range_keplet, range_param = s.range_param, range_szulo = s.range_szulo
                };
                if (!dbclient.Felh_BexsorMuv(fs, 0, ref hiba))
                {
                    MessageBox.Show(this, "Hiba történt a képletek másolása közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
            }
            DialogResult = true;
        }
    }
}
