using System;
using System.Collections.Generic;
using System.Linq;

namespace berdotnet
{
    /// <summary>
    /// The data provider members of the records: code-to-name lookups, the
    /// existence and overlap checks of the Editable*Record validations, and the readers of the XML
    /// parameter columns.
    /// </summary>
    public partial class berdataprovider
    {
        #region XML paraméterek olvasása
        /// <summary>
        /// Reads a parameter object from the XML text its *Xmlbe counterpart wrote (XmlSerializer).
        /// An empty column, or text that is not such XML, gives a new object with its defaults.
        /// </summary>
        private static T XmlbolOlvas<T>(string xml) where T : class, new()
        {
            if (string.IsNullOrWhiteSpace(xml)) return new T();
            try
            {
                System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(T));
                using (System.IO.StringReader sr = new System.IO.StringReader(xml))
                {
                    return (ser.Deserialize(sr) as T) ?? new T();
                }
            }
            catch (InvalidOperationException)
            {
                return new T();
            }
        }

        public cimtipus CimXmlbol(string xml) { return XmlbolOlvas<cimtipus>(xml); }

        public dolgegyebtipus DolgEgyedAdatXmlbol(string xml) { return XmlbolOlvas<dolgegyebtipus>(xml); }

        public dolgalkegyebtipus DolgalkEgyedAdatXmlbol(string xml) { return XmlbolOlvas<dolgalkegyebtipus>(xml); }

        public BerTamogatasParameter BertamParamXmlbol(string xml) { return XmlbolOlvas<BerTamogatasParameter>(xml); }

        public SzakkJogosAdat CegIdoszakParameterXmlbol(string xml) { return XmlbolOlvas<SzakkJogosAdat>(xml); }

        public List<EgyebValtAdat> EgyebValtParameterXmlbol(string xml) { return XmlbolOlvas<List<EgyebValtAdat>>(xml); }

        public JogcimParameter JogcimparXmlbol(string xml) { return XmlbolOlvas<JogcimParameter>(xml); }

        public kedvezmenyegyebtipus KedvezmenyEgyebAdatXmlbol(string xml) { return XmlbolOlvas<kedvezmenyegyebtipus>(xml); }

        public KexfejParameter KexfejParameterXmlbol(string xml) { return XmlbolOlvas<KexfejParameter>(xml); }

        public lakhatasadat LakhatasAdatXmlbol(string xml) { return XmlbolOlvas<lakhatasadat>(xml); }

        public LetiltParameter LetiltParameterXmlbol(string xml) { return XmlbolOlvas<LetiltParameter>(xml); }

        public megjeltipus MegjelXmlbol(string xml) { return XmlbolOlvas<megjeltipus>(xml); }

        public MunkarendParameter MunkarendParameterXmlbol(string xml) { return XmlbolOlvas<MunkarendParameter>(xml); }

        public SzepKartyaParameter SzepKartyaParamXmlbol(string xml) { return XmlbolOlvas<SzepKartyaParameter>(xml); }

        public UtalasParameter UtalasCsoportParameterXmlbol(string xml) { return XmlbolOlvas<UtalasParameter>(xml); }

        /// <summary>
        /// The SMTP settings of the general row (egyedi 0) or of the company (egyedi 1); settings
        /// not stored yet start as the given kind on port 25.
        /// </summary>
        public SmptBeallitas SmtpParameterXmlbol(string xml, int egyedi)
        {
            if (string.IsNullOrWhiteSpace(xml)) return new SmptBeallitas() { Port = 25, Egyedi = (short)egyedi };
            return XmlbolOlvas<SmptBeallitas>(xml);
        }

        /// <summary>The address on one line, the country first when it is given.</summary>
        public string CimtipusToStringOrszaggal(cimtipus cim)
        {
            string s = CimtipusToString(cim);
            if (cim == null || string.IsNullOrWhiteSpace(cim.Orszag)) return s;
            return s == "" ? cim.Orszag.Trim() : cim.Orszag.Trim() + ", " + s;
        }
        #endregion

        #region Kód - név törzsek (közös adatbázis)
        public bool AlkminExists(string kod) { return Kozos.Alkmin.Any(r => r.alkmin_kod == kod); }
        public string AlkminNev(string kod) { return Kozos.Alkmin.Where(r => r.alkmin_kod == kod).Select(r => r.alkmin_megnev).FirstOrDefault() ?? ""; }
        public string AlkminKod(string nev) { return Kozos.Alkmin.Where(r => r.alkmin_megnev == nev).Select(r => r.alkmin_kod).FirstOrDefault(); }

        public bool AlkmodExists(string kod) { return Kozos.Alkmod.Any(r => r.alk_kar == kod); }
        public string AlkmodNev(string kod) { return Kozos.Alkmod.Where(r => r.alk_kar == kod).Select(r => r.alk_megnev).FirstOrDefault() ?? ""; }
        public string AlkmodKod(string nev) { return Kozos.Alkmod.Where(r => r.alk_megnev == nev).Select(r => r.alk_kar).FirstOrDefault(); }

        /// <summary>Weekly hours must be given for the employment kind unless it is marked as having none.</summary>
        public bool AlkmodKellHetiora(string kod) { return Kozos.Alkmod.Any(r => r.alk_kar == kod && r.alk_nincshetiora == 0); }

        /// <summary>
        /// mezo chooses the code column: 0 allamkod, 1 allamkod2 (abev), 2 allamkod_oep. For an
        /// existing row (uj false) the row sajatkod itself does not count.
        /// </summary>
        public bool AllamkodExists(string kod, int mezo = 0, bool uj = true, string sajatkod = "")
        {
            IQueryable<Allamp> q = Kozos.Allamp.Where(r => uj || r.allamkod != sajatkod);
            if (mezo == 1) return q.Any(r => r.allamkod2 == kod);
            if (mezo == 2) return q.Any(r => r.allamkod_oep == kod);
            return q.Any(r => r.allamkod == kod);
        }
        public string AllamNev(string kod) { return Kozos.Allamp.Where(r => r.allamkod == kod).Select(r => r.allamnev).FirstOrDefault() ?? ""; }
        public string AllamPolgNev(string kod) { return Kozos.Allamp.Where(r => r.allamkod == kod).Select(r => r.allamnev_szov).FirstOrDefault() ?? ""; }
        /// <summary>The code of a country by its name or by its citizenship name.</summary>
        public string AllamKod(string nev) { return Kozos.Allamp.Where(r => r.allamnev == nev || r.allamnev_szov == nev).Select(r => r.allamkod).FirstOrDefault(); }
        public string AllamKodforAllamp(string nev) { return Kozos.Allamp.Where(r => r.allamnev_szov == nev).Select(r => r.allamkod).FirstOrDefault(); }

        public bool BerezExists(string megnev, bool uj, int kod) { return Kozos.Berez.Any(r => r.berez_megnev == megnev && (uj || r.berez_kod != kod)); }
        public string BerezNev(int kod) { return Kozos.Berez.Where(r => r.berez_kod == kod).Select(r => r.berez_megnev).FirstOrDefault() ?? ""; }
        public int? BerezKod(string nev) { return Kozos.Berez.Where(r => r.berez_megnev == nev).Select(r => (int?)r.berez_kod).FirstOrDefault(); }

