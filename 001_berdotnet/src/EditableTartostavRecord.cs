/*
 * Wraps a Tartostav record so a bound editing screen can change it and roll the changes back. Each
 * property reads and writes the wrapped record directly and raises change notices. BeginEdit
 * copies all eight record fields into m_Cache, CancelEdit copies them back and re-raises the bound
 * properties, and EndEdit drops the copy. Changing the time code, by code or by name, goes through
 * the data provider to keep Idokod and IdokodNev in step, and any code other than "71" clears the
 * korona flag. The indexer reports errors only while InEditMode is true; callers set that flag,
 * because BeginEdit does not.
 */
using System;
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// Tartós távollétet tartalmazó rekord szerkeszthetővé tétele
    /// </summary>
    public class EditableTartostavRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// Every property reads and writes this instance, so with the third constructor the
        /// caller's own object is changed in place.
        /// </summary>
        Tartostav m_Record; //Tartósa távollét rekord
        /// <summary>
        /// BeginEdit fills this and CancelEdit and EndEdit set it back to null; while it is null,
        /// CancelEdit returns without doing anything.
        /// </summary>
        Tartostav m_Cache; //Tartós távollét rekord mentett példánya regi értékek visszaállítására
        /// <summary>
        /// True from the two constructors that build a new record, false when an existing record is
        /// wrapped.
        /// </summary>
        bool m_UjTartostav; //Új tartós távollét
        bool m_InEditMode = false; //Szerkesztési módban van
        /// <summary>
        /// Display name for m_Record.ido_kodtb. The third constructor, both time-code setters and
        /// CancelEdit refresh it, and it is an empty string whenever the code is null or blank.
        /// </summary>
        string m_IdokodNev = string.Empty; //Az időkód megnevezése
        /// <summary>
        /// Supplies the code-to-name (IdokodNev) and name-to-code (IdokodAzon) lookups that the
        /// time-code setters use.
        /// </summary>
        berdataprovider dbclient = null; //Adatbázis kliens

        /// <summary>
        ///  Szerkeszthető tartós távollét rekord létrehozása
        /// </summary>
        public EditableTartostavRecord(berdataprovider DBClient, int DolgAlkId)
        {
            // Starts a new record for the given employee id: the start day is today and the
            // deletion and korona flags are 0. The end day and the time code keep the record's
            // defaults.
            dbclient = DBClient;
            m_Record = new Tartostav();
            m_Record.dolg_alk_id = DolgAlkId;
            m_Record.ttav_torolt = 0;
            m_Record.ttav_naptol = DateTime.Today;
            m_Record.ttav_korona = 0;
            m_InEditMode = false;
            m_UjTartostav = true;
            m_IdokodNev = string.Empty;
        }

        /// <summary>
        /// Same defaults as the previous constructor, with dolg_alk_id set to 0.
        /// </summary>
        public EditableTartostavRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new Tartostav();
            m_Record.dolg_alk_id = 0;
            m_Record.ttav_torolt = 0;
            m_Record.ttav_naptol = DateTime.Today;
            m_Record.ttav_korona = 0;
            m_InEditMode = false;
            m_UjTartostav = true;
            m_IdokodNev = string.Empty;
        }

        /// <summary>
        /// Wraps an existing record without copying it or applying defaults; only the time-code
        /// name is looked up.
        /// </summary>
        public EditableTartostavRecord(berdataprovider DBClient, Tartostav ttav)
        {
            dbclient = DBClient;
            m_Record = ttav;
            m_InEditMode = false;
            m_UjTartostav = false;
            // A null or blank code gives an empty name without calling the provider.
            m_IdokodNev = string.IsNullOrWhiteSpace(m_Record.ido_kodtb) ? "" : dbclient.IdokodNev(m_Record.ido_kodtb);
        }

        /// <summary>
        /// Szerkesztési mód
        /// Ha igaz, akkor szerkeszthető a rekordban lévő tárósa távollét
        /// </summary>
        public bool InEditMode
        {
            get { return m_InEditMode; }
            // Notifies even when the value does not change. IdokodNevBeker is raised too, because
            // it is true only while editing with no code set.
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
                FirePropertyChanged("IdokodNevBeker");
            }
        }

        /// <summary>
        /// Tartós távollét rekord
        /// </summary>
        public Tartostav Record
        {
            get { return m_Record; }
        }

        /// <summary>
        /// Tartós távollét rekord mentett példánya
        /// </summary>
        public Tartostav Cache
        {
            get { return m_Cache; }
        }

        /// <summary>
        /// Új tartós távollét
        /// </summary>
        public bool UjTartostav
        {
            get { return m_UjTartostav; }
            set
            {
                if (m_UjTartostav == value) return;
                m_UjTartostav = value;
                FirePropertyChanged("UjTartostav");
            }
        }

        /// <summary>
        /// Tartós távollét kezdete
        /// </summary>
        public DateTime TartostavNaptol
        {
            get
            {
                return m_Record.ttav_naptol;
            }
            set
            {
                // The equality guard stops a notice when the same day is set again.
                if (m_Record.ttav_naptol == value) return;
                m_Record.ttav_naptol = value;
                FirePropertyChanged("TartostavNaptol");
            }
        }

        /// <summary>
        /// Tartós távollét vége
        /// </summary>
        public DateTime? TartostavNapig
        {
            get
            {
                return m_Record.ttav_napig;
            }
            set
            {
                // Nullable comparison: two nulls count as equal, while null against a day counts
                // as a change, so clearing the end day does raise a notice.
                if (m_Record.ttav_napig == value) return;
                m_Record.ttav_napig = value;
                FirePropertyChanged("TartostavNapig");
            }
        }

        /// <summary>
        /// Időkód
        /// </summary>
        public string Idokod
        {
            get
            {
                return m_Record.ido_kodtb;
            }
            set
            {
                if (m_Record.ido_kodtb == value) return;
                m_Record.ido_kodtb = value;
                // The name is looked up at once so IdokodNev matches the new code; a blank code
                // gives an empty name.
                m_IdokodNev = string.IsNullOrWhiteSpace(m_Record.ido_kodtb) ? "" : dbclient.IdokodNev(m_Record.ido_kodtb);

                //ha nem betegszabadság-i idokod kerül kiválasztásra, akkor TKJ korona értéke hamis
                if (m_Record.ido_kodtb != "71")
                {
                    // Goes through the property, so the stored value becomes 0 and it notifies
                    // only if it was 1. A blank code is also not "71", so it clears the flag too.
                    // Example: moving from "71" with the flag at 1 to any other code leaves the
                    // flag at 0.
                    TartostavKorona = false;
                }
                // Every name that depends on the code is raised, including the korona pair,
                // because TartostavKoronaBeker is computed from the code even when the flag itself
                // did not change.
                FirePropertyChanged("Idokod");
                FirePropertyChanged("IdokodNev");
                FirePropertyChanged("IdokodNevBeker");

                FirePropertyChanged("TartostavKorona");
                FirePropertyChanged("TartostavKoronaBeker");
            }
        }

        /// <summary>
        /// Időkód megnevezése
        /// </summary>
        public string IdokodNev
        {
            get
            {
                return m_IdokodNev;
            }
            set
            {
                // Works the reverse way from the Idokod setter: a non-blank name is turned into a
                // code through the provider. A blank name leaves ido_kodtb as it was, so Idokod
                // keeps its old value while IdokodNev is empty, and the korona check below tests
                // that old code.
                if (m_IdokodNev == value) return;
                m_IdokodNev = value;
                if (!string.IsNullOrWhiteSpace(m_IdokodNev)) m_Record.ido_kodtb = dbclient.IdokodAzon(m_IdokodNev);

                //ha nem betegszabadság-i idokod kerül kiválasztásra, akkor TKJ korona értéke hamis
                if (m_Record.ido_kodtb != "71") TartostavKorona = false;

                FirePropertyChanged("Idokod");
                FirePropertyChanged("IdokodNev");
                FirePropertyChanged("IdokodNevBeker");
                FirePropertyChanged("TartostavKorona");
                FirePropertyChanged("TartostavKoronaBeker");
            }
        }

        /// <summary>
        /// Időkód beker állapot
        /// Ha nincs megadva időkód (üres) és éppen módosítás van folyamatban
        /// </summary>
        public bool IdokodNevBeker
        {
            get
            {
                // True only while editing with no code set; leaving edit mode turns it off, which
                // is why the InEditMode setter raises it.
                return (string.IsNullOrWhiteSpace(m_Record.ido_kodtb) && m_InEditMode);
            }
        }

        /// <summary>
        /// Tartós távollét megjegyzés mező
        /// </summary>
        public string TartostavMegj
        {
            get
            {
                return m_Record.ttav_megj;
            }
            set
            {
                if (m_Record.ttav_megj == value) return;
                m_Record.ttav_megj = value;
                FirePropertyChanged("TartostavMegj");
            }
        }

        /// <summary>
        /// Tartós távollét koronavírussal összefüggő jelző mező
        /// </summary>
        public bool TartostavKorona
        {
            get
            {
                // The flag is stored as a number and only 1 reads as true, so any other stored
                // value shows as false.
                return m_Record.ttav_korona == 1;
            }
            set
            {
                // ha true érték lenne (long=1) és jelenlegi érték is 1
                // ha false érték lenne (long=0) és jelenlegi érték is 0
                if ((m_Record.ttav_korona == 1 && value) || (m_Record.ttav_korona == 0 && !value))
                    return;

                // Reached only when the stored number does not already match the requested value.
                // True is stored as 1 and false as 0, and a stored value other than 0 or 1 always
                // passes the guard above and is overwritten.
                if (value)
                    m_Record.ttav_korona = 1;
                else
                    m_Record.ttav_korona = 0;
                FirePropertyChanged("TartostavKorona");
            }
        }

        /// <summary>
        /// TKJ korona állapot effektív beker teljesülése 
        /// </summary>
        public bool TartostavKoronaBeker
        {
            get
            {
                // True exactly when the code is "71", whatever the edit mode.
                return m_Record.ido_kodtb == "71"; // BETEG - Betegállomány
            }
        }

        /// <summary>
        /// A szerkesztés elkezdése
        /// </summary>
        public override void BeginEdit()
        {
            // A new instance is filled field by field, so later edits to m_Record do not reach the
            // snapshot. Calling BeginEdit again replaces the snapshot with the current values.
            // Edit mode is not changed here.
            m_Cache = new Tartostav()
            {
                dolg_alk_id = m_Record.dolg_alk_id,
                ttav_id = m_Record.ttav_id,
                ttav_naptol = m_Record.ttav_naptol,
                ttav_napig = m_Record.ttav_napig,
                ttav_megj = m_Record.ttav_megj,
                ido_kodtb = m_Record.ido_kodtb,
                ttav_korona = m_Record.ttav_korona,
                ttav_torolt = m_Record.ttav_torolt
            };
        }

        /// <summary>
        /// Szerkesztés visszavonása
        /// </summary>
        public override void CancelEdit()
        {
            // The snapshot values are copied back into the record, so the object first passed in
            // loses the cancelled edits.
            if (m_Cache == null) return;
            m_Record.dolg_alk_id = m_Cache.dolg_alk_id;
            m_Record.ttav_id = m_Cache.ttav_id;
            m_Record.ttav_naptol = m_Cache.ttav_naptol;
            m_Record.ttav_napig = m_Cache.ttav_napig;
            m_Record.ttav_megj = m_Cache.ttav_megj;
            m_Record.ido_kodtb = m_Cache.ido_kodtb;
            m_Record.ttav_korona = m_Cache.ttav_korona;
            m_Record.ttav_torolt = m_Cache.ttav_torolt;
            m_Cache = null;
            // The cached name is not part of the snapshot, so it is looked up again from the
            // restored code.
            m_IdokodNev = string.IsNullOrWhiteSpace(m_Record.ido_kodtb) ? "" : dbclient.IdokodNev(m_Record.ido_kodtb);
            // Raised only after every field is restored, so handlers that read any property see
            // the whole restored record.
            FirePropertyChanged("TartostavNaptol");
            FirePropertyChanged("TartostavNapig");
            FirePropertyChanged("Idokod");
            FirePropertyChanged("IdokodNev");
            FirePropertyChanged("TartostavMegj");
            FirePropertyChanged("IdokodNevBeker");
            FirePropertyChanged("TartostavKorona");
        }

        /// <summary>
        /// Szerkesztés befejezése
        /// </summary>
        public override void EndEdit()
        {
            // Changes already sit in m_Record, so ending the edit only drops the snapshot; after
            // that, CancelEdit has nothing to restore.
            m_Cache = null;
        }

        //Ellenőrzés
        public string this[string propertyName]
        {
            // IDataErrorInfo entry point: a null result means the named property is valid.
            get { return IsValid(propertyName); }
        }

        /// <summary>
        /// Az objektum értékeinek validálása
        /// </summary>
        /// <returns></returns>
        public bool IsValid()
        {
            // Checks the time-code name, start, end and code in turn, and && stops at the first
            // failure. Outside edit mode each check returns null, so the result is always true.
            bool bResult = (String.IsNullOrEmpty(IsValid("IdokodNev")) &&
              String.IsNullOrEmpty(IsValid("TartostavNaptol")) &&
              String.IsNullOrEmpty(IsValid("TartostavNapig")) &&
              String.IsNullOrEmpty(IsValid("Idokod"))
              );
            if (!bResult)
            {
                // Re-raising these makes bindings read the values, and their error messages
                // through the indexer, again.
                FirePropertyChanged("TartostavNaptol");
                FirePropertyChanged("TartostavNapig");
                FirePropertyChanged("Idokod");
                FirePropertyChanged("IdokodNev");
                FirePropertyChanged("TartostavMegj");
            }
            return bResult;
        }

        /// <summary>
        /// Egy adott tulajdonság ellenőrzése
        /// </summary>
        /// <param name="propertyName">A vizsgált tulajdonság neve</param>
        /// <returns></returns>
        private string IsValid(string propertyName)
        {
            string retVal = null;
            // Outside edit mode no property is checked, and names not listed in the switch also
            // return null.
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "IdokodNev":
                        // Checks the cached name rather than the code, so a code whose lookup gave
                        // an empty name is also reported.
                        if (String.IsNullOrWhiteSpace(IdokodNev))
                        {
                            retVal = "Az időkód kitöltése kötelező!";
                        }
                        break;
                    case "Idokod":
                        if (String.IsNullOrWhiteSpace(this.Idokod))
                        {
                            retVal = "Az időkód kitöltése kötelező!";
                        }
                        break;
                    case "TartostavNaptol":
                        if (!((DateTime?)this.TartostavNaptol).HasValue)
                        {
                            retVal = "A tartós távollét kezdetét kötelező kitölteni!";
                        }
                        else
                        {
                            // Strict comparison: an end day equal to the start passes, and an end
                            // day one day before the start fails. With no end day there is nothing
                            // to compare.
                            if (this.TartostavNapig.HasValue && this.TartostavNapig.Value < this.TartostavNaptol)
                            {
                                retVal = "A tartós távollét kezdete nem lehet későbbi, mint a tartós távollét vége!";
                            }
                        }
                        break;
                    case "TartostavNapig":
                        // A null end day means an open-ended absence and always passes. Otherwise
                        // the same ordering rule as for the start applies, with end-side wording,
                        // so both date fields report the problem together.
                        if (this.TartostavNapig.HasValue)
                        {
                            if (this.TartostavNapig.Value < this.TartostavNaptol)
                            {
                                retVal = "A tartós távollét vége nem lehet korábbi, mint a tartós távollét kezdete!";
                            }
                        }
                        break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Hibaüzenet
        /// </summary>
        public string Error
        {
            // No object-level error is reported; every message comes from the per-property
            // indexer.
            get { return null; }
        }

    }
}
