using Ionic.Zip;
using MimeKit;
using System;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Data.SqlClient;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;

namespace berdotnet
{
    /// <summary>
    /// One settlement row, keyed by szamla_id and kiegy_id. It has a gross and a net amount and two
    /// dates. IsReference on the data contract keeps shared object references intact when a graph
    /// is serialized, instead of duplicating them.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "BerCegModel", Name = "AtalanyKiegy")]
    [DataContract(IsReference = true)]
    public class AtalanyKiegy : EntityObject
    {
        /// <summary>
        /// The entity key is the pair szamla_id and kiegy_id, and the pair must be unique among
        /// tracked records. Neither value alone identifies a row.
        /// </summary>
        private int _szamla_id;
        private int _kiegy_id;
        private DateTime _kiegy_dat;
        private decimal _kiegy_brutto;
        private decimal _kiegy_netto;
        private DateTime _kiegy_rogzdat;

        /// <summary>
        /// Takes every non-nullable column, so a record built here has no field left at its CLR
        /// default. Without this, a DateTime would be left at DateTime.MinValue, which a SQL
        /// datetime column cannot store.
        /// </summary>
        public static AtalanyKiegy CreateAtalanyKiegy(int szamla_id, int kiegy_id, DateTime kiegy_dat, decimal kiegy_brutto, decimal kiegy_netto, DateTime kiegy_rogzdat)
        {
            AtalanyKiegy atalanyKiegy = new AtalanyKiegy();
            atalanyKiegy.szamla_id = szamla_id;
            atalanyKiegy.kiegy_id = kiegy_id;
            atalanyKiegy.kiegy_dat = kiegy_dat;
            atalanyKiegy.kiegy_brutto = kiegy_brutto;
            atalanyKiegy.kiegy_netto = kiegy_netto;
            atalanyKiegy.kiegy_rogzdat = kiegy_rogzdat;
            return atalanyKiegy;
        }

