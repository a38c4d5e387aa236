/*
 * Supplies the base for bindable models, a set of small code-table item classes built on it, and a
 * converter from short codes to brushes. ModelBase raises PropertyChanged through
 * FirePropertyChanged and leaves BeginEdit, CancelEdit and EndEdit abstract. Every class here
 * fills those three with empty bodies, so cancelling an edit leaves changed values in place. Each
 * setter here assigns and notifies without comparing against the old value. The converter picks a
 * brush held in prgvar for the incoming code and never converts back.
 */
using System;
using system = System;
using icc = System.ComponentModel;
using icg = System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Media.Animation;

namespace berdotnet
{
    /// <summary>
    /// Base of the bindable records: property change notification and the edit methods that each
    /// record fills in.
    /// </summary>
    public abstract class ModelBase : icc.INotifyPropertyChanged, icc.IEditableObject
    {
        /// <summary>
        /// Bindings subscribe here. In C# a derived class cannot invoke this event directly, which
        /// is why the subclasses go through FirePropertyChanged.
        /// </summary>
        public event icc.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The delegate is copied to a local first, so a handler removed on another thread between
        /// the null check and the call cannot cause a null invocation. With no subscribers, nothing
        /// happens.
        /// </summary>
        protected void FirePropertyChanged(string propertyName)
        {
            icc.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new icc.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Each concrete model must supply all three. The code-table classes here supply empty
        /// ones, while EditableAlkmodRecord keeps and restores a snapshot.
        /// </summary>
        public abstract void BeginEdit();
        public abstract void CancelEdit();
        public abstract void EndEdit();
    }

    /// <summary>
    /// Code-table item: a code and its name, for combo boxes and lists.
    /// </summary>
    public class KodTablaClass : ModelBase
    {
        private short? m_Kod = null;
        /// <summary>
        /// Nullable, so a list can hold an item without a code, as the first entry of
        /// EditableAlkmodRecord's year list does.
        /// </summary>
        public short? Kod
        {
            set
            {
                m_Kod = value;
                base.FirePropertyChanged("Kod");
            }
            get { return m_Kod; }
        }

        private string m_Nev = null;
        public string Nev
        {
            set
            {
                m_Nev = value;
                base.FirePropertyChanged("Nev");
            }
            get { return m_Nev; }
        }
        /// <summary>
        /// Used when an item is shown without a template. A null Kod converts to empty text, so
        /// that item shows as ": " followed by its name, while Kod 2010 with Nev "2010" gives
        /// "2010: 2010".
        /// </summary>
        public override string ToString()
        {
            return Kod.ToString() + ": " + Nev;
        }

        #region -------------------------------- IEditableObject Implementation
        /// <summary>Begins editing</summary>
        public override void BeginEdit()
        {
        }

        /// <summary>Cancels editing</summary>
        public override void CancelEdit()
        {
        }

        /// <summary>Ends editing</summary>
        public override void EndEdit()
        {
        }

        #endregion
    }

    /// <summary>
    /// Holds three independent strings; nothing in the class links them or checks them.
    /// </summary>
    public class FuggvenyekClass : ModelBase
    {
        private string m_FuggvenyNev;
        public string FuggvenyNev
        {
            set
            {
                m_FuggvenyNev = value;
                base.FirePropertyChanged("FuggvenyNev");
            }
            get { return m_FuggvenyNev; }
        }

        private string m_FuggvenyLeir;
        public string FuggvenyLeir
        {
            set
            {
                m_FuggvenyLeir = value;
                base.FirePropertyChanged("FuggvenyLeir");
            }
            get { return m_FuggvenyLeir; }
        }

        private string m_FuggvenyMegjegyzes;
        public string FuggvenyMegjegyzes
        {
            set
            {
                m_FuggvenyMegjegyzes = value;
                base.FirePropertyChanged("FuggvenyMegjegyzes");
            }
            get { return m_FuggvenyMegjegyzes; }
        }

        #region -------------------------------- IEditableObject Implementation
        /// <summary>Begins editing</summary>
        public override void BeginEdit()
        {
        }