        public bool BjogviszExists(string kod) { return Kozos.Bjogvisz.Any(r => r.bjogvisz_kod == kod); }
        public string BJogviszNev(string kod) { return Kozos.Bjogvisz.Where(r => r.bjogvisz_kod == kod).Select(r => r.bjogvisz_megnev).FirstOrDefault() ?? ""; }
        public string BjogviszKod(string nev) { return Kozos.Bjogvisz.Where(r => r.bjogvisz_megnev == nev).Select(r => r.bjogvisz_kod).FirstOrDefault(); }

        public bool BPValtExists(string nev) { return Kozos.BPValt.Any(r => r.valt_nev == nev); }

        public bool CimletExists(decimal ertek) { return Kozos.Cimlet.Any(r => r.cim_ertek == ertek); }

        public bool DoktipExists(string megnev, bool uj, int azon) { return Kozos.Doktip.Any(r => r.doktip_megnev == megnev && (uj || r.doktip_azon != azon)); }
        public string DoktipNev(int azon) { return Kozos.Doktip.Where(r => r.doktip_azon == azon).Select(r => r.doktip_megnev).FirstOrDefault() ?? ""; }

        public bool EUAzonExists(string azon) { return Kozos.EUTorzs.Any(r => r.eu_azon == azon); }
        public string EUNev(string azon) { return Kozos.EUTorzs.Where(r => r.eu_azon == azon).Select(r => r.eu_nev).FirstOrDefault() ?? ""; }
        public string EUAzon(string nev) { return Kozos.EUTorzs.Where(r => r.eu_nev == nev).Select(r => r.eu_azon).FirstOrDefault(); }
        public bool EUOraberDatumExists(string azon, DateTime tol) { return Kozos.EUOraber.Any(r => r.eu_azon == azon && r.eu_tol == tol); }

        public bool FeladParamTipusExists(string megnev, short ev, bool uj, int tip) { return Kozos.FeladParamTipus.Any(r => r.ev == ev && r.fpt_megnev == megnev && (uj || r.fpt_tip != tip)); }

        public string Feor93Nev(string kod) { return Kozos.Feor.Where(r => r.feor_kod == kod).Select(r => r.feor_megnev).FirstOrDefault() ?? ""; }
        public string Feor93Kod(string nev) { return Kozos.Feor.Where(r => r.feor_megnev == nev).Select(r => r.feor_kod).FirstOrDefault(); }
        public bool FeorExists(string kod) { return Kozos.Feor08.Any(r => r.feor_kod == kod); }
        public string FeorNev(string kod) { return Kozos.Feor08.Where(r => r.feor_kod == kod).Select(r => r.feor_megnev).FirstOrDefault() ?? ""; }
        public string FeorKod(string nev) { return Kozos.Feor08.Where(r => r.feor_megnev == nev).Select(r => r.feor_kod).FirstOrDefault(); }

        public bool FiztavTipExists(string azon) { return Kozos.FiztavTip.Any(r => r.fiztav_azon == azon); }
        public string FiztavNev(string azon) { return Kozos.FiztavTip.Where(r => r.fiztav_azon == azon).Select(r => r.fiztav_megnev).FirstOrDefault() ?? ""; }
        public string FiztavAzon(string nev) { return Kozos.FiztavTip.Where(r => r.fiztav_megnev == nev).Select(r => r.fiztav_azon).FirstOrDefault(); }

        public string IdokodNev(string kod) { return Kozos.Idokod.Where(r => r.ido_kod == kod).Select(r => r.ido_megnev).FirstOrDefault() ?? ""; }
        public string IdokodAzon(string nev) { return Kozos.Idokod.Where(r => r.ido_megnev == nev).Select(r => r.ido_kod).FirstOrDefault(); }

        public bool IskvegExists(int azon) { return Kozos.Iskveg.Any(r => r.isk_azon == azon); }
        public string IskvegNev(int azon) { return Kozos.Iskveg.Where(r => r.isk_azon == azon).Select(r => r.isk_megnev).FirstOrDefault() ?? ""; }
        public int IskvegKod(string nev) { return Kozos.Iskveg.Where(r => r.isk_megnev == nev).Select(r => r.isk_azon).FirstOrDefault(); }
        public bool Iskveg_KSHExists(int azon) { return Kozos.Iskveg_KSH.Any(r => r.isk_azon == azon); }
        public string Iskveg_KSHNev(int azon) { return Kozos.Iskveg_KSH.Where(r => r.isk_azon == azon).Select(r => r.isk_megnev).FirstOrDefault() ?? ""; }
        public int? Iskveg_KSHKod(string nev) { return Kozos.Iskveg_KSH.Where(r => r.isk_megnev == nev).Select(r => (int?)r.isk_azon).FirstOrDefault(); }

        public string JogcimNev(int ev, string kod) { return Kozos.Jogcim.Where(r => r.ev == ev && r.jogcimkod == kod).Select(r => r.jogmegnev).FirstOrDefault() ?? ""; }
        public string JogcimKod(int ev, string nev) { return Kozos.Jogcim.Where(r => r.ev == ev && r.jogmegnev == nev).Select(r => r.jogcimkod).FirstOrDefault(); }
        public bool JogcimKodExists(int ev, string kod) { return Kozos.Jogcim.Any(r => r.ev == ev && r.jogcimkod == kod); }
        /// <summary>The pay item exists in the year and belongs to the given kind (jogtip_kod), e.g. 3 the allowances.</summary>
        public bool JogcimKodExists(int ev, string kod, int jogtip) { return Kozos.Jogcim.Any(r => r.ev == ev && r.jogcimkod == kod && r.jogtip_kod == jogtip); }

        public Jogtip GetJogtip(int kod) { return Kozos.Jogtip.FirstOrDefault(r => r.jogtip_kod == kod); }
        public bool JogtipExists(string megnev, bool uj, int kod) { return Kozos.Jogtip.Any(r => r.jogtip_megnev == megnev && (uj || r.jogtip_kod != kod)); }

        public bool KexfejKodExists(string kod) { return Kozos.Bexfejs.Any(r => r.kexfejkod == kod); }
        public bool Felh_KexfejKodExists(int ev, string kod) { return Kozos.Felh_Bexfej.Any(r => r.exc_ev == ev && r.kexfejkod == kod); }

        /// <summary>Another range of the same list sheet already stands at the cell (col, row).</summary>
        public bool BexsorLetezik(int kexfejid, int range_id, short munkafuzet_id, string col, int row) { return Kozos.Bexsors.Any(r => r.kexfejid == kexfejid && r.range_id != range_id && r.munkafuzet_id == munkafuzet_id && r.range_col1 == col && r.range_row1 == row); }
        /// <summary>Another range of the same list sheet already has the name.</summary>
        public bool BexsorLetezik(int kexfejid, int range_id, short munkafuzet_id, string nev) { return Kozos.Bexsors.Any(r => r.kexfejid == kexfejid && r.range_id != range_id && r.munkafuzet_id == munkafuzet_id && r.range_name == nev); }
        public bool Felh_BexsorLetezik(int kexfejid, int range_id, short munkafuzet_id, string col, int row) { return Kozos.Felh_Bexsor.Any(r => r.kexfejid == kexfejid && r.range_id != range_id && r.munkafuzet_id == munkafuzet_id && r.range_col1 == col && r.range_row1 == row); }
        public bool Felh_BexsorLetezik(int kexfejid, int range_id, short munkafuzet_id, string nev) { return Kozos.Felh_Bexsor.Any(r => r.kexfejid == kexfejid && r.range_id != range_id && r.munkafuzet_id == munkafuzet_id && r.range_name == nev); }

