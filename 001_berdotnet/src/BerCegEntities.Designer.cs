namespace berdotnet
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    
    /// <summary>
    /// Object context over the payroll model. Each entity set is created on first use and cached
    /// for the life of this instance, and new objects join a set only through the AddTo methods,
    /// staying pending until SaveChanges. One instance tracks every object it loads, so it should
    /// be short-lived and used from one thread at a time.
    /// </summary>
    public class BerCegEntities : ObjectContext
    {
        /// <summary>
        /// Reads the connection from the named configuration entry; the container name passed
        /// second must match the model's entity container, or the set names below will not resolve.
        /// </summary>
        public BerCegEntities()
            : base("name=BerCegEntities", "BerCegEntities")
        {
            // Lazy loading lets navigation properties load on first access, which issues a query
            // per access; this needs the context to be alive and not disposed when a related
            // property is first read.
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        /// <summary>
        /// Takes a full entity connection string, which must carry the model metadata as well as
        /// the database connection; a plain database connection string is not enough.
        /// </summary>
        public BerCegEntities(string connectionString)
            : base(connectionString, "BerCegEntities")
        {

            // Set in every constructor so that behaviour does not depend on which overload created
            // the context.
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        /// <summary>
        /// The connection passed in is used as given, so its metadata and database must belong to
        /// this model.
        /// </summary>
        public BerCegEntities(System.Data.Entity.Core.EntityClient.EntityConnection connection)
            : base(connection, "BerCegEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        /// <summary>
        /// Every set property follows this pattern: the set is created on first read and reused
        /// afterwards. The string must equal the entity set name in the model; a typo shows only at
        /// run time. The null check is not thread-safe, matching the single-thread use of the
        /// context.
        /// </summary>
        public ObjectSet<Szerv> Szervs { get { return _Szervs ?? (_Szervs = CreateObjectSet<Szerv>("Szervs")); } }
        private ObjectSet<Szerv> _Szervs;

        public ObjectSet<Munksz> Munkszs { get { return _Munkszs ?? (_Munkszs = CreateObjectSet<Munksz>("Munkszs")); } }
        private ObjectSet<Munksz> _Munkszs;

        public ObjectSet<CegIdoszak> CegIdoszaks { get { return _CegIdoszaks ?? (_CegIdoszaks = CreateObjectSet<CegIdoszak>("CegIdoszaks")); } }
        private ObjectSet<CegIdoszak> _CegIdoszaks;

        public ObjectSet<Bmegj> Bmegjs { get { return _Bmegjs ?? (_Bmegjs = CreateObjectSet<Bmegj>("Bmegjs")); } }
        private ObjectSet<Bmegj> _Bmegjs;

        public ObjectSet<DaIdokeret> DaIdokerets { get { return _DaIdokerets ?? (_DaIdokerets = CreateObjectSet<DaIdokeret>("DaIdokerets")); } }
        private ObjectSet<DaIdokeret> _DaIdokerets;

        public ObjectSet<Mfelb> Mfelbs { get { return _Mfelbs ?? (_Mfelbs = CreateObjectSet<Mfelb>("Mfelbs")); } }
        private ObjectSet<Mfelb> _Mfelbs;

        public ObjectSet<Szab> Szabs { get { return _Szabs ?? (_Szabs = CreateObjectSet<Szab>("Szabs")); } }
        private ObjectSet<Szab> _Szabs;

        public ObjectSet<Besznyelv> Besznyelvs { get { return _Besznyelvs ?? (_Besznyelvs = CreateObjectSet<Besznyelv>("Besznyelvs")); } }
        private ObjectSet<Besznyelv> _Besznyelvs;

        public ObjectSet<Hozzat> Hozzats { get { return _Hozzats ?? (_Hozzats = CreateObjectSet<Hozzat>("Hozzats")); } }
        private ObjectSet<Hozzat> _Hozzats;

        public ObjectSet<Dolgozo> Dolgozoes { get { return _Dolgozoes ?? (_Dolgozoes = CreateObjectSet<Dolgozo>("Dolgozoes")); } }
        private ObjectSet<Dolgozo> _Dolgozoes;

        public ObjectSet<DolgMegj> DolgMegjs { get { return _DolgMegjs ?? (_DolgMegjs = CreateObjectSet<DolgMegj>("DolgMegjs")); } }
        private ObjectSet<DolgMegj> _DolgMegjs;

        public ObjectSet<Dolgnyug> Dolgnyugs { get { return _Dolgnyugs ?? (_Dolgnyugs = CreateObjectSet<Dolgnyug>("Dolgnyugs")); } }
        private ObjectSet<Dolgnyug> _Dolgnyugs;

        public ObjectSet<Nyptag> Nyptags { get { return _Nyptags ?? (_Nyptags = CreateObjectSet<Nyptag>("Nyptags")); } }
        private ObjectSet<Nyptag> _Nyptags;

        public ObjectSet<Adokedv> Adokedvs { get { return _Adokedvs ?? (_Adokedvs = CreateObjectSet<Adokedv>("Adokedvs")); } }
        private ObjectSet<Adokedv> _Adokedvs;

        public ObjectSet<Kedvez> Kedvezs { get { return _Kedvezs ?? (_Kedvezs = CreateObjectSet<Kedvez>("Kedvezs")); } }
        private ObjectSet<Kedvez> _Kedvezs;

        public ObjectSet<Hozott> Hozotts { get { return _Hozotts ?? (_Hozotts = CreateObjectSet<Hozott>("Hozotts")); } }
        private ObjectSet<Hozott> _Hozotts;

        public ObjectSet<Szamsor> Szamsors { get { return _Szamsors ?? (_Szamsors = CreateObjectSet<Szamsor>("Szamsors")); } }
        private ObjectSet<Szamsor> _Szamsors;

        public ObjectSet<Szelokeszit> Szelokeszits { get { return _Szelokeszits ?? (_Szelokeszits = CreateObjectSet<Szelokeszit>("Szelokeszits")); } }
        private ObjectSet<Szelokeszit> _Szelokeszits;

        public ObjectSet<GyedIdo> GyedIdoes { get { return _GyedIdoes ?? (_GyedIdoes = CreateObjectSet<GyedIdo>("GyedIdoes")); } }
        private ObjectSet<GyedIdo> _GyedIdoes;

        /// <summary>
        /// These set names keep their lower-case database form, so their property, type and set
        /// names are all the same string.
        /// </summary>
        public ObjectSet<kruser_ber> kruser_ber { get { return _kruser_ber ?? (_kruser_ber = CreateObjectSet<kruser_ber>("kruser_ber")); } }
        private ObjectSet<kruser_ber> _kruser_ber;

        public ObjectSet<krgrjog_ber> krgrjog_ber { get { return _krgrjog_ber ?? (_krgrjog_ber = CreateObjectSet<krgrjog_ber>("krgrjog_ber")); } }
        private ObjectSet<krgrjog_ber> _krgrjog_ber;

        public ObjectSet<krusergroup_ber> krusergroup_ber { get { return _krusergroup_ber ?? (_krusergroup_ber = CreateObjectSet<krusergroup_ber>("krusergroup_ber")); } }
        private ObjectSet<krusergroup_ber> _krusergroup_ber;

        public ObjectSet<kruserjog_ber> kruserjog_ber { get { return _kruserjog_ber ?? (_kruserjog_ber = CreateObjectSet<kruserjog_ber>("kruserjog_ber")); } }
        private ObjectSet<kruserjog_ber> _kruserjog_ber;

        public ObjectSet<DolgEloz> DolgElozs { get { return _DolgElozs ?? (_DolgElozs = CreateObjectSet<DolgEloz>("DolgElozs")); } }
        private ObjectSet<DolgEloz> _DolgElozs;

        public ObjectSet<FeladParamSzerv> FeladParamSzervs { get { return _FeladParamSzervs ?? (_FeladParamSzervs = CreateObjectSet<FeladParamSzerv>("FeladParamSzervs")); } }
        private ObjectSet<FeladParamSzerv> _FeladParamSzervs;

        public ObjectSet<JogcimMegjel> JogcimMegjels { get { return _JogcimMegjels ?? (_JogcimMegjels = CreateObjectSet<JogcimMegjel>("JogcimMegjels")); } }
        private ObjectSet<JogcimMegjel> _JogcimMegjels;

        public ObjectSet<Tartostav> Tartostavs { get { return _Tartostavs ?? (_Tartostavs = CreateObjectSet<Tartostav>("Tartostavs")); } }
        private ObjectSet<Tartostav> _Tartostavs;

        public ObjectSet<Idokeret> Idokerets { get { return _Idokerets ?? (_Idokerets = CreateObjectSet<Idokeret>("Idokerets")); } }
        private ObjectSet<Idokeret> _Idokerets;

        public ObjectSet<Idopotlek> Idopotleks { get { return _Idopotleks ?? (_Idopotleks = CreateObjectSet<Idopotlek>("Idopotleks")); } }
        private ObjectSet<Idopotlek> _Idopotleks;

        public ObjectSet<Idopotlekn> Idopotlekns { get { return _Idopotlekns ?? (_Idopotlekns = CreateObjectSet<Idopotlekn>("Idopotlekns")); } }
        private ObjectSet<Idopotlekn> _Idopotlekns;

        public ObjectSet<TavolletiJogcim> TavolletiJogcims { get { return _TavolletiJogcims ?? (_TavolletiJogcims = CreateObjectSet<TavolletiJogcim>("TavolletiJogcims")); } }
        private ObjectSet<TavolletiJogcim> _TavolletiJogcims;

        public ObjectSet<Epotlek> Epotleks { get { return _Epotleks ?? (_Epotleks = CreateObjectSet<Epotlek>("Epotleks")); } }
        private ObjectSet<Epotlek> _Epotleks;

        public ObjectSet<MfelbElokesz> MfelbElokeszs { get { return _MfelbElokeszs ?? (_MfelbElokeszs = CreateObjectSet<MfelbElokesz>("MfelbElokeszs")); } }
        private ObjectSet<MfelbElokesz> _MfelbElokeszs;

        public ObjectSet<Szerz> Szerzs { get { return _Szerzs ?? (_Szerzs = CreateObjectSet<Szerz>("Szerzs")); } }
        private ObjectSet<Szerz> _Szerzs;

        public ObjectSet<Adobev> Adobevs { get { return _Adobevs ?? (_Adobevs = CreateObjectSet<Adobev>("Adobevs")); } }
        private ObjectSet<Adobev> _Adobevs;

        public ObjectSet<DolgAlkMegj> DolgAlkMegjs { get { return _DolgAlkMegjs ?? (_DolgAlkMegjs = CreateObjectSet<DolgAlkMegj>("DolgAlkMegjs")); } }
        private ObjectSet<DolgAlkMegj> _DolgAlkMegjs;

        public ObjectSet<DolgKep> DolgKeps { get { return _DolgKeps ?? (_DolgKeps = CreateObjectSet<DolgKep>("DolgKeps")); } }
        private ObjectSet<DolgKep> _DolgKeps;

        public ObjectSet<DolgLetiltFelbont> DolgLetiltFelbonts { get { return _DolgLetiltFelbonts ?? (_DolgLetiltFelbonts = CreateObjectSet<DolgLetiltFelbont>("DolgLetiltFelbonts")); } }
        private ObjectSet<DolgLetiltFelbont> _DolgLetiltFelbonts;

        public ObjectSet<DolgLetilt> DolgLetilts { get { return _DolgLetilts ?? (_DolgLetilts = CreateObjectSet<DolgLetilt>("DolgLetilts")); } }
        private ObjectSet<DolgLetilt> _DolgLetilts;

        public ObjectSet<DolgLetiltSzunet> DolgLetiltSzunets { get { return _DolgLetiltSzunets ?? (_DolgLetiltSzunets = CreateObjectSet<DolgLetiltSzunet>("DolgLetiltSzunets")); } }
        private ObjectSet<DolgLetiltSzunet> _DolgLetiltSzunets;

        public ObjectSet<DolgLetiltMasutt> DolgLetiltMasutts { get { return _DolgLetiltMasutts ?? (_DolgLetiltMasutts = CreateObjectSet<DolgLetiltMasutt>("DolgLetiltMasutts")); } }
        private ObjectSet<DolgLetiltMasutt> _DolgLetiltMasutts;

        public ObjectSet<DolgLevontLetilt> DolgLevontLetilts { get { return _DolgLevontLetilts ?? (_DolgLevontLetilts = CreateObjectSet<DolgLevontLetilt>("DolgLevontLetilts")); } }
        private ObjectSet<DolgLevontLetilt> _DolgLevontLetilts;

        public ObjectSet<Utalascsop> Utalascsops { get { return _Utalascsops ?? (_Utalascsops = CreateObjectSet<Utalascsop>("Utalascsops")); } }
        private ObjectSet<Utalascsop> _Utalascsops;

        public ObjectSet<Efoglalk> Efoglalks { get { return _Efoglalks ?? (_Efoglalks = CreateObjectSet<Efoglalk>("Efoglalks")); } }
        private ObjectSet<Efoglalk> _Efoglalks;

        public ObjectSet<EUOra> EUOras { get { return _EUOras ?? (_EUOras = CreateObjectSet<EUOra>("EUOras")); } }
        private ObjectSet<EUOra> _EUOras;

        public ObjectSet<ApehDolgNyomt> ApehDolgNyomts { get { return _ApehDolgNyomts ?? (_ApehDolgNyomts = CreateObjectSet<ApehDolgNyomt>("ApehDolgNyomts")); } }
        private ObjectSet<ApehDolgNyomt> _ApehDolgNyomts;

        public ObjectSet<ApehNyomtGyak> ApehNyomtGyaks { get { return _ApehNyomtGyaks ?? (_ApehNyomtGyaks = CreateObjectSet<ApehNyomtGyak>("ApehNyomtGyaks")); } }
        private ObjectSet<ApehNyomtGyak> _ApehNyomtGyaks;

        public ObjectSet<BDolgszak> BDolgszaks { get { return _BDolgszaks ?? (_BDolgszaks = CreateObjectSet<BDolgszak>("BDolgszaks")); } }
        private ObjectSet<BDolgszak> _BDolgszaks;

        public ObjectSet<Hazkedv> Hazkedvs { get { return _Hazkedvs ?? (_Hazkedvs = CreateObjectSet<Hazkedv>("Hazkedvs")); } }
        private ObjectSet<Hazkedv> _Hazkedvs;

        public ObjectSet<Bakhmin> Bakhmins { get { return _Bakhmins ?? (_Bakhmins = CreateObjectSet<Bakhmin>("Bakhmins")); } }
        private ObjectSet<Bakhmin> _Bakhmins;

        public ObjectSet<DolgalkParam> DolgalkParams { get { return _DolgalkParams ?? (_DolgalkParams = CreateObjectSet<DolgalkParam>("DolgalkParams")); } }
        private ObjectSet<DolgalkParam> _DolgalkParams;

        public ObjectSet<Dolgalk> Dolgalks { get { return _Dolgalks ?? (_Dolgalks = CreateObjectSet<Dolgalk>("Dolgalks")); } }
        private ObjectSet<Dolgalk> _Dolgalks;

        public ObjectSet<Szfej> Szfejs { get { return _Szfejs ?? (_Szfejs = CreateObjectSet<Szfej>("Szfejs")); } }
        private ObjectSet<Szfej> _Szfejs;

        public ObjectSet<DolgalkElozm> DolgalkElozms { get { return _DolgalkElozms ?? (_DolgalkElozms = CreateObjectSet<DolgalkElozm>("DolgalkElozms")); } }
        private ObjectSet<DolgalkElozm> _DolgalkElozms;

        public ObjectSet<SulyosFogy> SulyosFogies { get { return _SulyosFogies ?? (_SulyosFogies = CreateObjectSet<SulyosFogy>("SulyosFogies")); } }
        private ObjectSet<SulyosFogy> _SulyosFogies;

        public ObjectSet<DolgalkParamn> DolgalkParamns { get { return _DolgalkParamns ?? (_DolgalkParamns = CreateObjectSet<DolgalkParamn>("DolgalkParamns")); } }
        private ObjectSet<DolgalkParamn> _DolgalkParamns;

        public ObjectSet<Besber> Besbers { get { return _Besbers ?? (_Besbers = CreateObjectSet<Besber>("Besbers")); } }
        private ObjectSet<Besber> _Besbers;

        public ObjectSet<Szamsor_elozo> Szamsor_elozo { get { return _Szamsor_elozo ?? (_Szamsor_elozo = CreateObjectSet<Szamsor_elozo>("Szamsor_elozo")); } }
        private ObjectSet<Szamsor_elozo> _Szamsor_elozo;

        public ObjectSet<Szfej_elozo> Szfej_elozo { get { return _Szfej_elozo ?? (_Szfej_elozo = CreateObjectSet<Szfej_elozo>("Szfej_elozo")); } }
        private ObjectSet<Szfej_elozo> _Szfej_elozo;

        public ObjectSet<Idoadat> Idoadats { get { return _Idoadats ?? (_Idoadats = CreateObjectSet<Idoadat>("Idoadats")); } }
        private ObjectSet<Idoadat> _Idoadats;

        public ObjectSet<Idoadatn> Idoadatns { get { return _Idoadatns ?? (_Idoadatns = CreateObjectSet<Idoadatn>("Idoadatns")); } }
        private ObjectSet<Idoadatn> _Idoadatns;

        public ObjectSet<bnyilatk> bnyilatks { get { return _bnyilatks ?? (_bnyilatks = CreateObjectSet<bnyilatk>("bnyilatks")); } }
        private ObjectSet<bnyilatk> _bnyilatks;

        public ObjectSet<EmailCimzettek> EmailCimzetteks { get { return _EmailCimzetteks ?? (_EmailCimzetteks = CreateObjectSet<EmailCimzettek>("EmailCimzetteks")); } }
        private ObjectSet<EmailCimzettek> _EmailCimzetteks;

        public ObjectSet<EmailNaplo> EmailNaploes { get { return _EmailNaploes ?? (_EmailNaploes = CreateObjectSet<EmailNaplo>("EmailNaploes")); } }
        private ObjectSet<EmailNaplo> _EmailNaploes;

        public ObjectSet<DolgAlkMunkakor> DolgAlkMunkakor { get { return _DolgAlkMunkakor ?? (_DolgAlkMunkakor = CreateObjectSet<DolgAlkMunkakor>("DolgAlkMunkakor")); } }
        private ObjectSet<DolgAlkMunkakor> _DolgAlkMunkakor;

        public ObjectSet<DolgIskVeg> DolgIskVeg { get { return _DolgIskVeg ?? (_DolgIskVeg = CreateObjectSet<DolgIskVeg>("DolgIskVeg")); } }
        private ObjectSet<DolgIskVeg> _DolgIskVeg;

        public ObjectSet<Cegonkent> Cegonkents { get { return _Cegonkents ?? (_Cegonkents = CreateObjectSet<Cegonkent>("Cegonkents")); } }
        private ObjectSet<Cegonkent> _Cegonkents;

        public ObjectSet<Dolgonkent> Dolgonkents { get { return _Dolgonkents ?? (_Dolgonkents = CreateObjectSet<Dolgonkent>("Dolgonkents")); } }
        private ObjectSet<Dolgonkent> _Dolgonkents;

        public ObjectSet<NaptarElter> NaptarElters { get { return _NaptarElters ?? (_NaptarElters = CreateObjectSet<NaptarElter>("NaptarElters")); } }
        private ObjectSet<NaptarElter> _NaptarElters;

        public ObjectSet<AnyaGyerek> AnyaGyereks { get { return _AnyaGyereks ?? (_AnyaGyereks = CreateObjectSet<AnyaGyerek>("AnyaGyereks")); } }
        private ObjectSet<AnyaGyerek> _AnyaGyereks;

        public ObjectSet<AnyaKedv> AnyaKedvs { get { return _AnyaKedvs ?? (_AnyaKedvs = CreateObjectSet<AnyaKedv>("AnyaKedvs")); } }
        private ObjectSet<AnyaKedv> _AnyaKedvs;

        public ObjectSet<MunkVegHely> MunkVegHelies { get { return _MunkVegHelies ?? (_MunkVegHelies = CreateObjectSet<MunkVegHely>("MunkVegHelies")); } }
        private ObjectSet<MunkVegHely> _MunkVegHelies;

        public ObjectSet<Telephely> Telephelies { get { return _Telephelies ?? (_Telephelies = CreateObjectSet<Telephely>("Telephelies")); } }
        private ObjectSet<Telephely> _Telephelies;

        public ObjectSet<Tartosalla> Tartosallas { get { return _Tartosallas ?? (_Tartosallas = CreateObjectSet<Tartosalla>("Tartosallas")); } }
        private ObjectSet<Tartosalla> _Tartosallas;

        public ObjectSet<Tamtanf> Tamtanfs { get { return _Tamtanfs ?? (_Tamtanfs = CreateObjectSet<Tamtanf>("Tamtanfs")); } }
        private ObjectSet<Tamtanf> _Tamtanfs;

        public ObjectSet<Bertam> Bertams { get { return _Bertams ?? (_Bertams = CreateObjectSet<Bertam>("Bertams")); } }
        private ObjectSet<Bertam> _Bertams;

        public ObjectSet<Mteremt> Mteremts { get { return _Mteremts ?? (_Mteremts = CreateObjectSet<Mteremt>("Mteremts")); } }
        private ObjectSet<Mteremt> _Mteremts;

        public ObjectSet<Koltsterit> Koltsterits { get { return _Koltsterits ?? (_Koltsterits = CreateObjectSet<Koltsterit>("Koltsterits")); } }
        private ObjectSet<Koltsterit> _Koltsterits;

        public ObjectSet<KapcsoltKATA> KapcsoltKATAs { get { return _KapcsoltKATAs ?? (_KapcsoltKATAs = CreateObjectSet<KapcsoltKATA>("KapcsoltKATAs")); } }
        private ObjectSet<KapcsoltKATA> _KapcsoltKATAs;

        public ObjectSet<KATAKiegy> KATAKiegies { get { return _KATAKiegies ?? (_KATAKiegies = CreateObjectSet<KATAKiegy>("KATAKiegies")); } }
        private ObjectSet<KATAKiegy> _KATAKiegies;

        public ObjectSet<KATASzamla> KATASzamlas { get { return _KATASzamlas ?? (_KATASzamlas = CreateObjectSet<KATASzamla>("KATASzamlas")); } }
        private ObjectSet<KATASzamla> _KATASzamlas;

        public ObjectSet<KATAVall> KATAValls { get { return _KATAValls ?? (_KATAValls = CreateObjectSet<KATAVall>("KATAValls")); } }
        private ObjectSet<KATAVall> _KATAValls;

        public ObjectSet<KATANAVSzamla> KATANAVSzamlas { get { return _KATANAVSzamlas ?? (_KATANAVSzamlas = CreateObjectSet<KATANAVSzamla>("KATANAVSzamlas")); } }
        private ObjectSet<KATANAVSzamla> _KATANAVSzamlas;

        public ObjectSet<Bcegadoz> Bcegadozs { get { return _Bcegadozs ?? (_Bcegadozs = CreateObjectSet<Bcegadoz>("Bcegadozs")); } }
        private ObjectSet<Bcegadoz> _Bcegadozs;

        public ObjectSet<BcegTevSzunet> BcegTevSzunets { get { return _BcegTevSzunets ?? (_BcegTevSzunets = CreateObjectSet<BcegTevSzunet>("BcegTevSzunets")); } }
        private ObjectSet<BcegTevSzunet> _BcegTevSzunets;

        public ObjectSet<Nyilatk25> Nyilatk25 { get { return _Nyilatk25 ?? (_Nyilatk25 = CreateObjectSet<Nyilatk25>("Nyilatk25")); } }
        private ObjectSet<Nyilatk25> _Nyilatk25;

        public ObjectSet<Bceg> Bcegs { get { return _Bcegs ?? (_Bcegs = CreateObjectSet<Bceg>("Bcegs")); } }
        private ObjectSet<Bceg> _Bcegs;

        public ObjectSet<DolgLetiltKorlat> DolgLetiltKorlats { get { return _DolgLetiltKorlats ?? (_DolgLetiltKorlats = CreateObjectSet<DolgLetiltKorlat>("DolgLetiltKorlats")); } }
        private ObjectSet<DolgLetiltKorlat> _DolgLetiltKorlats;

        public ObjectSet<Feladat> Feladats { get { return _Feladats ?? (_Feladats = CreateObjectSet<Feladat>("Feladats")); } }
        private ObjectSet<Feladat> _Feladats;

        public ObjectSet<Utemezheto> Utemezhetoes { get { return _Utemezhetoes ?? (_Utemezhetoes = CreateObjectSet<Utemezheto>("Utemezhetoes")); } }
        private ObjectSet<Utemezheto> _Utemezhetoes;

        public ObjectSet<AtalanySzamla> AtalanySzamlas { get { return _AtalanySzamlas ?? (_AtalanySzamlas = CreateObjectSet<AtalanySzamla>("AtalanySzamlas")); } }
        private ObjectSet<AtalanySzamla> _AtalanySzamlas;

        public ObjectSet<AtalanyKiegy> AtalanyKiegies { get { return _AtalanyKiegies ?? (_AtalanyKiegies = CreateObjectSet<AtalanyKiegy>("AtalanyKiegies")); } }
        private ObjectSet<AtalanyKiegy> _AtalanyKiegies;

        public ObjectSet<Szulo30Kedv> Szulo30Kedv { get { return _Szulo30Kedv ?? (_Szulo30Kedv = CreateObjectSet<Szulo30Kedv>("Szulo30Kedv")); } }
        private ObjectSet<Szulo30Kedv> _Szulo30Kedv;

        public ObjectSet<Szulo30Gyerek> Szulo30Gyerek { get { return _Szulo30Gyerek ?? (_Szulo30Gyerek = CreateObjectSet<Szulo30Gyerek>("Szulo30Gyerek")); } }
        private ObjectSet<Szulo30Gyerek> _Szulo30Gyerek;

        public ObjectSet<KoltsegHanyad> KoltsegHanyads { get { return _KoltsegHanyads ?? (_KoltsegHanyads = CreateObjectSet<KoltsegHanyad>("KoltsegHanyads")); } }
        private ObjectSet<KoltsegHanyad> _KoltsegHanyads;

        public ObjectSet<EgyediParameter> EgyediParameter { get { return _EgyediParameter ?? (_EgyediParameter = CreateObjectSet<EgyediParameter>("EgyediParameter")); } }
        private ObjectSet<EgyediParameter> _EgyediParameter;

        public ObjectSet<EgyediParametern> EgyediParametern { get { return _EgyediParametern ?? (_EgyediParametern = CreateObjectSet<EgyediParametern>("EgyediParametern")); } }
        private ObjectSet<EgyediParametern> _EgyediParametern;

        public ObjectSet<Normativa> Normativas { get { return _Normativas ?? (_Normativas = CreateObjectSet<Normativa>("Normativas")); } }
        private ObjectSet<Normativa> _Normativas;

        public ObjectSet<JogviszMin> JogviszMins { get { return _JogviszMins ?? (_JogviszMins = CreateObjectSet<JogviszMin>("JogviszMins")); } }
        private ObjectSet<JogviszMin> _JogviszMins;

        public ObjectSet<AtalanyBevetel> AtalanyBevetels { get { return _AtalanyBevetels ?? (_AtalanyBevetels = CreateObjectSet<AtalanyBevetel>("AtalanyBevetels")); } }
        private ObjectSet<AtalanyBevetel> _AtalanyBevetels;

        public ObjectSet<BeosztasNaptar> BeosztasNaptars { get { return _BeosztasNaptars ?? (_BeosztasNaptars = CreateObjectSet<BeosztasNaptar>("BeosztasNaptars")); } }
        private ObjectSet<BeosztasNaptar> _BeosztasNaptars;

        public ObjectSet<BeosztasPotlek> BeosztasPotleks { get { return _BeosztasPotleks ?? (_BeosztasPotleks = CreateObjectSet<BeosztasPotlek>("BeosztasPotleks")); } }
        private ObjectSet<BeosztasPotlek> _BeosztasPotleks;

        public ObjectSet<DolgAlkBeoszta> DolgAlkBeosztas { get { return _DolgAlkBeosztas ?? (_DolgAlkBeosztas = CreateObjectSet<DolgAlkBeoszta>("DolgAlkBeosztas")); } }
        private ObjectSet<DolgAlkBeoszta> _DolgAlkBeosztas;

        public ObjectSet<Beoszta> Beosztas { get { return _Beosztas ?? (_Beosztas = CreateObjectSet<Beoszta>("Beosztas")); } }
        private ObjectSet<Beoszta> _Beosztas;

        public ObjectSet<SzelokeszitDatumra> SzelokeszitDatumras { get { return _SzelokeszitDatumras ?? (_SzelokeszitDatumras = CreateObjectSet<SzelokeszitDatumra>("SzelokeszitDatumras")); } }
        private ObjectSet<SzelokeszitDatumra> _SzelokeszitDatumras;

        public ObjectSet<AtalanyBevetelBonta> AtalanyBevetelBontas { get { return _AtalanyBevetelBontas ?? (_AtalanyBevetelBontas = CreateObjectSet<AtalanyBevetelBonta>("AtalanyBevetelBontas")); } }
        private ObjectSet<AtalanyBevetelBonta> _AtalanyBevetelBontas;

        public ObjectSet<BDevizaTip> BDevizaTips { get { return _BDevizaTips ?? (_BDevizaTips = CreateObjectSet<BDevizaTip>("BDevizaTips")); } }
        private ObjectSet<BDevizaTip> _BDevizaTips;

        public ObjectSet<BSzfejArfolyam> BSzfejArfolyams { get { return _BSzfejArfolyams ?? (_BSzfejArfolyams = CreateObjectSet<BSzfejArfolyam>("BSzfejArfolyams")); } }
        private ObjectSet<BSzfejArfolyam> _BSzfejArfolyams;

        public ObjectSet<UJEUOra> UJEUOras { get { return _UJEUOras ?? (_UJEUOras = CreateObjectSet<UJEUOra>("UJEUOras")); } }
        private ObjectSet<UJEUOra> _UJEUOras;

        public ObjectSet<UJEUOraber> UJEUOrabers { get { return _UJEUOrabers ?? (_UJEUOrabers = CreateObjectSet<UJEUOraber>("UJEUOrabers")); } }
        private ObjectSet<UJEUOraber> _UJEUOrabers;

        public ObjectSet<UJEUTorz> UJEUTorzs { get { return _UJEUTorzs ?? (_UJEUTorzs = CreateObjectSet<UJEUTorz>("UJEUTorzs")); } }
        private ObjectSet<UJEUTorz> _UJEUTorzs;

        public ObjectSet<Lakhata> Lakhatas { get { return _Lakhatas ?? (_Lakhatas = CreateObjectSet<Lakhata>("Lakhatas")); } }
        private ObjectSet<Lakhata> _Lakhatas;

        public ObjectSet<LakhatasBonta> LakhatasBontas { get { return _LakhatasBontas ?? (_LakhatasBontas = CreateObjectSet<LakhatasBonta>("LakhatasBontas")); } }
        private ObjectSet<LakhatasBonta> _LakhatasBontas;

        public ObjectSet<SzfejLakhata> SzfejLakhatas { get { return _SzfejLakhatas ?? (_SzfejLakhatas = CreateObjectSet<SzfejLakhata>("SzfejLakhatas")); } }
        private ObjectSet<SzfejLakhata> _SzfejLakhatas;

        /// <summary>
        /// Every AddTo method follows this pattern: it attaches the object in the Added state under
        /// the named set, so nothing reaches the database until SaveChanges. Adding an object
        /// already tracked by another context throws, and the set name must match the model
        /// exactly.
        /// </summary>
        public void AddToSzervs(Szerv szerv) { base.AddObject("Szervs", szerv); }

        public void AddToMunkszs(Munksz munksz) { base.AddObject("Munkszs", munksz); }

        public void AddToCegIdoszaks(CegIdoszak cegIdoszak) { base.AddObject("CegIdoszaks", cegIdoszak); }

        public void AddToBmegjs(Bmegj bmegj) { base.AddObject("Bmegjs", bmegj); }

        public void AddToDaIdokerets(DaIdokeret daIdokeret) { base.AddObject("DaIdokerets", daIdokeret); }

        public void AddToMfelbs(Mfelb mfelb) { base.AddObject("Mfelbs", mfelb); }

        public void AddToSzabs(Szab szab) { base.AddObject("Szabs", szab); }

        public void AddToBesznyelvs(Besznyelv besznyelv) { base.AddObject("Besznyelvs", besznyelv); }

        public void AddToHozzats(Hozzat hozzat) { base.AddObject("Hozzats", hozzat); }

        public void AddToDolgozoes(Dolgozo dolgozo) { base.AddObject("Dolgozoes", dolgozo); }

        public void AddToDolgMegjs(DolgMegj dolgMegj) { base.AddObject("DolgMegjs", dolgMegj); }

        public void AddToDolgnyugs(Dolgnyug dolgnyug) { base.AddObject("Dolgnyugs", dolgnyug); }

        public void AddToNyptags(Nyptag nyptag) { base.AddObject("Nyptags", nyptag); }

        public void AddToAdokedvs(Adokedv adokedv) { base.AddObject("Adokedvs", adokedv); }

        public void AddToKedvezs(Kedvez kedvez) { base.AddObject("Kedvezs", kedvez); }

        public void AddToHozotts(Hozott hozott) { base.AddObject("Hozotts", hozott); }

        public void AddToSzamsors(Szamsor szamsor) { base.AddObject("Szamsors", szamsor); }

        public void AddToSzelokeszits(Szelokeszit szelokeszit) { base.AddObject("Szelokeszits", szelokeszit); }

        public void AddToGyedIdoes(GyedIdo gyedIdo) { base.AddObject("GyedIdoes", gyedIdo); }

        public void AddTokruser_ber(kruser_ber kruser_ber) { base.AddObject("kruser_ber", kruser_ber); }

        public void AddTokrgrjog_ber(krgrjog_ber krgrjog_ber) { base.AddObject("krgrjog_ber", krgrjog_ber); }

        public void AddTokrusergroup_ber(krusergroup_ber krusergroup_ber) { base.AddObject("krusergroup_ber", krusergroup_ber); }

        public void AddTokruserjog_ber(kruserjog_ber kruserjog_ber) { base.AddObject("kruserjog_ber", kruserjog_ber); }

        public void AddToDolgElozs(DolgEloz dolgEloz) { base.AddObject("DolgElozs", dolgEloz); }

        public void AddToFeladParamSzervs(FeladParamSzerv feladParamSzerv) { base.AddObject("FeladParamSzervs", feladParamSzerv); }

        public void AddToJogcimMegjels(JogcimMegjel jogcimMegjel) { base.AddObject("JogcimMegjels", jogcimMegjel); }

        public void AddToTartostavs(Tartostav tartostav) { base.AddObject("Tartostavs", tartostav); }

        public void AddToIdokerets(Idokeret idokeret) { base.AddObject("Idokerets", idokeret); }

        public void AddToIdopotleks(Idopotlek idopotlek) { base.AddObject("Idopotleks", idopotlek); }

        public void AddToIdopotlekns(Idopotlekn idopotlekn) { base.AddObject("Idopotlekns", idopotlekn); }

        public void AddToTavolletiJogcims(TavolletiJogcim tavolletiJogcim) { base.AddObject("TavolletiJogcims", tavolletiJogcim); }

        public void AddToEpotleks(Epotlek epotlek) { base.AddObject("Epotleks", epotlek); }

        public void AddToMfelbElokeszs(MfelbElokesz mfelbElokesz) { base.AddObject("MfelbElokeszs", mfelbElokesz); }

        public void AddToSzerzs(Szerz szerz) { base.AddObject("Szerzs", szerz); }

        public void AddToAdobevs(Adobev adobev) { base.AddObject("Adobevs", adobev); }

        public void AddToDolgAlkMegjs(DolgAlkMegj dolgAlkMegj) { base.AddObject("DolgAlkMegjs", dolgAlkMegj); }

        public void AddToDolgKeps(DolgKep dolgKep) { base.AddObject("DolgKeps", dolgKep); }

        public void AddToDolgLetiltFelbonts(DolgLetiltFelbont dolgLetiltFelbont) { base.AddObject("DolgLetiltFelbonts", dolgLetiltFelbont); }

        public void AddToDolgLetilts(DolgLetilt dolgLetilt) { base.AddObject("DolgLetilts", dolgLetilt); }

        public void AddToDolgLetiltSzunets(DolgLetiltSzunet dolgLetiltSzunet) { base.AddObject("DolgLetiltSzunets", dolgLetiltSzunet); }

        public void AddToDolgLetiltMasutts(DolgLetiltMasutt dolgLetiltMasutt) { base.AddObject("DolgLetiltMasutts", dolgLetiltMasutt); }

        public void AddToDolgLevontLetilts(DolgLevontLetilt dolgLevontLetilt) { base.AddObject("DolgLevontLetilts", dolgLevontLetilt); }

        public void AddToUtalascsops(Utalascsop utalascsop) { base.AddObject("Utalascsops", utalascsop); }

        public void AddToEfoglalks(Efoglalk efoglalk) { base.AddObject("Efoglalks", efoglalk); }

        public void AddToEUOras(EUOra eUOra) { base.AddObject("EUOras", eUOra); }

        public void AddToApehDolgNyomts(ApehDolgNyomt apehDolgNyomt) { base.AddObject("ApehDolgNyomts", apehDolgNyomt); }

        public void AddToApehNyomtGyaks(ApehNyomtGyak apehNyomtGyak) { base.AddObject("ApehNyomtGyaks", apehNyomtGyak); }

        public void AddToBDolgszaks(BDolgszak bDolgszak) { base.AddObject("BDolgszaks", bDolgszak); }

        public void AddToHazkedvs(Hazkedv hazkedv) { base.AddObject("Hazkedvs", hazkedv); }

        public void AddToBakhmins(Bakhmin bakhmin) { base.AddObject("Bakhmins", bakhmin); }

        public void AddToDolgalkParams(DolgalkParam dolgalkParam) { base.AddObject("DolgalkParams", dolgalkParam); }

        public void AddToDolgalks(Dolgalk dolgalk) { base.AddObject("Dolgalks", dolgalk); }

        public void AddToSzfejs(Szfej szfej) { base.AddObject("Szfejs", szfej); }

        public void AddToDolgalkElozms(DolgalkElozm dolgalkElozm) { base.AddObject("DolgalkElozms", dolgalkElozm); }

        public void AddToSulyosFogies(SulyosFogy sulyosFogy) { base.AddObject("SulyosFogies", sulyosFogy); }

        public void AddToDolgalkParamns(DolgalkParamn dolgalkParamn) { base.AddObject("DolgalkParamns", dolgalkParamn); }

        public void AddToBesbers(Besber besber) { base.AddObject("Besbers", besber); }

        public void AddToSzamsor_elozo(Szamsor_elozo szamsor_elozo) { base.AddObject("Szamsor_elozo", szamsor_elozo); }

        public void AddToSzfej_elozo(Szfej_elozo szfej_elozo) { base.AddObject("Szfej_elozo", szfej_elozo); }

        public void AddToIdoadats(Idoadat idoadat) { base.AddObject("Idoadats", idoadat); }

        public void AddToIdoadatns(Idoadatn idoadatn) { base.AddObject("Idoadatns", idoadatn); }

        public void AddTobnyilatks(bnyilatk bnyilatk) { base.AddObject("bnyilatks", bnyilatk); }

        public void AddToEmailCimzetteks(EmailCimzettek emailCimzettek) { base.AddObject("EmailCimzetteks", emailCimzettek); }

        public void AddToEmailNaploes(EmailNaplo emailNaplo) { base.AddObject("EmailNaploes", emailNaplo); }

        public void AddToDolgAlkMunkakor(DolgAlkMunkakor dolgAlkMunkakor) { base.AddObject("DolgAlkMunkakor", dolgAlkMunkakor); }

        public void AddToDolgIskVeg(DolgIskVeg dolgIskVeg) { base.AddObject("DolgIskVeg", dolgIskVeg); }

        public void AddToCegonkents(Cegonkent cegonkent) { base.AddObject("Cegonkents", cegonkent); }

        public void AddToDolgonkents(Dolgonkent dolgonkent) { base.AddObject("Dolgonkents", dolgonkent); }

        public void AddToNaptarElters(NaptarElter naptarElter) { base.AddObject("NaptarElters", naptarElter); }

        public void AddToAnyaGyereks(AnyaGyerek anyaGyerek) { base.AddObject("AnyaGyereks", anyaGyerek); }

        public void AddToAnyaKedvs(AnyaKedv anyaKedv) { base.AddObject("AnyaKedvs", anyaKedv); }

        public void AddToMunkVegHelies(MunkVegHely munkVegHely) { base.AddObject("MunkVegHelies", munkVegHely); }

        public void AddToTelephelies(Telephely telephely) { base.AddObject("Telephelies", telephely); }

        public void AddToTartosallas(Tartosalla tartosalla) { base.AddObject("Tartosallas", tartosalla); }

        public void AddToTamtanfs(Tamtanf tamtanf) { base.AddObject("Tamtanfs", tamtanf); }

        public void AddToBertams(Bertam bertam) { base.AddObject("Bertams", bertam); }

        public void AddToMteremts(Mteremt mteremt) { base.AddObject("Mteremts", mteremt); }

        public void AddToKoltsterits(Koltsterit koltsterit) { base.AddObject("Koltsterits", koltsterit); }

        public void AddToKapcsoltKATAs(KapcsoltKATA kapcsoltKATA) { base.AddObject("KapcsoltKATAs", kapcsoltKATA); }

        public void AddToKATAKiegies(KATAKiegy kataKiegy) { base.AddObject("KATAKiegies", kataKiegy); }

        public void AddToKATASzamlas(KATASzamla kataSzamla) { base.AddObject("KATASzamlas", kataSzamla); }

        public void AddToKATAValls(KATAVall kataVall) { base.AddObject("KATAValls", kataVall); }

        public void AddToKATANAVSzamlas(KATANAVSzamla kataNavSzamla) { base.AddObject("KATANAVSzamlas", kataNavSzamla); }

        public void AddToBcegadozs(Bcegadoz bcegadoz) { base.AddObject("Bcegadozs", bcegadoz); }

        public void AddToBcegTevSzunets(BcegTevSzunet bcegTevSzunet) { base.AddObject("BcegTevSzunets", bcegTevSzunet); }

        public void AddToNyilatk25(Nyilatk25 nyilatk25) { base.AddObject("Nyilatk25", nyilatk25); }

        public void AddToBcegs(Bceg bceg) { base.AddObject("Bcegs", bceg); }

        public void AddToDolgLetiltKorlats(DolgLetiltKorlat dolgLetiltKorlat) { base.AddObject("DolgLetiltKorlats", dolgLetiltKorlat); }

        public void AddToFeladats(Feladat feladat) { base.AddObject("Feladats", feladat); }

        public void AddToUtemezhetoes(Utemezheto utemezheto) { base.AddObject("Utemezhetoes", utemezheto); }

        public void AddToAtalanySzamlas(AtalanySzamla atalanySzamla) { base.AddObject("AtalanySzamlas", atalanySzamla); }

        public void AddToAtalanyKiegies(AtalanyKiegy atalanyKiegy) { base.AddObject("AtalanyKiegies", atalanyKiegy); }

        public void AddToSzulo30Kedv(Szulo30Kedv szulo30Kedv) { base.AddObject("Szulo30Kedv", szulo30Kedv); }

        public void AddToSzulo30Gyerek(Szulo30Gyerek szulo30Gyerek) { base.AddObject("Szulo30Gyerek", szulo30Gyerek); }

        public void AddToKoltsegHanyads(KoltsegHanyad koltsegHanyad) { base.AddObject("KoltsegHanyads", koltsegHanyad); }

        public void AddToEgyediParameter(EgyediParameter egyediParameter) { base.AddObject("EgyediParameter", egyediParameter); }

        public void AddToEgyediParametern(EgyediParametern egyediParametern) { base.AddObject("EgyediParametern", egyediParametern); }

        public void AddToNormativas(Normativa normativa) { base.AddObject("Normativas", normativa); }

        public void AddToJogviszMins(JogviszMin jogviszMin) { base.AddObject("JogviszMins", jogviszMin); }

        public void AddToAtalanyBevetels(AtalanyBevetel atalanyBevetel) { base.AddObject("AtalanyBevetels", atalanyBevetel); }

        public void AddToBeosztasNaptars(BeosztasNaptar beosztasNaptar) { base.AddObject("BeosztasNaptars", beosztasNaptar); }

        public void AddToBeosztasPotleks(BeosztasPotlek beosztasPotlek) { base.AddObject("BeosztasPotleks", beosztasPotlek); }

        public void AddToDolgAlkBeosztas(DolgAlkBeoszta dolgAlkBeoszta) { base.AddObject("DolgAlkBeosztas", dolgAlkBeoszta); }

        public void AddToBeosztas(Beoszta beoszta) { base.AddObject("Beosztas", beoszta); }

        public void AddToSzelokeszitDatumras(SzelokeszitDatumra szelokeszitDatumra) { base.AddObject("SzelokeszitDatumras", szelokeszitDatumra); }

        public void AddToAtalanyBevetelBontas(AtalanyBevetelBonta atalanyBevetelBonta) { base.AddObject("AtalanyBevetelBontas", atalanyBevetelBonta); }

        public void AddToBDevizaTips(BDevizaTip bDevizaTip) { base.AddObject("BDevizaTips", bDevizaTip); }

        public void AddToBSzfejArfolyams(BSzfejArfolyam bSzfejArfolyam) { base.AddObject("BSzfejArfolyams", bSzfejArfolyam); }

        public void AddToUJEUOras(UJEUOra ujEuOra) { base.AddObject("UJEUOras", ujEuOra); }

        public void AddToUJEUOrabers(UJEUOraber ujEuOraber) { base.AddObject("UJEUOrabers", ujEuOraber); }

        public void AddToUJEUTorzs(UJEUTorz ujEuTorz) { base.AddObject("UJEUTorzs", ujEuTorz); }

        public void AddToLakhatas(Lakhata lakhata) { base.AddObject("Lakhatas", lakhata); }

        public void AddToLakhatasBontas(LakhatasBonta lakhatasBonta) { base.AddObject("LakhatasBontas", lakhatasBonta); }

        public void AddToSzfejLakhatas(SzfejLakhata szfejLakhata) { base.AddObject("SzfejLakhatas", szfejLakhata); }

        /// <summary>
        /// Calls the stored procedure passwordmodi_ber through the model's function import. The
        /// parameter names used here must match the import exactly, since ExecuteFunction binds
        /// them by name; renaming one here or in the model breaks the call at run time, not at
        /// compile time.
        /// </summary>
        public int passwordmodi_ber(Nullable<int> userazon, string passw_old, string passw_new, ObjectParameter sikeres)
        {
            // A null userazon is still sent, as a typed parameter with no value, because the
            // function import expects every parameter by name; leaving it out would make
            // ExecuteFunction fail to match the procedure's signature. The same pattern repeats
            // for each argument below.
            var userazonParameter = userazon.HasValue ?
                new ObjectParameter("userazon", userazon) :
                new ObjectParameter("userazon", typeof(int));

            // A null string becomes a typed string parameter with a null value, so the procedure
            // receives a database null rather than an empty string; the procedure decides what a
            // missing old or new password means.
            var passw_oldParameter = passw_old != null ?
                new ObjectParameter("passw_old", passw_old) :
                new ObjectParameter("passw_old", typeof(string));

            var passw_newParameter = passw_new != null ?
                new ObjectParameter("passw_new", passw_new) :
                new ObjectParameter("passw_new", typeof(string));
    
            // The out parameter sikeres must be created by the caller with the name "sikeres" and
            // a type before the call; its Value is filled only after the procedure has run, so
            // read it after this returns, not before. The int returned by ExecuteFunction is the
            // affected-row count reported by the provider, which need not say whether the password
            // change took effect.
            return base.ExecuteFunction("passwordmodi_ber", userazonParameter, passw_oldParameter, passw_newParameter, sikeres);
        }

        /// <summary>
        /// Deletes a user through the stored procedure user_torol_ber; the context's tracked
        /// entities are not told, so any loaded user objects stay in memory after the row is gone
        /// until they are refreshed or the context is dropped.
        /// </summary>
        public int user_torol_ber(Nullable<int> userazon, ObjectParameter sikeres)
        {
            var userazonParameter = userazon.HasValue ?
                new ObjectParameter("userazon", userazon) :
                new ObjectParameter("userazon", typeof(int));
    
            // As with the password call, the outcome is reported through sikeres, which is only
            // readable after the call; the return value is the provider's row count.
            return base.ExecuteFunction("user_torol_ber", userazonParameter, sikeres);
        }

        /// <summary>
        /// Deletes a user group through usergroup_torol_ber by its csoport key; like the user
        /// deletion, this bypasses change tracking, so loaded group or rights entities are not
        /// updated here.
        /// </summary>
        public int usergroup_torol_ber(Nullable<int> csoport, ObjectParameter sikeres)
        {
            // A null csoport is passed as a typed int parameter without a value, so the procedure
            // gets a database null instead of the call failing on a missing parameter.
            var csoportParameter = csoport.HasValue ?
                new ObjectParameter("csoport", csoport) :
                new ObjectParameter("csoport", typeof(int));
    
            // The result travels back in sikeres, filled by the procedure once it completes.
            return base.ExecuteFunction("usergroup_torol_ber", csoportParameter, sikeres);
        }
    }
}
