namespace berdotnet
{

using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

#region Entities

/// <summary>
/// No Metadata Documentation available.
/// </summary>
[EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Adobev")]
[Serializable()]
[DataContractAttribute(IsReference=true)]
public class Adobev : EntityObject
{
    #region Factory Method
    
    /// <summary>
    /// Create a new Adobev object.
    /// </summary>
    /// <param name="dolg_kod">Initial value of the dolg_kod property.</param>
    /// <param name="bevall_ev">Initial value of the bevall_ev property.</param>
    /// <param name="ceges_bevall">Initial value of the ceges_bevall property.</param>
    public static Adobev CreateAdobev(global::System.Int32 dolg_kod, global::System.Int32 bevall_ev, global::System.Int16 ceges_bevall)
    {
        Adobev adobev = new Adobev();
        adobev.dolg_kod = dolg_kod;
        adobev.bevall_ev = bevall_ev;
        adobev.ceges_bevall = ceges_bevall;
        return adobev;
    }

    #endregion
    #region Primitive Properties
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    [DataMemberAttribute()]
    public global::System.Int32 dolg_kod
    {
        get
        {
            return _dolg_kod;
        }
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
    private global::System.Int32 _dolg_kod;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    [DataMemberAttribute()]
    public global::System.Int32 bevall_ev
    {
        get
        {
            return _bevall_ev;
        }
        set
        {
            if (_bevall_ev != value)
            {
                ReportPropertyChanging("bevall_ev");
                _bevall_ev = StructuralObject.SetValidValue(value, "bevall_ev");
                ReportPropertyChanged("bevall_ev");
            }
        }
    }
    private global::System.Int32 _bevall_ev;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    [DataMemberAttribute()]
    public global::System.Int16 ceges_bevall
    {
        get
        {
            return _ceges_bevall;
        }
        set
        {
            ReportPropertyChanging("ceges_bevall");
            _ceges_bevall = StructuralObject.SetValidValue(value, "ceges_bevall");
            ReportPropertyChanged("ceges_bevall");
        }
    }
    private global::System.Int16 _ceges_bevall;

    #endregion

}

/// <summary>
/// No Metadata Documentation available.
/// </summary>
[EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Adokedv")]
[Serializable()]
[DataContractAttribute(IsReference=true)]
public class Adokedv : EntityObject
{
    #region Factory Method
    
    /// <summary>
    /// Create a new Adokedv object.
    /// </summary>
    /// <param name="dolg_kod">Initial value of the dolg_kod property.</param>
    /// <param name="adokedv_azon">Initial value of the adokedv_azon property.</param>
    /// <param name="akedv_tol">Initial value of the akedv_tol property.</param>
    /// <param name="akedv_igenybevevo">Initial value of the akedv_igenybevevo property.</param>
    public static Adokedv CreateAdokedv(global::System.Int32 dolg_kod, global::System.Int32 adokedv_azon, global::System.DateTime akedv_tol, global::System.Int16 akedv_igenybevevo)
    {
        Adokedv adokedv = new Adokedv();
        adokedv.dolg_kod = dolg_kod;
        adokedv.adokedv_azon = adokedv_azon;
        adokedv.akedv_tol = akedv_tol;
        adokedv.akedv_igenybevevo = akedv_igenybevevo;
        return adokedv;
    }

    #endregion
    #region Primitive Properties
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    [DataMemberAttribute()]
    public global::System.Int32 dolg_kod
    {
        get
        {
            return _dolg_kod;
        }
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
    private global::System.Int32 _dolg_kod;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    [DataMemberAttribute()]
    public global::System.Int32 adokedv_azon
    {
        get
        {
            return _adokedv_azon;
        }
        set
        {
            if (_adokedv_azon != value)
            {
                ReportPropertyChanging("adokedv_azon");
                _adokedv_azon = StructuralObject.SetValidValue(value, "adokedv_azon");
                ReportPropertyChanged("adokedv_azon");
            }
        }
    }
    private global::System.Int32 _adokedv_azon;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    [DataMemberAttribute()]
    public global::System.DateTime akedv_tol
    {
        get
        {
            return _akedv_tol;
        }
        set
        {
            ReportPropertyChanging("akedv_tol");
            _akedv_tol = StructuralObject.SetValidValue(value, "akedv_tol");
            ReportPropertyChanged("akedv_tol");
        }
    }
    private global::System.DateTime _akedv_tol;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public Nullable<global::System.DateTime> akedv_ig
    {
        get
        {
            return _akedv_ig;
        }
        set
        {
            ReportPropertyChanging("akedv_ig");
            _akedv_ig = StructuralObject.SetValidValue(value, "akedv_ig");
            ReportPropertyChanged("akedv_ig");
        }
    }
    private Nullable<global::System.DateTime> _akedv_ig;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public Nullable<global::System.Decimal> akedv_jar
    {
        get
        {
            return _akedv_jar;
        }
        set
        {
            ReportPropertyChanging("akedv_jar");
            _akedv_jar = StructuralObject.SetValidValue(value, "akedv_jar");
            ReportPropertyChanged("akedv_jar");
        }
    }
    private Nullable<global::System.Decimal> _akedv_jar;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    [DataMemberAttribute()]
    public global::System.Int16 akedv_igenybevevo
    {
        get
        {
            return _akedv_igenybevevo;
        }
        set
        {
            ReportPropertyChanging("akedv_igenybevevo");
            _akedv_igenybevevo = StructuralObject.SetValidValue(value, "akedv_igenybevevo");
            ReportPropertyChanged("akedv_igenybevevo");
        }
    }
    private global::System.Int16 _akedv_igenybevevo;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public Nullable<global::System.Decimal> akedv_igenybevett
    {
        get
        {
            return _akedv_igenybevett;
        }
        set
        {
            ReportPropertyChanging("akedv_igenybevett");
            _akedv_igenybevett = StructuralObject.SetValidValue(value, "akedv_igenybevett");
            ReportPropertyChanged("akedv_igenybevett");
        }
    }
    private Nullable<global::System.Decimal> _akedv_igenybevett;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public global::System.String akedv_megj
    {
        get
        {
            return _akedv_megj;
        }
        set
        {
            ReportPropertyChanging("akedv_megj");
            _akedv_megj = StructuralObject.SetValidValue(value, true, "akedv_megj");
            ReportPropertyChanged("akedv_megj");
        }
    }
    private global::System.String _akedv_megj;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public global::System.String akedv_adojel
    {
        get
        {
            return _akedv_adojel;
        }
        set
        {
            ReportPropertyChanging("akedv_adojel");
            _akedv_adojel = StructuralObject.SetValidValue(value, true, "akedv_adojel");
            ReportPropertyChanged("akedv_adojel");
        }
    }
    private global::System.String _akedv_adojel;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public global::System.String akedv_tit
    {
        get
        {
            return _akedv_tit;
        }
        set
        {
            ReportPropertyChanging("akedv_tit");
            _akedv_tit = StructuralObject.SetValidValue(value, true, "akedv_tit");
            ReportPropertyChanged("akedv_tit");
        }
    }
    private global::System.String _akedv_tit;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public global::System.String akedv_veznev
    {
        get
        {
            return _akedv_veznev;
        }
        set
        {
            ReportPropertyChanging("akedv_veznev");
            _akedv_veznev = StructuralObject.SetValidValue(value, true, "akedv_veznev");
            ReportPropertyChanged("akedv_veznev");
        }
    }
    private global::System.String _akedv_veznev;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public global::System.String akedv_unev1
    {
        get
        {
            return _akedv_unev1;
        }
        set
        {
            ReportPropertyChanging("akedv_unev1");
            _akedv_unev1 = StructuralObject.SetValidValue(value, true, "akedv_unev1");
            ReportPropertyChanged("akedv_unev1");
        }
    }
    private global::System.String _akedv_unev1;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public global::System.String akedv_unev2
    {
        get
        {
            return _akedv_unev2;
        }
        set
        {
            ReportPropertyChanging("akedv_unev2");
            _akedv_unev2 = StructuralObject.SetValidValue(value, true, "akedv_unev2");
            ReportPropertyChanged("akedv_unev2");
        }
    }
    private global::System.String _akedv_unev2;

    #endregion

}

/// <summary>
/// No Metadata Documentation available.
/// </summary>
[EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="AnyaGyerek")]
[Serializable()]
[DataContractAttribute(IsReference=true)]
public class AnyaGyerek : EntityObject
{
    #region Factory Method
    
    /// <summary>
    /// Create a new AnyaGyerek object.
    /// </summary>
    /// <param name="dolg_kod">Initial value of the dolg_kod property.</param>
    /// <param name="anyakedv_azon">Initial value of the anyakedv_azon property.</param>
    /// <param name="hozzat_azon">Initial value of the hozzat_azon property.</param>
    public static AnyaGyerek CreateAnyaGyerek(global::System.Int32 dolg_kod, global::System.Int32 anyakedv_azon, global::System.Int32 hozzat_azon)
    {
        AnyaGyerek anyaGyerek = new AnyaGyerek();
        anyaGyerek.dolg_kod = dolg_kod;
        anyaGyerek.anyakedv_azon = anyakedv_azon;
        anyaGyerek.hozzat_azon = hozzat_azon;
        return anyaGyerek;
    }

    #endregion
    #region Primitive Properties
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    [DataMemberAttribute()]
    public global::System.Int32 dolg_kod
    {
        get
        {
            return _dolg_kod;
        }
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
    private global::System.Int32 _dolg_kod;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    [DataMemberAttribute()]
    public global::System.Int32 anyakedv_azon
    {
        get
        {
            return _anyakedv_azon;
        }
        set
        {
            if (_anyakedv_azon != value)
            {
                ReportPropertyChanging("anyakedv_azon");
                _anyakedv_azon = StructuralObject.SetValidValue(value, "anyakedv_azon");
                ReportPropertyChanged("anyakedv_azon");
            }
        }
    }
    private global::System.Int32 _anyakedv_azon;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    [DataMemberAttribute()]
    public global::System.Int32 hozzat_azon
    {
        get
        {
            return _hozzat_azon;
        }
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
    private global::System.Int32 _hozzat_azon;

    #endregion

}

/// <summary>
/// No Metadata Documentation available.
/// </summary>
[EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="AnyaKedv")]
[Serializable()]
[DataContractAttribute(IsReference=true)]
public class AnyaKedv : EntityObject
{
    #region Factory Method
    
    /// <summary>
    /// Create a new AnyaKedv object.
    /// </summary>
    /// <param name="dolg_kod">Initial value of the dolg_kod property.</param>
    /// <param name="anyakedv_azon">Initial value of the anyakedv_azon property.</param>
    /// <param name="akedv_tol">Initial value of the akedv_tol property.</param>
    public static AnyaKedv CreateAnyaKedv(global::System.Int32 dolg_kod, global::System.Int32 anyakedv_azon, global::System.DateTime akedv_tol)
    {
        AnyaKedv anyaKedv = new AnyaKedv();
        anyaKedv.dolg_kod = dolg_kod;
        anyaKedv.anyakedv_azon = anyakedv_azon;
        anyaKedv.akedv_tol = akedv_tol;
        return anyaKedv;
    }

    #endregion
    #region Primitive Properties
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    [DataMemberAttribute()]
    public global::System.Int32 dolg_kod
    {
        get
        {
            return _dolg_kod;
        }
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
    private global::System.Int32 _dolg_kod;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    [DataMemberAttribute()]
    public global::System.Int32 anyakedv_azon
    {
        get
        {
            return _anyakedv_azon;
        }
        set
        {
            if (_anyakedv_azon != value)
            {
                ReportPropertyChanging("anyakedv_azon");
                _anyakedv_azon = StructuralObject.SetValidValue(value, "anyakedv_azon");
                ReportPropertyChanged("anyakedv_azon");
            }
        }
    }
    private global::System.Int32 _anyakedv_azon;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    [DataMemberAttribute()]
    public global::System.DateTime akedv_tol
    {
        get
        {
            return _akedv_tol;
        }
        set
        {
            ReportPropertyChanging("akedv_tol");
            _akedv_tol = StructuralObject.SetValidValue(value, "akedv_tol");
            ReportPropertyChanged("akedv_tol");
        }
    }
    private global::System.DateTime _akedv_tol;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public Nullable<global::System.DateTime> akedv_ig
    {
        get
        {
            return _akedv_ig;
        }
        set
        {
            ReportPropertyChanging("akedv_ig");
            _akedv_ig = StructuralObject.SetValidValue(value, "akedv_ig");
            ReportPropertyChanged("akedv_ig");
        }
    }
    private Nullable<global::System.DateTime> _akedv_ig;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public global::System.String akedv_megj
    {
        get
        {
            return _akedv_megj;
        }
        set
        {
            ReportPropertyChanging("akedv_megj");
            _akedv_megj = StructuralObject.SetValidValue(value, true, "akedv_megj");
            ReportPropertyChanged("akedv_megj");
        }
    }
    private global::System.String _akedv_megj;

    #endregion

}

/// <summary>
/// No Metadata Documentation available.
/// </summary>
[EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="ApehDolgNyomt")]
[Serializable()]
[DataContractAttribute(IsReference=true)]
public class ApehDolgNyomt : EntityObject
{
    #region Factory Method
    
    /// <summary>
    /// Create a new ApehDolgNyomt object.
    /// </summary>
    /// <param name="dolg_kod">Initial value of the dolg_kod property.</param>
    /// <param name="ev">Initial value of the ev property.</param>
    /// <param name="nyomtip_azon">Initial value of the nyomtip_azon property.</param>
    public static ApehDolgNyomt CreateApehDolgNyomt(global::System.Int32 dolg_kod, global::System.Int16 ev, global::System.String nyomtip_azon)
    {
        ApehDolgNyomt apehDolgNyomt = new ApehDolgNyomt();
        apehDolgNyomt.dolg_kod = dolg_kod;
        apehDolgNyomt.ev = ev;
        apehDolgNyomt.nyomtip_azon = nyomtip_azon;
        return apehDolgNyomt;
    }

    #endregion
    #region Primitive Properties
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    [DataMemberAttribute()]
    public global::System.Int32 dolg_kod
    {
        get
        {
            return _dolg_kod;
        }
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
    private global::System.Int32 _dolg_kod;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    [DataMemberAttribute()]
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
                ReportPropertyChanging("ev");
                _ev = StructuralObject.SetValidValue(value, "ev");
                ReportPropertyChanged("ev");
            }
        }
    }
    private global::System.Int16 _ev;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    [DataMemberAttribute()]
    public global::System.String nyomtip_azon
    {
        get
        {
            return _nyomtip_azon;
        }
        set
        {
            if (_nyomtip_azon != value)
            {
                ReportPropertyChanging("nyomtip_azon");
                _nyomtip_azon = StructuralObject.SetValidValue(value, false, "nyomtip_azon");
                ReportPropertyChanged("nyomtip_azon");
            }
        }
    }
    private global::System.String _nyomtip_azon;

    #endregion

}

/// <summary>
/// No Metadata Documentation available.
/// </summary>
[EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="ApehNyomtGyak")]
[Serializable()]
[DataContractAttribute(IsReference=true)]
public class ApehNyomtGyak : EntityObject
{
    #region Factory Method
    
    /// <summary>
    /// Create a new ApehNyomtGyak object.
    /// </summary>
    /// <param name="ev">Initial value of the ev property.</param>
    /// <param name="nyomtip_azon">Initial value of the nyomtip_azon property.</param>
    /// <param name="nyomtip_nb">Initial value of the nyomtip_nb property.</param>
    public static ApehNyomtGyak CreateApehNyomtGyak(global::System.Int16 ev, global::System.String nyomtip_azon, global::System.Int16 nyomtip_nb)
    {
        ApehNyomtGyak apehNyomtGyak = new ApehNyomtGyak();
        apehNyomtGyak.ev = ev;
        apehNyomtGyak.nyomtip_azon = nyomtip_azon;
        apehNyomtGyak.nyomtip_nb = nyomtip_nb;
        return apehNyomtGyak;
    }

    #endregion
    #region Primitive Properties
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    [DataMemberAttribute()]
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
                ReportPropertyChanging("ev");
                _ev = StructuralObject.SetValidValue(value, "ev");
                ReportPropertyChanged("ev");
            }
        }
    }
    private global::System.Int16 _ev;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    [DataMemberAttribute()]
    public global::System.String nyomtip_azon
    {
        get
        {
            return _nyomtip_azon;
        }
        set
        {
            if (_nyomtip_azon != value)
            {
                ReportPropertyChanging("nyomtip_azon");
                _nyomtip_azon = StructuralObject.SetValidValue(value, false, "nyomtip_azon");
                ReportPropertyChanged("nyomtip_azon");
            }
        }
    }
    private global::System.String _nyomtip_azon;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    [DataMemberAttribute()]
    public global::System.Int16 nyomtip_nb
    {
        get
        {
            return _nyomtip_nb;
        }
        set
        {
            ReportPropertyChanging("nyomtip_nb");
            _nyomtip_nb = StructuralObject.SetValidValue(value, "nyomtip_nb");
            ReportPropertyChanged("nyomtip_nb");
        }
    }
    private global::System.Int16 _nyomtip_nb;

    #endregion

}

