/*
 * An entry with an Int16 id, a name, a start date, an optional end date, an hpparam text and a
 * hasznalt code; only idoszak_nev raises PropertyChanged, so other changes are not reported to
 * bindings.
 */
using System;
using System.ComponentModel;

namespace berdotnet
{
    public class idoszakwidthparams : INotifyPropertyChanged
    {
        private string _idoszak_nev;
        public Int16 idoszak_azonosito { get; set; }
        public string idoszak_nev
        {
            get
            {
                return _idoszak_nev;
            }
            set
            {
                // Assigning the same name again returns early, so no event fires when nothing
                // changed.
                if (_idoszak_nev == value) return;
                _idoszak_nev = value;
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("idoszak_nev"));
            }
        }
        public DateTime idoszak_kezdete { get; set; }
        public DateTime? idoszak_vege { get; set; }
        public string hpparam { get; set; }

        public Int16 hasznalt { get; set; }

        #region Implementation of INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
