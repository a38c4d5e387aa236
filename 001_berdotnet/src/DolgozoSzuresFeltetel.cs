/*
 * Holds the criteria for an employee search as a plain property bag: text criteria, bool flags
 * paired with values, and nullable from/to bounds for dates and an amount. Every property just
 * reads or writes its backing field, with no validation and no cross-checks between fields.
 * Nothing in this class applies the criteria.
 */
using System;

namespace berdotnet
{
    public class DolgozoSzuresFeltetel
    {
        /// <summary>
        /// Text criteria start as string.Empty rather than null, so a caller reading one can
        /// compare it against an empty string without a null check.
        /// </summary>
        string _KeresTorzsszam = string.Empty;
        string _KeresAdoazon = string.Empty;
        string _KeresTaj = string.Empty;
        string _KeresSzulhely = string.Empty;
        /// <summary>
        /// Criteria like this one come as a bool flag plus a value. The flag says whether the value
        /// counts, and nothing in the class keeps the two in step.
        /// </summary>
        bool _KellKeresAllamp = false;
        string _KeresAllamp = string.Empty;
        bool _KellKeresIskveg = false;
        /// <summary>
        /// While the flag is false this stays 0, so 0 alone cannot tell an unset criterion from a
        /// real code 0; KellKeresIskveg carries that difference.
        /// </summary>
        int _KeresIskveg = 0;
        string _KeresAlkmod = string.Empty;
        bool _KellKeresFoglForma = false;
        /// <summary>
        /// Same flag-plus-value pattern, read together with _KellKeresFoglForma; the short value
        /// defaults to 0.
        /// </summary>
        short _KeresFoglForma = 0;
        /// <summary>
        /// Here the value field is declared before its flag, the reverse of the neighbouring pairs;
        /// the pairing works the same way.
        /// </summary>
        short _KeresMunkszerzTipus = 0;
        bool _KellKeresMunkszerzTipus = false;
        /// <summary>
        /// Has no flag: because it is nullable, null itself marks the criterion as unset.
        /// </summary>
        int? _KeresMunkaIdoTipus = null;
        /// <summary>
        /// These three text criteria have no flag; whether an empty string means unset is left to
        /// the code that reads them.
        /// </summary>
        string _KeresFeor = string.Empty;
        string _KeresAlkmin = string.Empty;
        string _KeresBiztJogvisz = string.Empty;
        /// <summary>
        /// KeresNem is paired with _KellKeresNem, which is declared just after it.
        /// </summary>
        short _KeresNem = 0;
        bool _KellKeresNem = false;
        bool _KellKeresMunkakor = false;
        string _KeresMunkakor = string.Empty;
        bool _KellKeresUtalCsop = false;
        int _KeresUtalCsop = 0;
        bool _KellKeresSzervKod = false;
        int _KeresSzervKod = 0;
        bool _KellKeresBesberFajta = false;
        short _KeresBesberFajta = 0;
        /// <summary>
        /// Each date range is two nullable bounds that start at null, so either side can be set
        /// alone. No code here checks that the Tol bound is not after the Ig bound.
        /// </summary>
        DateTime? _KeresBelepdatTol = null;
        DateTime? _KeresBelepdatIg = null;
        DateTime? _KeresKilepdatTol = null;
        DateTime? _KeresKilepdatIg = null;
        DateTime? _KeresMszerzLejarTol = null;
        DateTime? _KeresMszerzLejarIg = null;
        DateTime? _KeresSzuldatTol = null;
        DateTime? _KeresSzuldatIg = null;
        /// <summary>
        /// The amount range uses decimal? in the same way. Assigning 0 sets a real bound, which is
        /// distinct from leaving the field null.
        /// </summary>
        decimal? _KeresBesberTol = null;
        decimal? _KeresBesberIg = null;
        DateTime? _KeresSzamfejtesTol = null;
        DateTime? _KeresSzamfejtesIg = null;
        bool _KellKeresFizikaiSzellemi = false;
        short _KeresFizikaiSzellemi = 0;
        DateTime? _KeresBesberValtTol = null;
        DateTime? _KeresBesberValtIg = null;

