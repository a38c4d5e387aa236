/*
 * Wraps a Szakkj08 record for editing in a bound view. The code, name and usage-flag properties
 * read and write the wrapped record directly and raise change notifications. BeginEdit, CancelEdit
 * and EndEdit give a snapshot-based undo, and the indexer returns per-property validation
 * messages. The code check asks the data provider about existing codes only when UjSzakmakod is
 * set. The type value passed to the constructor decides whether SzakmakodExists or
 * Szakmakod25Exists answers that question.
 */
using System;
using System.ComponentModel;

namespace berdotnet
{
  public class EditableSzakmakodRecord : ModelBase, IEditableObject, IDataErrorInfo
  {
    private Szakkj08 m_Record;
    private Szakkj08 m_Cache;
    private bool m_UjSzakmakod;
    /// <summary>
    /// Set at construction and not changed here. A value of 0 selects SzakmakodExists for the
    /// duplicate-code check, and any other value selects Szakmakod25Exists.
    /// </summary>
    private short m_Tipus = 0;
    berdataprovider dbclient = null;
    /// <summary>
    /// Starts from an empty Szakkj08. UjSzakmakod stays false until a caller sets it, so no
    /// duplicate-code query runs before then.
    /// </summary>
    public EditableSzakmakodRecord(berdataprovider DBClient, short tipus = 0)
    {
      dbclient = DBClient;
      m_Record = new Szakkj08();
      m_Tipus = tipus;
    }
    /// <summary>
    /// Wraps the given object itself, so the property setters change the caller's record.
    /// </summary>
    public EditableSzakmakodRecord(berdataprovider DBClient, Szakkj08 szakmakod, short tipus = 0)
    {
      dbclient = DBClient;
      m_Record = szakmakod;
      m_Tipus = tipus;
    }
    public Szakkj08 Record
    {
      get
      {
        return m_Record;
      }
    }
    /// <summary>
    /// Set this for a record not yet stored, so that validating SzakmaKod also rejects a code that
    /// already exists.
    /// </summary>
    public bool UjSzakmakod
    {
      get
      {
        return m_UjSzakmakod;
      }
      set
      {
        if (m_UjSzakmakod == value)
          return;
        m_UjSzakmakod = value;
        FirePropertyChanged("UjSzakmakod");        
      }
    }
    public string SzakmaKod
    {
      get
      {
        return m_Record.szakkj_kod;
      }
      set
      {
        if (m_Record.szakkj_kod == value)
          return;
        m_Record.szakkj_kod = value;
        FirePropertyChanged("SzakmaKod");
      }
    }
    public string SzakmaMegnev
    {
      get
      {
        return m_Record.szakkj_megnev;
      }
      set
      {
        if (m_Record.szakkj_megnev == value)
          return;
        m_Record.szakkj_megnev = value;
        FirePropertyChanged("SzakmaMegnev");
      }
    }
    public short? SzakmaHasznalt
    {
      get
      {
        return m_Record.szakkj_haszn;
      }
      set
      {
        if (m_Record.szakkj_haszn == value)
          return;
        m_Record.szakkj_haszn = value;
        FirePropertyChanged("SzakmaHasznalt");
      }
    }


    /// <summary>
    /// Snapshot holds only code, name and usage flag, so CancelEdit restores just these three
    /// fields into the wrapped record and leaves any other field as it is.
    /// </summary>
    public override void BeginEdit()
    {
      m_Cache = new Szakkj08 { szakkj_kod = m_Record.szakkj_kod, szakkj_megnev = m_Record.szakkj_megnev, szakkj_haszn = m_Record.szakkj_haszn };
    }
    public override void CancelEdit()
    {
      // The snapshot's values are copied back into Record, so a reference to Record taken by a
      // caller still matches this wrapper. A prior BeginEdit is required.
      if (m_Cache.szakkj_kod != null) m_Record.szakkj_kod = m_Cache.szakkj_kod;
      // Unlike the code, the name and usage flag are copied back even when the snapshot holds null
      // for them.
      m_Record.szakkj_megnev = m_Cache.szakkj_megnev;
      m_Record.szakkj_haszn = m_Cache.szakkj_haszn;
      m_Cache = null;
      // All three notifications are raised without comparing old and new values.
      FirePropertyChanged("SzakmaKod");
      FirePropertyChanged("SzakmaMegnev");
      FirePropertyChanged("SzakmaHasznalt");
    }
    /// <summary>
    /// Keeps the edited values in Record and only drops the snapshot.
    /// </summary>
    public override void EndEdit()
    {
      m_Cache = null;
    }
    /// <summary>
    /// Null or empty means the named property is valid. Property names other than the two checked
    /// ones always give null.
    /// </summary>
    public string this[string propertyName]
    {
      get
      {
        return IsValid(propertyName);
      }
    }
    /// <summary>
    /// Runs both checks, so with UjSzakmakod set this may query the data provider.
    /// </summary>
    public bool IsValid()
    {
      return String.IsNullOrEmpty(IsValid("SzakmaKod")) && String.IsNullOrEmpty(IsValid("SzakmaMegnev"));
    }
    private string IsValid(string propertyName)
    {
      string result = null;
      switch (propertyName)
      {
        // The blank test comes first, and the existence query runs only for a non-blank code of a
        // new record. For example, a code of "  " gives the required-field message without any
        // database call.
        case "SzakmaKod":
          if (string.IsNullOrWhiteSpace(SzakmaKod))
          {
            result = "A szakmakód kitöltése kötelező!";
          }
          else
          {
            if (UjSzakmakod)
            {
                if (m_Tipus == 0)
                {
                    if (dbclient.SzakmakodExists(SzakmaKod))
                    {
                        result = "Már létező szakmakód!";
                    }
                }
                else
                {
                    if (dbclient.Szakmakod25Exists(SzakmaKod))
                    {
                        result = "Már létező szakmakód!";
                    }
                }
            }
          }
          break;
        case "SzakmaMegnev":
          if (string.IsNullOrWhiteSpace(SzakmaMegnev))
          {
            result = "A megnevezés kitöltése kötelező!";
          }
          break;
      }
      return result;
    }
    /// <summary>
    /// No object-level error is reported; all messages come from the indexer.
    /// </summary>
    public string Error
    {
      get { return null; }
    }
    
  }
}
