// Stand-in for the maker's licence registration reader (cbar.regread). The real library decodes a
// registration string with one of the program's keys; its code and keys can't be had, so this
// stand-in accepts no registration: regread_string always returns false and the fields keep their
// empty values. The program then runs unregistered (demo), the case its own code already handles.
namespace cbar
{
    public class regread
    {
        /// <summary>Name of the registered company (empty while nothing is accepted).</summary>
        public string Reg_ceg = string.Empty;
        /// <summary>Program code of the registration (compared with prgvar.REGPRGKOD).</summary>
        public ushort Reg_pkod;
        /// <summary>Registration version (255 and 254 need a licence number).</summary>
        public int Reg_ver;
        /// <summary>Registration year (2079 marks the parameter-maker copy).</summary>
        public int Reg_ev;
        /// <summary>Single-company licence, set by the caller from the program code.</summary>
        public bool Egyceges;
        /// <summary>Rented licence.</summary>
        public bool Berelt;

        /// <summary>
        /// Decodes the registration string with the given key. No key is known here, so every
        /// registration is refused.
        /// </summary>
        public bool regread_string(string reg, string kulcs)
        {
            Reg_ceg = string.Empty;
            Reg_pkod = 0;
            Reg_ver = 0;
            Reg_ev = 0;
            Berelt = false;
            return false;
        }
    }
}
