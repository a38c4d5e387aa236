/*
 * Holds one BValt record for read-only display of its name, label and group, with a
 * snapshot-and-restore edit cycle. BeginEdit copies eleven fields into a new BValt, CancelEdit
 * makes that copy the record, and EndEdit drops it.
 */
using System.Windows;
using System.Windows.Controls;

namespace berdotnet
  {
  /// <summary>
  /// Declared without IEditableObject in its base list; the three edit methods override ModelBase
  /// members.
  /// </summary>
  class EditableBvaltRecord : ModelBase
    {
    private BValt m_Record;

    private BValt m_Cache = null;

    private berdataprovider dbclient = null;

    public EditableBvaltRecord(berdataprovider DBClient)
      {
      dbclient = DBClient;
      m_Record = new BValt();

      }

    public EditableBvaltRecord(berdataprovider DBClient, BValt bvalt)
      {
      dbclient = DBClient;

      m_Record = bvalt;
      }

    public BValt Record
      {
      get {
        return m_Record;
        }
      }

    public string ValtNev
      {
      get {
        return m_Record.valt_nev;
        }
      }

    public string ValtLabel
      {
      get
        {
        return m_Record.valt_label;
        }
      }

    public int valtcsoport
      {
      get
        {
        // A null group reads as 0.
        return m_Record.valt_csoport??0;
        }
      }

    public override void BeginEdit()
      {
      m_Cache = new BValt
   {
      valt_nev = this.m_Record.valt_nev,
      valt_label = this.m_Record.valt_label,
      valt_hint = this.m_Record.valt_hint,
      valt_tipus = this.m_Record.valt_tipus,
      valt_hossz = this.m_Record.valt_hossz,
      valt_formatum = this.m_Record.valt_formatum,
      valt_mezobol = this.m_Record.valt_mezobol,
      valt_tabla = this.m_Record.valt_tabla,
      valt_mezo = this.m_Record.valt_mezo,
      valt_csoport = this.m_Record.valt_csoport,
      valt_alcsoport = this.m_Record.valt_alcsoport
      };
      }

    public override void CancelEdit()
      {
      // The record is swapped for the snapshot without raising any property-change notification.
      this.m_Record = m_Cache;
      m_Cache = null;
      }

    public override void EndEdit()
      {
      m_Cache = null;
      }
    }
  }