        /// <summary>Cancels editing</summary>
        public override void CancelEdit()
        {
        }

        /// <summary>Ends editing</summary>
        public override void EndEdit()
        {
        }

        #endregion
    }

    /// <summary>
    /// The attribute only records the intended source and target types. Convert casts the value to
    /// short, so anything other than a boxed short throws InvalidCastException.
    /// </summary>
    [ValueConversion(typeof(short), typeof(SolidColorBrush))]
    class IdoadatNaptipToColorConverter : IValueConverter
    {
        /// <summary>
        /// Picks a brush by code, and any code not listed falls back to the same brush as code 0.
        /// </summary>
        public object Convert(object value, Type targetType,
                        object parameter, System.Globalization.CultureInfo culture)
        {
            SolidColorBrush szin = new SolidColorBrush();
            switch ((short)value)
            {
                case 0: szin = prgvar.MunkanapSzin; break;
                case 1: szin = prgvar.PihenonapSzin; break;
                case 2: szin = prgvar.SzabadnapSzin; break;
                case 3: szin = prgvar.MunkaszunetinapSzin; break;
                case 4: szin = prgvar.SzabadsagSzin; break;
                case 44: szin = prgvar.BetegSzabadsagSzin; break;
                case 5: szin = prgvar.FizetettTavolletSzin; break;
                case 6: szin = prgvar.KiesoidoSzin; break;
                case 7: szin = prgvar.NemdolgozikSzin; break;
                case 8: szin = prgvar.IskolaSzin; break;
                case 9: szin = prgvar.IskolaSzunetSzin; break;
                case 10: szin = prgvar.GyakorlatUnnepSzin; break;
                // A case label taken from the FejlecFajtak enum. Its value must differ from every
                // other label in this switch, or the switch will not compile.
                case (short)FejlecFajtak.Kijelolt: szin = prgvar.KijeloltHatterszin; break;
                case 11: szin = prgvar.KikuldetesSzin; break;
                case 12: szin = prgvar.HomeOfficeSzin; break;

                default: szin = prgvar.MunkanapSzin; break;
            }
            return szin;
        }

        /// <summary>
        /// Binding.DoNothing tells WPF to leave the source unchanged, so a two-way binding never
        /// writes a colour back.
        /// </summary>
        public object ConvertBack(object value, Type targetType,
                                    object parameter, System.Globalization.CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }

    /// <summary>
    /// Code-table item with an int year range and a selection flag, none of which its ToString
    /// shows.
    /// </summary>
    public class KedvezKodTablaClass : ModelBase
    {
        private short? m_Kod = null;
        public short? Kod
        {
            set
            {
                m_Kod = value;
                base.FirePropertyChanged("Kod");
            }
            get { return m_Kod; }
        }

        private string m_Nev = null;
        public string Nev
        {
            set
            {
                m_Nev = value;
                base.FirePropertyChanged("Nev");
            }
            get { return m_Nev; }
        }
        /// <summary>
        /// With Evtol defaulting to int.MinValue and Evig to int.MaxValue, an item whose range is
        /// never set spans the whole int range, so any int year lies between them.
        /// </summary>
        private int m_evtol = int.MinValue;
        public int Evtol
        {
            set
            {
                m_evtol = value;
                base.FirePropertyChanged("Evtol");
            }
            get { return m_evtol; }
        }
        private int m_evig = int.MaxValue;
        public int Evig
        {
            set
            {
                m_evig = value;
                base.FirePropertyChanged("Evig");
            }
            get { return m_evig; }
        }
        private bool m_Kijelolt = false;
        public bool Kijelolt
        {
            set
            {
                m_Kijelolt = value;
                base.FirePropertyChanged("Kijelolt");
            }
            get { return m_Kijelolt; }
        }
        public override string ToString()
        {
            return Kod.ToString() + ": " + Nev;
        }

        #region -------------------------------- IEditableObject Implementation
        /// <summary>Begins editing</summary>
        public override void BeginEdit()
        {
        }