/// <summary>
/// No Metadata Documentation available.
/// </summary>
[EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="AtalanyBevetel")]
[Serializable()]
[DataContractAttribute(IsReference=true)]
public class AtalanyBevetel : EntityObject
{
    #region Factory Method
    
    /// <summary>
    /// Create a new AtalanyBevetel object.
    /// </summary>
    /// <param name="ev">Initial value of the ev property.</param>
    /// <param name="honap">Initial value of the honap property.</param>
    /// <param name="bevetel">Initial value of the bevetel property.</param>
    /// <param name="bevetel_modidat">Initial value of the bevetel_modidat property.</param>
    public static AtalanyBevetel CreateAtalanyBevetel(global::System.Int16 ev, global::System.Int16 honap, global::System.Decimal bevetel, global::System.DateTime bevetel_modidat)
    {
        AtalanyBevetel atalanyBevetel = new AtalanyBevetel();
        atalanyBevetel.ev = ev;
        atalanyBevetel.honap = honap;
        atalanyBevetel.bevetel = bevetel;
        atalanyBevetel.bevetel_modidat = bevetel_modidat;
        return atalanyBevetel;
    }

    #endregion
    #region Primitive Properties
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    [DataMemberAttribute()]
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
                ReportPropertyChanging("ev");
                _ev = StructuralObject.SetValidValue(value, "ev");
                ReportPropertyChanged("ev");
            }
        }
    }
    private global::System.Int16 _ev;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    [DataMemberAttribute()]
    public global::System.Int16 honap
    {
        get
        {
            return _honap;
        }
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
    private global::System.Int16 _honap;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    [DataMemberAttribute()]
    public global::System.Decimal bevetel
    {
        get
        {
            return _bevetel;
        }
        set
        {
            ReportPropertyChanging("bevetel");
            _bevetel = StructuralObject.SetValidValue(value, "bevetel");
            ReportPropertyChanged("bevetel");
        }
    }
    private global::System.Decimal _bevetel;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    [DataMemberAttribute()]
    public global::System.DateTime bevetel_modidat
    {
        get
        {
            return _bevetel_modidat;
        }
        set
        {
            ReportPropertyChanging("bevetel_modidat");
            _bevetel_modidat = StructuralObject.SetValidValue(value, "bevetel_modidat");
            ReportPropertyChanged("bevetel_modidat");
        }
    }
    private global::System.DateTime _bevetel_modidat;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public global::System.String bevetel_megjegyzes
    {
        get
        {
            return _bevetel_megjegyzes;
        }
        set
        {
            ReportPropertyChanging("bevetel_megjegyzes");
            _bevetel_megjegyzes = StructuralObject.SetValidValue(value, true, "bevetel_megjegyzes");
            ReportPropertyChanged("bevetel_megjegyzes");
        }
    }
    private global::System.String _bevetel_megjegyzes;

    #endregion

}

#endregion

}
