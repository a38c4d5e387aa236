namespace berdotnet
{
    /// <summary>
    /// There are no comments for berdotnet.krusergroup_ber in the schema.
    /// </summary>
    [global::System.Serializable()]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="krusergroup_ber")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public partial class krusergroup_ber : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new krusergroup_ber object.
        /// </summary>
        /// <param name="krusergroupid">Initial value of the krusergroupid property.</param>
        /// <param name="ugnev">Initial value of the ugnev property.</param>
        public static krusergroup_ber Createkrusergroup_ber(global::System.Int32 krusergroupid, global::System.String ugnev)
        {
            krusergroup_ber krusergroup_ber = new krusergroup_ber();
            krusergroup_ber.krusergroupid = krusergroupid;
            krusergroup_ber.ugnev = ugnev;
            return krusergroup_ber;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// There are no comments for Property krusergroupid in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public global::System.Int32 krusergroupid
        {
            get
            {
                return _krusergroupid;
            }
            set
            {
                if (_krusergroupid != value)
                {
                    OnkrusergroupidChanging(value);
                    ReportPropertyChanging("krusergroupid");
                    _krusergroupid = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, "krusergroupid");
                    ReportPropertyChanged("krusergroupid");
                    OnkrusergroupidChanged();
                }
            }
        }
        private global::System.Int32 _krusergroupid;
        partial void OnkrusergroupidChanging(global::System.Int32 value);
        partial void OnkrusergroupidChanged();
    
        /// <summary>
        /// There are no comments for Property ugnev in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.String ugnev
        {
            get
            {
                return _ugnev;
            }
            set
            {
                OnugnevChanging(value);
                ReportPropertyChanging("ugnev");
                _ugnev = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "ugnev");
                ReportPropertyChanged("ugnev");
                OnugnevChanged();
            }
        }
        private global::System.String _ugnev;
        partial void OnugnevChanging(global::System.String value);
        partial void OnugnevChanged();
    
        /// <summary>
        /// There are no comments for Property ugprofile in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String ugprofile
        {
            get
            {
                return _ugprofile;
            }
            set
            {
                OnugprofileChanging(value);
                ReportPropertyChanging("ugprofile");
                _ugprofile = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "ugprofile");
                ReportPropertyChanged("ugprofile");
                OnugprofileChanged();
            }
        }
        private global::System.String _ugprofile;
        partial void OnugprofileChanging(global::System.String value);
        partial void OnugprofileChanged();
    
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
    }
}
