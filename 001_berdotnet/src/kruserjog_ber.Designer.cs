namespace berdotnet
{
    /// <summary>
    /// There are no comments for berdotnet.kruserjog_ber in the schema.
    /// </summary>
    [global::System.Serializable()]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="kruserjog_ber")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public partial class kruserjog_ber : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new kruserjog_ber object.
        /// </summary>
        /// <param name="kruserid">Initial value of the kruserid property.</param>
        /// <param name="jog">Initial value of the jog property.</param>
        /// <param name="ervkezd">Initial value of the ervkezd property.</param>
        public static kruserjog_ber Createkruserjog_ber(global::System.Int32 kruserid, global::System.Int16 jog, global::System.DateTime ervkezd)
        {
            kruserjog_ber kruserjog_ber = new kruserjog_ber();
            kruserjog_ber.kruserid = kruserid;
            kruserjog_ber.jog = jog;
            kruserjog_ber.ervkezd = ervkezd;
            return kruserjog_ber;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// There are no comments for Property kruserid in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public global::System.Int32 kruserid
        {
            get
            {
                return _kruserid;
            }
            set
            {
                if (_kruserid != value)
                {
                    OnkruseridChanging(value);
                    ReportPropertyChanging("kruserid");
                    _kruserid = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "kruserid");
                    ReportPropertyChanged("kruserid");
                    OnkruseridChanged();
                }
            }
        }
        private global::System.Int32 _kruserid;
        partial void OnkruseridChanging(global::System.Int32 value);
        partial void OnkruseridChanged();
    
        /// <summary>
        /// There are no comments for Property jog in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public global::System.Int16 jog
        {
            get
            {
                return _jog;
            }
            set
            {
                if (_jog != value)
                {
                    OnjogChanging(value);
                    ReportPropertyChanging("jog");
                    _jog = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "jog");
                    ReportPropertyChanged("jog");
                    OnjogChanged();
                }
            }
        }
        private global::System.Int16 _jog;
        partial void OnjogChanging(global::System.Int16 value);
        partial void OnjogChanged();
    
        /// <summary>
        /// There are no comments for Property ervkezd in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.DateTime ervkezd
        {
            get
            {
                return _ervkezd;
            }
            set
            {
                OnervkezdChanging(value);
                ReportPropertyChanging("ervkezd");
                _ervkezd = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "ervkezd");
                ReportPropertyChanged("ervkezd");
                OnervkezdChanged();
            }
        }
        private global::System.DateTime _ervkezd;
        partial void OnervkezdChanging(global::System.DateTime value);
        partial void OnervkezdChanged();
    
        /// <summary>
        /// There are no comments for Property ervveg in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.DateTime> ervveg
        {
            get
            {
                return _ervveg;
            }
            set
            {
                Onervvegchanging(value);
                ReportPropertyChanging("ervveg");
                _ervveg = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "ervveg");
                ReportPropertyChanged("ervveg");
                OnervvegChanged();
            }
        }
        private global::System.Nullable<global::System.DateTime> _ervveg;
        partial void Onervvegchanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnervvegChanged();

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BerCegModel", "FK_kruserid", "kruser_ber")]
        public kruser_ber kruser_ber
        {
            get
            {
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<kruser_ber>("BerCegModel.FK_kruserid", "kruser_ber").Value;
            }
            set
            {
                ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<kruser_ber>("BerCegModel.FK_kruserid", "kruser_ber").Value = value;
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Data.Entity.Core.Objects.DataClasses.EntityReference<kruser_ber> kruser_berReference
        {
            get
            {
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<kruser_ber>("BerCegModel.FK_kruserid", "kruser_ber");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<kruser_ber>("BerCegModel.FK_kruserid", "kruser_ber", value);
                }
            }
        }

        #endregion
    }
}