        public bool KilepExists(string megnev, bool uj, int kod) { return Kozos.Kilep.Any(r => r.kilep_megnev == megnev && (uj || r.kilep_kod != kod)); }
        public string KilepNev(int kod) { return Kozos.Kilep.Where(r => r.kilep_kod == kod).Select(r => r.kilep_megnev).FirstOrDefault() ?? ""; }
        public int? KilepKod(string nev) { return Kozos.Kilep.Where(r => r.kilep_megnev == nev).Select(r => (int?)r.kilep_kod).FirstOrDefault(); }

        public bool KorkedvExists(string kod) { return Kozos.Korkedv.Any(r => r.korkedv_kod == kod); }

        public bool KozterjExists(string megnev, bool uj, int azon) { return Kozos.Kozterj.Any(r => r.kozter_megnev == megnev && (uj || r.kozter_azon != azon)); }

        public bool MunkakorExists(string kod) { return Kozos.Munkakor.Any(r => r.munkak_kod == kod); }
        public string MunkakorNev(string kod) { return Kozos.Munkakor.Where(r => r.munkak_kod == kod).Select(r => r.munkak_megnev).FirstOrDefault() ?? ""; }
        public string MunkakorKod(string nev) { return Kozos.Munkakor.Where(r => r.munkak_megnev == nev).Select(r => r.munkak_kod).FirstOrDefault(); }

        public bool NyelvExists(string megnev, bool uj, int azon) { return Kozos.Nyelv.Any(r => r.nyelv_megnev == megnev && (uj || r.nyelv_azon != azon)); }
        public string NyelvNev(int azon) { return Kozos.Nyelv.Where(r => r.nyelv_azon == azon).Select(r => r.nyelv_megnev).FirstOrDefault() ?? ""; }
        public int NyelvAzon(string nev) { return Kozos.Nyelv.Where(r => r.nyelv_megnev == nev).Select(r => r.nyelv_azon).FirstOrDefault(); }

        public bool NyugExists(int hivkod) { return Kozos.Nyug.Any(r => r.nyug_hivkod == hivkod); }
        public string NyugNev(int hivkod) { return Kozos.Nyug.Where(r => r.nyug_hivkod == hivkod).Select(r => r.nyug_nev).FirstOrDefault() ?? ""; }
        public int NyugHivkod(string nev) { return Kozos.Nyug.Where(r => r.nyug_nev == nev).Select(r => r.nyug_hivkod).FirstOrDefault(); }

        /// <summary>The name of a voluntary fund; tipus gets the fund's kind.</summary>
        public string OnkentesNev(int azon, ref short tipus)
        {
            Onkente o = Kozos.Onkentes.FirstOrDefault(r => r.onkent_azon == azon);
            if (o == null) return "";
            tipus = o.onkent_tipus;
            return o.onkent_nev;
        }

        /// <summary>The id of a voluntary fund by its name; tipus gets the fund's kind.</summary>
        public int OnkentesAzon(string nev, ref short tipus)
        {
            Onkente o = Kozos.Onkentes.FirstOrDefault(r => r.onkent_nev == nev);
            if (o == null) return 0;
            tipus = o.onkent_tipus;
            return o.onkent_azon;
        }

        public bool SzabtipExists(string azon) { return Kozos.Szabtip.Any(r => r.szabtip_azon == azon); }
        public string SzabtipNev(string azon) { return Kozos.Szabtip.Where(r => r.szabtip_azon == azon).Select(r => r.szabtip_megnev).FirstOrDefault() ?? ""; }
        public string SzabtipAzon(string nev) { return Kozos.Szabtip.Where(r => r.szabtip_megnev == nev).Select(r => r.szabtip_azon).FirstOrDefault(); }

        public bool SzakkExists(string megnev, bool uj, int azon) { return Kozos.Szakk.Any(r => r.szakk_megnev == megnev && (uj || r.szakk_azon != azon)); }
        public string SzakkNev(int azon) { return Kozos.Szakk.Where(r => r.szakk_azon == azon).Select(r => r.szakk_megnev).FirstOrDefault() ?? ""; }
        public int SzakkAzon(string nev) { return Kozos.Szakk.Where(r => r.szakk_megnev == nev).Select(r => r.szakk_azon).FirstOrDefault(); }

        public bool SzakmakodExists(string kod) { return Kozos.Szakkj08.Any(r => r.szakkj_kod == kod); }
        public string SzakmaNev(string kod) { return Kozos.Szakkj08.Where(r => r.szakkj_kod == kod).Select(r => r.szakkj_megnev).FirstOrDefault() ?? ""; }
        public string SzakmaKod(string nev) { return Kozos.Szakkj08.Where(r => r.szakkj_megnev == nev).Select(r => r.szakkj_kod).FirstOrDefault(); }
        public bool Szakmakod25Exists(string kod) { return Kozos.Szakkj25.Any(r => r.szakkj_kod == kod); }
        public string Szakma25Nev(string kod) { return Kozos.Szakkj25.Where(r => r.szakkj_kod == kod).Select(r => r.szakkj_megnev).FirstOrDefault() ?? ""; }
        public string SzakmaKod25(string nev) { return Kozos.Szakkj25.Where(r => r.szakkj_megnev == nev).Select(r => r.szakkj_kod).FirstOrDefault(); }

        public bool SzerztipExists(string megnev, bool uj, int kod) { return Kozos.Szerztip.Any(r => r.szerztip_megnev == megnev && (uj || r.szerztip_kod != kod)); }
        public string SzerztipNev(int kod) { return Kozos.Szerztip.Where(r => r.szerztip_kod == kod).Select(r => r.szerztip_megnev).FirstOrDefault() ?? ""; }
        public int SzerztipKod(string nev) { return Kozos.Szerztip.Where(r => r.szerztip_megnev == nev).Select(r => r.szerztip_kod).FirstOrDefault(); }

        public bool TeaorExists(string kod) { return Kozos.Teaor08.Any(r => r.teaor_kod == kod); }
        public string TeaorNev(string kod) { return Kozos.Teaor08.Where(r => r.teaor_kod == kod).Select(r => r.teaor_megnev).FirstOrDefault() ?? ""; }
        public string TeaorKod(string nev) { return Kozos.Teaor08.Where(r => r.teaor_megnev == nev).Select(r => r.teaor_kod).FirstOrDefault(); }
        public bool Teaor25Exists(string kod) { return Kozos.Teaor25.Any(r => r.teaor_kod == kod); }
        public string Teaor25Nev(string kod) { return Kozos.Teaor25.Where(r => r.teaor_kod == kod).Select(r => r.teaor_megnev).FirstOrDefault() ?? ""; }
        public string Teaor25Kod(string nev) { return Kozos.Teaor25.Where(r => r.teaor_megnev == nev).Select(r => r.teaor_kod).FirstOrDefault(); }

        public bool TitulusExists(string titulus) { return Kozos.Titulus.Any(r => r.titulus == titulus); }

        public bool UjEValtExists(string vnev) { return Kozos.UjEValt.Any(r => r.vnev == vnev); }
        public bool UjEValtErvDatumExists(string vnev, DateTime tol) { return Kozos.UjEValtErv.Any(r => r.vnev == vnev && r.erv_tol == tol); }

        public EgyebValt GetEgyebParForEv(int ev) { return Kozos.EgyebValt.FirstOrDefault(r => r.ev == ev); }