        /// <summary>Cancels editing</summary>
        public override void CancelEdit()
        {
        }

        /// <summary>Ends editing</summary>
        public override void EndEdit()
        {
        }

        #endregion
    }

    /// <summary>
    /// Code-table item with a third string, Ertek, next to the name.
    /// </summary>
    public class KodTablaClassErtekkel : ModelBase
    {
        private short? m_Kod = null;
        public short? Kod
        {
            set
            {
                m_Kod = value;
                base.FirePropertyChanged("Kod");
            }
            get { return m_Kod; }
        }

        private string m_Nev = null;
        public string Nev
        {
            set
            {
                m_Nev = value;
                base.FirePropertyChanged("Nev");
            }
            get { return m_Nev; }
        }

        private string m_Ertek = null;
        public string Ertek
        {
            set
            {
                m_Ertek = value;
                base.FirePropertyChanged("Ertek");
            }
            get { return m_Ertek; }
        }
        /// <summary>
        /// Ertek is left out of the text, so two items that differ only in Ertek print the same.
        /// </summary>
        public override string ToString()
        {
            return Kod.ToString() + ": " + Nev;
        }

        #region -------------------------------- IEditableObject Implementation
        /// <summary>Begins editing</summary>
        public override void BeginEdit()
        {
        }

        /// <summary>Cancels editing</summary>
        public override void CancelEdit()
        {
        }

        /// <summary>Ends editing</summary>
        public override void EndEdit()
        {
        }

        #endregion
    } //class

    /// <summary>
    /// Sorrend is a separate nullable short, and nothing in this class reads it or orders items by
    /// it.
    /// </summary>
    public class KodTablaClassSorrenddel : ModelBase
    {
        private short? m_Kod = null;
        public short? Kod
        {
            set
            {
                m_Kod = value;
                base.FirePropertyChanged("Kod");
            }
            get { return m_Kod; }
        }

        private short? m_Sorrend = null;
        public short? Sorrend
        {
            set
            {
                m_Sorrend = value;
                base.FirePropertyChanged("Sorrend");
            }
            get { return m_Sorrend; }
        }


        private string m_Nev = null;
        public string Nev
        {
            set
            {
                m_Nev = value;
                base.FirePropertyChanged("Nev");
            }
            get { return m_Nev; }
        }
        /// <summary>
        /// Sorrend is not part of the text.
        /// </summary>
        public override string ToString()
        {
            return Kod.ToString() + ": " + Nev;
        }

        #region -------------------------------- IEditableObject Implementation
        /// <summary>Begins editing</summary>
        public override void BeginEdit()
        {
        }

        /// <summary>Cancels editing</summary>
        public override void CancelEdit()
        {
        }

        /// <summary>Ends editing</summary>
        public override void EndEdit()
        {
        }

        #endregion
    } //class

    /// <summary>
    /// Same shape as KodTablaClass, but the code is a string, so a null code is a null reference
    /// instead of an empty nullable short.
    /// </summary>
    public class KodTablaStringClass : ModelBase
    {
        private string m_Kod = null;
        public string Kod
        {
            set
            {
                m_Kod = value;
                base.FirePropertyChanged("Kod");
            }
            get { return m_Kod; }
        }

        private string m_Nev = null;
        public string Nev
        {
            set
            {
                m_Nev = value;
                base.FirePropertyChanged("Nev");
            }
            get { return m_Nev; }
        }
        /// <summary>
        /// String concatenation turns a null Kod or Nev into empty text, so Kod null and Nev "x"
        /// give ": x".
        /// </summary>
        public override string ToString()
        {
            return Kod + ": " + Nev;
        }

        #region -------------------------------- IEditableObject Implementation
        /// <summary>Begins editing</summary>
        public override void BeginEdit()
        {
        }

        /// <summary>Cancels editing</summary>
        public override void CancelEdit()
        {
        }

        /// <summary>Ends editing</summary>
        public override void EndEdit()
        {
        }

        #endregion

    } //class
}
