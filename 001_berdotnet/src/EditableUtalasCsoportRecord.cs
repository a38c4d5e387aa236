/*
 * Wraps a transfer group record (Utalascsop) and its UtalasParameter settings as an editable,
 * bindable view model. Each setter writes straight into the record or the parameter object and
 * raises a change notification only when the value actually changes. Choosing format 4 can derive
 * a CitiDirect account from the initiator account, and it re-notifies every label, hint and check
 * that depends on the format. BeginEdit snapshots both objects, CancelEdit restores them and
 * EndEdit keeps the edits. IDataErrorInfo checks the group name always, and the other initiator
 * fields only when the company setting asks for transfer files.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;



namespace berdotnet
{
    /// <summary>
    /// ModelBase supplies FirePropertyChanged and the overridable BeginEdit, CancelEdit and EndEdit
    /// that this class replaces.
    /// </summary>
    public class EditableUtalasCsoportRecord : ModelBase,
                           IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// The live group record that UcsopKod and UcsopNev read and write.
        /// </summary>
        private Utalascsop m_Record = null;
        /// <summary>
        /// Snapshot of the three record fields taken by BeginEdit; both CancelEdit and EndEdit set
        /// it back to null.
        /// </summary>
        private Utalascsop m_Cache = null;
        /// <summary>
        /// True while a new group is being created; only then does name validation ask the data
        /// provider whether the name is already taken.
        /// </summary>
        private bool m_UjUcsop = false;
        /// <summary>
        /// The live parameter object behind most properties; CancelEdit replaces this reference
        /// with the snapshot.
        /// </summary>
        private UtalasParameter m_utalparam = null;
        /// <summary>
        /// Parameter snapshot built by BeginEdit and swapped in by CancelEdit.
        /// </summary>
        private UtalasParameter m_utalparamCache = null;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Set from the company setting CsoportosUtalasFajlba, which must equal 1 to make this
        /// true; when it is false, every check except the group name is skipped.
        /// </summary>
        private bool m_UtalasFajlLetrehoz = true;



        /// <summary>
        /// Starts a new group with code 0, an empty name and default parameters; UjUcsop stays
        /// false until the caller sets it.
        /// </summary>
        public EditableUtalasCsoportRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new Utalascsop() { ucsopkod = 0, ucsopnev = "" };
            m_utalparam = new UtalasParameter();
            m_UtalasFajlLetrehoz = prgvar.CegAltPar.CsoportosUtalasFajlba == 1;
        }

        public EditableUtalasCsoportRecord(berdataprovider DBClient, Utalascsop ucsoprec)
        {
            dbclient = DBClient;
            m_Record = ucsoprec;
            // Rebuilds the parameter object from the record's stored ucsopparam text through the
            // data provider.
            m_utalparam = dbclient.UtalasCsoportParameterXmlbol(m_Record.ucsopparam);
            // Example: KezdemenyezoBankszam "11111111-22222222" loses its dashes, is padded with
            // zeros to "111111112222222200000000", and characters 15 to 24 give "2200000000".
            if (m_utalparam.FeladasFormatum == 4 && string.IsNullOrWhiteSpace(m_utalparam.CitiDirectBankszam) )
            {
                //a CitiDirect bankszámlaszám ekkor a KezdemenyezoBankszam 15-24 jegyéböl jön létre
                m_utalparam.CitiDirectBankszam = m_utalparam.KezdemenyezoBankszam.Trim().Replace("-", "").PadRight(24, '0').Substring(14, 10);
            }
            m_UtalasFajlLetrehoz = prgvar.CegAltPar.CsoportosUtalasFajlba == 1;
        }


        /// <summary>
        /// One shared list of transfer file formats. Each Kod value is what FeladasFormatum stores,
        /// and codes 3 and 4 change the labels, hints and checks below.
        /// </summary>
        static ObservableCollection<KodTablaClass> m_FeladFormatum = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass(){Kod = 0, Nev = "Giro 3.0 szabvány"},
            new KodTablaClass(){Kod =  1, Nev = "Raiffeisen Expressz"},
            new KodTablaClass(){Kod =  2, Nev = "Forint BB formátum – 101"},
            new KodTablaClass(){Kod =  3, Nev = "OTP direkt Electra Terminal"},
            new KodTablaClass(){Kod =  4, Nev = "CitiDirect - CDFF"}
        };

        /// <summary>
        /// Returns the same static instance to every caller as the list of format choices.
        /// </summary>
        public static ObservableCollection<KodTablaClass> FeladFormatumok
        {
            get { return m_FeladFormatum; }
        }

        public Utalascsop Record
        {
            get { return m_Record; }
        }

        public UtalasParameter UtalasPar
        {
            get { return m_utalparam; }
        }

        /// <summary>
        /// Same setter pattern as the other properties: return early on an equal value so no event
        /// fires, otherwise store it and notify under the property's own name.
        /// </summary>
        public bool UjUcsop
        {
            get { return m_UjUcsop; }
            set
            {
                if (m_UjUcsop == value)
                    return;
                m_UjUcsop = value;
                FirePropertyChanged("UjUcsop");
            }
        }

        public int UcsopKod
        {
            get { return m_Record.ucsopkod; }
            set
            {
                if (m_Record.ucsopkod == value)
                    return;
                m_Record.ucsopkod = value;

                FirePropertyChanged("UcsopKod");
            }
        }


        public string UcsopNev
        {
            get { return m_Record.ucsopnev; }
            set
            {
                if (m_Record.ucsopnev == value)
                    return;
                m_Record.ucsopnev = value;

                FirePropertyChanged("UcsopNev");
            }
        }
        /// <summary>
        /// Writes through to whichever parameter object m_utalparam holds; after CancelEdit that is
        /// the restored snapshot.
        /// </summary>
        public string KezdAzon
        {
            get { return m_utalparam.KezdemenyezoAzon; }
            set
            {
                if (m_utalparam.KezdemenyezoAzon == value)
                    return;

                m_utalparam.KezdemenyezoAzon = value;

                FirePropertyChanged("KezdAzon");
            }
        }

        /// <summary>
        /// Format 3 gives the UGIRO wording, format 4 the EAN wording, and any other code the
        /// generic label; the KezdAzon error message embeds this text.
        /// </summary>
        public string KedvezAzonLabel
        {
            get
            {
                if (m_utalparam.FeladasFormatum == 3)
                    return "Kezdeményező UGIRO azonosítója:";
                else if (m_utalparam.FeladasFormatum == 4)
                    return "Kezdeményező EAN kódja:";
                else
                    return "Kezdeményező azonosító:";
            }
        }

        /// <summary>
        /// Hint for the initiator ID; it is empty for every format other than 3 and 4.
        /// </summary>
        public string EazonHint
        {
            get
            {
                if (m_utalparam.FeladasFormatum == 3)
                    return "Általában 'A'+adószám első 8 jegye, telephelyes esetén + 'T' + a 3 jegyű telephelykód";
                else if (m_utalparam.FeladasFormatum == 4)
                    return "'A'+adószám első 8 jegye, telephelyes esetén + 'T' + a 3 jegyű telephelykód";
                else
                    return "";
            }
        }

        /// <summary>
        /// Returns the same text as EazonHint for each format.
        /// </summary>
        public string VanEazonHint
        {
            get
            {
                if (m_utalparam.FeladasFormatum == 3)
                    return "Általában 'A'+adószám első 8 jegye, telephelyes esetén + 'T' + a 3 jegyű telephelykód";
                else if (m_utalparam.FeladasFormatum == 4)
                    return "'A'+adószám első 8 jegye, telephelyes esetén + 'T' + a 3 jegyű telephelykód";
                else
                    return "";
            }
        }



        public string KezdBankszam
        {
            get { return m_utalparam.KezdemenyezoBankszam; }
            set
            {
                if (m_utalparam.KezdemenyezoBankszam == value)
                    return;

                m_utalparam.KezdemenyezoBankszam = value;

                FirePropertyChanged("KezdBankszam");
            }
        }

        /// <summary>
        /// Validated only for format 4; the second constructor and the FeladFormatum setter may
        /// fill it automatically.
        /// </summary>
        public string CitiDirectBankszam
        {
            get { return m_utalparam.CitiDirectBankszam; }
            set
            {
                if (m_utalparam.CitiDirectBankszam == value)
                    return;

                m_utalparam.CitiDirectBankszam = value;

                FirePropertyChanged("CitiDirectBankszam");
            }
        }

        public string KezdCegnev
        {
            get { return m_utalparam.KezdemenyezoCegnev; }
            set
            {
                if (m_utalparam.KezdemenyezoCegnev == value)
                    return;

                m_utalparam.KezdemenyezoCegnev = value;

                FirePropertyChanged("KezdCegnev");
            }
        }
        public string TerhJogcim
        {
            get { return m_utalparam.BerUtalasTerhelesJogcim; }
            set
            {
                if (m_utalparam.BerUtalasTerhelesJogcim == value)
                    return;

                m_utalparam.BerUtalasTerhelesJogcim = value;

                FirePropertyChanged("TerhJogcim");
            }
        }
        public string LetiltTerhJogcim
        {
            get { return m_utalparam.LetiltasUtalasTerhelesJogcim; }
            set
            {
                if (m_utalparam.LetiltasUtalasTerhelesJogcim == value)
                    return;

                m_utalparam.LetiltasUtalasTerhelesJogcim = value;

                FirePropertyChanged("LetiltTerhJogcim");
            }
        }
        public string JarulekTerhJogcim
        {
            get { return m_utalparam.JarulekUtalasTerhelesJogcim; }
            set
            {
                if (m_utalparam.JarulekUtalasTerhelesJogcim == value)
                    return;

                m_utalparam.JarulekUtalasTerhelesJogcim = value;

                FirePropertyChanged("JarulekTerhJogcim");
            }
        }
        public string FejKozlemeny
        {
            get { return m_utalparam.BerUtalasFejKozlemeny; }
            set
            {
                if (m_utalparam.BerUtalasFejKozlemeny == value)
                    return;

                m_utalparam.BerUtalasFejKozlemeny = value;

                FirePropertyChanged("FejKozlemeny");
            }
        }
        public string DolgKozlemeny
        {
            get { return m_utalparam.BerUtalasDolgozoKozlemeny; }
            set
            {
                if (m_utalparam.BerUtalasDolgozoKozlemeny == value)
                    return;

                m_utalparam.BerUtalasDolgozoKozlemeny = value;

                FirePropertyChanged("DolgKozlemeny");
            }
        }
        public string SzepkartyaKozlemeny
        {
            get { return m_utalparam.SzepkartyaUtalasDolgozoKozlemeny; }
            set
            {
                if (m_utalparam.SzepkartyaUtalasDolgozoKozlemeny == value)
                    return;

                m_utalparam.SzepkartyaUtalasDolgozoKozlemeny = value;

                FirePropertyChanged("SzepkartyaKozlemeny");
            }
        }
        /// <summary>
        /// Read-only and taken from the global prgvar instead of the group's parameters, so every
        /// group shows the same value.
        /// </summary>
        public string UtalandoJogcim
        {
            get { return prgvar.UtalandoJogcim; }
        }

        /// <summary>
        /// Stores one of the Kod values listed in FeladFormatumok.
        /// </summary>
        public short FeladFormatum
        {
            get { return m_utalparam.FeladasFormatum; }
            set
            {
                if (m_utalparam.FeladasFormatum == value)
                    return;

                m_utalparam.FeladasFormatum = value;
                // Runs the same derivation as the constructor, but only when the format becomes 4
                // and no CitiDirect account is set yet, so a value typed earlier is kept.
                if (m_utalparam.FeladasFormatum == 4 && string.IsNullOrWhiteSpace(m_utalparam.CitiDirectBankszam))
                {
                    //a CitiDirect bankszámlaszám ekkor a KezdemenyezoBankszam 15-24 jegyéböl jön létre
                    m_utalparam.CitiDirectBankszam = m_utalparam.KezdemenyezoBankszam.Trim().Replace("-", "").PadRight(24, '0').Substring(14,10);
                }

                // Raised for each property whose getter or check depends on the format, so bound
                // labels, hints and error markers refresh; a new format-dependent property needs
                // its name added here.
                FirePropertyChanged("FeladFormatum");
                FirePropertyChanged("FeladFormatumNev");
                FirePropertyChanged("KedvezAzonLabel");
                FirePropertyChanged("EazonHint");
                FirePropertyChanged("VanEazonHint");
                FirePropertyChanged("DolgKozlemeny");
                FirePropertyChanged("SzepkartyaKozlemeny");
                FirePropertyChanged("TerhJogcim");
                FirePropertyChanged("KezdCegnev");
                FirePropertyChanged("CitiDirectBankszam");
                FirePropertyChanged("CitiDirect");
            }
        }

        /// <summary>
        /// Has no backing field, so its notification comes only from the FeladFormatum setter.
        /// </summary>
        public bool CitiDirect
        {
            get
            {
                return FeladFormatum == 4;
            }
        }

        /// <summary>
        /// Searches the static list in order; a code that is not in the list, for example 7, yields
        /// an empty string.
        /// </summary>
        public string FeladFormatumNev
        {
            get
            {
                string res = "";
                foreach (var item in m_FeladFormatum)
                {
                    if (item.Kod == m_utalparam.FeladasFormatum)
                    {
                        res = item.Nev;
                        break;
                    }
                }
                return res;
            }
        }

        public string Fajlnev
        {
            get { return m_utalparam.BerUtalasFajnev; }
            set
            {
                if (m_utalparam.BerUtalasFajnev == value)
                    return;

                m_utalparam.BerUtalasFajnev = value;

                FirePropertyChanged("Fajlnev");
            }
        }

        public string LetiltFajlnev
        {
            get { return m_utalparam.LetiltasUtalasFajnev; }
            set
            {
                if (m_utalparam.LetiltasUtalasFajnev == value)
                    return;

                m_utalparam.LetiltasUtalasFajnev = value;

                FirePropertyChanged("LetiltFajlnev");
            }
        }
        public string JarulekFajlnev
        {
            get { return m_utalparam.JarulekUtalasFajnev; }
            set
            {
                if (m_utalparam.JarulekUtalasFajnev == value)
                    return;

                m_utalparam.JarulekUtalasFajnev = value;

                FirePropertyChanged("JarulekFajlnev");
            }
        }

        public string XmlFile
        {
            get { return m_utalparam.XmlFileNev; }
            set
            {
                if (m_utalparam.XmlFileNev == value)
                    return;

                m_utalparam.XmlFileNev = value;

                FirePropertyChanged("XmlFile");
            }
        }

        /// <summary>
        /// Stored as a number but exposed as a bool: 1 reads as true and any other value as false.
        /// </summary>
        public bool Kieg24
        {
            get { return m_utalparam.Kieg24 == 1; }
            set
            {
                // Returns early only when the stored number already matches: a stored 2 reads
                // false, yet setting false still writes 0 and fires a notification.
                if( (m_utalparam.Kieg24 == 1 && value) || (m_utalparam.Kieg24 == 0 && !value) )
                    return;

                if (value)
                    m_utalparam.Kieg24 = 1;
                else
                    m_utalparam.Kieg24 = 0;

                FirePropertyChanged("Kieg24");
            }
        }

        /// <summary>
        /// Copies the current field values into new objects, so later setter calls, which write to
        /// m_Record and m_utalparam, leave the snapshots untouched.
        /// </summary>
        public override void BeginEdit()
        {
            m_Cache = new Utalascsop() { ucsopkod = m_Record.ucsopkod, ucsopnev = m_Record.ucsopnev, ucsopparam = m_Record.ucsopparam };
            // A field added to UtalasParameter must be copied here as well, or CancelEdit restores
            // it as the default of a new UtalasParameter.
            m_utalparamCache = new UtalasParameter() { KezdemenyezoAzon = m_utalparam.KezdemenyezoAzon, KezdemenyezoBankszam = m_utalparam.KezdemenyezoBankszam, KezdemenyezoCegnev = m_utalparam.KezdemenyezoCegnev,
                BerUtalasTerhelesJogcim = m_utalparam.BerUtalasTerhelesJogcim, LetiltasUtalasTerhelesJogcim = m_utalparam.LetiltasUtalasTerhelesJogcim, JarulekUtalasTerhelesJogcim = m_utalparam.JarulekUtalasTerhelesJogcim, 
                BerUtalasFejKozlemeny = m_utalparam.BerUtalasFejKozlemeny, BerUtalasDolgozoKozlemeny = m_utalparam.BerUtalasDolgozoKozlemeny, SzepkartyaUtalasDolgozoKozlemeny = m_utalparam.SzepkartyaUtalasDolgozoKozlemeny,
                BerUtalandoJogcim = m_utalparam.BerUtalandoJogcim, FeladasFormatum = m_utalparam.FeladasFormatum, BerUtalasFajnev = m_utalparam.BerUtalasFajnev, XmlFileNev = m_utalparam.XmlFileNev,
                LetiltasUtalasFajnev = m_utalparam.LetiltasUtalasFajnev, JarulekUtalasFajnev = m_utalparam.JarulekUtalasFajnev,
                BerUtalas = m_utalparam.BerUtalas, LetiltasUtalas = m_utalparam.LetiltasUtalas, JarulekUtalas = m_utalparam.JarulekUtalas,
                JarulekUtalasTeljesCegre = m_utalparam.JarulekUtalasTeljesCegre, Kieg24 = m_utalparam.Kieg24, CitiDirectBankszam = m_utalparam.CitiDirectBankszam               
            };
        }

        /// <summary>
        /// Copies the record snapshot back and swaps the parameter snapshot back in. A preceding
        /// BeginEdit is required. m_utalparamCache is not cleared.
        /// </summary>
        public override void CancelEdit()
        {
            // Record fields are copied back into the same object, whereas the parameters are
            // restored by swapping the reference, so UtalasPar returns a different instance after
            // a cancel.
            m_Record.ucsopkod = m_Cache.ucsopkod;
            m_Record.ucsopnev = m_Cache.ucsopnev;
            m_Record.ucsopparam = m_Cache.ucsopparam;
            m_Cache = null;
            m_utalparam = m_utalparamCache;
            // Notifies the editable and label properties so bound controls reread the restored
            // values.
            FirePropertyChanged("UcsopKod");
            FirePropertyChanged("UcsopNev");
            FirePropertyChanged("KezdAzon");
            FirePropertyChanged("KezdBankszam");
            FirePropertyChanged("KezdCegnev");
            FirePropertyChanged("TerhJogcim");
            FirePropertyChanged("FejKozlemeny");
            FirePropertyChanged("DolgKozlemeny");
            FirePropertyChanged("SzepkartyaKozlemeny");
            FirePropertyChanged("UtalandoJogcim");
            FirePropertyChanged("FeladFormatum");
            FirePropertyChanged("Fajlnev");
            FirePropertyChanged("XmlFile");
            FirePropertyChanged("KedvezAzonLabel");
            FirePropertyChanged("EazonHint");
            FirePropertyChanged("VanEazonHint");
            FirePropertyChanged("LetiltTerhJogcim");
            FirePropertyChanged("JarulekTerhJogcim");
            FirePropertyChanged("LetiltFajlnev");
            FirePropertyChanged("JarulekFajlnev");
            FirePropertyChanged("Kieg24");
            FirePropertyChanged("CitiDirectBankszam");
        }

        /// <summary>
        /// Keeps the edits by dropping only the record snapshot; nothing is written to the database
        /// here.
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;
        }

        /// <summary>
        /// IDataErrorInfo indexer: null means the property is valid, otherwise it holds the error
        /// text; a property name with no case below also returns null.
        /// </summary>
        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }

        /// <summary>
        /// Only the group name counts here, so the file-related errors reported by the indexer do
        /// not make this false.
        /// </summary>
        public bool IsValid()
        {
            return string.IsNullOrEmpty(IsValid("UcsopNev"));
        }

        private string IsValid(string propertyName)
        {
            string res = null;

            switch (propertyName)
            {
                case "UcsopNev":
                    if (string.IsNullOrWhiteSpace(UcsopNev))
                    {
                        res = "Az utaláscsoport nevének kitöltése kötelező!";
                    }
                    else if (UjUcsop)
                    {
                        // The duplicate check against the data provider runs only for a new group;
                        // existing groups skip it.
                        if (dbclient.UcsopNevExists(UcsopNev))
                        {
                            res = "Már létező utaláscsoport név!";
                        }
                    }
                    break;

                // An empty account is reported first; only a filled account goes through
                // SzamellClass.GiroEll.
                case "KezdBankszam":
                    if (m_UtalasFajlLetrehoz)
                    {
                        if (string.IsNullOrWhiteSpace(KezdBankszam))
                            res = "A kezdeményező bankszámlaszámát kötelező kitölteni!";

                        else if (!SzamellClass.GiroEll(KezdBankszam))
                            res = "A kezdeményező bankszámlaszáma nem megfelelő!";
                    }
                    break;

                case "CitiDirectBankszam":
                    if (m_UtalasFajlLetrehoz)
                    {
                        if (FeladFormatum == 4)
                        {
                            if (string.IsNullOrWhiteSpace(CitiDirectBankszam))
                                res = "CitiDirect kezdeményező azonosítót kötelező kitölteni!";
                            else
                            {
                                int hossz = CitiDirectBankszam.Length;
                                // Accepts 8, 9 or 10 characters; the value derived in the
                                // constructor or the FeladFormatum setter is always 10 characters
                                // long.
                                if (hossz < 8 || hossz > 10)
                                    res = "A CitiDirect kezdeményező azonosító hosszának 8 és 10 karakter között kell lennie, a bank által meghatározottnak megfelelően. ";
                            }
                        }
                    }
                    break;

                case "KezdAzon":
                    if (m_UtalasFajlLetrehoz)
                    {
                        if (string.IsNullOrWhiteSpace(KezdAzon))
                            res = "A " + KedvezAzonLabel + "mező kitöltése kötelező!";
                    }
                    break;

                case "KezdCegnev":
                    if (m_UtalasFajlLetrehoz)
                    {
                        // A company name is not required for format 4.
                        if (string.IsNullOrWhiteSpace(KezdCegnev) && !(m_utalparam.FeladasFormatum == 4) )
                            res = "A kezdeményező cég neve mező kitöltése kötelező!";
                    }
                    break;
                case "TerhJogcim":
                    if (m_UtalasFajlLetrehoz)
                    {
                        // Rejects a value that is shorter than three characters after trimming,
                        // for example "AB ", unless the format is 4.
                        if (TerhJogcim.Trim().Length < 3 && !(m_utalparam.FeladasFormatum == 4))
                            res = "A terhelés jogcíme kötelezően 3 karakter!";
                    }
                    break;
                case "DolgKozlemeny":
                    if (m_UtalasFajlLetrehoz)
                    {
                        if (m_utalparam.FeladasFormatum == 4)
                        {
                            // The 54-character limit applies only to format 4; other formats have
                            // no limit here.
                            if (DolgKozlemeny.Length > 54)
                                res = "A közlemény dolgozónként maximum 54 karakter lehet!";
                        }
                    }
                    break;
            }

            return res;
        }


        /// <summary>
        /// Always null, so errors are reported only per property through the indexer.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

    }

}