        /// <summary>The company has an open payroll year.</summary>
        public bool CegIdoszakExists(short ev) { return Ceg.CegIdoszaks.Any(r => r.ev == ev); }
        #endregion

        #region Kód - név törzsek (cég adatbázis)
        public bool BeosztasExists(int azon) { return Ceg.Beosztas.Any(r => r.beosztas_azon == azon); }
        public bool BeosztasExists(string nev, bool uj, int azon) { return Ceg.Beosztas.Any(r => r.beosztas_nev == nev && (uj || r.beosztas_azon != azon)); }
        public string BeosztasNev(int azon) { return Ceg.Beosztas.Where(r => r.beosztas_azon == azon).Select(r => r.beosztas_nev).FirstOrDefault() ?? ""; }

        public bool CegOnkentExists(int azon) { return Ceg.Cegonkents.Any(r => r.onkent_azon == azon); }

        public bool DevrovNevExists(string devrovnev) { return Ceg.BDevizaTips.Any(r => r.devrovnev == devrovnev); }

        public bool MunkszExists(string kod) { return Ceg.Munkszs.Any(r => r.munkaszam == kod); }
        public string MunkszNev(string kod) { return Ceg.Munkszs.Where(r => r.munkaszam == kod).Select(r => r.munksz_megnev).FirstOrDefault() ?? ""; }
        public string MunkszKod(string nev) { return Ceg.Munkszs.Where(r => r.munksz_megnev == nev).Select(r => r.munkaszam).FirstOrDefault(); }

        public string SzervNev(int kod) { return Ceg.Szervs.Where(r => r.szerv_kod == kod).Select(r => r.szerv_megnev).FirstOrDefault() ?? ""; }
        public int? SzervKod(string nev) { return Ceg.Szervs.Where(r => r.szerv_megnev == nev).Select(r => (int?)r.szerv_kod).FirstOrDefault(); }

        public bool TelephelyExists(int id) { return Ceg.Telephelies.Any(r => r.telephely_id == id); }
        public string TelephelyNev(int id) { return Ceg.Telephelies.Where(r => r.telephely_id == id).Select(r => r.telephely_nev).FirstOrDefault() ?? ""; }
        public int TelephelyId(string nev) { return Ceg.Telephelies.Where(r => r.telephely_nev == nev).Select(r => r.telephely_id).FirstOrDefault(); }

        public bool UcsopExists(int kod) { return Ceg.Utalascsops.Any(r => r.ucsopkod == kod); }
        public bool UcsopNevExists(string nev) { return Ceg.Utalascsops.Any(r => r.ucsopnev == nev); }
        public string UcsopNev(int kod) { return Ceg.Utalascsops.Where(r => r.ucsopkod == kod).Select(r => r.ucsopnev).FirstOrDefault() ?? ""; }
        public int? UcsopKod(string nev) { return Ceg.Utalascsops.Where(r => r.ucsopnev == nev).Select(r => (int?)r.ucsopkod).FirstOrDefault(); }

        public string UJEUNev(int azon) { return Ceg.UJEUTorzs.Where(r => r.ujeu_azon == azon).Select(r => r.eu_nev).FirstOrDefault() ?? ""; }
        public bool UjEUOraberDatumExists(int azon, DateTime tol) { return Ceg.UJEUOrabers.Any(r => r.ujeu_azon == azon && r.eu_tol == tol); }

        /// <summary>KATA-taxed company on the date: the taxation row in force then is of kind 1.</summary>
        public bool KatasCeg(DateTime datum)
        {
            Bcegadoz adoz = Ceg.Bcegadozs.Where(r => r.adoz_tol == null || r.adoz_tol <= datum).OrderByDescending(r => r.adoz_tol).FirstOrDefault();
            return adoz != null && adoz.adoz_tipus == 1;
        }

        public bool AdoszamExists(string adoszam) { return Ceg.KATAValls.Any(r => r.vall_adoszam == adoszam); }
        #endregion

        #region Dolgozó és alkalmazás adatai
        public bool LetezoAdoazon(string adoszam, int dolg_kod) { return Ceg.Dolgozoes.Any(r => r.adoszam == adoszam && r.dolg_kod != dolg_kod); }
        public bool LetezoTorzsszam(string torzsszam, int dolg_kod) { return Ceg.Dolgozoes.Any(r => r.torzsszam == torzsszam && r.dolg_kod != dolg_kod); }
        public string GetNyugTorzsSzamForDolg(int dolg_kod) { return Ceg.Dolgozoes.Where(r => r.dolg_kod == dolg_kod).Select(r => r.nytorzsszam).FirstOrDefault() ?? ""; }

        /// <summary>The status a new pension period starts with: that of the employee's latest period.</summary>
        public short? GetUjkodErtek(int dolg_kod)
        {
            return Ceg.Dolgnyugs.Where(r => r.dolg_kod == dolg_kod).OrderByDescending(r => r.dny_naptol).Select(r => r.dny_statusz).FirstOrDefault();
        }

        public string HozzatNev(int hozzat_azon)
        {
            Hozzat h = Ceg.Hozzats.FirstOrDefault(r => r.hozzat_azon == hozzat_azon);
            return h == null ? "" : string.Join(" ", new[] { h.hozzat_vezeteknev, h.hozzat_utonev1, h.hozzat_utonev2 }.Where(s => !string.IsNullOrWhiteSpace(s)).Select(s => s.Trim()));
        }

        /// <summary>The dependant's name with the birth date, as the family allowance lists show the children.</summary>
        public string HozzatNevForCskedv(int hozzat_azon)
        {
            Hozzat h = Ceg.Hozzats.FirstOrDefault(r => r.hozzat_azon == hozzat_azon);
            if (h == null) return "";
            string nev = HozzatNev(hozzat_azon);
            return h.hozzat_szuldat == null ? nev : nev + " (" + h.hozzat_szuldat.Value.ToString("yyyy.MM.dd") + ")";
        }

        public bool LetezoBnyilatkKezddat(int dolg_kod, DateTime kezddat) { return Ceg.bnyilatks.Any(r => r.dolg_kod == dolg_kod && r.nyilatk_kezddat == kezddat); }
        public bool DolgBesznyelvExists(int dolg_kod, int nyelv_azon) { return Ceg.Besznyelvs.Any(r => r.dolg_kod == dolg_kod && r.nyelv_azon == nyelv_azon); }
        public bool DolgIskVegExists(int dolg_kod, DateTime erv_kezd) { return Ceg.DolgIskVeg.Any(r => r.dolg_kod == dolg_kod && r.erv_kezd == erv_kezd); }
        public bool AnyaGyerekExists(int dolg_kod, int anyakedv_azon, int hozzat_azon) { return Ceg.AnyaGyereks.Any(r => r.dolg_kod == dolg_kod && r.anyakedv_azon == anyakedv_azon && r.hozzat_azon == hozzat_azon); }

        public int GetAlkKapcsForDolgAlk(int dolg_alk_id) { return Ceg.Dolgalks.Where(r => r.dolg_alk_id == dolg_alk_id).Select(r => r.alk_kapcs).FirstOrDefault(); }
        public string GetAlkKarForDolgAlk(int dolg_alk_id) { return Ceg.Dolgalks.Where(r => r.dolg_alk_id == dolg_alk_id).Select(r => r.alk_azon).FirstOrDefault() ?? ""; }

