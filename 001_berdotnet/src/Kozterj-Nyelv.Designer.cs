namespace berdotnet
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;


    /// <summary>
    /// Street-type lookup row keyed by kozter_azon. The name is required; kozter_haszn may be null.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "BerKozosModel", Name = "Kozterj")]
    [DataContract(IsReference = true)]
    public class Kozterj : EntityObject
    {
        private int _kozter_azon;
        private string _kozter_megnev;
        private short? _kozter_haszn;

        /// <summary>
        /// Sets every non-nullable property, so an object built here passes the null checks on
        /// save. kozter_haszn is left null.
        /// </summary>
        public static Kozterj CreateKozterj(int kozter_azon, string kozter_megnev)
        {
            Kozterj kozterj = new Kozterj();
            kozterj.kozter_azon = kozter_azon;
            kozterj.kozter_megnev = kozter_megnev;
            return kozterj;
        }

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int kozter_azon
        {
            get { return _kozter_azon; }
            set
            {
                if (_kozter_azon != value)
                {
                    ReportPropertyChanging("kozter_azon");
                    // Only the key setter skips unchanged values. Once the object is tracked,
                    // reporting a change on a key property throws, so assigning the key its
                    // current value must stay a no-op.
                    _kozter_azon = SetValidValue(value, "kozter_azon");
                    ReportPropertyChanged("kozter_azon");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string kozter_megnev
        {
            get { return _kozter_megnev; }
            set
            {
                // Non-key setters report a change even when the value is unchanged, so assigning
                // the same value can still mark the property modified.
                ReportPropertyChanging("kozter_megnev");
                // Passing false makes SetValidValue throw on null, matching IsNullable = false on
                // this column.
                _kozter_megnev = SetValidValue(value, false, "kozter_megnev");
                ReportPropertyChanged("kozter_megnev");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public short? kozter_haszn
        {
            get { return _kozter_haszn; }
            set
            {
                ReportPropertyChanging("kozter_haszn");
                _kozter_haszn = SetValidValue(value, "kozter_haszn");
                ReportPropertyChanged("kozter_haszn");
            }
        }

        /// <summary>
        /// The parameterless constructor is kept public so the framework and the data-contract
        /// serializer can create instances. The Create methods build on it.
        /// </summary>
        public Kozterj()
        {
        }
    }

    /// <summary>
    /// Benefit-kind lookup row with a string key. Key comparison in the setter is by string value,
    /// with case and spaces significant.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "BerKozosModel", Name = "Korkedv")]
    [DataContract(IsReference = true)]
    public class Korkedv : EntityObject
    {
        private string _korkedv_kod;
        private string _korkedv_megnev;
        private short? _korkedv_haszn;

        /// <summary>
        /// Only the key is required here. The name and kozter_haszn-style flag stay null, which
        /// their columns allow.
        /// </summary>
        public static Korkedv CreateKorkedv(string korkedv_kod)
        {
            Korkedv korkedv = new Korkedv();
            korkedv.korkedv_kod = korkedv_kod;
            return korkedv;
        }

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public string korkedv_kod
        {
            get { return _korkedv_kod; }
            set
            {
                if (_korkedv_kod != value)
                {
                    ReportPropertyChanging("korkedv_kod");
                    // A null code throws here, because the string key is not nullable. The guard
                    // above compares strings by value, so an equal but distinct string instance is
                    // not reported as a change.
                    _korkedv_kod = SetValidValue(value, false, "korkedv_kod");
                    ReportPropertyChanged("korkedv_kod");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string korkedv_megnev
        {
            get { return _korkedv_megnev; }
            set
            {
                ReportPropertyChanging("korkedv_megnev");
                _korkedv_megnev = SetValidValue(value, true, "korkedv_megnev");
                ReportPropertyChanged("korkedv_megnev");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public short? korkedv_haszn
        {
            get { return _korkedv_haszn; }
            set
            {
                ReportPropertyChanging("korkedv_haszn");
                _korkedv_haszn = SetValidValue(value, "korkedv_haszn");
                ReportPropertyChanged("korkedv_haszn");
            }
        }

        public Korkedv()
        {
        }
    }

    /// <summary>
    /// Leaving-reason lookup row keyed by an integer code.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "BerKozosModel", Name = "Kilep")]
    [DataContract(IsReference = true)]
    public class Kilep : EntityObject
    {
        private int _kilep_kod;
        private string _kilep_megnev;
        private short? _kilep_haszn;

        /// <summary>
        /// Builds a row with only the key set. kilep_megnev and kilep_haszn stay null.
        /// </summary>
        public static Kilep CreateKilep(int kilep_kod)
        {
            Kilep kilep = new Kilep();
            kilep.kilep_kod = kilep_kod;
            return kilep;
        }

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int kilep_kod
        {
            get { return _kilep_kod; }
            set
            {
                if (_kilep_kod != value)
                {
                    ReportPropertyChanging("kilep_kod");
                    _kilep_kod = SetValidValue(value, "kilep_kod");
                    ReportPropertyChanged("kilep_kod");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string kilep_megnev
        {
            get { return _kilep_megnev; }
            set
            {
                ReportPropertyChanging("kilep_megnev");
                _kilep_megnev = SetValidValue(value, true, "kilep_megnev");
                ReportPropertyChanged("kilep_megnev");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public short? kilep_haszn
        {
            get { return _kilep_haszn; }
            set
            {
                ReportPropertyChanging("kilep_haszn");
                _kilep_haszn = SetValidValue(value, "kilep_haszn");
                ReportPropertyChanged("kilep_haszn");
            }
        }

        public Kilep()
        {
        }
    }

    /// <summary>
    /// Comment-status lookup row. The key is a short, so ids above 32767 cannot be stored.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "BerKozosModel", Name = "MegjegyzesStatusz")]
    [DataContract(IsReference = true)]
    public class MegjegyzesStatusz : EntityObject
    {
        private short _stat_azon;
        private string _stat_nev;

        public static MegjegyzesStatusz CreateMegjegyzesStatusz(short stat_azon)
        {
            MegjegyzesStatusz megjegyzesStatusz = new MegjegyzesStatusz();
            megjegyzesStatusz.stat_azon = stat_azon;
            return megjegyzesStatusz;
        }

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public short stat_azon
        {
            get { return _stat_azon; }
            set
            {
                if (_stat_azon != value)
                {
                    ReportPropertyChanging("stat_azon");
                    _stat_azon = SetValidValue(value, "stat_azon");
                    ReportPropertyChanged("stat_azon");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string stat_nev
        {
            get { return _stat_nev; }
            set
            {
                ReportPropertyChanging("stat_nev");
                _stat_nev = SetValidValue(value, true, "stat_nev");
                ReportPropertyChanged("stat_nev");
            }
        }

        public MegjegyzesStatusz()
        {
        }
    }

    /// <summary>
    /// Row for who last edited a comment. mod_gepnev and mod_nev are both optional, so a row may
    /// carry only its id.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "BerKozosModel", Name = "MegjegyzesModosito")]
    [DataContract(IsReference = true)]
    public class MegjegyzesModosito : EntityObject
    {
        private int _mod_azon;
        private string _mod_gepnev;
        private string _mod_nev;

        public static MegjegyzesModosito CreateMegjegyzesModosito(int mod_azon)
        {
            MegjegyzesModosito megjegyzesModosito = new MegjegyzesModosito();
            megjegyzesModosito.mod_azon = mod_azon;
            return megjegyzesModosito;
        }

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int mod_azon
        {
            get { return _mod_azon; }
            set
            {
                if (_mod_azon != value)
                {
                    ReportPropertyChanging("mod_azon");
                    _mod_azon = SetValidValue(value, "mod_azon");
                    ReportPropertyChanged("mod_azon");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string mod_gepnev
        {
            get { return _mod_gepnev; }
            set
            {
                ReportPropertyChanging("mod_gepnev");
                _mod_gepnev = SetValidValue(value, true, "mod_gepnev");
                ReportPropertyChanged("mod_gepnev");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string mod_nev
        {
            get { return _mod_nev; }
            set
            {
                ReportPropertyChanging("mod_nev");
                _mod_nev = SetValidValue(value, true, "mod_nev");
                ReportPropertyChanged("mod_nev");
            }
        }

        public MegjegyzesModosito()
        {
        }
    }

    /// <summary>
    /// Garnishment-type lookup row. Name and priority are required; the legal-basis text and usage
    /// flag are optional.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "BerKozosModel", Name = "LetiltTipus")]
    [DataContract(IsReference = true)]
    public class LetiltTipus : EntityObject
    {
        private int _letilt_kod;
        private string _letilt_nev;
        private decimal _letilt_prior;
        private string _letilt_jogcim;
        private short? _letilt_haszn;

        /// <summary>
        /// All three non-nullable values are taken here. A null letilt_nev throws before the object
        /// is returned.
        /// </summary>
        public static LetiltTipus CreateLetiltTipus(int letilt_kod, string letilt_nev, decimal letilt_prior)
        {
            LetiltTipus letiltTipus = new LetiltTipus();
            letiltTipus.letilt_kod = letilt_kod;
            letiltTipus.letilt_nev = letilt_nev;
            letiltTipus.letilt_prior = letilt_prior;
            return letiltTipus;
        }

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int letilt_kod
        {
            get { return _letilt_kod; }
            set
            {
                if (_letilt_kod != value)
                {
                    ReportPropertyChanging("letilt_kod");
                    _letilt_kod = SetValidValue(value, "letilt_kod");
                    ReportPropertyChanged("letilt_kod");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string letilt_nev
        {
            get { return _letilt_nev; }
            set
            {
                ReportPropertyChanging("letilt_nev");
                _letilt_nev = SetValidValue(value, false, "letilt_nev");
                ReportPropertyChanged("letilt_nev");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal letilt_prior
        {
            get { return _letilt_prior; }
            set
            {
                // Priority is decimal, so fractional values are kept exactly. Nothing here limits
                // its range or sign.
                ReportPropertyChanging("letilt_prior");
                _letilt_prior = SetValidValue(value, "letilt_prior");
                ReportPropertyChanged("letilt_prior");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string letilt_jogcim
        {
            get { return _letilt_jogcim; }
            set
            {
                ReportPropertyChanging("letilt_jogcim");
                _letilt_jogcim = SetValidValue(value, true, "letilt_jogcim");
                ReportPropertyChanged("letilt_jogcim");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public short? letilt_haszn
        {
            get { return _letilt_haszn; }
            set
            {
                ReportPropertyChanging("letilt_haszn");
                _letilt_haszn = SetValidValue(value, "letilt_haszn");
                ReportPropertyChanged("letilt_haszn");
            }
        }

        public LetiltTipus()
        {
        }
    }

    /// <summary>
    /// Yearly setting row keyed by year. One row exists per ev, and the setting itself is free text
    /// that may be null.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "BerKozosModel", Name = "LetiltParam")]
    [DataContract(IsReference = true)]
    public class LetiltParam : EntityObject
    {
        private short _ev;
        private string _parameter;

        /// <summary>
        /// Leaves parameter null. The row is valid with only the year set.
        /// </summary>
        public static LetiltParam CreateLetiltParam(short ev)
        {
            LetiltParam letiltParam = new LetiltParam();
            letiltParam.ev = ev;
            return letiltParam;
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
                    _ev = SetValidValue(value, "ev");
                    ReportPropertyChanged("ev");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string parameter
        {
            get { return _parameter; }
            set
            {
                ReportPropertyChanging("parameter");
                _parameter = SetValidValue(value, true, "parameter");
                ReportPropertyChanged("parameter");
            }
        }

        public LetiltParam()
        {
        }
    }

    /// <summary>
    /// Calendar row, one per date, with a required day type.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "BerKozosModel", Name = "Naptar")]
    [DataContract(IsReference = true)]
    public class Naptar : EntityObject
    {
        private System.DateTime _datum;
        private short _naptipus;

        /// <summary>
        /// Both values are required. The day type is a plain short that this class does not check
        /// against any list.
        /// </summary>
        public static Naptar CreateNaptar(System.DateTime datum, short naptipus)
        {
            Naptar naptar = new Naptar();
            naptar.datum = datum;
            naptar.naptipus = naptipus;
            return naptar;
        }

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public System.DateTime datum
        {
            get { return _datum; }
            set
            {
                // DateTime equality compares ticks, so the same day with a different time of day
                // counts as a different key. For example, midnight and 08:00 on one date are not
                // equal here.
                if (_datum != value)
                {
                    ReportPropertyChanging("datum");
                    _datum = SetValidValue(value, "datum");
                    ReportPropertyChanged("datum");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public short naptipus
        {
            get { return _naptipus; }
            set
            {
                ReportPropertyChanging("naptipus");
                _naptipus = SetValidValue(value, "naptipus");
                ReportPropertyChanged("naptipus");
            }
        }

        public Naptar()
        {
        }
    }

    /// <summary>
    /// Job-title lookup row keyed by a string code. The title text may be null.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "BerKozosModel", Name = "Munkakor")]
    [DataContract(IsReference = true)]
    public class Munkakor : EntityObject
    {
        private string _munkak_kod;
        private string _munkak_megnev;

        public static Munkakor CreateMunkakor(string munkak_kod)
        {
            Munkakor munkakor = new Munkakor();
            munkakor.munkak_kod = munkak_kod;
            return munkakor;
        }

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public string munkak_kod
        {
            get { return _munkak_kod; }
            set
            {
                if (_munkak_kod != value)
                {
                    ReportPropertyChanging("munkak_kod");
                    // A null code throws, because the key column does not allow nulls.
                    _munkak_kod = SetValidValue(value, false, "munkak_kod");
                    ReportPropertyChanged("munkak_kod");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string munkak_megnev
        {
            get { return _munkak_megnev; }
            set
            {
                ReportPropertyChanging("munkak_megnev");
                _munkak_megnev = SetValidValue(value, true, "munkak_megnev");
                ReportPropertyChanged("munkak_megnev");
            }
        }

        public Munkakor()
        {
        }
    }

    /// <summary>
    /// Language lookup row keyed by an integer. The name and usage flag are optional.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "BerKozosModel", Name = "Nyelv")]
    [DataContract(IsReference = true)]
    public class Nyelv : EntityObject
    {
        private int _nyelv_azon;
        private string _nyelv_megnev;
        private short? _nyelv_haszn;

        public static Nyelv CreateNyelv(int nyelv_azon)
        {
            Nyelv nyelv = new Nyelv();
            nyelv.nyelv_azon = nyelv_azon;
            return nyelv;
        }

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int nyelv_azon
        {
            get { return _nyelv_azon; }
            set
            {
                if (_nyelv_azon != value)
                {
                    ReportPropertyChanging("nyelv_azon");
                    _nyelv_azon = SetValidValue(value, "nyelv_azon");
                    ReportPropertyChanged("nyelv_azon");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string nyelv_megnev
        {
            get { return _nyelv_megnev; }
            set
            {
                ReportPropertyChanging("nyelv_megnev");
                _nyelv_megnev = SetValidValue(value, true, "nyelv_megnev");
                ReportPropertyChanged("nyelv_megnev");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public short? nyelv_haszn
        {
            get { return _nyelv_haszn; }
            set
            {
                ReportPropertyChanging("nyelv_haszn");
                _nyelv_haszn = SetValidValue(value, "nyelv_haszn");
                ReportPropertyChanged("nyelv_haszn");
            }
        }

        public Nyelv()
        {
        }
    }
}
