/*
 * Wraps one Bjogvisz row (a code, a name and a nullable short) for editing in a bound view,
 * writing setter changes straight into the row. BeginEdit snapshots the three fields and
 * CancelEdit copies them back. Validation requires a non-blank code and name, and asks the data
 * provider about an existing code when UjBjogvisz is true. Neither constructor sets that flag, so
 * a caller must set it for the duplicate lookup to run.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace berdotnet
  {
  public class EditableBjogviszRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
    private Bjogvisz m_Record;

    private Bjogvisz m_Cache = null;

    /// <summary>
    /// Stays false after construction. It must be set by the caller to mark a row being added.
    /// </summary>
    private bool m_UjBjogvisz = false;

    private berdataprovider dbclient = null;

    /// <summary>
    /// New row with every field at its default, so validation reports the code and name as missing.
    /// </summary>
    public EditableBjogviszRecord(berdataprovider DBClient)
      {
      dbclient = DBClient;
      m_Record = new Bjogvisz();
      }

    public EditableBjogviszRecord(berdataprovider DBClient, Bjogvisz alkmin)
      {
      dbclient = DBClient;

      m_Record = alkmin;

    }


    public Bjogvisz Record
      {
      get {
        return m_Record;
        }
      }

    public bool UjBjogvisz
      {
      get
        {
        return m_UjBjogvisz;
        }

      set
        {
        if (m_UjBjogvisz == value) return;

        m_UjBjogvisz = value;

        this.FirePropertyChanged("UjBjogvisz");
        }
      }

    public string BjogviszKod
      {
      get {
        return m_Record.bjogvisz_kod;
        }

      set {
        if (m_Record.bjogvisz_kod == value) return;

        m_Record.bjogvisz_kod = value;

        this.FirePropertyChanged("BjogviszKod");
        }
      }
    public string BjogviszMegnev
      {
      get {
        return m_Record.bjogvisz_megnev;
        }

      set {
        if (m_Record.bjogvisz_megnev == value) return;

        m_Record.bjogvisz_megnev = value;

        this.FirePropertyChanged("BjogviszMegnev");
        }
      }

    public short? BjogviszHasznalt
      {
      get
        {
        return m_Record.bjogvisz_haszn;
        }
      set
        {
        // The nullable shorts are compared as int?. Two nulls count as equal, but null against 0
        // does not, so clearing a 0 raises the event.
        if ((int?)m_Record.bjogvisz_haszn == (int?)value) return;

        m_Record.bjogvisz_haszn = value;

        FirePropertyChanged("BjogviszHasznalt");

        }
      }

    public override void BeginEdit()
      {
      // The copy goes into a new instance, so in-place edits to m_Record do not reach it.
      m_Cache = new Bjogvisz
        {
        bjogvisz_kod = this.m_Record.bjogvisz_kod,
        bjogvisz_megnev = this.m_Record.bjogvisz_megnev,
        bjogvisz_haszn = this.m_Record.bjogvisz_haszn
        };
      }

    /// <summary>
    /// Copies the snapshot's values back, so Record returns the same instance afterwards; a
    /// prior BeginEdit is required.
    /// </summary>
    public override void CancelEdit()
      {
      this.m_Record.bjogvisz_kod = m_Cache.bjogvisz_kod;
      this.m_Record.bjogvisz_megnev = m_Cache.bjogvisz_megnev;
      this.m_Record.bjogvisz_haszn = m_Cache.bjogvisz_haszn;
      m_Cache = null;
      this.FirePropertyChanged("BjogviszKod");
      this.FirePropertyChanged("BjogviszMegnev");
      this.FirePropertyChanged("BjogviszHasznalt");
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


    /// <summary>
    /// Both checks must pass. Unlike the exchange-rate wrapper, no change events are raised here on
    /// failure.
    /// </summary>
    public bool IsValid()
      {
      return string.IsNullOrEmpty(IsValid(nameof(BjogviszKod))) &&
        string.IsNullOrEmpty(IsValid(nameof(BjogviszMegnev)));
      }


    private string IsValid(string propertyName)
      {
      string Result = null;

      switch (propertyName)
        {
        case nameof(BjogviszKod):
          // A blank code stops before the lookup, so the provider is never asked about a null or
          // whitespace code.
          if (string.IsNullOrWhiteSpace(BjogviszKod))
            {
            Result = "A biztosítási jogviszony kód kitöltése kötelező!";
            break;
            }
          if (m_UjBjogvisz)
            {
            // For example, with UjBjogvisz set and a code already stored, the duplicate message
            // replaces a null result.
            if (dbclient.BjogviszExists(BjogviszKod))
              {
              Result = "Már létező biztosítási jogviszony kód!";
              }
            }
          break;

        case nameof(BjogviszMegnev):
        if (string.IsNullOrWhiteSpace(BjogviszMegnev))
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
