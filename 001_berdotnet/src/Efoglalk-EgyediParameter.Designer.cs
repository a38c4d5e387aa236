using System;
using System.Data.Entity;
using System.Windows;
using System.Transactions;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace berdotnet
{
    /// <summary>
    /// Entity mapped to "Efoglalk" in the BerCegModel namespace. Its key is the pair dolg_alk_id
    /// and ef_azon, so two rows may share one part but not both. IsReference = true keeps object
    /// identity when the entity is serialized through its data contract.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "BerCegModel", Name = "Efoglalk")]
    [DataContract(IsReference = true)]
    public class Efoglalk : EntityObject
    {
        private int _dolg_alk_id;
        private int _ef_azon;
        private DateTime? _fej_datum;
        private DateTime _ef_tol;
        private DateTime? _ef_ig;
        private string _ef_megj;
        private decimal? _ef_netto;
        private decimal? _ef_kozteher;
        private decimal? _ef_ora;
        private short? _ef_kozepfoku;
        private decimal? _ef_potlek;
        private decimal? _ef_nber;
        private short _ef_bejelent;
        private short _ef_torolt;

        /// <summary>
        /// Parameterless constructor used by the Entity Framework and the serializers when
        /// materializing. Members keep their default values, so a DateTime member starts at
        /// DateTime.MinValue until it is set.
        /// </summary>
        public Efoglalk()
        {
        }

        /// <summary>
        /// Sets exactly the members that cannot be null in the model: the two key parts, ef_tol,
        /// ef_bejelent and ef_torolt. The nullable members are left null and can be set afterwards.
        /// Keys are assigned before the entity is attached, so their change guards do not throw
        /// here.
        /// </summary>
        public static Efoglalk CreateEfoglalk(int dolg_alk_id, int ef_azon, DateTime ef_tol, short ef_bejelent, short ef_torolt)
        {
            Efoglalk efoglalk = new Efoglalk();
            efoglalk.dolg_alk_id = dolg_alk_id;
            efoglalk.ef_azon = ef_azon;
            efoglalk.ef_tol = ef_tol;
            efoglalk.ef_bejelent = ef_bejelent;
            efoglalk.ef_torolt = ef_torolt;
            return efoglalk;
        }

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int dolg_alk_id
        {
            get { return _dolg_alk_id; }
            set
            {
                // Key members are written only when the value differs. Once the entity is tracked,
                // reporting a change to a key member makes the Entity Framework throw, so
                // assigning the same key again must stay a no-op.
                if (_dolg_alk_id != value)
                {
                    // Changing must be reported before the field is written and Changed after it.
                    // The change tracker records the original value between the two calls, and
                    // reversing them would lose that value for the update.
                    ReportPropertyChanging("dolg_alk_id");
                    _dolg_alk_id = SetValidValue(value, "dolg_alk_id");
                    ReportPropertyChanged("dolg_alk_id");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int ef_azon
        {
            get { return _ef_azon; }
            set
            {
                if (_ef_azon != value)
                {
                    ReportPropertyChanging("ef_azon");
                    _ef_azon = SetValidValue(value, "ef_azon");
                    ReportPropertyChanged("ef_azon");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public DateTime? fej_datum
        {
            get { return _fej_datum; }
            set
            {
                // Non-key members report a change even when the value is the same, so assigning an
                // equal value still marks the member as modified.
                ReportPropertyChanging("fej_datum");
                _fej_datum = SetValidValue(value, "fej_datum");
                ReportPropertyChanged("fej_datum");
            }
        }

        /// <summary>
        /// This member cannot be null, unlike ef_ig. An unset value is DateTime.MinValue, which the
        /// database may refuse when the entity is saved.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public DateTime ef_tol
        {
            get { return _ef_tol; }
            set
            {
                ReportPropertyChanging("ef_tol");
                _ef_tol = SetValidValue(value, "ef_tol");
                ReportPropertyChanged("ef_tol");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public DateTime? ef_ig
        {
            get { return _ef_ig; }
            set
            {
                ReportPropertyChanging("ef_ig");
                _ef_ig = SetValidValue(value, "ef_ig");
                ReportPropertyChanged("ef_ig");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string ef_megj
        {
            get { return _ef_megj; }
            set
            {
                ReportPropertyChanging("ef_megj");
                // The true argument lets null through, because this column is nullable.
                _ef_megj = SetValidValue(value, true, "ef_megj");
                ReportPropertyChanged("ef_megj");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public decimal? ef_netto
        {
            get { return _ef_netto; }
            set
            {
                ReportPropertyChanging("ef_netto");
                _ef_netto = SetValidValue(value, "ef_netto");
                ReportPropertyChanged("ef_netto");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public decimal? ef_kozteher
        {
            get { return _ef_kozteher; }
            set
            {
                ReportPropertyChanging("ef_kozteher");
                _ef_kozteher = SetValidValue(value, "ef_kozteher");
                ReportPropertyChanged("ef_kozteher");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public decimal? ef_ora
        {
            get { return _ef_ora; }
            set
            {
                ReportPropertyChanging("ef_ora");
                _ef_ora = SetValidValue(value, "ef_ora");
                ReportPropertyChanged("ef_ora");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public short? ef_kozepfoku
        {
            get { return _ef_kozepfoku; }
            set
            {
                ReportPropertyChanging("ef_kozepfoku");
                _ef_kozepfoku = SetValidValue(value, "ef_kozepfoku");
                ReportPropertyChanged("ef_kozepfoku");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public decimal? ef_potlek
        {
            get { return _ef_potlek; }
            set
            {
                ReportPropertyChanging("ef_potlek");
                _ef_potlek = SetValidValue(value, "ef_potlek");
                ReportPropertyChanged("ef_potlek");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public decimal? ef_nber
        {
            get { return _ef_nber; }
            set
            {
                ReportPropertyChanging("ef_nber");
                _ef_nber = SetValidValue(value, "ef_nber");
                ReportPropertyChanged("ef_nber");
            }
        }

        /// <summary>
        /// Stored as a short with no check on its range here. Any value from -32768 to 32767 is
        /// accepted by the setter.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public short ef_bejelent
        {
            get { return _ef_bejelent; }
            set
            {
                ReportPropertyChanging("ef_bejelent");
                _ef_bejelent = SetValidValue(value, "ef_bejelent");
                ReportPropertyChanged("ef_bejelent");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public short ef_torolt
        {
            get { return _ef_torolt; }
            set
            {
                ReportPropertyChanging("ef_torolt");
                _ef_torolt = SetValidValue(value, "ef_torolt");
                ReportPropertyChanged("ef_torolt");
            }
        }
    }

    /// <summary>
    /// Entity mapped to "EgyediParameter", keyed by egyedipar_azon alone. Nothing in this type
    /// enforces uniqueness of ev, alk_kar and jogcimkod together.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "BerCegModel", Name = "EgyediParameter")]
    [DataContract(IsReference = true)]
    public class EgyediParameter : EntityObject
    {
        private int _egyedipar_azon;
        private short _ev;
        private string _alk_kar;
        private string _jogcimkod;
        private string _par_keplet;
        private short? _par_hmin;
        private decimal? _par_hminosszeg;
        private short? _par_hmax;
        private decimal? _par_hmaxosszeg;
        private short? _par_emax;
        private decimal? _par_emaxosszeg;
        private short _nullazott;

        public EgyediParameter()
        {
        }

        /// <summary>
        /// Fills the key and every member that cannot be null. The others stay null. Passing a null
        /// alk_kar or jogcimkod throws through their setters.
        /// </summary>
        public static EgyediParameter CreateEgyediParameter(int egyedipar_azon, short ev, string alk_kar, string jogcimkod, short nullazott)
        {
            EgyediParameter parameter = new EgyediParameter();
            parameter.egyedipar_azon = egyedipar_azon;
            parameter.ev = ev;
            parameter.alk_kar = alk_kar;
            parameter.jogcimkod = jogcimkod;
            parameter.nullazott = nullazott;
            return parameter;
        }

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int egyedipar_azon
        {
            get { return _egyedipar_azon; }
            set
            {
                // Same guard as the other keys: an unchanged assignment returns without reporting,
                // so re-setting the key of a tracked entity does not throw.
                if (_egyedipar_azon != value)
                {
                    ReportPropertyChanging("egyedipar_azon");
                    _egyedipar_azon = SetValidValue(value, "egyedipar_azon");
                    ReportPropertyChanged("egyedipar_azon");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public short ev
        {
            get { return _ev; }
            set
            {
                ReportPropertyChanging("ev");
                _ev = SetValidValue(value, "ev");
                ReportPropertyChanged("ev");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string alk_kar
        {
            get { return _alk_kar; }
            set
            {
                ReportPropertyChanging("alk_kar");
                // The false argument makes SetValidValue reject null with a constraint exception,
                // matching IsNullable = false. An empty string still passes.
                _alk_kar = SetValidValue(value, false, "alk_kar");
                ReportPropertyChanged("alk_kar");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string jogcimkod
        {
            get { return _jogcimkod; }
            set
            {
                ReportPropertyChanging("jogcimkod");
                // Null is rejected here as for alk_kar. CreateEgyediParameter therefore throws if
                // it is given a null jogcimkod.
                _jogcimkod = SetValidValue(value, false, "jogcimkod");
                ReportPropertyChanged("jogcimkod");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string par_keplet
        {
            get { return _par_keplet; }
            set
            {
                ReportPropertyChanging("par_keplet");
                // Null is accepted, matching IsNullable = true on this member.
                _par_keplet = SetValidValue(value, true, "par_keplet");
                ReportPropertyChanged("par_keplet");
            }
        }

        /// <summary>
        /// The nullable short and decimal pairs below can each be set on its own. The setters never
        /// check that a minimum stays at or below a maximum.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public short? par_hmin
        {
            get { return _par_hmin; }
            set
            {
                ReportPropertyChanging("par_hmin");
                _par_hmin = SetValidValue(value, "par_hmin");
                ReportPropertyChanged("par_hmin");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public decimal? par_hminosszeg
        {
            get { return _par_hminosszeg; }
            set
            {
                ReportPropertyChanging("par_hminosszeg");
                _par_hminosszeg = SetValidValue(value, "par_hminosszeg");
                ReportPropertyChanged("par_hminosszeg");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public short? par_hmax
        {
            get { return _par_hmax; }
            set
            {
                ReportPropertyChanging("par_hmax");
                _par_hmax = SetValidValue(value, "par_hmax");
                ReportPropertyChanged("par_hmax");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public decimal? par_hmaxosszeg
        {
            get { return _par_hmaxosszeg; }
            set
            {
                ReportPropertyChanging("par_hmaxosszeg");
                _par_hmaxosszeg = SetValidValue(value, "par_hmaxosszeg");
                ReportPropertyChanged("par_hmaxosszeg");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public short? par_emax
        {
            get { return _par_emax; }
            set
            {
                ReportPropertyChanging("par_emax");
                _par_emax = SetValidValue(value, "par_emax");
                ReportPropertyChanged("par_emax");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public decimal? par_emaxosszeg
        {
            get { return _par_emaxosszeg; }
            set
            {
                ReportPropertyChanging("par_emaxosszeg");
                _par_emaxosszeg = SetValidValue(value, "par_emaxosszeg");
                ReportPropertyChanged("par_emaxosszeg");
            }
        }

        /// <summary>
        /// A short that cannot be null. It defaults to 0 when the entity is built through the
        /// constructor rather than the factory.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public short nullazott
        {
            get { return _nullazott; }
            set
            {
                ReportPropertyChanging("nullazott");
                _nullazott = SetValidValue(value, "nullazott");
                ReportPropertyChanged("nullazott");
            }
        }
    }
}