        /// <summary>
        /// IsNullable = false on an int key is satisfied by any value, including 0. Uniqueness is
        /// not checked here; it is enforced when the context attaches or saves the record.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int szamla_id
        {
            get { return _szamla_id; }
            set
            {
                if (_szamla_id != value)
                {
                    ReportPropertyChanging("szamla_id");
                    // Key setters compare first and skip the change report when the value is
                    // unchanged. The object context rejects a reported change to a key property of
                    // an attached entity, so assigning the same key again must stay a no-op, not
                    // an error.
                    _szamla_id = StructuralObject.SetValidValue(value, "szamla_id");
                    ReportPropertyChanged("szamla_id");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int kiegy_id
        {
            get { return _kiegy_id; }
            set
            {
                if (_kiegy_id != value)
                {
                    ReportPropertyChanging("kiegy_id");
                    _kiegy_id = StructuralObject.SetValidValue(value, "kiegy_id");
                    ReportPropertyChanged("kiegy_id");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public DateTime kiegy_dat
        {
            get { return _kiegy_dat; }
            set
            {
                // Non-key setters report a change on every assignment, even when the value is
                // equal. The property is then marked modified and included in the next save.
                ReportPropertyChanging("kiegy_dat");
                _kiegy_dat = StructuralObject.SetValidValue(value, "kiegy_dat");
                ReportPropertyChanged("kiegy_dat");
            }
        }

        /// <summary>
        /// decimal amounts are stored as given, with no rounding or sign check. Nothing here
        /// enforces a relation between gross and net, such as gross ≥ net.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal kiegy_brutto
        {
            get { return _kiegy_brutto; }
            set
            {
                ReportPropertyChanging("kiegy_brutto");
                _kiegy_brutto = StructuralObject.SetValidValue(value, "kiegy_brutto");
                ReportPropertyChanged("kiegy_brutto");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal kiegy_netto
        {
            get { return _kiegy_netto; }
            set
            {
                ReportPropertyChanging("kiegy_netto");
                _kiegy_netto = StructuralObject.SetValidValue(value, "kiegy_netto");
                ReportPropertyChanged("kiegy_netto");
            }
        }

        /// <summary>
        /// The recording date is an ordinary settable column. It is not filled automatically, so
        /// the caller supplies it.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public DateTime kiegy_rogzdat
        {
            get { return _kiegy_rogzdat; }
            set
            {
                ReportPropertyChanging("kiegy_rogzdat");
                _kiegy_rogzdat = StructuralObject.SetValidValue(value, "kiegy_rogzdat");
                ReportPropertyChanged("kiegy_rogzdat");
            }
        }
    }

    /// <summary>
    /// One invoice row, keyed by szamla_id alone. Only the buyer tax number may be null.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "BerCegModel", Name = "AtalanySzamla")]
    [DataContract(IsReference = true)]
    public class AtalanySzamla : EntityObject
    {
        private int _szamla_id;
        private DateTime _szamla_kiall_dat;
        private string _szamla_szam;
        /// <summary>
        /// The payment deadline is not checked against the issue date; a deadline earlier than
        /// szamla_kiall_dat is accepted.
        /// </summary>
        private DateTime _szamla_fiz_hatarido;
        private decimal _szamla_brutto;
        private decimal _szamla_netto;
        private DateTime _szamla_rogzdat;
        private string _szamla_vevonev;
        private string _szamla_vevoadoszam;

        /// <summary>
        /// The buyer tax number is not a parameter because it is nullable; on a record built here
        /// it stays null until it is assigned.
        /// </summary>
        public static AtalanySzamla CreateAtalanySzamla(int szamla_id, DateTime szamla_kiall_dat, string szamla_szam, DateTime szamla_fiz_hatarido, decimal szamla_brutto, decimal szamla_netto, DateTime szamla_rogzdat, string szamla_vevonev)
        {
            AtalanySzamla atalanySzamla = new AtalanySzamla();
            atalanySzamla.szamla_id = szamla_id;
            atalanySzamla.szamla_kiall_dat = szamla_kiall_dat;
            atalanySzamla.szamla_szam = szamla_szam;
            atalanySzamla.szamla_fiz_hatarido = szamla_fiz_hatarido;
            atalanySzamla.szamla_brutto = szamla_brutto;
            atalanySzamla.szamla_netto = szamla_netto;
            atalanySzamla.szamla_rogzdat = szamla_rogzdat;
            atalanySzamla.szamla_vevonev = szamla_vevonev;
            return atalanySzamla;
        }

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int szamla_id
        {
            get { return _szamla_id; }
            set
            {
                if (_szamla_id != value)
                {
                    ReportPropertyChanging("szamla_id");
                    _szamla_id = StructuralObject.SetValidValue(value, "szamla_id");
                    ReportPropertyChanged("szamla_id");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public DateTime szamla_kiall_dat
        {
            get { return _szamla_kiall_dat; }
            set
            {
                ReportPropertyChanging("szamla_kiall_dat");
                _szamla_kiall_dat = StructuralObject.SetValidValue(value, "szamla_kiall_dat");
                ReportPropertyChanged("szamla_kiall_dat");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string szamla_szam
        {
            get { return _szamla_szam; }
            set
            {
                ReportPropertyChanging("szamla_szam");
                // Passing false makes SetValidValue throw a ConstraintException on null, so this
                // field must be set to a non-null string before it is assigned or saved.
                _szamla_szam = StructuralObject.SetValidValue(value, false, "szamla_szam");
                ReportPropertyChanged("szamla_szam");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public DateTime szamla_fiz_hatarido
        {
            get { return _szamla_fiz_hatarido; }
            set
            {
                ReportPropertyChanging("szamla_fiz_hatarido");
                _szamla_fiz_hatarido = StructuralObject.SetValidValue(value, "szamla_fiz_hatarido");
                ReportPropertyChanged("szamla_fiz_hatarido");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal szamla_brutto
        {
            get { return _szamla_brutto; }
            set
            {
                ReportPropertyChanging("szamla_brutto");
                _szamla_brutto = StructuralObject.SetValidValue(value, "szamla_brutto");
                ReportPropertyChanged("szamla_brutto");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal szamla_netto
        {
            get { return _szamla_netto; }
            set
            {
                ReportPropertyChanging("szamla_netto");
                _szamla_netto = StructuralObject.SetValidValue(value, "szamla_netto");
                ReportPropertyChanged("szamla_netto");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public DateTime szamla_rogzdat
        {
            get { return _szamla_rogzdat; }
            set
            {
                ReportPropertyChanging("szamla_rogzdat");
                _szamla_rogzdat = StructuralObject.SetValidValue(value, "szamla_rogzdat");
                ReportPropertyChanged("szamla_rogzdat");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string szamla_vevonev
        {
            get { return _szamla_vevonev; }
            set
            {
                ReportPropertyChanging("szamla_vevonev");
                // Same rule as the invoice number: a null buyer name throws here.
                _szamla_vevonev = StructuralObject.SetValidValue(value, false, "szamla_vevonev");
                ReportPropertyChanged("szamla_vevonev");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string szamla_vevoadoszam
        {
            get { return _szamla_vevoadoszam; }
            set
            {
                ReportPropertyChanging("szamla_vevoadoszam");
                // Passing true allows null, matching IsNullable = true on the column.
                _szamla_vevoadoszam = StructuralObject.SetValidValue(value, true, "szamla_vevoadoszam");
                ReportPropertyChanged("szamla_vevoadoszam");
            }
        }
    }

    /// <summary>
    /// Monthly income row. The key is all four of ev, honap, datumtol and datumig, so two rows for
    /// the same year and month are distinct if their date ranges differ. Only bevetel can be
    /// changed without changing the key.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "BerCegModel", Name = "AtalanyBevetelBonta")]
    [DataContract(IsReference = true)]
    public class AtalanyBevetelBonta : EntityObject
    {
        /// <summary>
        /// ev and honap are short, so the year and month must fit in -32768..32767. This code does
        /// not check that honap lies in 1..12 or that datumtol is not after datumig.
        /// </summary>
        private short _ev;
        private short _honap;
        private DateTime _datumtol;
        private DateTime _datumig;
        private decimal _bevetel;

        public static AtalanyBevetelBonta CreateAtalanyBevetelBonta(short ev, short honap, DateTime datumtol, DateTime datumig, decimal bevetel)
        {
            AtalanyBevetelBonta atalanyBevetelBonta = new AtalanyBevetelBonta();
            atalanyBevetelBonta.ev = ev;
            atalanyBevetelBonta.honap = honap;
            atalanyBevetelBonta.datumtol = datumtol;
            atalanyBevetelBonta.datumig = datumig;
            atalanyBevetelBonta.bevetel = bevetel;
            return atalanyBevetelBonta;
        }

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public short ev
        {
            get { return _ev; }
            set
            {
                if (_ev != value)
                {
                    ReportPropertyChanging("ev");
                    _ev = StructuralObject.SetValidValue(value, "ev");
                    ReportPropertyChanged("ev");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public short honap
        {
            get { return _honap; }
            set
            {
                if (_honap != value)
                {
                    ReportPropertyChanging("honap");
                    _honap = StructuralObject.SetValidValue(value, "honap");
                    ReportPropertyChanged("honap");
                }
            }
        }

        /// <summary>
        /// A date is part of the key here, so it is compared with !=, which uses the full DateTime
        /// value. Ticks count, so two values that differ only in time of day count as different
        /// keys.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public DateTime datumtol
        {
            get { return _datumtol; }
            set
            {
                if (_datumtol != value)
                {
                    ReportPropertyChanging("datumtol");
                    _datumtol = StructuralObject.SetValidValue(value, "datumtol");
                    ReportPropertyChanged("datumtol");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public DateTime datumig
        {
            get { return _datumig; }
            set
            {
                if (_datumig != value)
                {
                    ReportPropertyChanging("datumig");
                    _datumig = StructuralObject.SetValidValue(value, "datumig");
                    ReportPropertyChanged("datumig");
                }
            }
        }

        /// <summary>
        /// bevetel is the only non-key column of this entity, so it is the only one whose setter
        /// always reports a change.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal bevetel
        {
            get { return _bevetel; }
            set
            {
                ReportPropertyChanging("bevetel");
                _bevetel = StructuralObject.SetValidValue(value, "bevetel");
                ReportPropertyChanged("bevetel");
            }
        }
    }

    /// <summary>
    /// Row with a four-part key: dolg_kod, akedv_azon, hozzat_azon and hmin_azon. All other columns
    /// are nullable.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "BerCegModel", Name = "Bakhmin")]
    [DataContract(IsReference = true)]
    public class Bakhmin : EntityObject
    {
        private int _dolg_kod;
        private int _akedv_azon;
        private int _hozzat_azon;
        private int _hmin_azon;
        private DateTime? _hmin_valt;
        private short? _hmin_min;
        private short? _hmin_jogcim;
        private DateTime? _hmin_tud;

        /// <summary>
        /// Sets only the four key fields. hmin_valt, hmin_min, hmin_jogcim and hmin_tud stay null
        /// until assigned, and the column attributes allow that to be saved.
        /// </summary>
        public static Bakhmin CreateBakhmin(int dolg_kod, int akedv_azon, int hozzat_azon, int hmin_azon)
        {
            Bakhmin bakhmin = new Bakhmin();
            // Because the new object's fields start at 0, an argument of 0 fails the equality
            // guard. No change is reported for it, and the field keeps 0.
            bakhmin.dolg_kod = dolg_kod;
            bakhmin.akedv_azon = akedv_azon;
            bakhmin.hozzat_azon = hozzat_azon;
            bakhmin.hmin_azon = hmin_azon;
            return bakhmin;
        }

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int dolg_kod
        {
            get { return _dolg_kod; }
            set
            {
                if (_dolg_kod != value)
                {
                    ReportPropertyChanging("dolg_kod");
                    _dolg_kod = StructuralObject.SetValidValue(value, "dolg_kod");
                    ReportPropertyChanged("dolg_kod");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int akedv_azon
        {
            get { return _akedv_azon; }
            set
            {
                if (_akedv_azon != value)
                {
                    ReportPropertyChanging("akedv_azon");
                    _akedv_azon = StructuralObject.SetValidValue(value, "akedv_azon");
                    ReportPropertyChanged("akedv_azon");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int hozzat_azon
        {
            get { return _hozzat_azon; }
            set
            {
                if (_hozzat_azon != value)
                {
                    ReportPropertyChanging("hozzat_azon");
                    _hozzat_azon = StructuralObject.SetValidValue(value, "hozzat_azon");
                    ReportPropertyChanged("hozzat_azon");
                }
            }
        }

        /// <summary>
        /// hmin_azon is part of the key, so changing it on a tracked record is rejected like the
        /// other three key fields. To change it, build a new record with CreateBakhmin.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int hmin_azon
        {
            get { return _hmin_azon; }
            set
            {
                if (_hmin_azon != value)
                {
                    ReportPropertyChanging("hmin_azon");
                    _hmin_azon = StructuralObject.SetValidValue(value, "hmin_azon");
                    ReportPropertyChanged("hmin_azon");
                }
            }
        }

        /// <summary>
        /// For nullable value types, SetValidValue accepts null. Assigning null still raises the
        /// changing and changed reports.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public DateTime? hmin_valt
        {
            get { return _hmin_valt; }
            set
            {
                ReportPropertyChanging("hmin_valt");
                _hmin_valt = StructuralObject.SetValidValue(value, "hmin_valt");
                ReportPropertyChanged("hmin_valt");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public short? hmin_min
        {
            get { return _hmin_min; }
            set
            {
                ReportPropertyChanging("hmin_min");
                _hmin_min = StructuralObject.SetValidValue(value, "hmin_min");
                ReportPropertyChanged("hmin_min");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public short? hmin_jogcim
        {
            get { return _hmin_jogcim; }
            set
            {
                ReportPropertyChanging("hmin_jogcim");
                _hmin_jogcim = StructuralObject.SetValidValue(value, "hmin_jogcim");
                ReportPropertyChanged("hmin_jogcim");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public DateTime? hmin_tud
        {
            get { return _hmin_tud; }
            set
            {
                ReportPropertyChanging("hmin_tud");
                _hmin_tud = StructuralObject.SetValidValue(value, "hmin_tud");
                ReportPropertyChanged("hmin_tud");
            }
        }
    }
}
