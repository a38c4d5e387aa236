/*
 * Read-only view over a Szfej_elozo record for display. Each property returns a record field as it
 * is, except two that turn the attoltott field into display text.
 */
using System;

namespace berdotnet
{
    public class MarkableSzamfejtElozmenyRecord : ModelBase
    {
        private Szfej_elozo m_Record;

        public MarkableSzamfejtElozmenyRecord(Szfej_elozo sze)
        {
            m_Record = sze;
        }

        public Szfej_elozo Record { get { return m_Record; } }

        public string OnellMegj
        {
            get { return m_Record.onellmegj; }
        }

        public DateTime OnellDat
        {
            get { return m_Record.onelldat; }
        }

        public int Verzio
        {
            get { return m_Record.verzio; }
        }

        public int DolgAlkId
        {
            get { return m_Record.dolg_alk_id; }
        }


        public DateTime FejDatum
        {
            get { return m_Record.fej_datum; }
        }

        public string AttoltottJel {
            // Only the value 1 gives "E"; 0 or any other value gives an empty string.
            get { return m_Record.attoltott == 1 ? "E" : ""; }
        }

        public string AttoltottSzoveg {
            get { return m_Record.attoltott == 1 ? "Az előző rendszerből áttöltött számfejtés. " : ""; }
        }

        /// <summary>
        /// Empty overrides; the class has no setters, so there is nothing to begin, cancel or
        /// commit.
        /// </summary>
        public override void BeginEdit()
        {

        }

        public override void CancelEdit()
        {

        }

        public override void EndEdit()
        {

        }
    }
}