        /// <summary>The employment as text: its kind and its period, e.g. "Munkaviszony 2020.01.01-".</summary>
        public string GetDolgAlkNev(int dolg_alk_id)
        {
            Dolgalk d = Ceg.Dolgalks.FirstOrDefault(r => r.dolg_alk_id == dolg_alk_id);
            if (d == null) return "";
            return AlkmodNev(d.alk_azon) + " " + (d.dolg_alk_belep == null ? "" : d.dolg_alk_belep.Value.ToString("yyyy.MM.dd")) + "-" + (d.dolg_alk_kilep == null ? "" : d.dolg_alk_kilep.Value.ToString("yyyy.MM.dd"));
        }

        /// <summary>
        /// The employment that this one continues: of those linked by alk_kapcs (0 links none) the
        /// last one that started before it.
        /// </summary>
        public Dolgalk DolgAlkElozo(int dolg_alk_id, int alk_kapcs)
        {
            if (alk_kapcs == 0) return null;
            Dolgalk sajat = Ceg.Dolgalks.FirstOrDefault(r => r.dolg_alk_id == dolg_alk_id);
            IQueryable<Dolgalk> q = Ceg.Dolgalks.Where(r => r.alk_kapcs == alk_kapcs && r.dolg_alk_id != dolg_alk_id);
            if (sajat != null && sajat.dolg_alk_belep != null)
            {
                DateTime belep = sajat.dolg_alk_belep.Value;
                q = q.Where(r => r.dolg_alk_belep == null || r.dolg_alk_belep < belep);
            }
            return q.OrderByDescending(r => r.dolg_alk_belep).ThenByDescending(r => r.dolg_alk_id).FirstOrDefault();
        }

        /// <summary>The first entry date of the linked employments.</summary>
        public DateTime GetElsoBelepForAlkKapcs(int alk_kapcs)
        {
            return Ceg.Dolgalks.Where(r => r.alk_kapcs == alk_kapcs && r.dolg_alk_belep != null).Select(r => r.dolg_alk_belep).Min() ?? DateTime.MinValue;
        }

        /// <summary>The linked employment in force on the date (the latest one begun by then).</summary>
        private Dolgalk DolgalkAlkkapcsDatumra(int alk_kapcs, DateTime datum)
        {
            return Ceg.Dolgalks.Where(r => r.alk_kapcs == alk_kapcs && (r.dolg_alk_belep == null || r.dolg_alk_belep <= datum))
                .OrderByDescending(r => r.dolg_alk_belep).FirstOrDefault();
        }

        /// <summary>Weekly hours of the linked employment on the date, 0 when none is known.</summary>
        public int GetHetiOraForAlkkapcs(int alk_kapcs, DateTime datum)
        {
            Dolgalk d = DolgalkAlkkapcsDatumra(alk_kapcs, datum);
            return d == null ? 0 : (d.dolg_alk_ora ?? 0);
        }

        /// <summary>The base wage of the kind (tipus 0 monthly, 1 hourly) in force on the date; 0 when there is none.</summary>
        private decimal BesberAlkkapcsDatumra(int alk_kapcs, DateTime datum, short tipus)
        {
            Dolgalk d = DolgalkAlkkapcsDatumra(alk_kapcs, datum);
            if (d == null) return 0;
            Besber b = Ceg.Besbers.Where(r => r.dolg_alk_id == d.dolg_alk_id && r.kezd_dat <= datum).OrderByDescending(r => r.kezd_dat).FirstOrDefault();
            return b != null && b.tipus == tipus ? (b.ber ?? 0) : 0;
        }

        public decimal GetHaviberForAlkkapcs(int alk_kapcs, DateTime datum) { return BesberAlkkapcsDatumra(alk_kapcs, datum, 0); }
        public decimal GetOraberForAlkkapcs(int alk_kapcs, DateTime datum) { return BesberAlkkapcsDatumra(alk_kapcs, datum, 1); }

        public bool BesberExists(int dolg_alk_id, DateTime kezd_dat) { return Ceg.Besbers.Any(r => r.dolg_alk_id == dolg_alk_id && r.kezd_dat == kezd_dat); }
        public bool DolgALkMunkakorExists(int dolg_alk_id, DateTime kezd_dat) { return Ceg.DolgAlkMunkakor.Any(r => r.dolg_alk_id == dolg_alk_id && r.kezd_dat == kezd_dat); }
        public bool DolgAlkSzerzExists(int dolg_alk_id, int szerztip_kod, DateTime datum) { return Ceg.Szerzs.Any(r => r.dolg_alk_id == dolg_alk_id && r.szerztip_kod == szerztip_kod && r.szerz_datum == datum); }
        public bool JogviszMinExists(int dolg_alk_id, DateTime erv_kezd) { return Ceg.JogviszMins.Any(r => r.dolg_alk_id == dolg_alk_id && r.erv_kezd == erv_kezd); }
        public bool KoltsegHanyadExists(int dolg_alk_id, DateTime erv_kezd) { return Ceg.KoltsegHanyads.Any(r => r.dolg_alk_id == dolg_alk_id && r.erv_kezd == erv_kezd); }
        public bool MunkVegHelyExists(int dolg_alk_id, DateTime erv_kezd) { return Ceg.MunkVegHelies.Any(r => r.dolg_alk_id == dolg_alk_id && r.erv_kezd == erv_kezd); }
        public bool NormativaExists(int dolg_alk_id, DateTime kezd_dat) { return Ceg.Normativas.Any(r => r.dolg_alk_id == dolg_alk_id && r.kezd_dat == kezd_dat); }
        public bool VanHozottDolgAlkhoz(int dolg_alk_id) { return Ceg.Hozotts.Any(r => r.dolg_alk_id == dolg_alk_id); }

        /// <summary>The lowest legal relationship code of the employment valid on the date (started by then).</summary>
        public string JogviszMinBjogviszKod(int dolg_alk_id, DateTime datum)
        {
            return Ceg.JogviszMins.Where(r => r.dolg_alk_id == dolg_alk_id && r.erv_kezd <= datum).Select(r => r.jogvisz_bjogvisz_kod).Min() ?? "";
        }

        public bool DolgMfelbElokeszExists(int dolg_alk_id, string m_kod) { return Ceg.MfelbElokeszs.Any(r => r.dolg_alk_id == dolg_alk_id && r.m_kod == m_kod); }
        public bool DolgMfelbSzamfejtExists(int dolg_alk_id, string m_kod, DateTime fej_datum) { return Ceg.Mfelbs.Any(r => r.dolg_alk_id == dolg_alk_id && r.m_kod == m_kod && r.fej_datum == fej_datum); }

        /// <summary>The share (percent) of the employment not yet split to job numbers in the preparation.</summary>
        public decimal DolgMfelbElokeszFennMaradoSzazalek(int dolg_alk_id)
        {
            return 100 - (Ceg.MfelbElokeszs.Where(r => r.dolg_alk_id == dolg_alk_id).Sum(r => r.felbont_szaz) ?? 0);
        }

        /// <summary>The share (percent) of the pay run not yet split to job numbers.</summary>
        public decimal DolgMfelbFennMaradoSzazalek(int dolg_alk_id, DateTime fej_datum)
        {
            return 100 - (Ceg.Mfelbs.Where(r => r.dolg_alk_id == dolg_alk_id && r.fej_datum == fej_datum).Sum(r => r.felbont_szaz) ?? 0);
        }

