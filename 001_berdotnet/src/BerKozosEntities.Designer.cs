namespace berdotnet
{
    using System.Data.Entity;
    using System.Data.Entity.Core.EntityClient;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Data.Entity.Infrastructure;
    
    public class BerKozosEntities : ObjectContext
    {
        public BerKozosEntities()
            : base("name=BerKozosEntities", "BerKozosEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        public BerKozosEntities(string connectionString)
            : base(connectionString, "BerKozosEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        public BerKozosEntities(EntityConnection connection)
            : base(connection, "BerKozosEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        public ObjectSet<Adotabla> Adotabla
        {
            get
            {
                if ((_Adotabla == null))
                {
                    _Adotabla = base.CreateObjectSet<Adotabla>("Adotabla");
                }
                return _Adotabla;
            }
        }
        private ObjectSet<Adotabla> _Adotabla;
    
        public ObjectSet<Alapsz> Alapsz
        {
            get
            {
                if ((_Alapsz == null))
                {
                    _Alapsz = base.CreateObjectSet<Alapsz>("Alapsz");
                }
                return _Alapsz;
            }
        }
        private ObjectSet<Alapsz> _Alapsz;
    
        public ObjectSet<Alkmin> Alkmin
        {
            get
            {
                if ((_Alkmin == null))
                {
                    _Alkmin = base.CreateObjectSet<Alkmin>("Alkmin");
                }
                return _Alkmin;
            }
        }
        private ObjectSet<Alkmin> _Alkmin;
    
        public ObjectSet<Alkmod> Alkmod
        {
            get
            {
                if ((_Alkmod == null))
                {
                    _Alkmod = base.CreateObjectSet<Alkmod>("Alkmod");
                }
                return _Alkmod;
            }
        }
        private ObjectSet<Alkmod> _Alkmod;
    
        public ObjectSet<Allamp> Allamp
        {
            get
            {
                if ((_Allamp == null))
                {
                    _Allamp = base.CreateObjectSet<Allamp>("Allamp");
                }
                return _Allamp;
            }
        }
        private ObjectSet<Allamp> _Allamp;
    
        public ObjectSet<Berez> Berez
        {
            get
            {
                if ((_Berez == null))
                {
                    _Berez = base.CreateObjectSet<Berez>("Berez");
                }
                return _Berez;
            }
        }
        private ObjectSet<Berez> _Berez;
    
        public ObjectSet<Bjogvisz> Bjogvisz
        {
            get
            {
                if ((_Bjogvisz == null))
                {
                    _Bjogvisz = base.CreateObjectSet<Bjogvisz>("Bjogvisz");
                }
                return _Bjogvisz;
            }
        }
        private ObjectSet<Bjogvisz> _Bjogvisz;
    
        public ObjectSet<Csoport> Csoport
        {
            get
            {
                if ((_Csoport == null))
                {
                    _Csoport = base.CreateObjectSet<Csoport>("Csoport");
                }
                return _Csoport;
            }
        }
        private ObjectSet<Csoport> _Csoport;
    
        public ObjectSet<Iskveg> Iskveg
        {
            get
            {
                if ((_Iskveg == null))
                {
                    _Iskveg = base.CreateObjectSet<Iskveg>("Iskveg");
                }
                return _Iskveg;
            }
        }
        private ObjectSet<Iskveg> _Iskveg;
    
        public ObjectSet<Iskveg_KSH> Iskveg_KSH
        {
            get
            {
                if ((_Iskveg_KSH == null))
                {
                    _Iskveg_KSH = base.CreateObjectSet<Iskveg_KSH>("Iskveg_KSH");
                }
                return _Iskveg_KSH;
            }
        }
        private ObjectSet<Iskveg_KSH> _Iskveg_KSH;
    
        public ObjectSet<Kilep> Kilep
        {
            get
            {
                if ((_Kilep == null))
                {
                    _Kilep = base.CreateObjectSet<Kilep>("Kilep");
                }
                return _Kilep;
            }
        }
        private ObjectSet<Kilep> _Kilep;
    
        public ObjectSet<Nyelv> Nyelv
        {
            get
            {
                if ((_Nyelv == null))
                {
                    _Nyelv = base.CreateObjectSet<Nyelv>("Nyelv");
                }
                return _Nyelv;
            }
        }
        private ObjectSet<Nyelv> _Nyelv;
    
        public ObjectSet<Nyug> Nyug
        {
            get
            {
                if ((_Nyug == null))
                {
                    _Nyug = base.CreateObjectSet<Nyug>("Nyug");
                }
                return _Nyug;
            }
        }
        private ObjectSet<Nyug> _Nyug;
    
        public ObjectSet<Szabtip> Szabtip
        {
            get
            {
                if ((_Szabtip == null))
                {
                    _Szabtip = base.CreateObjectSet<Szabtip>("Szabtip");
                }
                return _Szabtip;
            }
        }
        private ObjectSet<Szabtip> _Szabtip;
    
        public ObjectSet<Szakk> Szakk
        {
            get
            {
                if ((_Szakk == null))
                {
                    _Szakk = base.CreateObjectSet<Szakk>("Szakk");
                }
                return _Szakk;
            }
        }
        private ObjectSet<Szakk> _Szakk;
    
        public ObjectSet<Szerztip> Szerztip
        {
            get
            {
                if ((_Szerztip == null))
                {
                    _Szerztip = base.CreateObjectSet<Szerztip>("Szerztip");
                }
                return _Szerztip;
            }
        }
        private ObjectSet<Szerztip> _Szerztip;
    
        public ObjectSet<Titulus> Titulus
        {
            get
            {
                if ((_Titulus == null))
                {
                    _Titulus = base.CreateObjectSet<Titulus>("Titulus");
                }
                return _Titulus;
            }
        }
        private ObjectSet<Titulus> _Titulus;
    
        public ObjectSet<Kozterj> Kozterj
        {
            get
            {
                if ((_Kozterj == null))
                {
                    _Kozterj = base.CreateObjectSet<Kozterj>("Kozterj");
                }
                return _Kozterj;
            }
        }
        private ObjectSet<Kozterj> _Kozterj;
    
        public ObjectSet<CsoportJogcim> CsoportJogcim
        {
            get
            {
                if ((_CsoportJogcim == null))
                {
                    _CsoportJogcim = base.CreateObjectSet<CsoportJogcim>("CsoportJogcim");
                }
                return _CsoportJogcim;
            }
        }
        private ObjectSet<CsoportJogcim> _CsoportJogcim;
    
        public ObjectSet<Hozjog> Hozjog
        {
            get
            {
                if ((_Hozjog == null))
                {
                    _Hozjog = base.CreateObjectSet<Hozjog>("Hozjog");
                }
                return _Hozjog;
            }
        }
        private ObjectSet<Hozjog> _Hozjog;
    
        public ObjectSet<Feor08> Feor08
        {
            get
            {
                if ((_Feor08 == null))
                {
                    _Feor08 = base.CreateObjectSet<Feor08>("Feor08");
                }
                return _Feor08;
            }
        }
        private ObjectSet<Feor08> _Feor08;
    
        public ObjectSet<Korkedv> Korkedv
        {
            get
            {
                if ((_Korkedv == null))
                {
                    _Korkedv = base.CreateObjectSet<Korkedv>("Korkedv");
                }
                return _Korkedv;
            }
        }
        private ObjectSet<Korkedv> _Korkedv;
    
        public ObjectSet<Szakkj08> Szakkj08
        {
            get
            {
                if ((_Szakkj08 == null))
                {
                    _Szakkj08 = base.CreateObjectSet<Szakkj08>("Szakkj08");
                }
                return _Szakkj08;
            }
        }
        private ObjectSet<Szakkj08> _Szakkj08;
    
        public ObjectSet<Teaor08> Teaor08
        {
            get
            {
                if ((_Teaor08 == null))
                {
                    _Teaor08 = base.CreateObjectSet<Teaor08>("Teaor08");
                }
                return _Teaor08;
            }
        }
        private ObjectSet<Teaor08> _Teaor08;
    
        public ObjectSet<Naptar> Naptar
        {
            get
            {
                if ((_Naptar == null))
                {
                    _Naptar = base.CreateObjectSet<Naptar>("Naptar");
                }
                return _Naptar;
            }
        }
        private ObjectSet<Naptar> _Naptar;
    
        public ObjectSet<Jogtip> Jogtip
        {
            get
            {
                if ((_Jogtip == null))
                {
                    _Jogtip = base.CreateObjectSet<Jogtip>("Jogtip");
                }
                return _Jogtip;
            }
        }
        private ObjectSet<Jogtip> _Jogtip;
    
        public ObjectSet<EgyebValt> EgyebValt
        {
            get
            {
                if ((_EgyebValt == null))
                {
                    _EgyebValt = base.CreateObjectSet<EgyebValt>("EgyebValt");
                }
                return _EgyebValt;
            }
        }
        private ObjectSet<EgyebValt> _EgyebValt;
    
        public ObjectSet<Idoszak_ber> Idoszak_ber
        {
            get
            {
                if ((_Idoszak_ber == null))
                {
                    _Idoszak_ber = base.CreateObjectSet<Idoszak_ber>("Idoszak_ber");
                }
                return _Idoszak_ber;
            }
        }
        private ObjectSet<Idoszak_ber> _Idoszak_ber;
    
        public ObjectSet<Parameter> Parameter
        {
            get
            {
                if ((_Parameter == null))
                {
                    _Parameter = base.CreateObjectSet<Parameter>("Parameter");
                }
                return _Parameter;
            }
        }
        private ObjectSet<Parameter> _Parameter;
    
        public ObjectSet<BPValt> BPValt
        {
            get
            {
                if ((_BPValt == null))
                {
                    _BPValt = base.CreateObjectSet<BPValt>("BPValt");
                }
                return _BPValt;
            }
        }
        private ObjectSet<BPValt> _BPValt;
    
        public ObjectSet<BValt> BValt
        {
            get
            {
                if ((_BValt == null))
                {
                    _BValt = base.CreateObjectSet<BValt>("BValt");
                }
                return _BValt;
            }
        }
        private ObjectSet<BValt> _BValt;
    
        public ObjectSet<ApehNyomtKeplet> ApehNyomtKeplets
        {
            get
            {
                if ((_ApehNyomtKeplets == null))
                {
                    _ApehNyomtKeplets = base.CreateObjectSet<ApehNyomtKeplet>("ApehNyomtKeplets");
                }
                return _ApehNyomtKeplets;
            }
        }
        private ObjectSet<ApehNyomtKeplet> _ApehNyomtKeplets;
    
        public ObjectSet<LetiltParam> LetiltParam
        {
            get
            {
                if ((_LetiltParam == null))
                {
                    _LetiltParam = base.CreateObjectSet<LetiltParam>("LetiltParam");
                }
                return _LetiltParam;
            }
        }
        private ObjectSet<LetiltParam> _LetiltParam;
    
        public ObjectSet<LetiltTipus> LetiltTipus
        {
            get
            {
                if ((_LetiltTipus == null))
                {
                    _LetiltTipus = base.CreateObjectSet<LetiltTipus>("LetiltTipus");
                }
                return _LetiltTipus;
            }
        }
        private ObjectSet<LetiltTipus> _LetiltTipus;
    
        public ObjectSet<Utalando> Utalando
        {
            get
            {
                if ((_Utalando == null))
                {
                    _Utalando = base.CreateObjectSet<Utalando>("Utalando");
                }
                return _Utalando;
            }
        }
        private ObjectSet<Utalando> _Utalando;
    
        public ObjectSet<Jogcim> Jogcim
        {
            get
            {
                if ((_Jogcim == null))
                {
                    _Jogcim = base.CreateObjectSet<Jogcim>("Jogcim");
                }
                return _Jogcim;
            }
        }
        private ObjectSet<Jogcim> _Jogcim;
    
        public ObjectSet<EUOraber> EUOraber
        {
            get
            {
                if ((_EUOraber == null))
                {
                    _EUOraber = base.CreateObjectSet<EUOraber>("EUOraber");
                }
                return _EUOraber;
            }
        }
        private ObjectSet<EUOraber> _EUOraber;
    
        public ObjectSet<EUTorz> EUTorzs
        {
            get
            {
                if ((_EUTorzs == null))
                {
                    _EUTorzs = base.CreateObjectSet<EUTorz>("EUTorzs");
                }
                return _EUTorzs;
            }
        }
        private ObjectSet<EUTorz> _EUTorzs;
    
        public ObjectSet<Feor> Feor
        {
            get
            {
                if ((_Feor == null))
                {
                    _Feor = base.CreateObjectSet<Feor>("Feor");
                }
                return _Feor;
            }
        }
        private ObjectSet<Feor> _Feor;
    
        public ObjectSet<Bexfej> Bexfejs
        {
            get
            {
                if ((_Bexfejs == null))
                {
                    _Bexfejs = base.CreateObjectSet<Bexfej>("Bexfejs");
                }
                return _Bexfejs;
            }
        }
        private ObjectSet<Bexfej> _Bexfejs;
    
        public ObjectSet<Doktip> Doktip
        {
            get
            {
                if ((_Doktip == null))
                {
                    _Doktip = base.CreateObjectSet<Doktip>("Doktip");
                }
                return _Doktip;
            }
        }
        private ObjectSet<Doktip> _Doktip;
    
        public ObjectSet<Bexsor> Bexsors
        {
            get
            {
                if ((_Bexsors == null))
                {
                    _Bexsors = base.CreateObjectSet<Bexsor>("Bexsors");
                }
                return _Bexsors;
            }
        }
        private ObjectSet<Bexsor> _Bexsors;
    
        public ObjectSet<ApehNyomt> ApehNyomts
        {
            get
            {
                if ((_ApehNyomts == null))
                {
                    _ApehNyomts = base.CreateObjectSet<ApehNyomt>("ApehNyomts");
                }
                return _ApehNyomts;
            }
        }
        private ObjectSet<ApehNyomt> _ApehNyomts;
    
        public ObjectSet<FeladParam> FeladParam
        {
            get
            {
                if ((_FeladParam == null))
                {
                    _FeladParam = base.CreateObjectSet<FeladParam>("FeladParam");
                }
                return _FeladParam;
            }
        }
        private ObjectSet<FeladParam> _FeladParam;
    
        public ObjectSet<FeladParamTipus> FeladParamTipus
        {
            get
            {
                if ((_FeladParamTipus == null))
                {
                    _FeladParamTipus = base.CreateObjectSet<FeladParamTipus>("FeladParamTipus");
                }
                return _FeladParamTipus;
            }
        }
        private ObjectSet<FeladParamTipus> _FeladParamTipus;
    
        public ObjectSet<Berlistapar> Berlistapar
        {
            get
            {
                if ((_Berlistapar == null))
                {
                    _Berlistapar = base.CreateObjectSet<Berlistapar>("Berlistapar");
                }
                return _Berlistapar;
            }
        }
        private ObjectSet<Berlistapar> _Berlistapar;
    
        public ObjectSet<FiztavTip> FiztavTip
        {
            get
            {
                if ((_FiztavTip == null))
                {
                    _FiztavTip = base.CreateObjectSet<FiztavTip>("FiztavTip");
                }
                return _FiztavTip;
            }
        }
        private ObjectSet<FiztavTip> _FiztavTip;
    
        public ObjectSet<Idokod> Idokod
        {
            get
            {
                if ((_Idokod == null))
                {
                    _Idokod = base.CreateObjectSet<Idokod>("Idokod");
                }
                return _Idokod;
            }
        }
        private ObjectSet<Idokod> _Idokod;
    
        public ObjectSet<Cimlet> Cimlet
        {
            get
            {
                if ((_Cimlet == null))
                {
                    _Cimlet = base.CreateObjectSet<Cimlet>("Cimlet");
                }
                return _Cimlet;
            }
        }
        private ObjectSet<Cimlet> _Cimlet;
    
        public ObjectSet<Felh_Bexfej> Felh_Bexfej
        {
            get
            {
                if ((_Felh_Bexfej == null))
                {
                    _Felh_Bexfej = base.CreateObjectSet<Felh_Bexfej>("Felh_Bexfej");
                }
                return _Felh_Bexfej;
            }
        }
        private ObjectSet<Felh_Bexfej> _Felh_Bexfej;
    
        public ObjectSet<Felh_Bexsor> Felh_Bexsor
        {
            get
            {
                if ((_Felh_Bexsor == null))
                {
                    _Felh_Bexsor = base.CreateObjectSet<Felh_Bexsor>("Felh_Bexsor");
                }
                return _Felh_Bexsor;
            }
        }
        private ObjectSet<Felh_Bexsor> _Felh_Bexsor;
    
        public ObjectSet<Altalano> Altalanos
        {
            get
            {
                if ((_Altalanos == null))
                {
                    _Altalanos = base.CreateObjectSet<Altalano>("Altalanos");
                }
                return _Altalanos;
            }
        }
        private ObjectSet<Altalano> _Altalanos;
    
        public ObjectSet<EmailSablon> EmailSablons
        {
            get
            {
                if ((_EmailSablons == null))
                {
                    _EmailSablons = base.CreateObjectSet<EmailSablon>("EmailSablons");
                }
                return _EmailSablons;
            }
        }
        private ObjectSet<EmailSablon> _EmailSablons;
    
        public ObjectSet<EvdeVioParam> EvdeVioParam
        {
            get
            {
                if ((_EvdeVioParam == null))
                {
                    _EvdeVioParam = base.CreateObjectSet<EvdeVioParam>("EvdeVioParam");
                }
                return _EvdeVioParam;
            }
        }
        private ObjectSet<EvdeVioParam> _EvdeVioParam;
    
        public ObjectSet<Munkakor> Munkakor
        {
            get
            {
                if ((_Munkakor == null))
                {
                    _Munkakor = base.CreateObjectSet<Munkakor>("Munkakor");
                }
                return _Munkakor;
            }
        }
        private ObjectSet<Munkakor> _Munkakor;
    
        public ObjectSet<Onkente> Onkentes
        {
            get
            {
                if ((_Onkentes == null))
                {
                    _Onkentes = base.CreateObjectSet<Onkente>("Onkentes");
                }
                return _Onkentes;
            }
        }
        private ObjectSet<Onkente> _Onkentes;
    
        public ObjectSet<UjEValt> UjEValt
        {
            get
            {
                if ((_UjEValt == null))
                {
                    _UjEValt = base.CreateObjectSet<UjEValt>("UjEValt");
                }
                return _UjEValt;
            }
        }
        private ObjectSet<UjEValt> _UjEValt;
    
        public ObjectSet<UjEValtErv> UjEValtErv
        {
            get
            {
                if ((_UjEValtErv == null))
                {
                    _UjEValtErv = base.CreateObjectSet<UjEValtErv>("UjEValtErv");
                }
                return _UjEValtErv;
            }
        }
        private ObjectSet<UjEValtErv> _UjEValtErv;
    
        public ObjectSet<Szakkj25> Szakkj25
        {
            get
            {
                if ((_Szakkj25 == null))
                {
                    _Szakkj25 = base.CreateObjectSet<Szakkj25>("Szakkj25");
                }
                return _Szakkj25;
            }
        }
        private ObjectSet<Szakkj25> _Szakkj25;
    
        public ObjectSet<Teaor25> Teaor25
        {
            get
            {
                if ((_Teaor25 == null))
                {
                    _Teaor25 = base.CreateObjectSet<Teaor25>("Teaor25");
                }
                return _Teaor25;
            }
        }
        private ObjectSet<Teaor25> _Teaor25;
    
        public ObjectSet<JogcimMegjegyze> JogcimMegjegyzes
        {
            get
            {
                if ((_JogcimMegjegyzes == null))
                {
                    _JogcimMegjegyzes = base.CreateObjectSet<JogcimMegjegyze>("JogcimMegjegyzes");
                }
                return _JogcimMegjegyzes;
            }
        }
        private ObjectSet<JogcimMegjegyze> _JogcimMegjegyzes;
    
        public ObjectSet<MegjegyzesModosito> MegjegyzesModositoes
        {
            get
            {
                if ((_MegjegyzesModositoes == null))
                {
                    _MegjegyzesModositoes = base.CreateObjectSet<MegjegyzesModosito>("MegjegyzesModositoes");
                }
                return _MegjegyzesModositoes;
            }
        }
        private ObjectSet<MegjegyzesModosito> _MegjegyzesModositoes;
    
        public ObjectSet<MegjegyzesStatusz> MegjegyzesStatuszs
        {
            get
            {
                if ((_MegjegyzesStatuszs == null))
                {
                    _MegjegyzesStatuszs = base.CreateObjectSet<MegjegyzesStatusz>("MegjegyzesStatuszs");
                }
                return _MegjegyzesStatuszs;
            }
        }
        private ObjectSet<MegjegyzesStatusz> _MegjegyzesStatuszs;
    
        public ObjectSet<ParamEllenor> ParamEllenors
        {
            get
            {
                if ((_ParamEllenors == null))
                {
                    _ParamEllenors = base.CreateObjectSet<ParamEllenor>("ParamEllenors");
                }
                return _ParamEllenors;
            }
        }
        private ObjectSet<ParamEllenor> _ParamEllenors;

        public void AddToAdotabla(Adotabla adotabla)
        {
            base.AddObject("Adotabla", adotabla);
        }
    
        public void AddToAlapsz(Alapsz alapsz)
        {
            base.AddObject("Alapsz", alapsz);
        }
    
        public void AddToAlkmin(Alkmin alkmin)
        {
            base.AddObject("Alkmin", alkmin);
        }
    
        public void AddToAlkmod(Alkmod alkmod)
        {
            base.AddObject("Alkmod", alkmod);
        }
    
        public void AddToAllamp(Allamp allamp)
        {
            base.AddObject("Allamp", allamp);
        }
    
        public void AddToBerez(Berez berez)
        {
            base.AddObject("Berez", berez);
        }
    
        public void AddToBjogvisz(Bjogvisz bjogvisz)
        {
            base.AddObject("Bjogvisz", bjogvisz);
        }
    
        public void AddToCsoport(Csoport csoport)
        {
            base.AddObject("Csoport", csoport);
        }
    
        public void AddToIskveg(Iskveg iskveg)
        {
            base.AddObject("Iskveg", iskveg);
        }
    
        public void AddToIskveg_KSH(Iskveg_KSH iskveg_KSH)
        {
            base.AddObject("Iskveg_KSH", iskveg_KSH);
        }
    
        public void AddToKilep(Kilep kilep)
        {
            base.AddObject("Kilep", kilep);
        }
    
        public void AddToNyelv(Nyelv nyelv)
        {
            base.AddObject("Nyelv", nyelv);
        }
    
        public void AddToNyug(Nyug nyug)
        {
            base.AddObject("Nyug", nyug);
        }
    
        public void AddToSzabtip(Szabtip szabtip)
        {
            base.AddObject("Szabtip", szabtip);
        }
    
        public void AddToSzakk(Szakk szakk)
        {
            base.AddObject("Szakk", szakk);
        }
    
        public void AddToSzerztip(Szerztip szerztip)
        {
            base.AddObject("Szerztip", szerztip);
        }
    
        public void AddToTitulus(Titulus titulus)
        {
            base.AddObject("Titulus", titulus);
        }
    
        public void AddToKozterj(Kozterj kozterj)
        {
            base.AddObject("Kozterj", kozterj);
        }
    
        public void AddToCsoportJogcim(CsoportJogcim csoportJogcim)
        {
            base.AddObject("CsoportJogcim", csoportJogcim);
        }
    
        public void AddToHozjog(Hozjog hozjog)
        {
            base.AddObject("Hozjog", hozjog);
        }
    
        public void AddToFeor08(Feor08 feor08)
        {
            base.AddObject("Feor08", feor08);
        }
    
        public void AddToKorkedv(Korkedv korkedv)
        {
            base.AddObject("Korkedv", korkedv);
        }
    
        public void AddToSzakkj08(Szakkj08 szakkj08)
        {
            base.AddObject("Szakkj08", szakkj08);
        }
    
        public void AddToTeaor08(Teaor08 teaor08)
        {
            base.AddObject("Teaor08", teaor08);
        }
    
        public void AddToNaptar(Naptar naptar)
        {
            base.AddObject("Naptar", naptar);
        }
    
        public void AddToJogtip(Jogtip jogtip)
        {
            base.AddObject("Jogtip", jogtip);
        }
    
        public void AddToEgyebValt(EgyebValt egyebValt)
        {
            base.AddObject("EgyebValt", egyebValt);
        }
    
        public void AddToIdoszak_ber(Idoszak_ber idoszak_ber)
        {
            base.AddObject("Idoszak_ber", idoszak_ber);
        }
    
        public void AddToParameter(Parameter parameter)
        {
            base.AddObject("Parameter", parameter);
        }
    
        public void AddToBPValt(BPValt bPValt)
        {
            base.AddObject("BPValt", bPValt);
        }
    
        public void AddToBValt(BValt bValt)
        {
            base.AddObject("BValt", bValt);
        }
    
        public void AddToApehNyomtKeplets(ApehNyomtKeplet apehNyomtKeplet)
        {
            base.AddObject("ApehNyomtKeplets", apehNyomtKeplet);
        }
    
        public void AddToLetiltParam(LetiltParam letiltParam)
        {
            base.AddObject("LetiltParam", letiltParam);
        }
    
        public void AddToLetiltTipus(LetiltTipus letiltTipus)
        {
            base.AddObject("LetiltTipus", letiltTipus);
        }
    
        public void AddToUtalando(Utalando utalando)
        {
            base.AddObject("Utalando", utalando);
        }
    
        public void AddToJogcim(Jogcim jogcim)
        {
            base.AddObject("Jogcim", jogcim);
        }
    
        public void AddToEUOraber(EUOraber eUOraber)
        {
            base.AddObject("EUOraber", eUOraber);
        }
    
        public void AddToEUTorzs(EUTorz eUTorz)
        {
            base.AddObject("EUTorzs", eUTorz);
        }
    
        public void AddToFeor(Feor feor)
        {
            base.AddObject("Feor", feor);
        }
    
        public void AddToBexfejs(Bexfej bexfej)
        {
            base.AddObject("Bexfejs", bexfej);
        }
    
        public void AddToDoktip(Doktip doktip)
        {
            base.AddObject("Doktip", doktip);
        }
    
        public void AddToBexsors(Bexsor bexsor)
        {
            base.AddObject("Bexsors", bexsor);
        }
    
        public void AddToApehNyomts(ApehNyomt apehNyomt)
        {
            base.AddObject("ApehNyomts", apehNyomt);
        }
    
        public void AddToFeladParam(FeladParam feladParam)
        {
            base.AddObject("FeladParam", feladParam);
        }
    
        public void AddToFeladParamTipus(FeladParamTipus feladParamTipus)
        {
            base.AddObject("FeladParamTipus", feladParamTipus);
        }
    
        public void AddToBerlistapar(Berlistapar berlistapar)
        {
            base.AddObject("Berlistapar", berlistapar);
        }
    
        public void AddToFiztavTip(FiztavTip fiztavTip)
        {
            base.AddObject("FiztavTip", fiztavTip);
        }
    
        public void AddToIdokod(Idokod idokod)
        {
            base.AddObject("Idokod", idokod);
        }
    
        public void AddToCimlet(Cimlet cimlet)
        {
            base.AddObject("Cimlet", cimlet);
        }
    
        public void AddToFelh_Bexfej(Felh_Bexfej felh_Bexfej)
        {
            base.AddObject("Felh_Bexfej", felh_Bexfej);
        }
    
        public void AddToFelh_Bexsor(Felh_Bexsor felh_Bexsor)
        {
            base.AddObject("Felh_Bexsor", felh_Bexsor);
        }
    
        public void AddToAltalanos(Altalano altalano)
        {
            base.AddObject("Altalanos", altalano);
        }
    
        public void AddToEmailSablons(EmailSablon emailSablon)
        {
            base.AddObject("EmailSablons", emailSablon);
        }
    
        public void AddToEvdeVioParam(EvdeVioParam evdeVioParam)
        {
            base.AddObject("EvdeVioParam", evdeVioParam);
        }
    
        public void AddToMunkakor(Munkakor munkakor)
        {
            base.AddObject("Munkakor", munkakor);
        }
    
        public void AddToOnkentes(Onkente onkente)
        {
            base.AddObject("Onkentes", onkente);
        }
    
        public void AddToUjEValt(UjEValt ujEValt)
        {
            base.AddObject("UjEValt", ujEValt);
        }
    
        public void AddToUjEValtErv(UjEValtErv ujEValtErv)
        {
            base.AddObject("UjEValtErv", ujEValtErv);
        }
    
        public void AddToSzakkj25(Szakkj25 szakkj25)
        {
            base.AddObject("Szakkj25", szakkj25);
        }
    
        public void AddToTeaor25(Teaor25 teaor25)
        {
            base.AddObject("Teaor25", teaor25);
        }
    
        public void AddToJogcimMegjegyzes(JogcimMegjegyze jogcimMegjegyze)
        {
            base.AddObject("JogcimMegjegyzes", jogcimMegjegyze);
        }
    
        public void AddToMegjegyzesModositoes(MegjegyzesModosito megjegyzesModosito)
        {
            base.AddObject("MegjegyzesModositoes", megjegyzesModosito);
        }
    
        public void AddToMegjegyzesStatuszs(MegjegyzesStatusz megjegyzesStatusz)
        {
            base.AddObject("MegjegyzesStatuszs", megjegyzesStatusz);
        }
    
        public void AddToParamEllenors(ParamEllenor paramEllenor)
        {
            base.AddObject("ParamEllenors", paramEllenor);
        }
    }
}
