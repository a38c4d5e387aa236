/*
 * Wraps one Cegonkent row, a company id string and an onkent_azon number, and keeps a name and
 * type code for that number outside the row. The data provider resolves the number to a name and
 * type (the type is written back through ref). It also resolves a typed name back to a number, and
 * the type name comes from the prgvar.OnkentesTipusok list. BeginEdit snapshots only the two row
 * fields, so CancelEdit restores them and then resolves the name and type again. Checks run only
 * while InEditMode is true.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;

namespace berdotnet
  {
  public class EditableCegOnkentRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
    private Cegonkent m_Record;

    private Cegonkent m_Cache = null;

    private bool m_UjCegOnkent = false;

    /// <summary>
    /// The name and type code are derived from onkent_azon and never stored in the row. The
    /// constructors, the OnkentAzon and OnkentesNev setters, and CancelEdit keep them in step.
    /// </summary>
    private string m_OnkentesNev = null;

    private short m_OnkentesTipusKod = 0;

    private bool m_InEditMode = false;

    private berdataprovider dbclient = null;

    public EditableCegOnkentRecord(berdataprovider DBClient)
      {
      dbclient = DBClient;
      m_Record = new Cegonkent();
      m_InEditMode = false;
      m_UjCegOnkent = true;
      m_OnkentesNev = string.Empty;
      m_OnkentesTipusKod = 0;

      }

    /// <summary>
    /// An id of 0 means none is chosen, so the name and type are cleared without a query. Otherwise
    /// one lookup fills both.
    /// </summary>
    public EditableCegOnkentRecord(berdataprovider DBClient, Cegonkent conkent)
      {
      dbclient = DBClient;

      m_Record = conkent;
      m_InEditMode = false;
      m_UjCegOnkent = false;
      if (m_Record.onkent_azon == 0)
        {
        m_OnkentesNev = string.Empty;
        m_OnkentesTipusKod = 0;
        }
      else
        {
        m_OnkentesNev = dbclient.OnkentesNev(m_Record.onkent_azon, ref m_OnkentesTipusKod);
        }
      }

    public bool InEditMode
      {
      get
        {
        return m_InEditMode;
        }
      // Also raises the derived display properties, so they refresh when edit mode starts or ends.
      set
        {
        m_InEditMode = value;
        FirePropertyChanged(nameof(InEditMode));
        FirePropertyChanged(nameof(OnkentesNev));
        FirePropertyChanged(nameof(OnkentesTipusNev));
        FirePropertyChanged(nameof(OnkentesTipusKod));
        }
      }

    public Cegonkent Record
      {
      get {
        return m_Record;
        }
      }

    public bool UjCegOnkent
      {
      get
        {
        return m_UjCegOnkent;
        }

      set
        {
        if (m_UjCegOnkent == value) return;

        m_UjCegOnkent = value;

        this.FirePropertyChanged("UjCegOnkent");
        }
      }

    public int OnkentAzon
      {
      get
        {
        return m_Record.onkent_azon;
        }

      set
        {
        if (m_Record.onkent_azon == value) return;

        // Every id change re-resolves the name and type. For example, 0 clears both, while 7 asks
        // the provider, which returns the name and writes the type code into m_OnkentesTipusKod.
        m_Record.onkent_azon = value;
        if (m_Record.onkent_azon == 0)
          {
          m_OnkentesNev = string.Empty;
          m_OnkentesTipusKod = 0;
          }
        else
          {
          m_OnkentesNev = dbclient.OnkentesNev(m_Record.onkent_azon, ref m_OnkentesTipusKod);
          }
        FirePropertyChanged(nameof(OnkentesNev));
        FirePropertyChanged(nameof(OnkentAzon));
        FirePropertyChanged(nameof(OnkentesTipusNev));
        FirePropertyChanged(nameof(OnkentesTipusKod));
        }
      }

    public string OnkentesNev
      {
      get
        {
        return m_OnkentesNev;
        }

      set
        {
        if (m_OnkentesNev == value) return;

        m_OnkentesNev = value;
        // A non-blank name is turned into an id through the OnkentAzon setter. If that id differs
        // from the current one, the setter replaces the typed name with the provider's name for
        // the id. If it is the same, the typed name is kept. A blank name leaves the id unchanged.
        if (!string.IsNullOrWhiteSpace(m_OnkentesNev))
          {
          OnkentAzon = dbclient.OnkentesAzon(m_OnkentesNev, ref m_OnkentesTipusKod);
          }
        FirePropertyChanged(nameof(OnkentesNev));
        FirePropertyChanged(nameof(OnkentAzon));
        FirePropertyChanged(nameof(OnkentesTipusNev));
        FirePropertyChanged(nameof(OnkentesTipusKod));
        }
      }

    public string OnkentCegAzon
      {
      get
        {
        return m_Record.conkont_cegazon;
        }

      set
        {
        if (m_Record.conkont_cegazon == value) return;

        m_Record.conkont_cegazon = value;

        FirePropertyChanged(nameof(OnkentCegAzon));
        }
      }

    public short OnkentesTipusKod
      {
      get
        {
        return m_OnkentesTipusKod;
        }

      set
        {
        // Changes only the derived code, never the row. The next id resolution overwrites it.
        if (m_OnkentesTipusKod == value) return;

        m_OnkentesTipusKod = value;
        FirePropertyChanged(nameof(OnkentesTipusKod));
        FirePropertyChanged(nameof(OnkentesTipusNev));
        }
      }
    public string OnkentesTipusNev
      {
      get
        {
        // Scans the type list for the current code. With no match, FirstOrDefault yields null.
        return prgvar.OnkentesTipusok.Where(b => b.Kod == m_OnkentesTipusKod).Select(b => b.Nev).FirstOrDefault();
        }
      }

    /// <summary>
    /// The name and type are left out of the snapshot because CancelEdit recomputes them from the
    /// restored id.
    /// </summary>
    public override void BeginEdit()
      {
      m_Cache = new Cegonkent
        {
        conkont_cegazon = this.m_Record.conkont_cegazon,
        onkent_azon = this.m_Record.onkent_azon
        };
      }

    public override void CancelEdit()
      {
      this.m_Record.conkont_cegazon = m_Cache.conkont_cegazon;
      this.m_Record.onkent_azon = m_Cache.onkent_azon;
      // Resolving again keeps the name and type consistent with the restored id.
      if (m_Record.onkent_azon == 0)
        {
        m_OnkentesNev = string.Empty;
        m_OnkentesTipusKod = 0;
        }
      else
        {
        m_OnkentesNev = dbclient.OnkentesNev(m_Record.onkent_azon, ref m_OnkentesTipusKod);
        }
      m_Cache = null;
      this.FirePropertyChanged(nameof(OnkentesNev));
      this.FirePropertyChanged(nameof(OnkentesTipusNev));
      this.FirePropertyChanged(nameof(OnkentesTipusKod));
      this.FirePropertyChanged(nameof(OnkentCegAzon));
      this.FirePropertyChanged(nameof(OnkentAzon));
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
      // The id check is skipped when the name check fails. On failure, events make bindings
      // re-query both fields.
      bool Result = string.IsNullOrEmpty(IsValid(nameof(OnkentesNev))) &&
        string.IsNullOrEmpty(IsValid(nameof(OnkentAzon)));
      if (!Result)
        {
        FirePropertyChanged(nameof(OnkentesNev));
        FirePropertyChanged(nameof(OnkentAzon));
        }
      return Result;
      }


    private string IsValid(string propertyName)
      {
      string Result = null;
      if (m_InEditMode)
        {
        switch (propertyName)
          {
          case nameof(OnkentesNev):
            if (string.IsNullOrWhiteSpace(OnkentesNev))
              {
              Result = "Az önkéntes pénztár kitöltése kötelező!";
              break;
              }
            break;

          case nameof(OnkentAzon):
            // Only rows being added are checked. The lookup passes just the id, not the company
            // id.
            if (UjCegOnkent)
              {
              if (dbclient.CegOnkentExists(OnkentAzon))
                {
                Result = "Ezt az önkéntes pénztárat már rögzítette!";
                }
              }
            break;
          }
        }
      return Result;
      }

    /// <summary>
    /// Always null, so errors are shown per property only.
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
