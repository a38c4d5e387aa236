/*
 * Wraps one BSzfejArfolyam row (a name, a date and a decimal value) so a bound view can edit it in
 * place. Each property setter writes straight into the wrapped row and raises a change event.
 * BeginEdit copies the three fields into m_Cache, CancelEdit copies them back, and EndEdit drops
 * the copy. Validation goes through the IDataErrorInfo indexer into the private IsValid(string).
 * The value must be positive, and a new row must not repeat an existing name-and-date pair known
 * to the data provider.
 */
using System;
using System.ComponentModel;

namespace berdotnet
  {
  public class EditableBSzfejArfolyamRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
    /// <summary>
    /// The wrapped row. Setters change it directly, so callers reading Record see edits at once,
    /// before EndEdit.
    /// </summary>
    private BSzfejArfolyam m_Record;

    /// <summary>
    /// Snapshot taken by BeginEdit. It is a separate instance, so later setter writes to m_Record
    /// leave it untouched.
    /// </summary>
    private BSzfejArfolyam m_Cache = null;

    /// <summary>
    /// Set to true by the two constructors that build a fresh row. It switches on the
    /// duplicate-date lookup in IsValid(string).
    /// </summary>
    private bool m_UjArfolyam = false;

    private bool m_InEditMode = false;

    private berdataprovider dbclient = null;

    /// <summary>
    /// New row dated today, with no name and a zero value, so it fails validation until a value is
    /// entered.
    /// </summary>
    public EditableBSzfejArfolyamRecord(berdataprovider DBClient)
      {
      dbclient = DBClient;
      m_Record = new BSzfejArfolyam();
      this.m_Record.fej_datum = DateTime.Today;
      m_InEditMode = false;
      m_UjArfolyam = true;

      }
    /// <summary>
    /// New row preset with a given name and date. It is still marked new, so the date is checked
    /// against stored rows.
    /// </summary>
    public EditableBSzfejArfolyamRecord(berdataprovider DBClient, string devrovnev, DateTime fejdatum)
      {
      dbclient = DBClient;
      m_Record = new BSzfejArfolyam();
      this.m_Record.fej_datum = fejdatum;
      this.m_Record.devrovnev = devrovnev;
      m_InEditMode = false;
      m_UjArfolyam = true;

      }

    /// <summary>
    /// Wraps an existing row without copying it. Being not new, it skips the duplicate-date lookup.
    /// </summary>
    public EditableBSzfejArfolyamRecord(berdataprovider DBClient, BSzfejArfolyam arf)
      {
      dbclient = DBClient;

      m_Record = arf;
      m_InEditMode = false;
      m_UjArfolyam = false;

      }


    public bool InEditMode
      {
      get
        {
        return m_InEditMode;
        }
      set
        {
        m_InEditMode = value;
        FirePropertyChanged(nameof(InEditMode));
        }
      }

    public BSzfejArfolyam Record
      {
      get {
        return m_Record;
        }
      }

    public bool UjArfolyam
      {
      get
        {
        return m_UjArfolyam;
        }

      set
        {
        if (m_UjArfolyam == value) return;

        m_UjArfolyam = value;

        this.FirePropertyChanged("UjArfolyam");
        }
      }

    public string DevrovNev
      {
      get
        {
        return m_Record.devrovnev;
        }

      set
        {
        // The equality guard skips both the write and the event when nothing changed, so bindings
        // that echo values back do not loop.
        if (m_Record.devrovnev == value) return;

        m_Record.devrovnev = value;

        this.FirePropertyChanged("DevrovNev");
        }
      }

    public DateTime FejDatum
      {
      get
        {
        return m_Record.fej_datum;
        }

      set
        {
        if (m_Record.fej_datum == value) return;

        m_Record.fej_datum = value;

        FirePropertyChanged(nameof(FejDatum));
        }
      }

    public decimal Devertk
      {
      get
        {
        return m_Record.devertk;
        }

      set
        {
        if (m_Record.devertk == value) return;

        m_Record.devertk = value;

        FirePropertyChanged(nameof(Devertk));
        }
      }


    public override void BeginEdit()
      {
      m_Cache = new BSzfejArfolyam
        {
        devrovnev = this.m_Record.devrovnev,
        fej_datum = this.m_Record.fej_datum,
        devertk = this.m_Record.devertk
        };
      }

    public override void CancelEdit()
      {
      // Restores by copying the snapshot's values back; a preceding BeginEdit is required.
      if (m_Cache.devrovnev != null) this.m_Record.devrovnev = m_Cache.devrovnev;
      // The date and value are always restored. The name is restored only when the snapshot had
      // one, so a name typed into a row that began without one stays after cancelling.
      this.m_Record.fej_datum = m_Cache.fej_datum;
      this.m_Record.devertk = m_Cache.devertk;
      m_Cache = null;
      // Events are raised after restoring, so bound controls reread the old values.
      this.FirePropertyChanged(nameof(FejDatum));
      this.FirePropertyChanged(nameof(DevrovNev));
      this.FirePropertyChanged(nameof(Devertk));
      }

    public override void EndEdit()
      {
      m_Cache = null;
      }

    /// <summary>
    /// Returns the message for one property. Null means valid.
    /// </summary>
    public string this[string propertyName]
      {
      get
        {
        return this.IsValid(propertyName);
        }
      }


    public bool IsValid()
      {
      // Because && short-circuits, the value check is skipped when the date check fails. The
      // events below still cover both fields.
      bool Result = string.IsNullOrEmpty(IsValid(nameof(FejDatum))) &&
        string.IsNullOrEmpty(IsValid(nameof(Devertk)));
      if (!Result)
        {
        // Raising the events makes bindings that validate on data errors query the indexer again,
        // so messages appear for fields never touched.
        FirePropertyChanged(nameof(FejDatum));
        FirePropertyChanged(nameof(Devertk));
        }
      return Result;
      }


    private string IsValid(string propertyName)
      {
      string Result = null;

      switch (propertyName)
        {
        case nameof(FejDatum):
          // Only new rows query the provider. Changing the date of an existing row is not checked
          // for a clash.
          if (m_UjArfolyam)
            {
            // Uses the row's current name with the proposed date. For example, name A with date D
            // gives an error if the provider reports a stored row for A on D.
            if(dbclient.BSzfejArfolyamDatumExists(m_Record.devrovnev,FejDatum))
              {
              Result = "Ilyen érvényesség kezdettel már adott meg árfolyamot!";
              }
            }
          break;

        case nameof(Devertk):
        // Only a strictly positive value passes. For example, -1 and 0 each get their own message,
        // while 0.01 is accepted.
        if (Devertk<0)
          {
          Result = "Az árfolyam nem lehet negatív!";
          }
          else
        if (Devertk == 0)
            {
            Result = "Az árfolyamot kötelező kitölteni!";
            }
          break;
        }

      return Result;
      }

    /// <summary>
    /// Always null, so there is no whole-object error and only per-property messages are shown.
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