        public DolgLetilt GetDolgLetilt(int dletilt_azon) { return Ceg.DolgLetilts.FirstOrDefault(r => r.dletilt_azon == dletilt_azon); }
        public DolgLetiltFelbont GetDolgLetiltFelbont(int dlfelbont_azon) { return Ceg.DolgLetiltFelbonts.FirstOrDefault(r => r.dlfelbont_azon == dlfelbont_azon); }
        public Lakhata GetLakhatas(int lakhatas_azon) { return Ceg.Lakhatas.FirstOrDefault(r => r.lakhatas_azon == lakhatas_azon); }

        public bool LakhatasBontasLetezik(int dolg_kod, int dolg_alk_id, int lakhatas_azon, short ev) { return Ceg.LakhatasBontas.Any(r => r.dolg_kod == dolg_kod && r.dolg_alk_id == dolg_alk_id && r.lakhatas_azon == lakhatas_azon && r.ev == ev); }

        /// <summary>The housing support split of the year is used: a pay run of the year carries the support.</summary>
        public bool LakhatasBontasHasznalt(int lakhatas_azon, int dolg_alk_id, short ev)
        {
            DateTime kezd = new DateTime(ev, 1, 1), veg = kezd.AddYears(1);
            return Ceg.SzfejLakhatas.Any(r => r.lakhatas_azon == lakhatas_azon && r.dolg_alk_id == dolg_alk_id && r.fej_datum >= kezd && r.fej_datum < veg);
        }

        public List<Idopotlek> GetIdopotlekForDolgAlkDatum(int dolg_alk_id, DateTime datum) { return Ceg.Idopotleks.Where(r => r.dolg_alk_id == dolg_alk_id && r.datum == datum).ToList(); }
        public List<BeosztasPotlek> GetBeosztasPotlekForBeoasztDatum(int beosztas_azon, DateTime datum) { return Ceg.BeosztasPotleks.Where(r => r.beosztas_azon == beosztas_azon && r.datum == datum).ToList(); }

        /// <summary>Hours worked abroad are recorded for the employment on the day.</summary>
        public bool EUOraLetezik(int dolg_alk_id, DateTime datum)
        {
            return Ceg.EUOras.Any(r => r.dolg_alk_id == dolg_alk_id && r.eu_datum == datum) || Ceg.UJEUOras.Any(r => r.dolg_alk_id == dolg_alk_id && r.eu_datum == datum);
        }
        #endregion

        #region Időszakok átfedése (a rekord saját azonosítója nem számít)
        public bool AdokedvIntben(int dolg_kod, int azon, DateTime d) { return Ceg.Adokedvs.Any(r => r.dolg_kod == dolg_kod && r.adokedv_azon != azon && r.akedv_tol <= d && (r.akedv_ig == null || r.akedv_ig >= d)); }
        public bool AnyakedvIntben(int dolg_kod, int azon, DateTime d) { return Ceg.AnyaKedvs.Any(r => r.dolg_kod == dolg_kod && r.anyakedv_azon != azon && r.akedv_tol <= d && (r.akedv_ig == null || r.akedv_ig >= d)); }
        public bool BcegTevSzunetIntben(int azon, DateTime d) { return Ceg.BcegTevSzunets.Any(r => r.szunet_azon != azon && r.szunet_tol <= d && (r.szunet_ig == null || r.szunet_ig >= d)); }
        public bool BertamIntben(int dolg_alk_id, int btam_id, DateTime d) { return Ceg.Bertams.Any(r => r.dolg_alk_id == dolg_alk_id && r.btam_id != btam_id && r.btam_naptol <= d && (r.btam_napig == null || r.btam_napig >= d)); }
        public bool DolgalkBeosztasIntben(int dolg_alk_id, int azon, DateTime d) { return Ceg.DolgAlkBeosztas.Any(r => r.dolg_alk_id == dolg_alk_id && r.da_beoszt_azon != azon && r.datumtol <= d && (r.datumig == null || r.datumig >= d)); }
        public bool DolgLetiltKorlatIntben(int dolg_kod, int dletilt_azon, int azon, DateTime d) { return Ceg.DolgLetiltKorlats.Any(r => r.dolg_kod == dolg_kod && r.dletilt_azon == dletilt_azon && r.dlkorlat_azon != azon && r.dlkorlat_kezd <= d && (r.dlkorlat_veg == null || r.dlkorlat_veg >= d)); }
        public bool GyedIdoinIntben(int dolg_kod, int azon, DateTime d) { return Ceg.GyedIdoes.Any(r => r.dolg_kod == dolg_kod && r.gyed_azon != azon && r.gyed_tol <= d && (r.gyed_ig == null || r.gyed_ig >= d)); }
        public bool HazkedvIntben(int dolg_kod, int azon, DateTime d) { return Ceg.Hazkedvs.Any(r => r.dolg_kod == dolg_kod && r.hkedv_azon != azon && r.hkedv_tol <= d && (r.hkedv_ig == null || r.hkedv_ig >= d)); }
        public bool KapcsoltKataIntben(int vall_id, int kapcs_id, DateTime d) { return Ceg.KapcsoltKATAs.Any(r => r.vall_id == vall_id && r.kapcs_id != kapcs_id && r.kapcs_tol <= d && (r.kapcs_ig == null || r.kapcs_ig >= d)); }
        public bool KedvezIntben(int dolg_kod, int azon, DateTime d) { return Ceg.Kedvezs.Any(r => r.dolg_kod == dolg_kod && r.kedvez_azon != azon && r.kedvez_kezddat <= d && (r.kedvez_vegdat == null || r.kedvez_vegdat >= d)); }
        public bool KoltsteritIntben(int dolg_alk_id, int azon, DateTime d) { return Ceg.Koltsterits.Any(r => r.dolg_alk_id == dolg_alk_id && r.kolts_azon != azon && r.kezd_dat <= d && (r.veg_dat == null || r.veg_dat >= d)); }
        public bool MteremtIntben(int dolg_alk_id, int mt_id, DateTime d) { return Ceg.Mteremts.Any(r => r.dolg_alk_id == dolg_alk_id && r.mt_id != mt_id && r.mt_naptol <= d && (r.mt_ig6 == null || r.mt_ig6 >= d)); }
        public bool Nyilatk25Intben(int dolg_kod, int azon, DateTime d) { return Ceg.Nyilatk25.Any(r => r.dolg_kod == dolg_kod && r.nyilatk_azon != azon && r.nyilatk_torolt == null && r.nyilatk_tol <= d && (r.nyilatk_ig == null || r.nyilatk_ig >= d)); }

        /// <summary>The start date of a new period falls into a stored severe disability period of the employee.</summary>
        public bool SulyosFogyIntben(int dolg_kod, DateTime tol) { return Ceg.SulyosFogies.Any(r => r.dolg_kod == dolg_kod && r.sfogy_tol <= tol && (r.sfogy_ig == null || r.sfogy_ig >= tol)); }

        /// <summary>The period tol..ig overlaps another severe disability period of the employee (the one starting on tol is its own).</summary>
        public bool SulyosFogyIntben(int dolg_kod, DateTime tol, DateTime ig) { return Ceg.SulyosFogies.Any(r => r.dolg_kod == dolg_kod && r.sfogy_tol != tol && r.sfogy_tol <= ig && (r.sfogy_ig == null || r.sfogy_ig >= tol)); }

        /// <summary>The date falls into the accounting period of another monthly (fej_szamfejt 0) pay run of the employment.</summary>
        public bool DatumElszamolasiIdoszakban(int dolg_alk_id, DateTime d) { return Ceg.Szfejs.Any(r => r.dolg_alk_id == dolg_alk_id && r.fej_szamfejt == 0 && r.elsz_kezd <= d && r.elsz_veg >= d); }

