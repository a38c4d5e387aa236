namespace berdotnet
{
    using System;
    using System.Data.Entity.Core.Objects.DataClasses;

[global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="EgyediParametern")]
[global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
[global::System.Serializable()]
public partial class EgyediParametern : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
{
    #region Factory Method
    
    /// <summary>
    /// Create a new EgyediParametern object.
    /// </summary>
    /// <param name="egyedipar_azon">Initial value of the egyedipar_azon property.</param>
    /// <param name="ev">Initial value of the ev property.</param>
    /// <param name="alk_kar">Initial value of the alk_kar property.</param>
    /// <param name="jogcimkod">Initial value of the jogcimkod property.</param>
    /// <param name="modidat">Initial value of the modidat property.</param>
    /// <param name="moditip">Initial value of the moditip property.</param>
    /// <param name="nullazott">Initial value of the nullazott property.</param>
    public static EgyediParametern CreateEgyediParametern(global::System.Int32 egyedipar_azon, global::System.Int16 ev, global::System.String alk_kar, global::System.String jogcimkod, global::System.DateTime modidat, global::System.Int16 moditip, global::System.Int16 nullazott)
    {
        // Only the non-nullable columns are set here, and together they make up the whole entity
        // key. Every par_ field starts as null and has to be assigned afterwards when needed. The
        // new object is not attached to any context, so the key setters below are allowed to run.
        EgyediParametern egyediParametern = new EgyediParametern();
        egyediParametern.egyedipar_azon = egyedipar_azon;
        egyediParametern.ev = ev;
        egyediParametern.alk_kar = alk_kar;
        egyediParametern.jogcimkod = jogcimkod;
        egyediParametern.modidat = modidat;
        egyediParametern.moditip = moditip;
        egyediParametern.nullazott = nullazott;
        return egyediParametern;
    }

    #endregion

    #region Primitive Properties
    
    /// <summary>
    /// The entity key is composite: egyedipar_azon, ev, alk_kar, jogcimkod, modidat, moditip and
    /// nullazott together. Two records that differ only in modidat, moditip or nullazott are
    /// distinct rows, not the same row with changed values.
    /// </summary>
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    public global::System.Int32 egyedipar_azon
    {
        get
        {
            return _egyedipar_azon;
        }
        set
        {
            if (_egyedipar_azon != value)
            {
                OnegyedipaAzonChanging(value);
                // ReportPropertyChanging must come before the field assignment so the change
                // tracker can capture the original value. Keep the order Changing hook,
                // ReportPropertyChanging, assign, ReportPropertyChanged, Changed hook. On an
                // entity attached to a context, Entity Framework refuses to change a key property
                // and throws at this call. Key values should be set before the object is attached
                // or added.
                ReportPropertyChanging("egyedipar_azon");
                _egyedipar_azon = StructuralObject.SetValidValue(value, "egyedipar_azon");
                ReportPropertyChanged("egyedipar_azon");
                OnegyedipaAzonChanged();
            }
        }
    }
    private global::System.Int32 _egyedipar_azon;
    partial void OnegyedipaAzonChanging(global::System.Int32 value);
    partial void OnegyedipaAzonChanged();
    
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    public global::System.Int16 ev
    {
        get
        {
            return _ev;
        }
        set
        {
            if (_ev != value)
            {
                OnevChanging(value);
                ReportPropertyChanging("ev");
                _ev = StructuralObject.SetValidValue(value, "ev");
                ReportPropertyChanged("ev");
                OnevChanged();
            }
        }
    }
    private global::System.Int16 _ev;
    partial void OnevChanging(global::System.Int16 value);
    partial void OnevChanged();
    
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    public global::System.String alk_kar
    {
        get
        {
            return _alk_kar;
        }
        set
        {
            // Key setters skip everything when the value is unchanged. Assigning the same key
            // again therefore raises no change events and does not mark the entity modified. The
            // non-key properties below have no such check and report a change on every assignment,
            // even an identical one.
            if (_alk_kar != value)
            {
                OnalkKarChanging(value);
                ReportPropertyChanging("alk_kar");
                // Passing false makes SetValidValue reject null, so a null alk_kar throws here
                // instead of reaching the database. Because the equality check above runs first, a
                // null value still raises the Changing hook before the throw.
                _alk_kar = StructuralObject.SetValidValue(value, false, "alk_kar");
                ReportPropertyChanged("alk_kar");
                OnalkKarChanged();
            }
        }
    }
    private global::System.String _alk_kar;
    partial void OnalkKarChanging(global::System.String value);
    partial void OnalkKarChanged();
    
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    public global::System.String jogcimkod
    {
        get
        {
            return _jogcimkod;
        }
        set
        {
            if (_jogcimkod != value)
            {
                OnjogcimkodChanging(value);
                ReportPropertyChanging("jogcimkod");
                _jogcimkod = StructuralObject.SetValidValue(value, false, "jogcimkod");
                ReportPropertyChanged("jogcimkod");
                OnjogcimkodChanged();
            }
        }
    }
    private global::System.String _jogcimkod;
    partial void OnjogcimkodChanging(global::System.String value);
    partial void OnjogcimkodChanged();
    
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    public global::System.String par_keplet
    {
        get
        {
            return _par_keplet;
        }
        set
        {
            // There is no equality check, so assigning the current value still reports a change
            // and can mark the entity modified. Passing true to SetValidValue allows null for this
            // nullable string.
            OnparKepletChanging(value);
            ReportPropertyChanging("par_keplet");
            _par_keplet = StructuralObject.SetValidValue(value, true, "par_keplet");
            ReportPropertyChanged("par_keplet");
            OnparKepletChanged();
        }
    }
    private global::System.String _par_keplet;
    partial void OnparKepletChanging(global::System.String value);
    partial void OnparKepletChanged();
    
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    public Nullable<global::System.Int16> par_hmin
    {
        get
        {
            return _par_hmin;
        }
        set
        {
            // Nullable Int16; null is accepted and stored as is. SetValidValue performs no range
            // or ordering check, so nothing here enforces that par_hmin is not greater than
            // par_hmax.
            Onpar_hminChanging(value);
            ReportPropertyChanging("par_hmin");
            _par_hmin = StructuralObject.SetValidValue(value, "par_hmin");
            ReportPropertyChanged("par_hmin");
            Onpar_hminChanged();
        }
    }
    private Nullable<global::System.Int16> _par_hmin;
    partial void Onpar_hminChanging(Nullable<global::System.Int16> value);
    partial void Onpar_hminChanged();
    
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    public Nullable<global::System.Decimal> par_hminosszeg
    {
        get
        {
            return _par_hminosszeg;
        }
        set
        {
            // Nullable decimal that pairs with par_hmin. Either one may be null independently of
            // the other, because no cross-field rule is applied in this setter.
            Onpar_hminosszegChanging(value);
            ReportPropertyChanging("par_hminosszeg");
            _par_hminosszeg = StructuralObject.SetValidValue(value, "par_hminosszeg");
            ReportPropertyChanged("par_hminosszeg");
            Onpar_hminosszegChanged();
        }
    }
    private Nullable<global::System.Decimal> _par_hminosszeg;
    partial void Onpar_hminosszegChanging(Nullable<global::System.Decimal> value);
    partial void Onpar_hminosszegChanged();
    
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    public Nullable<global::System.Int16> par_hmax
    {
        get
        {
            return _par_hmax;
        }
        set
        {
            // Like par_hmin, this is a nullable Int16 with no check against the other limits.
            Onpar_hmaxChanging(value);
            ReportPropertyChanging("par_hmax");
            _par_hmax = StructuralObject.SetValidValue(value, "par_hmax");
            ReportPropertyChanged("par_hmax");
            Onpar_hmaxChanged();
        }
    }
    private Nullable<global::System.Int16> _par_hmax;
    partial void Onpar_hmaxChanging(Nullable<global::System.Int16> value);
    partial void Onpar_hmaxChanged();
    
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    public Nullable<global::System.Decimal> par_hmaxosszeg
    {
        get
        {
            return _par_hmaxosszeg;
        }
        set
        {
            Onpar_hmaxosszegChanging(value);
            ReportPropertyChanging("par_hmaxosszeg");
            _par_hmaxosszeg = StructuralObject.SetValidValue(value, "par_hmaxosszeg");
            ReportPropertyChanged("par_hmaxosszeg");
            Onpar_hmaxosszegChanged();
        }
    }
    private Nullable<global::System.Decimal> _par_hmaxosszeg;
    partial void Onpar_hmaxosszegChanging(Nullable<global::System.Decimal> value);
    partial void Onpar_hmaxosszegChanged();
    
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    public Nullable<global::System.Int16> par_emax
    {
        get
        {
            return _par_emax;
        }
        set
        {
            // Nullable Int16; a null value is stored without validation.
            Onpar_emaxChanging(value);
            ReportPropertyChanging("par_emax");
            _par_emax = StructuralObject.SetValidValue(value, "par_emax");
            ReportPropertyChanged("par_emax");
            Onpar_emaxChanged();
        }
    }
    private Nullable<global::System.Int16> _par_emax;
    partial void Onpar_emaxChanging(Nullable<global::System.Int16> value);
    partial void Onpar_emaxChanged();
    
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    public Nullable<global::System.Decimal> par_emaxosszeg
    {
        get
        {
            return _par_emaxosszeg;
        }
        set
        {
            // Nullable decimal; like the other limit amounts, it is not validated against the
            // other fields.
            Onpar_emaxosszegChanging(value);
            ReportPropertyChanging("par_emaxosszeg");
            _par_emaxosszeg = StructuralObject.SetValidValue(value, "par_emaxosszeg");
            ReportPropertyChanged("par_emaxosszeg");
            Onpar_emaxosszegChanged();
        }
    }
    private Nullable<global::System.Decimal> _par_emaxosszeg;
    partial void Onpar_emaxosszegChanging(Nullable<global::System.Decimal> value);
    partial void Onpar_emaxosszegChanged();
    
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    public global::System.DateTime modidat
    {
        get
        {
            return _modidat;
        }
        set
        {
            // DateTime equality compares ticks only, not Kind. A value that differs only in Kind
            // counts as unchanged, so it is not reported.
            if (_modidat != value)
            {
                OnmodidatChanging(value);
                ReportPropertyChanging("modidat");
                _modidat = StructuralObject.SetValidValue(value, "modidat");
                ReportPropertyChanged("modidat");
                OnmodidatChanged();
            }
        }
    }
    private global::System.DateTime _modidat;
    partial void OnmodidatChanging(global::System.DateTime value);
    partial void OnmodidatChanged();
    
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    public global::System.Int16 moditip
    {
        get
        {
            return _moditip;
        }
        set
        {
            // This key part is compared by value. Assigning the same number is a no-op.
            if (_moditip != value)
            {
                OnmoditipChanging(value);
                ReportPropertyChanging("moditip");
                _moditip = StructuralObject.SetValidValue(value, "moditip");
                ReportPropertyChanged("moditip");
                OnmoditipChanged();
            }
        }
    }
    private global::System.Int16 _moditip;
    partial void OnmoditipChanging(global::System.Int16 value);
    partial void OnmoditipChanged();
    
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    public global::System.Int16 nullazott
    {
        get
        {
            return _nullazott;
        }
        set
        {
            // This key part is also compared by value. On an attached entity, changing it throws,
            // the same as for the other key parts.
            if (_nullazott != value)
            {
                OnnullazottChanging(value);
                ReportPropertyChanging("nullazott");
                _nullazott = StructuralObject.SetValidValue(value, "nullazott");
                ReportPropertyChanged("nullazott");
                OnnullazottChanged();
            }
        }
    }
    private global::System.Int16 _nullazott;
    partial void OnnullazottChanging(global::System.Int16 value);
    partial void OnnullazottChanged();

    #endregion

}

[global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="EmailCimzettek")]
[global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
[global::System.Serializable()]
public partial class EmailCimzettek : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
{
    #region Factory Method
    
    /// <summary>
    /// Create a new EmailCimzettek object.
    /// </summary>
    /// <param name="cimzett_id">Initial value of the cimzett_id property.</param>
    /// <param name="cimzett_nev">Initial value of the cimzett_nev property.</param>
    /// <param name="cimzett_email">Initial value of the cimzett_email property.</param>
    /// <param name="cimzett_kod">Initial value of the cimzett_kod property.</param>
    public static EmailCimzettek CreateEmailCimzettek(global::System.Int32 cimzett_id, global::System.String cimzett_nev, global::System.String cimzett_email, global::System.String cimzett_kod)
    {
        // All four parameters are non-nullable in the model, and cimzett_megjegyzes is left null.
        // Passing a null name, e-mail or code throws from the corresponding setter.
        EmailCimzettek emailCimzettek = new EmailCimzettek();
        emailCimzettek.cimzett_id = cimzett_id;
        emailCimzettek.cimzett_nev = cimzett_nev;
        emailCimzettek.cimzett_email = cimzett_email;
        emailCimzettek.cimzett_kod = cimzett_kod;
        return emailCimzettek;
    }

    #endregion

    #region Primitive Properties
    
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    public global::System.Int32 cimzett_id
    {
        get
        {
            return _cimzett_id;
        }
        set
        {
            // cimzett_id alone is the key. Only its setter skips assignments when the value is
            // unchanged.
            if (_cimzett_id != value)
            {
                OncimzettIdChanging(value);
                ReportPropertyChanging("cimzett_id");
                _cimzett_id = StructuralObject.SetValidValue(value, "cimzett_id");
                ReportPropertyChanged("cimzett_id");
                OncimzettIdChanged();
            }
        }
    }
    private global::System.Int32 _cimzett_id;
    partial void OncimzettIdChanging(global::System.Int32 value);
    partial void OncimzettIdChanged();
    
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    public global::System.String cimzett_nev
    {
        get
        {
            return _cimzett_nev;
        }
        set
        {
            // The name is non-key but non-nullable. SetValidValue with false throws on null, while
            // an empty string is accepted. Every assignment is reported, even when the value is
            // identical.
            OncimzettNevChanging(value);
            ReportPropertyChanging("cimzett_nev");
            _cimzett_nev = StructuralObject.SetValidValue(value, false, "cimzett_nev");
            ReportPropertyChanged("cimzett_nev");
            OncimzettNevChanged();
        }
    }
    private global::System.String _cimzett_nev;
    partial void OncimzettNevChanging(global::System.String value);
    partial void OncimzettNevChanged();
    
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    public global::System.String cimzett_email
    {
        get
        {
            return _cimzett_email;
        }
        set
        {
            // Non-nullable with no format check: any non-null string is stored as the address.
            Oncimzett_emailChanging(value);
            ReportPropertyChanging("cimzett_email");
            _cimzett_email = StructuralObject.SetValidValue(value, false, "cimzett_email");
            ReportPropertyChanged("cimzett_email");
            Oncimzett_emailChanged();
        }
    }
    private global::System.String _cimzett_email;
    partial void Oncimzett_emailChanging(global::System.String value);
    partial void Oncimzett_emailChanged();
    
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    public global::System.String cimzett_megjegyzes
    {
        get
        {
            return _cimzett_megjegyzes;
        }
        set
        {
            // This is the only nullable field of the recipient, so null is stored without error.
            Oncimzett_megjegyzesChanging(value);
            ReportPropertyChanging("cimzett_megjegyzes");
            _cimzett_megjegyzes = StructuralObject.SetValidValue(value, true, "cimzett_megjegyzes");
            ReportPropertyChanged("cimzett_megjegyzes");
            Oncimzett_megjegyzesChanged();
        }
    }
    private global::System.String _cimzett_megjegyzes;
    partial void Oncimzett_megjegyzesChanging(global::System.String value);
    partial void Oncimzett_megjegyzesChanged();
    
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    public global::System.String cimzett_kod
    {
        get
        {
            return _cimzett_kod;
        }
        set
        {
            // Non-nullable and non-key, so nothing here makes the code unique across recipients.
            Oncimzett_kodChanging(value);
            ReportPropertyChanging("cimzett_kod");
            _cimzett_kod = StructuralObject.SetValidValue(value, false, "cimzett_kod");
            ReportPropertyChanged("cimzett_kod");
            Oncimzett_kodChanged();
        }
    }
    private global::System.String _cimzett_kod;
    partial void Oncimzett_kodChanging(global::System.String value);
    partial void Oncimzett_kodChanged();

    #endregion

}

[global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="EmailNaplo")]
[global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
[global::System.Serializable()]
public partial class EmailNaplo : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
{
    #region Factory Method
    
    /// <summary>
    /// Create a new EmailNaplo object.
    /// </summary>
    /// <param name="kruserid">Initial value of the kruserid property.</param>
    /// <param name="kuldes_ido">Initial value of the kuldes_ido property.</param>
    /// <param name="cimzett_nev">Initial value of the cimzett_nev property.</param>
    /// <param name="cimzett_email">Initial value of the cimzett_email property.</param>
    public static EmailNaplo CreateEmailNaplo(global::System.Int32 kruserid, global::System.DateTime kuldes_ido, global::System.String cimzett_nev, global::System.String cimzett_email)
    {
        // The key is kruserid together with kuldes_ido. Two log entries for the same kruserid with
        // an identical kuldes_ido share a key, and adding both to one context fails. level_targy
        // and egyeb are left null.
        EmailNaplo emailNaplo = new EmailNaplo();
        emailNaplo.kruserid = kruserid;
        emailNaplo.kuldes_ido = kuldes_ido;
        emailNaplo.cimzett_nev = cimzett_nev;
        emailNaplo.cimzett_email = cimzett_email;
        return emailNaplo;
    }

    #endregion

    #region Primitive Properties
    
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    public global::System.Int32 kruserid
    {
        get
        {
            return _kruserid;
        }
        set
        {
            // This is the first part of the composite key. The equality guard means re-assigning
            // the same id raises no change events.
            if (_kruserid != value)
            {
                OnkruseridChanging(value);
                ReportPropertyChanging("kruserid");
                _kruserid = StructuralObject.SetValidValue(value, "kruserid");
                ReportPropertyChanged("kruserid");
                OnkruseridChanged();
            }
        }
    }
    private global::System.Int32 _kruserid;
    partial void OnkruseridChanging(global::System.Int32 value);
    partial void OnkruseridChanged();
    
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    public global::System.DateTime kuldes_ido
    {
        get
        {
            return _kuldes_ido;
        }
        set
        {
            // This is the second part of the composite key. DateTime equality compares ticks only,
            // and the resolution of the stored column decides whether close send times stay
            // distinct after saving.
            if (_kuldes_ido != value)
            {
                OnkuldesIdoChanging(value);
                ReportPropertyChanging("kuldes_ido");
                _kuldes_ido = StructuralObject.SetValidValue(value, "kuldes_ido");
                ReportPropertyChanged("kuldes_ido");
                OnkuldesIdoChanged();
            }
        }
    }
    private global::System.DateTime _kuldes_ido;
    partial void OnkuldesIdoChanging(global::System.DateTime value);
    partial void OnkuldesIdoChanged();
    
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    public global::System.String cimzett_nev
    {
        get
        {
            return _cimzett_nev;
        }
        set
        {
            // Non-nullable copy of the recipient name. A null value throws, and each assignment is
            // reported even if the value is unchanged.
            OncimzettNevChanging(value);
            ReportPropertyChanging("cimzett_nev");
            _cimzett_nev = StructuralObject.SetValidValue(value, false, "cimzett_nev");
            ReportPropertyChanged("cimzett_nev");
            OncimzettNevChanged();
        }
    }
    private global::System.String _cimzett_nev;
    partial void OncimzettNevChanging(global::System.String value);
    partial void OncimzettNevChanged();
    
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    public global::System.String cimzett_email
    {
        get
        {
            return _cimzett_email;
        }
        set
        {
            // Non-nullable; this field holds its own copy of the e-mail address. Nothing in this
            // class links it to EmailCimzettek.
            Oncimzett_emailChanging(value);
            ReportPropertyChanging("cimzett_email");
            _cimzett_email = StructuralObject.SetValidValue(value, false, "cimzett_email");
            ReportPropertyChanged("cimzett_email");
            Oncimzett_emailChanged();
        }
    }
    private global::System.String _cimzett_email;
    partial void Oncimzett_emailChanging(global::System.String value);
    partial void Oncimzett_emailChanged();
    
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    public global::System.String level_targy
    {
        get
        {
            return _level_targy;
        }
        set
        {
            // Nullable, so a log entry may be saved without level_targy.
            OnlevelTargyChanging(value);
            ReportPropertyChanging("level_targy");
            _level_targy = StructuralObject.SetValidValue(value, true, "level_targy");
            ReportPropertyChanged("level_targy");
            OnlevelTargyChanged();
        }
    }
    private global::System.String _level_targy;
    partial void OnlevelTargyChanging(global::System.String value);
    partial void OnlevelTargyChanged();
    
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    public global::System.String egyeb
    {
        get
        {
            return _egyeb;
        }
        set
        {
            // Nullable free-form field; null is allowed.
            OnegyebChanging(value);
            ReportPropertyChanging("egyeb");
            _egyeb = StructuralObject.SetValidValue(value, true, "egyeb");
            ReportPropertyChanged("egyeb");
            OnegyebChanged();
        }
    }
    private global::System.String _egyeb;
    partial void OnegyebChanging(global::System.String value);
    partial void OnegyebChanged();

    #endregion

}

[global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Epotlek")]
[global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
[global::System.Serializable()]
public partial class Epotlek : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
{
    #region Factory Method
    
    /// <summary>
    /// Create a new Epotlek object.
    /// </summary>
    /// <param name="dolg_alk_id">Initial value of the dolg_alk_id property.</param>
    /// <param name="epotlek_ev">Initial value of the epotlek_ev property.</param>
    /// <param name="epotlek_honap">Initial value of the epotlek_honap property.</param>
    public static Epotlek CreateEpotlek(global::System.Int32 dolg_alk_id, global::System.Int16 epotlek_ev, global::System.Int16 epotlek_honap)
    {
        // The key is dolg_alk_id, epotlek_ev and epotlek_honap together, giving one record per
        // employment per year and month. Both amount fields start as null.
        Epotlek epotlek = new Epotlek();
        epotlek.dolg_alk_id = dolg_alk_id;
        epotlek.epotlek_ev = epotlek_ev;
        epotlek.epotlek_honap = epotlek_honap;
        return epotlek;
    }

    #endregion

    #region Primitive Properties
    
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    public global::System.Int32 dolg_alk_id
    {
        get
        {
            return _dolg_alk_id;
        }
        set
        {
            // This key part is compared by value, so the same id assigned again raises no change
            // events.
            if (_dolg_alk_id != value)
            {
                Ondolg_alk_idChanging(value);
                ReportPropertyChanging("dolg_alk_id");
                _dolg_alk_id = StructuralObject.SetValidValue(value, "dolg_alk_id");
                ReportPropertyChanged("dolg_alk_id");
                Ondolg_alk_idChanged();
            }
        }
    }
    private global::System.Int32 _dolg_alk_id;
    partial void Ondolg_alk_idChanging(global::System.Int32 value);
    partial void Ondolg_alk_idChanged();
    
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    public global::System.Int16 epotlek_ev
    {
        get
        {
            return _epotlek_ev;
        }
        set
        {
            // Int16 year; no range is checked by SetValidValue.
            if (_epotlek_ev != value)
            {
                Onepotlek_evChanging(value);
                ReportPropertyChanging("epotlek_ev");
                _epotlek_ev = StructuralObject.SetValidValue(value, "epotlek_ev");
                ReportPropertyChanged("epotlek_ev");
                Onepotlek_evChanged();
            }
        }
    }
    private global::System.Int16 _epotlek_ev;
    partial void Onepotlek_evChanging(global::System.Int16 value);
    partial void Onepotlek_evChanged();
    
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    public global::System.Int16 epotlek_honap
    {
        get
        {
            return _epotlek_honap;
        }
        set
        {
            // Int16 month; no range is checked by SetValidValue, so values outside 1 to 12 are
            // accepted here.
            if (_epotlek_honap != value)
            {
                Onepotlek_honapChanging(value);
                ReportPropertyChanging("epotlek_honap");
                _epotlek_honap = StructuralObject.SetValidValue(value, "epotlek_honap");
                ReportPropertyChanged("epotlek_honap");
                Onepotlek_honapChanged();
            }
        }
    }
    private global::System.Int16 _epotlek_honap;
    partial void Onepotlek_honapChanging(global::System.Int16 value);
    partial void Onepotlek_honapChanged();
    
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    public Nullable<global::System.Decimal> epotlek_potlek
    {
        get
        {
            return _epotlek_potlek;
        }
        set
        {
            // Nullable decimal amount. Null means no value stored, which is distinct from zero.
            Onepotlek_potlekChanging(value);
            ReportPropertyChanging("epotlek_potlek");
            _epotlek_potlek = StructuralObject.SetValidValue(value, "epotlek_potlek");
            ReportPropertyChanged("epotlek_potlek");
            Onepotlek_potlekChanged();
        }
    }
    private Nullable<global::System.Decimal> _epotlek_potlek;
    partial void Onepotlek_potlekChanging(Nullable<global::System.Decimal> value);
    partial void Onepotlek_potlekChanged();
    
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    public Nullable<global::System.Decimal> epotlek_nap
    {
        get
        {
            return _epotlek_nap;
        }
        set
        {
            // The day count is a nullable decimal, not an integer, so fractional values such as
            // 2.5 are accepted.
            Onepotlek_napChanging(value);
            ReportPropertyChanging("epotlek_nap");
            _epotlek_nap = StructuralObject.SetValidValue(value, "epotlek_nap");
            ReportPropertyChanged("epotlek_nap");
            Onepotlek_napChanged();
        }
    }
    private Nullable<global::System.Decimal> _epotlek_nap;
    partial void Onepotlek_napChanging(Nullable<global::System.Decimal> value);
    partial void Onepotlek_napChanged();

    #endregion

}

}
