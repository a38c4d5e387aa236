/*
 * Wraps one CsoportosTavolletAdat object as a selectable grid row. It combines identity fields
 * with three lists (Allasidok, Tavolletek and Bertamok), each turned into multi-line display text.
 * Each Szoveg property walks its list and joins one formatted line per entry with
 * Environment.NewLine. Replacing a list through its setter announces only the matching text
 * property. The edit methods snapshot and restore the record, but the snapshot shares the same
 * list objects. There is no validation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace berdotnet
{
    public class EditableCsoportosTavolletAdat : ModelBase, IEditableObject
    {

        // private variables
        CsoportosTavolletAdat m_Record;
        /// <summary>
        /// Snapshot made by BeginEdit; EndEdit clears it.
        /// </summary>
        CsoportosTavolletAdat m_Cache;
        /// <summary>
        /// Row selection flag; it starts false and only its setter changes it.
        /// </summary>
        bool m_Kijelolt;
        berdataprovider dbclient = null;

        public EditableCsoportosTavolletAdat(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new CsoportosTavolletAdat();

            m_Kijelolt = false;

        }
        public EditableCsoportosTavolletAdat(berdataprovider DBClient, CsoportosTavolletAdat adat)
        {
            dbclient = DBClient;
            m_Record = new CsoportosTavolletAdat();
            m_Kijelolt = false;

            // The fresh record created above is replaced, so the caller's instance is wrapped by
            // reference.
            m_Record = adat;
        }
        public CsoportosTavolletAdat Record
        {
            get { return m_Record; }
        }
        public bool Kijelolt
        {
            get { return m_Kijelolt; }
            set
            {
                if (m_Kijelolt == value) return;

                m_Kijelolt = value;

                FirePropertyChanged("Kijelolt");
            }
        }

        public string Adoazonosito
        {
            get { return m_Record.Adoazonosito; }
            set
            {
                m_Record.Adoazonosito = value;

                FirePropertyChanged("Adoazonosito");
            }
        }

        public string Nev
        {
            get { return m_Record.Nev; }
            set
            {
                m_Record.Nev = value;

                FirePropertyChanged("Nev");
            }
        }

        public int DolgKod
        {
            get { return m_Record.DolgKod; }
            set
            {
                m_Record.DolgKod = value;

                FirePropertyChanged("DolgKod");
            }
        }
        public int DolgAlkId
        {
            get { return m_Record.DolgAlkId; }
            set
            {
                m_Record.DolgAlkId = value;

                FirePropertyChanged("DolgAlkId");
            }
        }

        public int Hetiora
        {
            get { return m_Record.Hetiora; }
            set
            {
                m_Record.Hetiora = value;

                FirePropertyChanged("Hetiora");
            }
        }
        public string Alkazon
        {
            get { return m_Record.Alkazon; }
            set
            {
                m_Record.Alkazon = value;

                FirePropertyChanged("Alkazon");
            }
        }
        public DateTime? UtolsoSzdat
        {
            get { return m_Record.UtolsoSzdat; }
            set
            {
                m_Record.UtolsoSzdat = value;

                FirePropertyChanged("UtolsoSzdat");
            }
        }
        public DateTime? BelepDat
        {
            get { return m_Record.BelepDat; }
            set
            {
                m_Record.BelepDat = value;

                FirePropertyChanged("BelepDat");
            }
        }
        public string AllasidoSzoveg
        {
            get
            {
                string strret = string.Empty;
                // The elso flag puts a separator before every entry except the first, so the text
                // has no trailing newline; an empty list gives an empty string.
                bool elso = true;
                foreach (Tartosalla ta in m_Record.Allasidok)
                {
                    if (!elso) strret += Environment.NewLine;
                    // Looks up the type name by code in prgvar.Allasidok. With no match
                    // FirstOrDefault yields null, which concatenates as nothing.
                    string tipusnev= prgvar.Allasidok.Where(at => at.Kod == ta.tall_tipus).Select(at => at.Nev).FirstOrDefault();

                    // Dates use yyyy.MM.dd; an open-ended entry (null end date) leaves nothing
                    // after the dash, followed by a space and the type name.
                    strret += ta.tall_naptol.ToString("yyyy.MM.dd") + "-" + (ta.tall_napig == null ? string.Empty : ta.tall_napig.Value.ToString("yyyy.MM.dd")) + " " + tipusnev;


                    elso = false;
                }
                return strret;
            }
        }
        public string TartostavSzoveg
        {
            get
            {
                string strret = string.Empty;
                bool elso = true;
                foreach (Tartostav t in m_Record.Tavolletek)
                {
                    if (!elso) strret += Environment.NewLine;

                    // ido_kodtb is appended as it is, with no lookup, unlike the type name in
                    // AllasidoSzoveg.
                    strret += t.ttav_naptol.ToString("yyyy.MM.dd") + "-" + (t.ttav_napig==null ? string.Empty :  t.ttav_napig.Value.ToString("yyyy.MM.dd")) + " " + t.ido_kodtb;

                    // Only a value of exactly 1 adds the suffix; any other value adds nothing.
                    if (t.ttav_korona == 1)
                    {
                        strret += " vészhelyzet miatt";
                    }


                    elso = false;
                }
                return strret;
            }
        }

        public List<Tartosalla> Allasidok
        {
            get { return m_Record.Allasidok; }
            set
            {
                m_Record.Allasidok = value;
                // Only the derived text is announced. Changes made inside the existing list raise
                // nothing, so the text refreshes only when a list is assigned.
                FirePropertyChanged("AllasidoSzoveg");
            }
        }

        public List<Bertam> Bertamok
        {
            get { return m_Record.Bertamok; }
            set
            {
                // As with Allasidok, only assigning a new list refreshes BertamSzoveg.
                m_Record.Bertamok = value;
                FirePropertyChanged("BertamSzoveg");
            }
        }

        public string BertamSzoveg
        {
            get
            {
                string strret = string.Empty;
                bool elso = true;
                foreach (Bertam beta in m_Record.Bertamok)
                {
                    if (!elso) strret += Environment.NewLine;
                    // A null end date leaves a single space after the dash. Hours use "##.##": 8
                    // gives "8 óra", 7.5 gives "7.5 óra", and a null value leaves the hours part
                    // out.
                    strret +=  beta.btam_naptol.ToString("yyyy.MM.dd") + "-" + (beta.btam_napig == null ? " " : beta.btam_napig.Value.ToString("yyyy.MM.dd")) + " " + (beta.kieso_ora == null ? "" : beta.kieso_ora.Value.ToString("##.##")+ " óra");

                    elso=false;
                }
                return strret;
            }
        }

        public List<Tartostav> Tavolletek
        {
            get { return m_Record.Tavolletek; }
            set
            {
                // Only TartostavSzoveg is announced; in-place edits to the list are not.
                m_Record.Tavolletek = value;
                FirePropertyChanged("TartostavSzoveg");
            }
        }

        // IEditableObject interface methods
        public override void BeginEdit()
        {
            // The three lists are copied as references, not as contents, so the snapshot shares
            // them with the record and a cancel cannot undo changes made inside them.
            m_Cache = new CsoportosTavolletAdat
            {
                Adoazonosito = m_Record.Adoazonosito,
                Nev = m_Record.Nev,
                Alkazon = m_Record.Alkazon,
                DolgAlkId = m_Record.DolgAlkId,
                DolgKod = m_Record.DolgKod,
                UtolsoSzdat = m_Record.UtolsoSzdat,
                BelepDat = m_Record.BelepDat,
                Bertamok = m_Record.Bertamok,
                Allasidok = m_Record.Allasidok,
                Hetiora = m_Record.Hetiora,
                Tavolletek = m_Record.Tavolletek
            };
        }

        public override void CancelEdit()
        {
            // Swaps in the snapshot without raising any property-change notifications, and leaves
            // m_Cache pointing to the same object.
            m_Record = m_Cache;
        }

        public override void EndEdit()
        {
            // Keeps the current record and drops the snapshot.
            m_Cache = null;
        }

    }
}
