using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;

namespace berdotnet
{
    public partial class prgvar
    {
        /// <summary>
        /// Sets up the program-wide state before the first use: the workstation settings, the
        /// registration reader, the current user and parameter objects, and every list and code
        /// table (empty unless filled below or in the KodtablakTolt files). The state then is that of a closed demo company,
        /// as after Programvaltozokalapraallit.
        /// </summary>
        static prgvar()
        {
            munk_par = new tools.xml_parameterek();
            regisztracio = new cbar.regread();
            aktuseradat = new kruser_ber();
            cegaltpar = new CegAltParameter();
            altpar = new AltalanosParameter();
            userjogok = new List<UserJog>();
            idoszakok = new List<idoszakwidthparams>();

            // Strings and lists not set elsewhere start empty rather than null.
            foreach (FieldInfo f in typeof(prgvar).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (f.IsLiteral || f.IsInitOnly || f.GetValue(null) != null) continue;
                if (f.FieldType == typeof(string)) f.SetValue(null, string.Empty);
                else if (f.FieldType.IsGenericType && (f.FieldType.GetGenericTypeDefinition() == typeof(List<>) || f.FieldType.GetGenericTypeDefinition() == typeof(ObservableCollection<>)))
                    f.SetValue(null, Activator.CreateInstance(f.FieldType));
            }

            Assembly asm = Assembly.GetExecutingAssembly();
            programnev = asm.GetName().Name;
            prgver = asm.GetName().Version.ToString();
            // The build date is compared with the release date the update service sends.
            verdate = File.GetLastWriteTime(asm.Location);
            demonev = "Demó cég";

            for (short i = 1; i <= 12; i++) m_Honapok.Add(new KodTablaClass() { Kod = i, Nev = strproc.honapok[i] });
            // Day names are keyed by DayOfWeek: 0 is Sunday.
            string[] napnevek = { "Vasárnap", "Hétfő", "Kedd", "Szerda", "Csütörtök", "Péntek", "Szombat" };
            string[] rovidnapnevek = { "V", "H", "K", "Sze", "Cs", "P", "Szo" };
            for (short i = 0; i < 7; i++)
            {
                m_Napnevek.Add(new KodTablaClass() { Kod = i, Nev = napnevek[i] });
                m_RovidNapnevek.Add(new KodTablaClass() { Kod = i, Nev = rovidnapnevek[i] });
            }
            m_IgenNem.Add(new KodTablaClass() { Kod = 0, Nev = "Nem" });
            m_IgenNem.Add(new KodTablaClass() { Kod = 1, Nev = "Igen" });
            KodtablakToltDolgozoSzuresek();
            KodtablakToltListaParameter();
            KodtablakToltNemMunkaidoOnkentes();
            KodtablakToltSzjaNegyedevFelev();
            KodtablakToltNapTipusok();
            KodtablakToltSzamfejtes();
            KodtablakToltKexsorKonyveles();

            Programvaltozokalapraallit();
        }

        /// <summary>
        /// The maker's own parameter-editing copy: the same state that the registration sets as
        /// IsMinovels.
        /// </summary>
        public static bool IsPelnevexas
        {
            get { return isMinovels; }
        }
    }
}