        /// <summary>The date falls into the accounting period of another quarterly (fej_szamfejt 4) pay run of the employment.</summary>
        public bool DatumNegyedevesElszamolasiIdoszakban(int dolg_alk_id, DateTime d) { return Ceg.Szfejs.Any(r => r.dolg_alk_id == dolg_alk_id && r.fej_szamfejt == 4 && r.elsz_kezd <= d && r.elsz_veg >= d); }
        #endregion

        #region Munkaidőkeret
        public bool DatumMasikIdokeretbeEsik(int keretazon, DateTime d) { return Ceg.Idokerets.Any(r => r.keretazon != keretazon && r.keretkezd <= d && r.keretveg >= d); }
        public bool DatumMasikDolgalkIdokeretbeEsik(int dolg_alk_id, int daidokeretid, DateTime d) { return Ceg.DaIdokerets.Any(r => r.dolg_alk_id == dolg_alk_id && r.daidokeretid != daidokeretid && r.keretkezd <= d && (r.keretveg == null || r.keretveg >= d)); }

        /// <summary>The start offered for a new time frame of the employment: the day after its last closed frame.</summary>
        public DateTime? FelajanlottDolgalkKeretKezdet(int dolg_alk_id)
        {
            DateTime? veg = Ceg.DaIdokerets.Where(r => r.dolg_alk_id == dolg_alk_id).OrderByDescending(r => r.keretkezd).Select(r => r.keretveg).FirstOrDefault();
            return veg == null ? (DateTime?)null : veg.Value.AddDays(1);
        }

        /// <summary>An employee's time frame starts on the entry date or on the start of one of the company's time frames.</summary>
        public bool ValaszthatoDolgalkKeretKezdet(int dolg_alk_id, DateTime d)
        {
            return Ceg.Dolgalks.Any(r => r.dolg_alk_id == dolg_alk_id && r.dolg_alk_belep == d) || Ceg.Idokerets.Any(r => r.keretkezd == d);
        }

        /// <summary>An employee's time frame ends on the exit date or on the end of one of the company's time frames.</summary>
        public bool ValaszthatoDolgalkKeretVeg(int dolg_alk_id, DateTime d)
        {
            return Ceg.Dolgalks.Any(r => r.dolg_alk_id == dolg_alk_id && r.dolg_alk_kilep == d) || Ceg.Idokerets.Any(r => r.keretveg == d);
        }
        #endregion

        #region Naptár
        /// <summary>
        /// The day types of the social security calendar from kezd to veg: the company's own entry
        /// first, then the statutory calendar, else Saturday and Sunday are rest days (0 workday,
        /// 1 rest day, 2 public holiday).
        /// </summary>
        private Dictionary<DateTime, short> TbNaptar(DateTime kezd, DateTime veg)
        {
            kezd = kezd.Date; veg = veg.Date;
            Dictionary<DateTime, short> torvenyes = Kozos.Naptar.Where(n => n.datum >= kezd && n.datum <= veg).ToList().ToDictionary(n => n.datum.Date, n => n.naptipus);
            Dictionary<DateTime, short> elter = Ceg.NaptarElters.Where(n => n.datum >= kezd && n.datum <= veg).ToList().ToDictionary(n => n.datum.Date, n => n.naptipus);
            Dictionary<DateTime, short> napok = new Dictionary<DateTime, short>();
            for (DateTime d = kezd; d <= veg; d = d.AddDays(1))
            {
                short t;
                if (!elter.TryGetValue(d, out t) && !torvenyes.TryGetValue(d, out t))
                    t = (short)(d.DayOfWeek == DayOfWeek.Saturday || d.DayOfWeek == DayOfWeek.Sunday ? NaptipusClass.Pihenonap : NaptipusClass.Munkanap);
                napok[d] = t;
            }
            return napok;
        }

        public short TbNaptarNapTipus(DateTime datum) { return TbNaptar(datum, datum)[datum.Date]; }

        public int NaptarGetMunkanapokSzama(DateTime kezd, DateTime veg) { return TbNaptar(kezd, veg).Count(n => n.Value == (short)NaptipusClass.Munkanap); }

        public int NaptarGetMunkanapokSzama(int ev, int honap)
        {
            DateTime kezd = new DateTime(ev, honap, 1);
            return NaptarGetMunkanapokSzama(kezd, kezd.AddMonths(1).AddDays(-1));
        }

        /// <summary>Public holidays that fall on a weekday (Monday to Friday).</summary>
        public int NaptarGetHetkoznapiUnnepSzama(DateTime kezd, DateTime veg)
        {
            return TbNaptar(kezd, veg).Count(n => n.Value == (short)NaptipusClass.Unnep && n.Key.DayOfWeek != DayOfWeek.Saturday && n.Key.DayOfWeek != DayOfWeek.Sunday);
        }
        #endregion

        #region Számlák kiegyenlítése
        /// <summary>The gross already settled on the invoice by its other settlements (kiegy_id 0: all of them).</summary>
        public decimal AtalanySzamlaEddigKiegyBrutto(int szamla_id, int kiegy_id) { return Ceg.AtalanyKiegies.Where(r => r.szamla_id == szamla_id && r.kiegy_id != kiegy_id).Sum(r => (decimal?)r.kiegy_brutto) ?? 0; }
        public decimal AtalanySzamlaEddigKiegyNetto(int szamla_id, int kiegy_id) { return Ceg.AtalanyKiegies.Where(r => r.szamla_id == szamla_id && r.kiegy_id != kiegy_id).Sum(r => (decimal?)r.kiegy_netto) ?? 0; }
        public decimal KataSzamlaEddigKiegyBrutto(int szamla_id, int kiegy_id) { return Ceg.KATAKiegies.Where(r => r.szamla_id == szamla_id && r.kiegy_id != kiegy_id).Sum(r => (decimal?)r.kiegy_brutto) ?? 0; }
        public decimal KataSzamlaEddigKiegyNetto(int szamla_id, int kiegy_id) { return Ceg.KATAKiegies.Where(r => r.szamla_id == szamla_id && r.kiegy_id != kiegy_id).Sum(r => (decimal?)r.kiegy_netto) ?? 0; }
        #endregion

        #region Egyszerűsített foglalkoztatás
        /// <summary>
        /// Days of simplified employment (not deleted) of the employee's other employments in the
        /// year, and of this employment outside the month: the month's own days are on the screen.
        /// </summary>
        public double CountEfoglalkTobbiEvben(int dolg_kod, int dolg_alk_id, int ev, int honap)
        {
            DateTime evkezd = new DateTime(ev, 1, 1), evveg = evkezd.AddYears(1);
            DateTime hokezd = new DateTime(ev, honap, 1), hoveg = hokezd.AddMonths(1);
            List<int> alkok = Ceg.Dolgalks.Where(r => r.dolg_kod == dolg_kod).Select(r => r.dolg_alk_id).ToList();
            return Ceg.Efoglalks.Count(r => alkok.Contains(r.dolg_alk_id) && r.ef_torolt == 0 && r.ef_tol >= evkezd && r.ef_tol < evveg
                && !(r.dolg_alk_id == dolg_alk_id && r.ef_tol >= hokezd && r.ef_tol < hoveg));
        }

