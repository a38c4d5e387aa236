/*
 * Wraps one bnyilatk declaration row for an employee code so a bound view can edit it in place.
 * Two numeric columns are exposed as booleans (1 is true), and three tax-number strings plus a
 * name pass straight through. BeginEdit snapshots every field into m_Cache. The validator uses
 * that snapshot's date to tell a changed date from the stored one. All per-property checks run
 * only while InEditMode is true. The parameterless IsValid re-raises change events for the bound
 * fields every time it runs.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace berdotnet
  {
  public class EditableBnyilatkRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
    private bnyilatk m_Record;

    private bnyilatk m_Cache = null;

    /// <summary>
    /// True only for rows made by the employee-code constructor. Together with m_Cache, it decides
    /// whether the start date is looked up for duplicates.
    /// </summary>
    private bool m_UjNyilatk = false;

    /// <summary>
    /// Gates every check in IsValid(string). While it is false the indexer returns null for every
    /// name, so IsValid() returns true whatever the fields hold.
    /// </summary>
    private bool m_InEditMode = false;

    private berdataprovider dbclient = null;

    /// <summary>
    /// New declaration for employee DolgKod, starting today. The numeric flag starts at 0, so
    /// EVSzakkepz reads false.
    /// </summary>
    public EditableBnyilatkRecord(berdataprovider DBClient, int DolgKod)
      {
      dbclient = DBClient;
      m_Record = new bnyilatk();
      this.m_Record.dolg_kod = DolgKod;
      m_Record.nyilatk_kezddat = DateTime.Today;
      m_InEditMode = false;
      m_UjNyilatk = true;
      this.m_Record.nyilatk_ev_szakkepz = 0;
      }

    public EditableBnyilatkRecord(berdataprovider DBClient, bnyilatk nyilatk)
      {
      dbclient = DBClient;

      m_Record = nyilatk;
      m_UjNyilatk = false;
      m_InEditMode = false;
      // A null flag is replaced by 0, so the row carries 0 even if the wrapper is never edited.
      if (!m_Record.nyilatk_ev_szakkepz.HasValue) m_Record.nyilatk_ev_szakkepz = 0;
      }

    public bool InEditMode
      {
      get
        {
        return m_InEditMode;
        }
      set
        {
        // There is no equality guard, so every assignment raises the event.
        m_InEditMode = value;
        FirePropertyChanged(nameof(InEditMode));
        }
      }

    public bnyilatk Record
      {
      get {
        return m_Record;
        }
      }

    public bool UjNyilatk
      {
      get
        {
        return m_UjNyilatk;
        }

      set
        {
        if (m_UjNyilatk == value) return;

        m_UjNyilatk = value;

        this.FirePropertyChanged("UjNyilatk");
        }
      }

    public DateTime NyilatkKezdDat
      {
      get
        {
        return m_Record.nyilatk_kezddat;
        }

      set
        {
        if (m_Record.nyilatk_kezddat == value) return;

        m_Record.nyilatk_kezddat = value;

        FirePropertyChanged(nameof(NyilatkKezdDat));
        }
      }

    /// <summary>
    /// Reads true only for a stored 1, so any other number reads false. The setter writes only 1 or
    /// 0. For example, a stored 2 reads false, and setting false writes 0 and raises the event.
    /// </summary>
    public bool TarsasVallJarkot
      {
      get
        {
        return m_Record.nyilatk_tv_jarkot == 1;
        }

      set
        {
        if (value)
          {
          if (m_Record.nyilatk_tv_jarkot == 1) return;

          m_Record.nyilatk_tv_jarkot = 1;
          FirePropertyChanged(nameof(TarsasVallJarkot));

          }
        else
          {
          if (m_Record.nyilatk_tv_jarkot == 0) return;

          m_Record.nyilatk_tv_jarkot = 0;
          FirePropertyChanged(nameof(TarsasVallJarkot));
          }
        }
      }

    /// <summary>
    /// Uses the same 1-or-0 convention as TarsasVallJarkot, on nyilatk_ev_szakkepz.
    /// </summary>
    public bool EVSzakkepz
      {
      get
        {
        return m_Record.nyilatk_ev_szakkepz == 1;
        }
      set
        {
        if (value)
          {
          if (m_Record.nyilatk_ev_szakkepz == 1) return;

          m_Record.nyilatk_ev_szakkepz = 1;
          FirePropertyChanged(nameof(EVSzakkepz));
          }
        else
          {
          if (m_Record.nyilatk_ev_szakkepz == 0) return;

          m_Record.nyilatk_ev_szakkepz = 0;
          FirePropertyChanged(nameof(EVSzakkepz));
          }


        }
      }

    public string TarsasVallAdosz
      {
      get
        {
        return this.m_Record.nyilatk_tv_adosz;
        }

      set
        {
        if (m_Record.nyilatk_tv_adosz == value) return;

        m_Record.nyilatk_tv_adosz = value;

        this.FirePropertyChanged(nameof(TarsasVallAdosz));
        }
      }

    public string EgyeniVallAdosz
      {
      get
        {
        return this.m_Record.nyilatk_ev_munkadosz;
        }

      set
        {
        if (m_Record.nyilatk_ev_munkadosz == value) return;

        m_Record.nyilatk_ev_munkadosz = value;

        this.FirePropertyChanged(nameof(EgyeniVallAdosz));
        }
      }

    public string AlkTartsasVallAdosz
      {
      get
        {
        return this.m_Record.nyilatk_alk_tvadosz;
        }

      set
        {
        if (m_Record.nyilatk_alk_tvadosz == value) return;

        m_Record.nyilatk_alk_tvadosz = value;

        this.FirePropertyChanged(nameof(AlkTartsasVallAdosz));
        }
      }

    public string AlkTartsasVallNev
      {
      get
        {
        return this.m_Record.nyilatk_alk_nev;
        }

      set
        {
        if (m_Record.nyilatk_alk_nev == value) return;

        m_Record.nyilatk_alk_nev = value;

        this.FirePropertyChanged(nameof(AlkTartsasVallNev));
        }
      }
    /// <summary>
    /// The snapshot includes dolg_kod and every editable field. Its nyilatk_kezddat also serves as
    /// the original date for the duplicate check.
    /// </summary>
    public override void BeginEdit()
      {
      m_Cache = new bnyilatk {
        dolg_kod = this.m_Record.dolg_kod,
        nyilatk_kezddat = this.m_Record.nyilatk_kezddat,
        nyilatk_alk_tvadosz = this.m_Record.nyilatk_alk_tvadosz,
        nyilatk_alk_nev = this.m_Record.nyilatk_alk_nev,
        nyilatk_ev_munkadosz = this.m_Record.nyilatk_ev_munkadosz,
        nyilatk_tv_adosz = this.m_Record.nyilatk_tv_adosz,
        nyilatk_tv_jarkot = this.m_Record.nyilatk_tv_jarkot,
        nyilatk_ev_szakkepz = this.m_Record.nyilatk_ev_szakkepz
        };
      }

    /// <summary>
    /// Copies the snapshot's values back into the record and raises change events for every bound
    /// field so the view rereads the restored values.
    /// </summary>
    public override void CancelEdit()
      {
      this.m_Record.dolg_kod = m_Cache.dolg_kod;
      this.m_Record.nyilatk_kezddat = m_Cache.nyilatk_kezddat;
      this.m_Record.nyilatk_alk_tvadosz = m_Cache.nyilatk_alk_tvadosz;
      this.m_Record.nyilatk_alk_nev = m_Cache.nyilatk_alk_nev;
      this.m_Record.nyilatk_ev_munkadosz = m_Cache.nyilatk_ev_munkadosz;
      this.m_Record.nyilatk_tv_adosz = m_Cache.nyilatk_tv_adosz;
      this.m_Record.nyilatk_tv_jarkot = m_Cache.nyilatk_tv_jarkot;
      this.m_Record.nyilatk_ev_szakkepz = m_Cache.nyilatk_ev_szakkepz;
      m_Cache = null;
      this.FirePropertyChanged(nameof(NyilatkKezdDat));
      this.FirePropertyChanged(nameof(TarsasVallJarkot));
      this.FirePropertyChanged(nameof(TarsasVallAdosz));
      this.FirePropertyChanged(nameof(EgyeniVallAdosz));
      this.FirePropertyChanged(nameof(AlkTartsasVallAdosz));
      this.FirePropertyChanged(nameof(AlkTartsasVallNev));
      this.FirePropertyChanged(nameof(EVSzakkepz));
      }

    public override void EndEdit()
      {
      m_Cache = null;
      }

    public string this[string propertyName]
      {
      get
        {
        return this.IsValid(propertyName);
        }
      }


    public bool IsValid()
      {
      // Short-circuits at the first failing check. TarsasVallJarkot, EVSzakkepz and
      // AlkTartsasVallNev are not validated.
      bool Result = string.IsNullOrEmpty(IsValid(nameof(NyilatkKezdDat))) &&
        string.IsNullOrEmpty(IsValid(nameof(TarsasVallAdosz))) &&
        string.IsNullOrEmpty(IsValid(nameof(EgyeniVallAdosz))) &&
        string.IsNullOrEmpty(IsValid(nameof(AlkTartsasVallAdosz))) ;
        // The events fire whether validation passed or not, so bindings always re-query the
        // indexer after a full check.
        FirePropertyChanged(nameof(NyilatkKezdDat));
        FirePropertyChanged(nameof(TarsasVallJarkot));
        FirePropertyChanged(nameof(TarsasVallAdosz));
        FirePropertyChanged(nameof(EgyeniVallAdosz));
        FirePropertyChanged(nameof(AlkTartsasVallAdosz));
        FirePropertyChanged(nameof(AlkTartsasVallNev));

        return Result;
      }


    private string IsValid(string propertyName)
      {
      string Result = null;

      // Outside edit mode nothing is checked and the result stays null.
      if (m_InEditMode)
        {
        switch (propertyName)
          {
          case nameof(NyilatkKezdDat):
            // Checked for a new declaration, and for an existing one only when its date differs
            // from the one it had when editing began, so it does not match its own stored row.
            if ((m_UjNyilatk || (m_Cache != null && m_Cache.nyilatk_kezddat != NyilatkKezdDat))
              && dbclient.LetezoBnyilatkKezddat(m_Record.dolg_kod, NyilatkKezdDat))
              {
              // For example, an existing declaration opened on date D1 and changed to D2 is looked
              // up with dolg_kod and D2. Left at D1, it is not looked up. Once m_Cache is null
              // after EndEdit, an existing declaration is never looked up.
              Result = "Ilyen dátummal már van nyilatkozat rögzítve";
              break;
              }
            break;

          case nameof(TarsasVallAdosz):
            // A blank tax number is accepted. Only non-blank text goes to AdoszamEll, and a false
            // result gives the message. The other two tax numbers below follow the same rule.
            if (!string.IsNullOrWhiteSpace(TarsasVallAdosz))
              {
              if (!SzamellClass.AdoszamEll(TarsasVallAdosz))
                {
                Result = "Hibás a társas vállakozás adószáma!";
                }
              }
            break;

          case nameof(EgyeniVallAdosz):
            if (!string.IsNullOrWhiteSpace(EgyeniVallAdosz))
              {
              if (!SzamellClass.AdoszamEll(EgyeniVallAdosz))
                {
                Result = "Hibás annak a munkáltatónak az adószáma, ahol a bevallás időszakában alkalmazásban áll!";
                }
              }
            break;

          case nameof(AlkTartsasVallAdosz):
            if (!string.IsNullOrWhiteSpace(AlkTartsasVallAdosz))
              {
              if (!SzamellClass.AdoszamEll(AlkTartsasVallAdosz))
                {
                Result = "Hibás társas vállalkozás adószáma, ahol az előírt legkisebb összegű járulékot megfizeti!";
                }
              }
            break;
            }
        }
      return Result;
      }

    /// <summary>
    /// Always null, so errors are reported per property only.
    /// </summary>
    public string Error
      {
      get
        {
        return null;
        }
      }
    }
  }