        /// <summary>
        /// Each property only passes its backing field through, with no validation; the same shape
        /// repeats for every criterion below.
        /// </summary>
        public string KeresTorzsszam
        {
            get { return _KeresTorzsszam; }
            set { _KeresTorzsszam = value; }
        }

        public string KeresAdoazon
        {
            get { return _KeresAdoazon; }
            set { _KeresAdoazon = value; }
        }

        public string KeresTaj
        {
            get { return _KeresTaj; }
            set { _KeresTaj = value; }
        }

        public string KeresSzulhely
        {
            get { return _KeresSzulhely; }
            set { _KeresSzulhely = value; }
        }

        public bool KellKeresAllamp
        {
            get { return _KellKeresAllamp; }
            set { _KellKeresAllamp = value; }
        }

        public string KeresAllamp
        {
            get { return _KeresAllamp; }
            set { _KeresAllamp = value; }
        }

        public bool KellKeresIskveg
        {
            get { return _KellKeresIskveg; }
            set { _KellKeresIskveg = value; }
        }

        /// <summary>
        /// The property is spelled KeresIskVeg with a capital V, while its field is _KeresIskveg;
        /// binding and calling code must use the property name.
        /// </summary>
        public int KeresIskVeg
        {
            get{ return _KeresIskveg; }
            set { _KeresIskveg = value; }
        }

        public string KeresAlkmod
        {
            get { return _KeresAlkmod; }
            set { _KeresAlkmod = value; }
        }

        public bool KellKeresFoglForma
        {
            get { return _KellKeresFoglForma; }
            set { _KellKeresFoglForma = value; }
        }

        public short KeresFoglForma
        {
            get { return _KeresFoglForma; }
            set { _KeresFoglForma = value; }
        }
        /// <summary>
        /// Pairs with KellKeresMunkszerzTipus below; the casing differs between the two names.
        /// </summary>
        public short KeresMunkSzerzTipus
        {
            get { return _KeresMunkszerzTipus; }
            set { _KeresMunkszerzTipus = value; }
        }

        public bool KellKeresMunkszerzTipus
        {
            get { return _KellKeresMunkszerzTipus; }
            set { _KellKeresMunkszerzTipus = value; }
        }

        /// <summary>
        /// Returns null until a value is assigned, since the field starts as null.
        /// </summary>
        public int? KeresMunkaIdoTipus
        {
            get { return _KeresMunkaIdoTipus; }
            set { _KeresMunkaIdoTipus = value; }
        }

        public string KeresFeor
        {
            get { return _KeresFeor; }
            set { _KeresFeor = value; }
        }

        public string KeresAlkmin
        {
            get { return _KeresAlkmin; }
            set { _KeresAlkmin = value; }
        }

        public string KeresBiztJogvisz
        {
            get { return _KeresBiztJogvisz; }
            set { _KeresBiztJogvisz = value; }
        } 
        
        /// <summary>
        /// Short value of the KellKeresNem pair; its default is 0 whatever the flag says.
        /// </summary>
        public short KeresNem
        {
            get { return _KeresNem; }
            set { _KeresNem = value; }
        }

        public bool KellKeresNem
        {
            get { return _KellKeresNem; }
            set { _KellKeresNem = value; }
        }

        public bool KellKeresMunkakor
        {
            get { return _KellKeresMunkakor; }
            set { _KellKeresMunkakor = value; }
        }

        public string KeresMunkakor
        {
            get { return _KeresMunkakor; }
            set { _KeresMunkakor = value; }
        }

        public bool KellKeresUtalCsop
        {
            get { return _KellKeresUtalCsop; }
            set { _KellKeresUtalCsop = value; }
        }