        /// <summary>Days of simplified employment (not deleted) of the employee's other employments in the month.</summary>
        public double CountEfoglalkTobbiHoban(int dolg_kod, int dolg_alk_id, int ev, int honap)
        {
            DateTime hokezd = new DateTime(ev, honap, 1), hoveg = hokezd.AddMonths(1);
            List<int> alkok = Ceg.Dolgalks.Where(r => r.dolg_kod == dolg_kod && r.dolg_alk_id != dolg_alk_id).Select(r => r.dolg_alk_id).ToList();
            return Ceg.Efoglalks.Count(r => alkok.Contains(r.dolg_alk_id) && r.ef_torolt == 0 && r.ef_tol >= hokezd && r.ef_tol < hoveg);
        }

        /// <summary>
        /// The daily public charge of simplified employment by its kind (03 agricultural and 05
        /// tourist seasonal work, 06 casual work, 07 film extra) on the date: from 2017 0.5%, 1%
        /// and 3% of the minimum wage (the parameter value MB in force on the date, before 2021 the year's value)
        /// rounded to 5 forints, before that or without a stored MB 500, 1000 and 1000 forints. An unknown kind
        /// has no charge.
        /// </summary>
        public decimal EgyszerusitettFoglalkoztatásKozteherSzamol(string jelleg, DateTime datum)
        {
            decimal szazalek, regi;
            switch ((jelleg ?? "").Trim())
            {
                case "03":
                case "05": szazalek = 0.5m; regi = 500; break;
                case "06": szazalek = 1m; regi = 1000; break;
                case "07": szazalek = 3m; regi = 1000; break;
                default: return 0;
            }
            decimal minber = datum.Year < 2017 ? 0 : (decimal)Minimalber(datum);
            if (minber == 0) return regi;
            decimal kozteher = minber * szazalek / 100;
            return Math.Round(kozteher / 5, 0, MidpointRounding.AwayFromZero) * 5;
        }
        #endregion

        #region Pótszabadságok
        /// <summary>
        /// The days of extra leave for the year: the full number, or with aranyos the part that
        /// falls on the employment's days in the year (rounded half up).
        /// </summary>
        private short SzabadsagArany(int dolg_alk_id, short ev, int nap, bool aranyos)
        {
            if (nap == 0 || !aranyos) return (short)nap;
            DateTime evkezd = new DateTime(ev, 1, 1), evveg = new DateTime(ev, 12, 31);
            Dolgalk d = Ceg.Dolgalks.FirstOrDefault(r => r.dolg_alk_id == dolg_alk_id);
            if (d == null) return (short)nap;
            DateTime kezd = d.dolg_alk_belep != null && d.dolg_alk_belep.Value > evkezd ? d.dolg_alk_belep.Value.Date : evkezd;
            DateTime veg = d.dolg_alk_kilep != null && d.dolg_alk_kilep.Value < evveg ? d.dolg_alk_kilep.Value.Date : evveg;
            if (veg < kezd) return 0;
            double arany = ((veg - kezd).TotalDays + 1) / ((evveg - evkezd).TotalDays + 1);
            return (short)Math.Round(nap * arany, 0, MidpointRounding.AwayFromZero);
        }

        private int DolgKodForDolgAlk(int dolg_alk_id) { return Ceg.Dolgalks.Where(r => r.dolg_alk_id == dolg_alk_id).Select(r => r.dolg_kod).FirstOrDefault(); }

        /// <summary>Leave for the children (Mt. 118. §): 2 days for one child, 4 for two, 7 for more, for the children whose leave period touches the year.</summary>
        public short GyerekSzabadsagNapSzamol(int dolg_alk_id, short ev, bool aranyos)
        {
            int dolg_kod = DolgKodForDolgAlk(dolg_alk_id);
            DateTime evkezd = new DateTime(ev, 1, 1), evveg = new DateTime(ev, 12, 31);
            int gyerek = Ceg.Hozzats.Count(h => h.dolg_kod == dolg_kod && h.hozzat_gyszabi_tol != null && h.hozzat_gyszabi_tol <= evveg && (h.hozzat_gyszabi_ig == null || h.hozzat_gyszabi_ig >= evkezd));
            int nap = gyerek == 0 ? 0 : gyerek == 1 ? 2 : gyerek == 2 ? 4 : 7;
            return SzabadsagArany(dolg_alk_id, ev, nap, aranyos);
        }

        /// <summary>Extra leave of 2 days for each disabled child (Mt. 118. § (2)) whose period touches the year.</summary>
        public short FogyatekosGyerekSzabadsagNapSzamol(int dolg_alk_id, short ev, bool aranyos)
        {
            int dolg_kod = DolgKodForDolgAlk(dolg_alk_id);
            DateTime evkezd = new DateTime(ev, 1, 1), evveg = new DateTime(ev, 12, 31);
            int gyerek = Ceg.Hozzats.Count(h => h.dolg_kod == dolg_kod && h.hozzat_fogyszab_tol != null && h.hozzat_fogyszab_tol <= evveg && (h.hozzat_fogyszab_ig == null || h.hozzat_fogyszab_ig >= evkezd));
            return SzabadsagArany(dolg_alk_id, ev, 2 * gyerek, aranyos);
        }

        /// <summary>5 days for health impairment (Mt. 120. §) when a severe disability period with extra leave touches the year.</summary>
        public short EgeszsegkarosodasSzabadsagNapSzamol(int dolg_alk_id, short ev, bool aranyos)
        {
            int dolg_kod = DolgKodForDolgAlk(dolg_alk_id);
            DateTime evkezd = new DateTime(ev, 1, 1), evveg = new DateTime(ev, 12, 31);
            bool van = Ceg.SulyosFogies.Any(s => s.dolg_kod == dolg_kod && s.potszab_jar == 1 && s.sfogy_tol <= evveg && (s.sfogy_ig == null || s.sfogy_ig >= evkezd));
            return SzabadsagArany(dolg_alk_id, ev, van ? 5 : 0, aranyos);
        }

        /// <summary>5 days for work at a hazardous place (Mt. 120. §) when such a place of work is in force in the year.</summary>
        public short VeszelyesMunkahelySzabadsagNapSzamol(int dolg_alk_id, short ev, bool aranyos)
        {
            DateTime evkezd = new DateTime(ev, 1, 1), evveg = new DateTime(ev, 12, 31);
            List<MunkVegHely> helyek = Ceg.MunkVegHelies.Where(m => m.dolg_alk_id == dolg_alk_id && m.erv_kezd <= evveg).OrderBy(m => m.erv_kezd).ToList();
            // A place is in force from its start to the start of the next one.
            bool van = helyek.Where((m, i) => m.veszelyes == 1 && (i == helyek.Count - 1 || helyek[i + 1].erv_kezd > evkezd)).Any();
            return SzabadsagArany(dolg_alk_id, ev, van ? 5 : 0, aranyos);
        }

        /// <summary>5 days for a young worker (Mt. 120. §), the last time in the year the employee turns 18.</summary>
        public short FiatalMunkavallaloNapSzamol(int dolg_alk_id, short ev, bool aranyos)
        {
            int dolg_kod = DolgKodForDolgAlk(dolg_alk_id);
            DateTime? szuldat = Ceg.Dolgozoes.Where(r => r.dolg_kod == dolg_kod).Select(r => r.szuldat).FirstOrDefault();
            bool fiatal = szuldat != null && ev - szuldat.Value.Year <= 18;
            return SzabadsagArany(dolg_alk_id, ev, fiatal ? 5 : 0, aranyos);
        }
        #endregion
    }
}
