/*
 * Wraps one SzamsorMegjelAdat row for editing in a bound view. Its properties expose the row's
 * fields with change notifications. They also derive display flags from Jogszamrog, JogcimLogikai
 * and the parameter ids: read-only, header row, numeric or logical focus, and the two
 * individual-parameter modes. The display type is looked up in the static MegjelTipusok list. The
 * JogcimParameter is parsed by the data provider from the row's JogcimParam text. BeginEdit
 * snapshots the row into a new object, CancelEdit swaps that object in as Record, and validation
 * checks the value against the enabled monthly minimum and maximum.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace berdotnet
{
  public class EditableSzamsorRecord:ModelBase,IEditableObject,IDataErrorInfo
  {
    SzamsorMegjelAdat m_Record;
    SzamsorMegjelAdat m_Cache;
    /// <summary>
    /// Parsed from the record's JogcimParam by the data provider and read by LehetDeviza.
    /// </summary>
    JogcimParameter m_JogcimPar;
    EditableJogtipRecord m_Megjelenites;
    berdataprovider dbclient = null;
    bool m_InEditMode = false;
    /// <summary>
    /// While true, a value of a computed row becomes editable, because CsakOlvashato requires this
    /// to be false.
    /// </summary>
    bool m_Kezi = false;
    bool m_IsFocused = false;
    bool m_JogcimIsLathato = true;
    bool m_AktivJogcim = true;

    /// <summary>
    /// Starts as Jogszamrog == 1 for a loaded record. The Ertek setter clears it when a manual
    /// change moves the value away from EredetiErtek.
    /// </summary>
    bool m_KezinelAtszamol = false;

    /// <summary>
    /// Baseline that the Ertek setter compares against. It is changed only through the EredetiErtek
    /// property.
    /// </summary>
    double m_EredetiErtek = 0;
        
    /// <summary>
    /// Shared by all instances. MegjelKiolvas searches it, so it must be filled before rows are
    /// built from records, or they get an empty display type.
    /// </summary>
    public static List<EditableJogtipRecord> MegjelTipusok= new List<EditableJogtipRecord>();

    /// <summary>
    /// A new row gets an empty record, an empty display type and a freshly constructed
    /// JogcimParameter.
    /// </summary>
    public EditableSzamsorRecord(berdataprovider DBClient)
    {
      dbclient = DBClient;
      m_Record = new SzamsorMegjelAdat();
      m_Megjelenites = new EditableJogtipRecord(dbclient);
      m_KezinelAtszamol = false;
      m_JogcimPar = new JogcimParameter();
    }
    /// <summary>
    /// MegjelKiolvas runs against the current contents of MegjelTipusok, so the display types must
    /// be loaded before this constructor is called.
    /// </summary>
    public EditableSzamsorRecord(berdataprovider DBClient, SzamsorMegjelAdat szsorrec)
    {
      dbclient = DBClient;
      m_Record = szsorrec;
      MegjelKiolvas();
      m_KezinelAtszamol = m_Record.Jogszamrog == 1;
      m_JogcimPar = dbclient.JogcimparXmlbol(szsorrec.JogcimParam);
    }
    /// <summary>
    /// Builds a new two-item list on every read. When LogikaiNem is 0 the "Nem" item comes first,
    /// otherwise "Igen" comes first. For example, LogikaiNem 0 and LogikaiIgen 1 give [0 Nem, 1
    /// Igen].
    /// </summary>
    public ObservableCollection<KodTablaClass> IgenNem
    {
      get
      {
        System.Collections.ObjectModel.ObservableCollection<KodTablaClass> res = new System.Collections.ObjectModel.ObservableCollection<KodTablaClass>();
        if (m_Record.LogikaiNem == 0)
        {
          res.Add(new KodTablaClass { Kod = m_Record.LogikaiNem, Nev = "Nem" });  
          res.Add(new KodTablaClass { Kod = m_Record.LogikaiIgen, Nev = "Igen" });
        }
        else
        {
          res.Add(new KodTablaClass { Kod = m_Record.LogikaiIgen, Nev = "Igen" });
          res.Add(new KodTablaClass { Kod = m_Record.LogikaiNem, Nev = "Nem" });
        }
        return res;
      }
    }

    /// <summary>
    /// Picks the display type whose JogtipKod matches the record's. A null or 0 code, or no match,
    /// gives an empty EditableJogtipRecord. The loop does not stop at a match, so with duplicate
    /// codes in the list the last one wins.
    /// </summary>
    private void MegjelKiolvas()
    {
      
      if (m_Record.JogtipKod.HasValue && m_Record.JogtipKod != 0)
      {
        bool Talalt = false;
        foreach (EditableJogtipRecord er in MegjelTipusok)
        {
          if (er.JogtipKod == m_Record.JogtipKod)
          {
            m_Megjelenites = new EditableJogtipRecord(dbclient,er.Record);
            Talalt = true;
          }
        }
        if (!Talalt)
        {
          m_Megjelenites = new EditableJogtipRecord(dbclient); 
        }
      }
      else
      {
        m_Megjelenites = new EditableJogtipRecord(dbclient); 
      }
    }

    /// <summary>
    /// Copies a parameter set's formula and limits into the row, then raises notifications for the
    /// formula and both parameter modes.
    /// </summary>
    public void ParameterezesAllit(Parameter par, short egyedi, int egyediazon)
    {
      //Paraméter vissza másolása
      m_Record.Keplet = par.par_keplet;
      m_Record.ParHmin = par.par_hmin;
      // A null parameter amount is kept as null.
      m_Record.ParHminOsszeg = (double?)par.par_hminosszeg;
      m_Record.ParHmax = par.par_hmax;
      m_Record.ParHmaxOsszeg = (double?)par.par_hmaxosszeg;
      m_Record.ParEmax = par.par_emax;
      m_Record.ParEmaxOsszeg = (double?)par.par_emaxosszeg;
      // The egyedi value decides which id receives egyediazon, and the other id is zeroed. For
      // example, egyedi 2 with egyediazon 57 gives EgyediParAzon 0 and AlkalmazasEgyediParAzon 57.
      // Any egyedi value other than 1 or 2 zeroes both ids.
      m_Record.EgyediParAzon = egyedi == 1 ? egyediazon : 0;
      m_Record.AlkalmazasEgyediParAzon = egyedi == 2 ? egyediazon : 0;
      FirePropertyChanged("EgyediParameterezes");
      FirePropertyChanged("EgyediParAzon");
      FirePropertyChanged("AlkalmazasEgyediParameterezes");
      FirePropertyChanged("AlkalmazasEgyediParAzon");
      FirePropertyChanged("Keplet");
    }

    /// <summary>
    /// True only when the parsed JogcimParameter has LehetDeviza equal to 1.
    /// </summary>
    public bool LehetDeviza
    {
      get
      {
        return m_JogcimPar.LehetDeviza == 1;
      }
    }

    public bool InEditMode
    {
      get
      {
        return m_InEditMode;
      }
      set
      {
        if (m_InEditMode == value) return;
        m_InEditMode = value;
        FirePropertyChanged("InEditMode");
      }
    }

    public bool KezinelAtszamol
    {
      get
      {
        return m_KezinelAtszamol;
      }
      set
      {
        if (m_KezinelAtszamol == value)
          return;
        m_KezinelAtszamol = value;
        FirePropertyChanged("KezinelAtszamol");  
      }
    }

    /// <summary>
    /// True for rows with Jogszamrog 1, which is also one of the codes that make CsakOlvashato true
    /// while Kezi is off.
    /// </summary>
    public bool Szamolt
    {
      get
      {
        return m_Record.Jogszamrog == (short)1;
      }
    }

    public double EredetiErtek
    {
      get
      {
        return m_EredetiErtek;
      }
      set
      {
        if (m_EredetiErtek == value)
          return;
        m_EredetiErtek = value;
        FirePropertyChanged("EredetiErtek");
      }
    }
    
    /// <summary>
    /// Also announces CsakOlvashato, because that flag depends on Kezi.
    /// </summary>
    public bool Kezi
    {
      get
      {
        return m_Kezi;
      }
      set
      {
        if(m_Kezi == value)
          return;
        m_Kezi = value;
        FirePropertyChanged("Kezi");
        FirePropertyChanged("CsakOlvashato");
      }
    }

    /// <summary>
    /// Notifies on every write, including the two derived focus flags that split this one by
    /// JogcimLogikai.
    /// </summary>
    public bool ErtekIsFocused
    {
      get
      {
        return m_IsFocused;
      }
      set
      {
        m_IsFocused = value;
        FirePropertyChanged("ErtekIsFocused");
        FirePropertyChanged("NumerikusErtekIsFocused");
        FirePropertyChanged("LogikaiErtekIsFocused");
      }
    }

    public bool NumerikusErtekIsFocused
    {
      get
      {
        return m_IsFocused && m_Record.JogcimLogikai!=1;
      }
    }
    
    
    public bool LogikaiErtekIsFocused
    {
      get
      {
        return m_IsFocused && m_Record.JogcimLogikai==1;
      }
    }

    public SzamsorMegjelAdat Record
    {
      get
      {
        return m_Record;
      }
    }

    public DateTime FejDatum
    {
      get
      {
        return m_Record.FejDatum;
      }
    }

    public int DolgAlkId
    {
      get
      {
        return m_Record.DolgAlkId;
      }
    }
    public string JogcimKod
    {
      get
      {
        return m_Record.Jogcimkod;
      }
      set
      {
        if (m_Record.Jogcimkod == value)
          return;
        m_Record.Jogcimkod = value;
        FirePropertyChanged("JogcimKod");
        FirePropertyChanged("JogcimKod1");
      }
    }

    /// <summary>
    /// Empty for header rows (Jogszamrog 5), so that no code is shown for them; otherwise the code
    /// itself.
    /// </summary>
    public string JogcimKod1
    {
      get
      {
        return m_Record.Jogszamrog == 5 ? string.Empty : m_Record.Jogcimkod;
      }
    }

    public string JogcimMegnev
    {
      get
      {
        return m_Record.JogcimMegnev;
      }
      set
      {
        if (m_Record.JogcimMegnev == value)
          return;
        m_Record.JogcimMegnev = value;
        FirePropertyChanged("JogcimMegnev");
      }
    }

    public double Ertek
    {
      get
      {
        return m_Record.Ertek;
      }
      set
      {
        if (m_Record.Ertek == value)
          return;
        m_Record.Ertek = value;
        FirePropertyChanged("Ertek");
        // For example, with Jogszamrog 1, Kezi true and EredetiErtek 100, a new value of 120
        // clears KezinelAtszamol, while a new value of 100 leaves it as it is. The backing field
        // is set directly.
        if (m_Record.Ertek != EredetiErtek && m_Record.Jogszamrog == 1 && m_Kezi)
        {
          m_KezinelAtszamol = false;
        }
      }
    }

    /// <summary>
    /// Integer view of Ertek for logical titles, where the cast truncates (1.0 reads as 1). Writes
    /// are ignored unless JogcimLogikai is 1.
    /// </summary>
    public short Ertek1
    {
      get
      {
        return (short)m_Record.Ertek;
      }
      set
      {
        if (m_Record.JogcimLogikai == 1)
        {
          if ((short)m_Record.Ertek == value)
            return;
          m_Record.Ertek = value;
          FirePropertyChanged("Ertek1");
        }
      }
    }


    public decimal JogSorrend
    {
      get
      {
        return m_Record.JogSorrend;
      }
      set
      {
        if (m_Record.JogSorrend == value)
          return;
        m_Record.JogSorrend = value;
        FirePropertyChanged("JogSorrend");
      }
    }
    public EditableJogtipRecord Megjelenites
    {
      get
      {
        return m_Megjelenites;
      }
    }

    public double Eves
    {
      get
      {
        return m_Record.Eves;
      }
    }
    public double Havi
    {
      get
      {
        return m_Record.Havi;
      }
    }


    public short Megjegyzes
    {
      get
      {
        return m_Record.Megjegyzes;
      }
      set
      {
        if (m_Record.Megjegyzes == value)
          return;
        m_Record.Megjegyzes = value;
        FirePropertyChanged("Megjegyzes");
      }
    }

    /// <summary>
    /// True for any nonzero Megjegyzes value.
    /// </summary>
    public bool VanMegjegyzes
    {
      get
      {
        return m_Record.Megjegyzes != 0;
      }
    }

    public string Keplet
    {
      get
      {
        return m_Record.Keplet;
      }
    }
    public short Jogszamrog
    {
      get
      {
        return m_Record.Jogszamrog;
      }
    }

    public short JogcimTizedes
    {
      get
      {
        return m_Record.JogcimTizedes;
      }
    }

    public short JogcimLogikai
    {
      get
      {
        return m_Record.JogcimLogikai;
      }
    }

    /// <summary>
    /// True when an individual parameter id is set and Nullazott is 0.
    /// </summary>
    public bool EgyediParameterezes
    {
      get
      {
        return m_Record.EgyediParAzon != 0 && m_Record.Nullazott == 0; 
      }
    }

    public int EgyediParAzon
    {
      get
      {
        return m_Record.EgyediParAzon;
      }
      set
      {
        if (m_Record.EgyediParAzon == value)
          return;
        m_Record.EgyediParAzon = value;
        FirePropertyChanged("EgyediParAzon");
        FirePropertyChanged("EgyediParameterezes");
        FirePropertyChanged("AlkalmazasEgyediParameterezes");
        FirePropertyChanged("Nullazott");
      }
    }
    /// <summary>
    /// Also announces both parameter-mode flags, since each of them requires Nullazott to be 0.
    /// </summary>
    public short Nullazott
    {
      get
      {
        return m_Record.Nullazott;
      }
      set
      {
        if (m_Record.Nullazott == value)
          return;
        m_Record.Nullazott = value;
        FirePropertyChanged("Nullazott");
        FirePropertyChanged("EgyediParAzon");
        FirePropertyChanged("EgyediParameterezes");
        FirePropertyChanged("AlkalmazasEgyediParameterezes");
      }
    }

    /// <summary>
    /// Applies only when EgyediParAzon is 0. For example, EgyediParAzon 0, Nullazott 0 and
    /// AlkalmazasEgyediParAzon 12 give true, while EgyediParAzon 5 gives false whatever the other
    /// id holds.
    /// </summary>
    public bool AlkalmazasEgyediParameterezes
    {
      get
      {
        return m_Record.EgyediParAzon == 0 && m_Record.Nullazott == 0 && m_Record.AlkalmazasEgyediParAzon != 0;
      }
    }
    public int AlkalmazasEgyediParAzon
    {
      get
      {
        return m_Record.AlkalmazasEgyediParAzon;
      }
      set
      {
        if (m_Record.AlkalmazasEgyediParAzon == value)
          return;
        m_Record.AlkalmazasEgyediParAzon = value;
        FirePropertyChanged("AlkalmazasEgyediParAzon");
        FirePropertyChanged("AlkalmazasEgyediParameterezes");
        FirePropertyChanged("EgyediParameterezes");

      }
    }

    public string AlkKar
    {
      get
      {
        return m_Record.AlkKar;
      }
    }
    
    /// <summary>
    /// Rows with Jogszamrog 1, 3 or 4 are read-only unless Kezi is on. For example, Jogszamrog 4
    /// gives true with Kezi false and false with Kezi true; Jogszamrog 2 always gives false.
    /// </summary>
    public bool CsakOlvashato
    {
      get
      {
        return (m_Record.Jogszamrog == 1 || m_Record.Jogszamrog == 4 || m_Record.Jogszamrog == 3) && !m_Kezi;
      }
    }

    /// <summary>
    /// Jogszamrog 5 marks a header row, which makes FejlecJogcim true and ErtekLathato false.
    /// </summary>
    public bool FejlecJogcim
    {
      get
      {
        return m_Record.Jogszamrog == 5;
      }
    }

    public bool ErtekLathato
    {
      get 
      { 
        return m_Record.Jogszamrog != 5; 
      }
    }
    public short JogOsszesitendo
    {
      get
      {
        return m_Record.JogOsszesitendo;
      }
    }

    public short Szamfejtful
    {
      get
      {
        return m_Record.Szamfejtful;
      }
    }

    public short JogcimBekero
    {
      get
      {
        return m_Record.JogcimBekero;
      }
    }

    public string Lathato
    {
      get
      {
        return m_Record.Lathato;
      }
    }

    public short MegjelFelhaszn
    {
      get
      {
        return m_Record.MegjelFelhaszn;
      }
    }

    public bool FelhasznaloLetitotta
    {
      get
      {
        return m_Record.FelhasznaloLetiltotta;
      }
    }

    /// <summary>
    /// This flag, AktivJogcim, Kezi, InEditMode and the focus flag live only in this wrapper, not
    /// in Record. BeginEdit and CancelEdit therefore leave them as they are.
    /// </summary>
    public bool JogcimIsLathato
    {
      get
      {
        return m_JogcimIsLathato;
      }
      set
      {
        if (m_JogcimIsLathato == value)
          return;
        m_JogcimIsLathato = value;
        FirePropertyChanged("JogcimIsLathato");
      }
    }

    public bool AktivJogcim
    {
      get
      {
        return m_AktivJogcim;
      }
      set
      {
        if (m_AktivJogcim == value)
          return;
        m_AktivJogcim = value;
        FirePropertyChanged("AktivJogcim");
      }
    }
    #region IEditableObject Members 

    public override void BeginEdit()
    {
      // Snapshot of every displayed field. Parameter ids, the formula and limits are included so a
      // cancel also undoes ParameterezesAllit. Nullazott is copied as well.
      m_Cache = new SzamsorMegjelAdat
      {
        FejDatum = m_Record.FejDatum,
        Jogcimkod = m_Record.Jogcimkod,
        JogcimMegnev = m_Record.JogcimMegnev,
        DolgAlkId = m_Record.DolgAlkId,
        Ertek = m_Record.Ertek,
        JogSorrend = m_Record.JogSorrend,
        ParHmin = m_Record.ParHmin,
        ParHminOsszeg = m_Record.ParHminOsszeg,
        ParHmax = m_Record.ParHmax,
        ParHmaxOsszeg = m_Record.ParHmaxOsszeg,
        ParEmax = m_Record.ParEmax,
        ParEmaxOsszeg = m_Record.ParEmaxOsszeg,
        JogtipKod = m_Record.JogtipKod,
        Eves = m_Record.Eves,
        Havi = m_Record.Havi,
        Megjegyzes = m_Record.Megjegyzes,
        Keplet = m_Record.Keplet,
        Jogszamrog = m_Record.Jogszamrog,
        JogOsszesitendo = m_Record.JogOsszesitendo,
        Szamfejtful = m_Record.Szamfejtful,
        JogcimBekero = m_Record.JogcimBekero,
        AlkKar = m_Record.AlkKar,
        EgyediParAzon = m_Record.EgyediParAzon,
        Nullazott = m_Record.Nullazott,
        AlkalmazasEgyediParAzon = m_Record.AlkalmazasEgyediParAzon,
        FelhasznaloLetiltotta = m_Record.FelhasznaloLetiltotta,
        MegjelFelhaszn = m_Record.MegjelFelhaszn,
        Lathato = m_Record.Lathato,
        JogcimTizedes = m_Record.JogcimTizedes,
        JogcimLogikai = m_Record.JogcimLogikai,
        LogikaiIgen = m_Record.LogikaiIgen,
        LogikaiNem = m_Record.LogikaiNem

      };
    }
    public override void CancelEdit()
    {
      // Replaces Record with the snapshot object instead of copying values back. A reference to
      // Record taken before the cancel therefore no longer matches this wrapper's data.
      m_Record = m_Cache;
      m_Cache = null;
      // Announces each displayed property, including derived ones such as CsakOlvashato,
      // JogcimKod1 and the focus flags, because any of them may depend on the restored fields.
      FirePropertyChanged("JogcimKod");
      FirePropertyChanged("JogcimMegnev");
      FirePropertyChanged("FejDatum");
      FirePropertyChanged("Ertek");
      FirePropertyChanged("DolgAlkId");
      FirePropertyChanged("JogSorrend");
      FirePropertyChanged("Havi");
      FirePropertyChanged("Eves");
      FirePropertyChanged("Megjegyzes");
      FirePropertyChanged("Keplet");
      FirePropertyChanged("Jogszamrog");
      FirePropertyChanged("JogOsszesitendo");
      FirePropertyChanged("Szamfejtful");
      FirePropertyChanged("JogcimBekero");
      FirePropertyChanged("InEditMode");
      FirePropertyChanged("CsakOlvashato");
      FirePropertyChanged("FejlecJogcim");
      FirePropertyChanged("ErtekLathato");
      FirePropertyChanged("JogcimKod1");
      FirePropertyChanged("Kezi");
      FirePropertyChanged("IsLathato");
      FirePropertyChanged("EgyediParameterezes");
      FirePropertyChanged("AlkKar");
      FirePropertyChanged("EgyediParAzon");
      FirePropertyChanged("JogcimTizedes");
      FirePropertyChanged("AlkalmazasEgyediParameterezes");
      FirePropertyChanged("AlkalmazasEgyediParAzon");
      FirePropertyChanged("Ertek1");
      FirePropertyChanged("JogcimLogikai");
      FirePropertyChanged("NumerikusErtekIsFocused");
      FirePropertyChanged("LogikaiErtekIsFocused");


    }
    /// <summary>
    /// Keeps the edited Record and only drops the snapshot.
    /// </summary>
    public override void EndEdit()
    {
      m_Cache = null;
    }
    #endregion
    #region IDataErrorInfo Members
    
    public string this[string propertyName]
    {
      get
      {
        return IsValid(propertyName);
      }
    }
    /// <summary>
    /// Only Ertek is checked, so this is true for logical titles and for rows whose limits are off.
    /// </summary>
    public bool IsValid()
    {
      return String.IsNullOrEmpty(IsValid("Ertek"));
    }
    
    private string IsValid(string propertyName)
    {
      string result = null;
      switch (propertyName)
      {
        case "Ertek":
          // Only numeric titles (JogcimLogikai 0) are checked. The minimum is tested first, so a
          // value below it never gets the maximum message. A null limit amount makes the lifted
          // comparison false, so no message results. For example, ParHmin 1, ParHminOsszeg 1000
          // and Ertek 800 give the minimum message, with the limit formatted by "#,#0.00" in the
          // current culture.
          if (m_Record.JogcimLogikai == 0)
          {
            if (m_Record.ParHmin == 1 && Ertek < m_Record.ParHminOsszeg)
            {
              result = "Az érték kisebb a havi minimumnál! Havi minimum:" + m_Record.ParHminOsszeg.Value.ToString("#,#0.00");
            }
            else
            {
              if (m_Record.ParHmax == 1 && Ertek > m_Record.ParHmaxOsszeg)
              {
                result = "Az érték nagyobb a havi maximumnál! Havi maximum:+" + m_Record.ParHmaxOsszeg.Value.ToString("#,#0.00");
              }
            }
          }
          break;
      }
      return result;
    }
    /// <summary>
    /// No object-level error is reported; callers use the indexer or IsValid().
    /// </summary>
    public string Error
    {
      get { return null; }
    }
    #endregion
  }
}
