/*
 * Wraps a Bmegj note record for editing. The first constructor builds a new note from the given
 * dolgalkid, fejdatum and jogcimkod values and marks it as new; the second wraps an existing
 * record and marks it as not new. Megj reads and writes the note text. BeginEdit snapshots four
 * fields and CancelEdit copies them back into the same object. Validation only applies while
 * InEditMode is true.
 */
using System;
using System.ComponentModel;

namespace berdotnet
{
  public class EditableSzamsorMegjegyzesRecord:ModelBase,IEditableObject, IDataErrorInfo
  {
    Bmegj m_Record;
    Bmegj m_Cache;
    bool m_UjBMegj;
    berdataprovider dbclient = null;
    /// <summary>
    /// Gates validation: while this is false, every property reports as valid.
    /// </summary>
    bool m_InEditMode = false;

    public EditableSzamsorMegjegyzesRecord(berdataprovider DBClient, int dolgalkid, DateTime fejdatum, string jogcimkod)
    {
      dbclient = DBClient;
      m_Record = new Bmegj();
      m_Record.dolg_alk_id = dolgalkid;
      m_Record.fej_datum = fejdatum;
      m_Record.jogcimkod = jogcimkod;
      m_InEditMode = false;
      m_UjBMegj = true;
    }
    public EditableSzamsorMegjegyzesRecord(berdataprovider DBClient, Bmegj megj)
    {
      dbclient = DBClient;
      m_Record = megj;
      m_InEditMode = false;
      m_UjBMegj = false;
    }

    public bool InEditMode
    {
      get
      {
        return m_InEditMode;
      }
      // Raises the notification even when the value does not change, unlike the other setters
      // here.
      set
      {
        m_InEditMode = value;
        FirePropertyChanged("InEditMode");
      }
    }

    public Bmegj Record
    {
      get
      {
        return m_Record;
      }
    }
    public bool UjBMegj
    {
      get
      {
        return m_UjBMegj;
      }
      set
      {
        if (m_UjBMegj == value)
          return;
        m_UjBMegj = value;
        FirePropertyChanged("UjBMegj");
      }
    }
    public string Megj
    {
      get
      {
        return m_Record.szamsor_megjegyzes;
      }
      set
      {
        if (m_Record.szamsor_megjegyzes == value)
          return;
        m_Record.szamsor_megjegyzes = value;
        FirePropertyChanged("Megj");
      }
    }

    public DateTime FejDatum
    {
      get
      {
        return m_Record.fej_datum;
      }
    }

    #region IEditableObject Members

    /// <summary>
    /// The key fields are copied as well as the text, so a cancel also restores them if they were
    /// changed on Record directly.
    /// </summary>
    public override void BeginEdit()
    {
      m_Cache = new Bmegj
      {
        dolg_alk_id = m_Record.dolg_alk_id,
        fej_datum = m_Record.fej_datum,
        jogcimkod = m_Record.jogcimkod,
        szamsor_megjegyzes = m_Record.szamsor_megjegyzes,
      };
    }
    public override void CancelEdit()
    {
      // The snapshot's fields are copied back into Record, so it stays the same Bmegj object.
      // Without a preceding BeginEdit nothing changes.
      if (m_Cache == null)
        return;
      m_Record.dolg_alk_id = m_Cache.dolg_alk_id;
      m_Record.fej_datum = m_Cache.fej_datum;
      m_Record.jogcimkod = m_Cache.jogcimkod;
      m_Record.szamsor_megjegyzes = m_Cache.szamsor_megjegyzes;
      m_Cache = null;
      // Only Megj is announced; FejDatum is restored but raises no notification.
      FirePropertyChanged("Megj");
    }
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
    /// Returns true whenever InEditMode is false, whatever the note text is.
    /// </summary>
    public bool IsValid()
    {
      return String.IsNullOrEmpty(IsValid("Megj"));
    }
    
    /// <summary>
    /// For example, with InEditMode true and Megj set to "   ", asking for "Megj" returns the
    /// missing-note message. Any other property name yields null.
    /// </summary>
    private string IsValid(string propertyName)
    {
      string result = null;
      if (m_InEditMode)
      {
        switch (propertyName)
        {
          case "Megj":
            if (string.IsNullOrWhiteSpace(Megj))
            {
              result = "Nincs kitöltve a megjegyzés!";
            }
            break;
        }
      }
      return result;
    }
    public string Error
    {
      get { return null; }
    }
    #endregion
  }
}
