/*
 * Exposes, as static read-only properties of prgvar, the shared code lists that combo boxes and
 * filters bind to, plus one configuration lookup. Each getter returns its m_ backing field as it
 * is. Nothing is created or copied, so every caller and binding works on the same collection
 * object. Most of the lists are ObservableCollection, which raises CollectionChanged on Add,
 * Remove or Clear, so bound controls refresh when the contents change. There are no setters, so
 * callers can edit the contents but cannot swap in a new collection through these properties. If a
 * backing field still holds null, its getter returns null.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;

namespace berdotnet
{
    public partial class prgvar
    {

        /// <summary>
        /// Returns the collection object itself, not a snapshot. Items a caller adds here therefore
        /// show up in every control bound to NapTipusok.
        /// </summary>
        public static ObservableCollection<KodTablaClass> NapTipusok
        {
            get { return m_NapTipus; }
        }

        /// <summary>
        /// Reads m_NapTipusRovid, a different field from the one behind NapTipusok. The two lists
        /// share items or change together only if both fields are assigned the same collection.
        /// </summary>
        public static ObservableCollection<KodTablaClass> NapTipusokRovid
        {
            get { return m_NapTipusRovid; }
        }


        /// <summary>
        /// The seven IdoadatNapTipusok… properties below (plain, X, Beosztas, RovidBeosztas, Rovid,
        /// RovidX, Rovid_Import) each read their own backing field. Pick the one whose field is
        /// filled for the screen in use, because nothing here falls back from one to another.
        /// </summary>
        public static ObservableCollection<KodTablaClass> IdoadatNapTipusok
        {
            get { return m_IdoadatNapTipus; }
        }


        public static ObservableCollection<KodTablaClass> IdoadatNapTipusokX
        {
            get { return m_IdoadatNapTipusX; }
        }


        public static ObservableCollection<KodTablaClass> IdoadatNapTipusokBeosztas
        {
            get { return m_IdoadatNapTipusBeosztas; }
        }


        public static ObservableCollection<KodTablaClass> IdoadatNapTipusokRovidBeosztas
        {
            get { return m_IdoadatNapTipusRovidBeosztas; }
        }



        public static ObservableCollection<KodTablaClass> IdoadatNapTipusokRovid
        {
            get { return m_IdoadatNapTipusRovid; }
        }



        public static ObservableCollection<KodTablaClass> IdoadatNapTipusokRovidX
        {
            get { return m_IdoadatNapTipusRovidX; }
        }


        /// <summary>
        /// The only member of the group with an underscore in its name. Name-based bindings must
        /// spell it exactly as IdoadatNapTipusokRovid_Import.
        /// </summary>
        public static ObservableCollection<KodTablaClass> IdoadatNapTipusokRovid_Import
        {
            get { return m_IdoadatNapTipusRovid_Import; }
        }


        /// <summary>
        /// Honapok, RovidNapnevek and Napnevek are plain KodTablaClass lists like most of the
        /// others here. They can therefore share one item template or display path with them.
        /// </summary>
        public static ObservableCollection<KodTablaClass> Honapok
        {
            get { return m_Honapok; }
        }

        public static ObservableCollection<KodTablaClass> RovidNapnevek
        {
            get { return m_RovidNapnevek; }
        }

        public static ObservableCollection<KodTablaClass> Napnevek
        {
            get { return m_Napnevek; }
        }

        public static ObservableCollection<KodTablaClass> SzfejModTipusok
        {
            get { return m_SzfejModTipus; }
        }

        public static ObservableCollection<KodTablaClass> SzfejHibaTipusok
        {
            get { return m_SzfejHibaTipus; }
        }


        /// <summary>
        /// The element type is KedvezKodTablaClass, not KodTablaClass. Generic collections in C#
        /// are invariant, so this property cannot be assigned where an
        /// ObservableCollection&lt;KodTablaClass&gt; is expected, even if KedvezKodTablaClass
        /// derives from KodTablaClass.
        /// </summary>
        public static ObservableCollection<KedvezKodTablaClass> KedvezTipusok
        {
            get { return m_KedvezTipus; }
        }

        public static ObservableCollection<KodTablaClass> LakhatasTipusok
        {
            get { return m_LakhatasTipusok; }
        }



        public static ObservableCollection<KodTablaClass> CegAdozTipusok
        {
            get { return m_CegAdozTipus; }
        }


        /// <summary>
        /// Negyedevek is a List, not an ObservableCollection. It raises no change notifications, so
        /// a control bound to it keeps showing the old items after Add or Remove until its
        /// ItemsSource is reset.
        /// </summary>
        public static List<NegyedevAdat> Negyedevek
        {
            get { return m_Negyedevek; }
        }


        /// <summary>
        /// Felevek uses the same element type, NegyedevAdat, as Negyedevek but reads a separate
        /// field, m_Felevek. The two lists can be bound with the same template.
        /// </summary>
        public static List<NegyedevAdat> Felevek
        {
            get { return m_Felevek; }
        }


        public static ObservableCollection<KodTablaClass> AdobevallTipusok
        {
            get { return m_AdoBevallTipus; }
        }


        public static ObservableCollection<KodTablaClass> UtalGyakok
        {
            get { return m_UtalGyakok; }
        }
        public static ObservableCollection<KodTablaClass> NyomtGyakok
        {
            get { return m_NyomtGyakok; }
        }
        public static ObservableCollection<KodTablaClass> NemRendszeresOepKodok
        {
            get { return m_NemRendszeresOepKodok; }
        }


        /// <summary>
        /// BekerendoListaParameterek is also a plain List, of ListaParamTipus. Like Negyedevek and
        /// Felevek, it does not notify bindings when its contents change.
        /// </summary>
        public static List<ListaParamTipus> BekerendoListaParameterek
        {
            get { return m_BekerendoListaParameterek; }
        }


        public static ObservableCollection<KodTablaClass> SzakkepzesiMunkaszerzodesTipusok
        {
            get { return m_SzakkepzesiMunkaszerzodesTipusok; }
        }


        /// <summary>
        /// The …Szuresek properties from here on are separate
        /// ObservableCollection&lt;KodTablaClass&gt; fields with the same shape. A view can switch
        /// between them by changing its ItemsSource without changing its templates.
        /// </summary>
        public static ObservableCollection<KodTablaClass> AlkmodSzuresek
        {
            get { return m_AlkmodSzuresek; }
        }

        public static ObservableCollection<KodTablaClass> LetszamAlkmodSzuresek
        {
            get { return m_LetszamAlkmodSzuresek; }
        }

        public static ObservableCollection<KodTablaClass> DolgozoSzuresek
        {
            get { return m_DolgozoSzuresek; }
        }

        public static ObservableCollection<KodTablaClass> TanuloSzuresek
        {
            get { return m_TanuloSzuresek; }
        }


        public static ObservableCollection<KodTablaClass> DolgozoIdokeretSzuresek
        {
            get { return m_DolgozoIdokeretSzuresek; }
        }


        public static ObservableCollection<KodTablaClass> DolgAlkSzuresek
        {
            get { return m_DolgAlkSzuresek; }
        }


        public static ObservableCollection<KodTablaClass> DolgAlkSzuresekTavolletihez
        {
            get { return m_DolgAlkSzuresekTavolletihez; }
        }

        public static ObservableCollection<KodTablaClass> DolgAlkSzuresekIdoadatImporthoz
        {
            get { return m_DolgAlkSzuresekIdoadatImporthoz; }
        }
        /// <summary>
        /// The fully qualified System.Collections.ObjectModel.ObservableCollection is the same type
        /// that the using directive brings in. These three properties behave exactly like the
        /// shortened ones around them.
        /// </summary>
        public static System.Collections.ObjectModel.ObservableCollection<KodTablaClass> TavolletiListaSorrendek
        {
            get { return m_TavolletiListaSorrendek; }
        }

        public static System.Collections.ObjectModel.ObservableCollection<KodTablaClass> TermSzemelySzuresek
        {
            get { return m_TermSzemelySzuresek; }
        }

        public static System.Collections.ObjectModel.ObservableCollection<KodTablaClass> KiesoidoSzuresek
        {
            get { return m_KiesoidoSzuresek; }
        }

        /// <summary>
        /// KedvezSzuresek and KedvezSorrendek use KodTablaClass, unlike KedvezTipusok above. Code
        /// that moves items between them and KedvezTipusok needs a conversion.
        /// </summary>
        public static ObservableCollection<KodTablaClass> KedvezSzuresek
        {
            get { return m_KedvezSzuresek; }
        }

        public static ObservableCollection<KodTablaClass> KedvezSorrendek
        {
            get { return m_KedvezSorrendek; }
        }

        public static System.Collections.ObjectModel.ObservableCollection<KodTablaClass> SzabtipSzuresek
        {
            get { return m_SzabtipSzuresek; }
        }

        public static ObservableCollection<KodTablaClass> JarasSzuresek
        {
            get { return m_JarasSzuresek; }
        }


        /// <summary>
        /// Outputformatumok, OutputformatumokBovebb and OutputformatumokSzukebb each return their
        /// own backing field. Editing one list does not change the others unless they were assigned
        /// the same object.
        /// </summary>
        public static ObservableCollection<KodTablaClass> Outputformatumok
        {
            get { return m_OutputFormatumok; }
        }

        public static ObservableCollection<KodTablaClass> OutputformatumokBovebb
        {
            get { return m_OutputFormatumokBovebb; }
        }

        public static ObservableCollection<KodTablaClass> OutputformatumokSzukebb
        {
            get { return m_OutputFormatumokSzukebb; }
        }

        public static ObservableCollection<KodTablaClass> IdoadatOutputok
        {
            get { return m_IdoadatOutputok; }
        }


        public static ObservableCollection<KodTablaClass> ListaFormatumok
        {
            get { return m_ListaFormatumok; }
        }
        public static ObservableCollection<KodTablaClass> EgyszerusitetFoglListaTipusok
        {
            get { return m_EgyszerusitetFoglListaTipusok; }
        }

        public static ObservableCollection<KodTablaClass> SzabadsagListaTipusok
        {
            get { return m_SzabadsagListaTipusok; }
        }

        public static ObservableCollection<KodTablaClass> FizbizListaTipusok
        {
            get { return m_FizbizListaTipusok; }
        }
        public static ObservableCollection<KodTablaClass> FizbizJogcimForrasok
        {
            get { return m_FizbizJogcimForrasok; }
        }



        /// <summary>
        /// ListaOsszesit returns a single shared collection. A selection-changing edit to its items
        /// affects every screen bound to it at once.
        /// </summary>
        public static ObservableCollection<KodTablaClass> ListaOsszesit
        {
            get { return m_ListaOsszesit; }
        }


        public static ObservableCollection<KodTablaClass> MunkaszamKartonBontasok
        {
            get { return m_MunkaszamKartonBontasok; }
        }

        public static ObservableCollection<KodTablaClass> ListaFajtak
        {
            get { return m_ListaFajtak; }
        }
        public static ObservableCollection<KodTablaClass> KartonBontasok
        {
            get { return m_KartonBontasok; }
        }
        public static ObservableCollection<KodTablaClass> TablazatBontasok
        {
            get { return m_TablazatBontasok; }
        }

        public static ObservableCollection<KodTablaClass> FogadoProgramok
        {
            get { return m_FogadoProgramok; }
        }
        public static ObservableCollection<KodTablaClass> KonyvelesFeladasSzervSzures
        {
            get { return m_KonyvelesFeladasSzervSzures; }
        }

        public static ObservableCollection<KodTablaClass> CsoportosSzamfejtesTipusok
        {
            get { return m_CsoportosSzamfejtesTipusok; }
        }


        /// <summary>
        /// EFOJelleg and EgyszeruFoglJelleg hold KodTablaStringClass items, not KodTablaClass. Code
        /// that reads an item's key must handle that type's members rather than those of
        /// KodTablaClass.
        /// </summary>
        public static ObservableCollection<KodTablaStringClass> EFOJelleg
        {
            get { return m_EFOJelleg; }
        }

        public static ObservableCollection<KodTablaStringClass> EgyszeruFoglJelleg
        {
            get { return m_EgyszeruFoglJelleg; }
        }

        public static ObservableCollection<KodTablaClass> IdoadatLetrehozFajtak
        {
            get { return m_IdoadatLetrehozFajtak; }
        }


        public static ObservableCollection<KodTablaClass> BesorolasiberTipusok
        {
            get { return m_BesorolasiBerTipusok; }
        }


        public static ObservableCollection<KodTablaClass> JogcimSzuresekBovitett
        {
            get { return m_JogcimSzuresekBovitett; }
        }
        public static ObservableCollection<KodTablaClass> JogcimSzuresek
        {
            get { return m_JogcimSzuresek; }
        }

        public static ObservableCollection<KodTablaClass> LetiltasIdoszakos
        {
            get { return m_LetiltasIdoszakos; }
        }

        public static ObservableCollection<KodTablaClass> LetiltasFixSzaz
        {
            get { return m_LetiltasFixSzaz; }
        }

        public static ObservableCollection<KodTablaClass> FoglalkoztatasFormaja
        {
            get { return m_FoglalkoztatasFormaja; }
        }
        /// <summary>
        /// FoglalkoztatasFormaja19 reads m_FoglalkoztatasFormaja19, a field separate from
        /// m_FoglalkoztatasFormaja, so the two lists can hold different entries.
        /// </summary>
        public static ObservableCollection<KodTablaClass> FoglalkoztatasFormaja19
        {
            get { return m_FoglalkoztatasFormaja19; }
        }


        public static ObservableCollection<KodTablaClass> MunkaszerzodesTipusa
        {
            get { return m_MunkaszerzodesTipusa; }
        }

        public static ObservableCollection<KodTablaClass> SzakkepesitesSzintje
        {
            get { return m_SzakkepesitesSzintje; }
        }


        public static ObservableCollection<KodTablaClass> NemTipus
        {
            get { return m_NemTipus; }
        }

        public static ObservableCollection<KodTablaClass> EtkezesiIdok
        {
            get { return m_EtkezesiIdok; }
        }

        /// <summary>
        /// IgenNem is an ObservableCollection&lt;KodTablaClass&gt; like the larger code lists. A
        /// two-way choice is bound the same way as any other combo box here.
        /// </summary>
        public static ObservableCollection<KodTablaClass> IgenNem
        {
            get { return m_IgenNem; }
        }
        public static ObservableCollection<KodTablaClass> OnkentesTipusok
        {
            get { return m_OnkentesTipusok; }
        }


        public static ObservableCollection<KodTablaClass> OnkentesSzuresek
        {
            get { return m_OnkentesSzuresek; }
        }


        public static ObservableCollection<KodTablaClass> MunkaidoTeljesResz
        {
            get { return m_MunkaidoTeljesResz; }
        }

        public static ObservableCollection<KodTablaClass> Allasidok
        {
            get { return m_Allasidok; }
        }

        /// <summary>
        /// KoranaAgazatok holds KodTablaStringClass items, while KoranaAgazatok2 holds
        /// KodTablaClass. A control switched from one to the other needs a matching template and
        /// value path.
        /// </summary>
        public static ObservableCollection<KodTablaStringClass> KoranaAgazatok
        {
            get { return m_KoranaAgazatok; }
        }

        public static ObservableCollection<KodTablaClass> KoranaAgazatok2
        {
            get { return m_KoranaAgazatok2; }
        }

        public static ObservableCollection<KodTablaClass> TamogatasMegszunOk
        {
            get { return m_TamogatasMegszunOk; }
        }

        public static ObservableCollection<KodTablaClass> MteremtTipusok
        {
            get { return m_MteremtTipusok; }
        }

        public static ObservableCollection<KodTablaClass> DownloadHibak
        {
            get { return m_DownloadHibak; }
        }


        /// <summary>
        /// Reads the "navonlineszamlaurl" entry from the appSettings section on each call and
        /// returns it as it is. If the key is absent, the AppSettings indexer returns null and the
        /// ToString call throws NullReferenceException. Callers therefore get an exception, not an
        /// empty string.
        /// </summary>
        public static string GetNavonlineurl(bool eles = false)
        {
            return ConfigurationManager.AppSettings["navonlineszamlaurl"].ToString();
        }


        /// <summary>
        /// The Belepo… properties and those after them again return their fields unchanged.
        /// Contents are shared by every caller, and replacing a list is possible only through its
        /// m_ field inside prgvar.
        /// </summary>
        public static ObservableCollection<KodTablaClass> BelepoAlkalmazasModok
        {
            get { return m_BelepoAlkalmazasModok; }
        }
        public static ObservableCollection<KodTablaClass> BelepoSzochoKedv
        {
            get { return m_BelepoSzochoKedv; }
        }
        public static ObservableCollection<KodTablaClass> BelepoIskVeg
        {
            get { return m_BelepoIskVeg; }
        }
        public static ObservableCollection<KodTablaClass> SzakkJogosTipus
        {
            get { return m_SzakkJogosTipus; }
        }
        public static ObservableCollection<KodTablaClass> NyugdijasKodok
        {
            get { return m_NyugdijasKodok; }
        }
        public static ObservableCollection<KodTablaClass> SZJAKedvezmeny25Alatt
        {
            get { return m_SZJAKedvezmeny25Alatt; }
        }

        public static ObservableCollection<KodTablaClass> FigyelembevettDatumok
        {
            get { return m_FigyelembevettDatumok; }
        }

        /// <summary>
        /// Feladatok is the only list of KodTablaClassSorrenddel items. Any ordering it has comes
        /// from how the collection is filled, because this getter neither sorts nor copies it.
        /// </summary>
        public static ObservableCollection<KodTablaClassSorrenddel> Feladatok
        {
            get { return m_Feladatok; }
        }

        public static ObservableCollection<KodTablaClass> Gyakorisagok
        {
            get { return m_Gyakorisagok; }
        }

        public static ObservableCollection<KodTablaClass> FizikaiSzellemi
        {
            get { return m_FizikaiSzellemi; }
        }

        public static ObservableCollection<KodTablaClass> EkhoErtekhatarok
        {
            get { return m_EkhoErtekhatarok; }
        }

        public static ObservableCollection<KodTablaClass> Szulo30Igenybeveheto
        {
            get { return m_Szulo30Igenybeveheto; }
        }

        public static ObservableCollection<KodTablaClass> KoltsElszOnallo
        {
            // KoltsElszOnallo, KoltsElszNemOnallo and KoltsElszKulfoldi are three separate fields
            // of the same element type. A view can switch between them by swapping ItemsSource.
            get { return m_KoltsElszOnallo; }
        }
        public static ObservableCollection<KodTablaClass> KoltsElszNemOnallo
        {
            get { return m_KoltsElszNemOnallo; }
        }
        public static ObservableCollection<KodTablaClass> KoltsElszKulfoldi
        {
            get { return m_KoltsElszKulfoldi; }
        }

        /// <summary>
        /// AtalanyadozoJarulekFizetes is the only list of KodTablaClassErtekkel items. It cannot be
        /// passed where ObservableCollection&lt;KodTablaClass&gt; is required, because generic
        /// collections are invariant.
        /// </summary>
        public static ObservableCollection<KodTablaClassErtekkel> AtalanyadozoJarulekFizetes
        {
            get { return m_AtalanyadozoJarulekFizetes; }
        }

        public static ObservableCollection<KodTablaClass> SzamoltRogzitendoTipusok
        {
            get { return m_SzamoltRogzitendoTipusok; }
        }


        /// <summary>
        /// The nine EB_ properties each return their own field. The first seven are KodTablaClass
        /// lists, and the last two, EB_KormanyHivatalok1 and EB_KormanyHivatalok2, hold
        /// KodTablaStringClass items.
        /// </summary>
        public static ObservableCollection<KodTablaClass> EB_Igenyelt_Ellatasok
        {
            get { return m_EB_Igenyelt_Ellatasok; }
        }
        public static ObservableCollection<KodTablaClass> EB_Igenyelt_Ellatasok_Folyamatos
        {
            get { return m_EB_Igenyelt_Ellatasok_Folyamatos; }
        }
        public static ObservableCollection<KodTablaClass> EB_Keresokeptelenseg_Kodok
        {
            get { return m_EB_Keresokeptelenseg_Kodok; }
        }
        public static ObservableCollection<KodTablaClass> EB_BalesetTipusok
        {
            get { return m_EB_BalesetTipusok; }
        }
        public static ObservableCollection<KodTablaClass> EB_BekuldesModok
        {
            get { return m_EB_BekuldesModok; }
        }
        public static ObservableCollection<KodTablaClass> EB_KerelmezoTipusok
        {
            get { return m_EB_KerelmezoTipusok; }
        }
        public static ObservableCollection<KodTablaClass> EB_JogviszonyTipusok
        {
            get { return m_EB_JogviszonyTipusok; }
        }
        /// <summary>
        /// EB_KormanyHivatalok1 and EB_KormanyHivatalok2 read different fields. Each can be filled
        /// or changed on its own, and a control bound to one does not see edits to the other unless
        /// both fields are assigned the same collection.
        /// </summary>
        public static ObservableCollection<KodTablaStringClass> EB_KormanyHivatalok1
        {
            get { return m_EB_KormanyHivatalok1; }
        }
        public static ObservableCollection<KodTablaStringClass> EB_KormanyHivatalok2
        {
            get { return m_EB_KormanyHivatalok2; }
        }



    }

}
