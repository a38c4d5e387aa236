/*
 * Wraps one Cimlet row (a decimal value and a name) for in-place editing, with setters writing
 * straight into the row. BeginEdit snapshots both fields, CancelEdit restores them and EndEdit
 * drops the snapshot. Validation rejects a zero value and a blank name. When UjCimlet is true, it
 * also asks the data provider whether the value already exists. Neither constructor sets that
 * flag.
 */
using System;
using System.ComponentModel;

namespace berdotnet
  {
  public class EditableCimletRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
    private Cimlet m_Record;

    private Cimlet m_Cache = null;

    private bool m_UjCimlet = false;

    private berdataprovider dbclient = null;

    /// <summary>
    /// New row with value 0 and an empty name, so both checks fail until they are filled in.
    /// </summary>
    public EditableCimletRecord(berdataprovider DBClient)
      {
      dbclient = DBClient;
      m_Record = new Cimlet();
      m_Record.cim_ertek = 0;
      m_Record.cim_megnev = String.Empty;
      }

    /// <summary>
    /// Wraps an existing row as is. UjCimlet stays false unless the caller sets it.
    /// </summary>
    public EditableCimletRecord(berdataprovider DBClient, Cimlet cimlet)
      {
      dbclient = DBClient;

      m_Record = cimlet;

      }


    public Cimlet Record
      {
      get {
        return m_Record;
        }
      }

    public bool UjCimlet
      {
      get
        {
        return m_UjCimlet;
        }

      set
        {
        if (m_UjCimlet == value) return;

        m_UjCimlet = value;

        this.FirePropertyChanged("UjCimlet");
        }
      }

    public string CimletMegnev
      {
      get
        {
        return m_Record.cim_megnev;
        }

      set
        {
        if (m_Record.cim_megnev == value) return;

        m_Record.cim_megnev = value;

        this.FirePropertyChanged("CimletMegnev");
        }
      }

    public decimal CimletErtek
      {
      get
        {
        return m_Record.cim_ertek;
        }

      set
        {
        if (m_Record.cim_ertek == value) return;

        m_Record.cim_ertek = value;

        this.FirePropertyChanged("CimletErtek");
        }
      }

    public override void BeginEdit()
      {
      // The fields are copied into a new instance, so setter writes to m_Record leave the snapshot
      // intact.
      m_Cache = new Cimlet
        {
        cim_ertek = this.m_Record.cim_ertek,
        cim_megnev = this.m_Record.cim_megnev
        };
      }

    public override void CancelEdit()
      {
      // Copies the snapshot's values back, so Record returns the same instance after cancelling.
      this.m_Record.cim_ertek = m_Cache.cim_ertek;
      this.m_Record.cim_megnev = m_Cache.cim_megnev;
      m_Cache = null;
      this.FirePropertyChanged(nameof(CimletErtek));
      this.FirePropertyChanged(nameof(CimletMegnev));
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
      // Both checks must pass. No change events are raised here.
      return string.IsNullOrEmpty(IsValid(nameof(CimletErtek))) &&
        string.IsNullOrEmpty(IsValid(nameof(CimletMegnev)));
      }


    private string IsValid(string propertyName)
      {
      string Result = null;

      switch (propertyName)
        {
        case nameof(CimletErtek):
          // Only exactly 0 counts as missing and stops before the lookup. For example, 500 with
          // UjCimlet set is sent to CimletExists.
          if (CimletErtek == 0)
            {
            Result = "A címlet érték kitöltése kötelező!";
            break;
            }
          if (UjCimlet)
            {
            if (dbclient.CimletExists(CimletErtek))
              {
              Result = "Már létező címlet érték!";
              }
            }
          break;

        case nameof(CimletMegnev):
          if (string.IsNullOrWhiteSpace(CimletMegnev))
            {
            Result = "A megnevezés kitöltése kötelező!";
            }
          break;
        }

      return Result;
      }

    /// <summary>
    /// Always null, so only per-property messages exist.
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