        public int KeresUtalCsop
        {
            get { return _KeresUtalCsop; }
            set { _KeresUtalCsop = value; }
        }

        public bool KellKeresSzervKod
        {
            get { return _KellKeresSzervKod; }
            set { _KellKeresSzervKod = value; }
        }

        public int KeresSzervKod
        {
            get { return _KeresSzervKod; }
            set { _KeresSzervKod = value; }
        }

        public bool KellKeresBesberFajta
        {
            get { return _KellKeresBesberFajta; }
            set { _KellKeresBesberFajta = value; }
        }

        public short KeresBesberFajta
        {
            get { return _KeresBesberFajta; }
            set { _KeresBesberFajta = value; }
        }

        /// <summary>
        /// Setting only KeresBelepdatTol leaves KeresBelepdatIg null, so the range has a bound on
        /// one side only.
        /// </summary>
        public DateTime? KeresBelepdatTol
        {
            get { return _KeresBelepdatTol; }
            set { _KeresBelepdatTol = value; }
        }

        public DateTime? KeresBelepdatIg
        {
            get { return _KeresBelepdatIg; }
            set { _KeresBelepdatIg = value; }
        }

        public DateTime? KeresKilepdatTol
        {
            get { return _KeresKilepdatTol; }
            set { _KeresKilepdatTol = value; }
        }

        public DateTime? KeresKilepdatIg
        {
            get { return _KeresKilepdatIg; }
            set { _KeresKilepdatIg = value; }
        }

        public DateTime? KeresMszerzLejarTol
        {
            get { return _KeresMszerzLejarTol; }
            set { _KeresMszerzLejarTol = value; }
        }

        public DateTime? KeresMszerzLejarIg
        {
            get { return _KeresMszerzLejarIg; }
            set { _KeresMszerzLejarIg = value; }
        }

        public DateTime? KeresSzuldatTol
        {
            get { return _KeresSzuldatTol; }
            set { _KeresSzuldatTol = value; }
        }

        public DateTime? KeresSzuldatIg
        {
            get { return _KeresSzuldatIg; }
            set { _KeresSzuldatIg = value; }
        }

        /// <summary>
        /// Both amount bounds keep null and 0 distinct, because 0 is stored as a value.
        /// </summary>
        public decimal? KeresBesberTol
        {
            get { return _KeresBesberTol; }
            set { _KeresBesberTol = value; }
        }

        public decimal? KeresBesberIg
        {
            get { return _KeresBesberIg; }
            set { _KeresBesberIg = value; }
        }

        public DateTime? KeresSzamfejtesTol
        {
            get { return _KeresSzamfejtesTol; }
            set { _KeresSzamfejtesTol = value; }
        }

        /// <summary>
        /// Exposed as KeresSzamfejtestIg, while the field and the matching Tol property use
        /// Szamfejtes; callers must use this exact property name.
        /// </summary>
        public DateTime? KeresSzamfejtestIg
        {
            get { return _KeresSzamfejtesIg; }
            set { _KeresSzamfejtesIg = value; }
        }

        /// <summary>
        /// Flag half of the last flag-plus-value pair; KeresFizikaiSzellemi below defaults to 0.
        /// </summary>
        public bool KellKeresFizikaiSzellemi
        {
            get { return _KellKeresFizikaiSzellemi; }
            set { _KellKeresFizikaiSzellemi = value; }
        }

        public short KeresFizikaiSzellemi
        {
            get { return _KeresFizikaiSzellemi; }
            set { _KeresFizikaiSzellemi = value; }
        }

        public DateTime? KeresBesberValtTol
        {
            get { return _KeresBesberValtTol; }
            set { _KeresBesberValtTol = value; }
        }

        /// <summary>
        /// Last of the nullable ranges; like the others, it is stored exactly as set.
        /// </summary>
        public DateTime? KeresBesberValtIg
        {
            get { return _KeresBesberValtIg; }
            set { _KeresBesberValtIg = value; }
        }
    }
}
