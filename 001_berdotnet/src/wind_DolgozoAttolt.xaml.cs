/*
 * Copies selected employees and their related records from another chosen company's database into
 * the database served by the provider passed to the constructor. Choosing a company in the
 * company-chooser dialog builds two entity connection strings from its settings and creates a
 * second provider, which handles every read. Choosing employees in a popup fills a list of
 * employee codes from that source database. Starting runs a progress dialog that loads each
 * selected employee and passes it to DolgAttolt, which saves a new employee under a newly issued
 * code and then copies each child table, pointing the copied rows at the new keys. Indithat
 * combines the chosen company, the selection and a validation error counter, and setters and
 * handlers raise it again when they change one of these.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace berdotnet
{
    public partial class wind_DolgozoAttolt : UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        #region változók
        /// <summary>
        /// Raised by hand from setters and handlers; several places check it for null first because
        /// it has no subscribers until a binding attaches.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Target provider, supplied by the constructor: every write, and the new employee code, go
        /// through it.
        /// </summary>
        berdataprovider dbclient = null;
        /// <summary>
        /// Source provider; it stays null until a company is chosen and ConnectionStringBeallit
        /// replaces it on each new company.
        /// </summary>
        berdataprovider importclient = null;

        /// <summary>
        /// Both strings are rebuilt only in ConnectionStringBeallit and are passed to the source
        /// provider there.
        /// </summary>
        private string connstring = string.Empty;
        private string kozosconnstring = string.Empty;
        /// <summary>
        /// Running count of binding validation errors, kept by Validation_Error; Indithat stays
        /// false while it is above zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private string m_Cegnev = string.Empty;
        /// <summary>
        /// When true, DolgAttolt also copies employment records, with their dates replaced by
        /// m_AlkKezdDat.
        /// </summary>
        private bool m_AlkmodAtvesz = false;
        /// <summary>
        /// Starts at today's date; it is both the entry and start date of copied employment records
        /// and the date passed when reading the employee's deduction records.
        /// </summary>
        private DateTime m_AlkKezdDat = DateTime.Today;

        /// <summary>
        /// The company chosen in the chooser dialog; its settings supply the source connection
        /// strings.
        /// </summary>
        private cegadat m_KivalCeg = null;

        /// <summary>
        /// Employee codes as they exist in the source database, not in the target; the copy gives
        /// each employee a new code.
        /// </summary>
        private List<int> KijeloltDolgkodok = new List<int>();
        #endregion

        public wind_DolgozoAttolt(berdataprovider DBClient)
        {
            InitializeComponent();
            // Binding to the control itself lets the XAML bind to CegNev, Indithat and the other
            // properties declared here.
            this.DataContext = this;
            dbclient = DBClient;
        }
        #region Property

        /// <summary>
        /// Aktuálisan importálásra kijelölt cég neve
        /// </summary>
        public string CegNev
        {
            get
            {
                return m_Cegnev;
            }
            set
            {
                // Returning early on an unchanged name keeps the extra notifications below from
                // firing, and Cv_Closed depends on this comparison to decide whether to reset the
                // selection.
                if (m_Cegnev == value) return;
                m_Cegnev = value;
                // VanKivalCeg and Indithat have no setters of their own, so the name change is the
                // point where a newly chosen company is announced to the bindings.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("CegNev"));
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("VanKivalCeg"));
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Indithat"));
                }
            }
        }

        /// <summary>
        /// Igaz, ha van aktuálisan importálásra kijelölt cég
        /// </summary>
        public bool VanKivalCeg
        {
            get
            {
                // Reads the chosen company object, not the name, so it turns true once Cv_Closed
                // stores a company.
                return m_KivalCeg != null;
            }
        }

        /// <summary>
        /// csak akkor lehet elindítani az áttöltést, ha van kiválasztott adatbázis, a hibák száma nulla, és van dolgozó kijelölve
        /// </summary>
        public bool Indithat
        {
            get
            {
                // All four conditions must hold. For example, a chosen company with three selected
                // codes but one pending validation error gives false until the error is removed.
                // The date test always passes because DateTime is a value type.
                return m_KivalCeg != null && KijeloltDolgkodok.Count > 0 && this.AlkKezdDat != null && m_ErrorCount == 0;
            }
        }

        /// <summary>
        /// Igaz, ha az alkalmazási módokat is át kell venni
        /// </summary>
        public bool AlkmodAtvesz
        {
            get
            {
                return m_AlkmodAtvesz;
            }
            set
            {
                // Only this property is raised here, because Indithat does not depend on this
                // flag.
                if (m_AlkmodAtvesz == value) return;
                m_AlkmodAtvesz = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("AlkmodAtvesz"));
                }
            }
        }

        /// <summary>
        /// Az átvett alkalmazások kezdő dátuma
        /// </summary>
        public DateTime AlkKezdDat
        {
            get
            {
                return m_AlkKezdDat;
            }
            set
            {
                // The date also feeds Indithat, so a change raises it as well below.
                if (m_AlkKezdDat == value) return;
                m_AlkKezdDat = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("AlkKezdDat"));
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Indithat"));
                }
            }
        }


        #endregion

        /// <summary>
        /// Cégválasztó
        /// </summary>
        private void ButtonCegvalaszt_Click(object sender, RoutedEventArgs e)
        {
            // The chooser gets no owner window here. The result is read in Cv_Closed instead of
            // after ShowDialog returns.
            wind_cegvalaszt lcv = new wind_cegvalaszt();
            lcv.Closed += Cv_Closed;
            lcv.ShowDialog();
        }
        private void Cv_Closed(object sender, EventArgs e)
        {
            wind_cegvalaszt lcv = sender as wind_cegvalaszt;
            if (lcv != null)
            {
                // Unsubscribing releases the dialog, because a new chooser instance is created on
                // every click.
                lcv.Closed -= Cv_Closed;
                if (lcv.AktCegAdat != null)
                {
                    m_KivalCeg = lcv.AktCegAdat;
                    // The company is stored before this check, so choosing a different company
                    // that has the same name updates m_KivalCeg but keeps the current selection
                    // and source provider.
                    if (CegNev != m_KivalCeg.Nev)
                    {
                        CegNev = m_KivalCeg.Nev;
                        // The selected codes belong to the previous source database, so they are
                        // dropped when the company changes.
                        KijeloltDolgkodok.Clear();
                        // Builds the connection strings and replaces importclient, so the employee
                        // popup lists the newly chosen company's employees.
                        ConnectionStringBeallit();
                    }
                }
            }
        }


        /// <summary>
        /// Dolozók kijelölése
        /// </summary>
        private void ButtonDolgozoValaszt_Click(object sender, RoutedEventArgs e)
        {
            // The popup reads employees through importclient, which exists only after a company
            // has been chosen, and it receives the current code list so earlier choices can be
            // shown.
            DolgozoKijelolPopup popupids = new DolgozoKijelolPopup(importclient, KijeloltDolgkodok);
            popupids.Owner = Window.GetWindow(this);
            popupids.WindowTitle = "Dolgozók kijelölése";
            popupids.Closed += dolgkijel_Closed;
            popupids.ShowDialog();
        }

        /// <summary>
        /// Dolgozók kijelölésének eredménye
        /// </summary>
        private void dolgkijel_Closed(object sender, EventArgs e)
        {
            // The whole selection is rebuilt from the popup's records when it closes, whatever way
            // it was closed.
            DolgozoKijelolPopup popupids = sender as DolgozoKijelolPopup;
            if (popupids != null)
            {
                // Clearing before refilling means an employee who was unmarked in the popup drops
                // out of the list.
                KijeloltDolgkodok.Clear();
                foreach (MarkableDolgozoRecord rec in popupids.DolgozoRecords)
                {
                    // Only records still marked as assigned are kept, by their source employee
                    // code.
                    if (rec.DolgozoHozzarendelt) KijeloltDolgkodok.Add(rec.DolgKod);
                }
                // Raised without a null check, unlike the other notifications.
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Indithat"));

            }
        }

        private void ButtonIndit_Click(object sender, RoutedEventArgs e)
        {
            string errormess = string.Empty;
            bool volthiba = false;
            // The lambda runs inside the progress dialog's Execute; volthiba and errormess are
            // captured, so their values after the loop decide which message is shown below.
            ProgressDialog.ProgressDialogResult result = ProgressDialog.ProgressDialog.Execute(Application.Current.MainWindow, "Dolgozók áttöltése...", (bw, we) =>
            {
                foreach (var item in KijeloltDolgkodok)
                {
                    // The employee is loaded from the source database before the cancellation
                    // check, so the progress label can show the name of the employee about to be
                    // copied.
                    Dolgozo tmpdolg = importclient.GetDolgozo(item);
                    // The sub-label is the title, surname and two given names joined with spaces
                    // and trimmed, e.g. "", "V", "U", "" gives " V U " and then "V U"; only outer
                    // spaces are removed. A true result means cancel was requested, and the loop
                    // stops before copying this employee.
                    if (ProgressDialog.ProgressDialog.ReportWithCancellationCheck(bw, we, (tmpdolg.titulus + " " + tmpdolg.vezeteknev + " " + tmpdolg.utonev1 + " " + tmpdolg.utonev2).Trim()))
                        break;
                    // Each employee is copied through DolgAttolt, which fills errormess with the
                    // reason when it returns false.
                    if (!DolgAttolt(tmpdolg,ref errormess))
                    {
                        MessageBox.Show("Hiba történt a dolgozó áttöltése közben:" + Environment.NewLine + errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                        volthiba = true;
                        // The first failed employee stops the whole run, so the employees after it
                        // are not copied; those already copied stay in the target database.
                        break;
                    }
                }
            }, ProgressDialog.ProgressDialogSettings.WithSubLabelAndCancel);
            // Cancellation takes precedence; otherwise the success message appears only when no
            // employee failed, because the failure was already reported inside the loop.
            if (result.Cancelled)
            {
                MessageBox.Show("A dolgozók áttöltése félbeszakadt.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                if (!volthiba)
                {
                    MessageBox.Show("A dolgozók áttöltése sikeresen végrehajtódott.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
        }

        /// <summary>
        /// Saves one source employee into the target database and returns false at the first save
        /// that fails, with the provider's message in errormess. It does not undo rows that were
        /// already saved. The employee row is written first to get the new code, then each child
        /// table is read by the old code and written under the new code. Relatives come before the
        /// two tables that refer to them, and each tax-relief record and each deduction record is
        /// saved before its own sub-rows.
        /// </summary>
        private bool DolgAttolt(Dolgozo dolgadat, ref string errormess)
        {
            // The old code is needed for every read from the source database below; the new code
            // is used for every write.
            int regikod = dolgadat.dolg_kod;
            // The new code comes from the target database, so the copied employee never keeps its
            // source code.
            int ujkod=dbclient.UjDolgozoKod();
            // Every personal field is copied as is, except the code, which is replaced by the new
            // one, and the start date, which is set to today.
            Dolgozo tmpdolg = new Dolgozo
            {
                adoszam = dolgadat.adoszam,
                allampolg = dolgadat.allampolg,
                autonev1 = dolgadat.autonev1,
                autonev2 = dolgadat.autonev2,
                avezeteknev = dolgadat.avezeteknev,
                bankszam = dolgadat.bankszam,
                csaladiallapot = dolgadat.csaladiallapot,
                dolg_egyeb = dolgadat.dolg_egyeb,
                dolg_kezddat =DateTime.Today,
                dolg_kod = ujkod,
                dolg_tipus = dolgadat.dolg_tipus,
                dolg_tovabbi = dolgadat.dolg_tovabbi,
                dolg_ucsop = dolgadat.dolg_ucsop,
                ekhos = dolgadat.ekhos,
                email = dolgadat.email,
                evesnyug = dolgadat.evesnyug,
                ideigleneslakcim = dolgadat.ideigleneslakcim,
                iskkod = dolgadat.iskkod,
                kedvezmenyezett = dolgadat.kedvezmenyezett,
                lakcim = dolgadat.lakcim,
                neme = dolgadat.neme,
                nemtermadat = dolgadat.nemtermadat,
                nevnap = dolgadat.nevnap,
                nytorzsszam = dolgadat.nytorzsszam,
                nyugjkezd = dolgadat.nyugjkezd,
                szemelyiszam = dolgadat.szemelyiszam,
                szemigszam = dolgadat.szemigszam,
                szuldat = dolgadat.szuldat,
                szulhely = dolgadat.szulhely,
                szulorszag = dolgadat.szulorszag,
                szutonev1 = dolgadat.szutonev1,
                szutonev2 = dolgadat.szutonev2,
                szvezeteknev = dolgadat.szvezeteknev,
                tajszam = dolgadat.tajszam,
                telefon = dolgadat.telefon,
                titulus = dolgadat.titulus,
                torzsszam = dolgadat.torzsszam,
                utlevel = dolgadat.utlevel,
                utonev1 = dolgadat.utonev1,
                utonev2 = dolgadat.utonev2,
                vezeteknev = dolgadat.vezeteknev
            };
            // No child row is written unless the employee row itself was saved.
            if (!dbclient.DolgozoMuv(tmpdolg, 0, ref errormess))
            {
                return false;
            }
            // dolmeg
            List<DolgMegj> dolgmegj = importclient.GetMegjegyzesForDolg(regikod);
            // Notes keep their date and text and are attached to the new code.
            foreach (DolgMegj item in dolgmegj)
            {
                DolgMegj megjrec = new DolgMegj
                {
                    dolg_kod = ujkod,
                    megj_datum = item.megj_datum,
                    megj = item.megj
                };
                // Each child save returns false at its first failure, the same way as the employee
                // save.
                if (!dbclient.DolgMegjMuv(megjrec, 0, ref errormess))
                {
                    return false;
                }
            }

            // dolgkep
            List<DolgKep> dolgkep = importclient.GetKepForDolg(regikod);
            // Images are copied one row per stored image, with only the image data and the new
            // code.
            foreach (DolgKep item in dolgkep)
            {
                DolgKep kep = new DolgKep
                {
                    dolg_kod = ujkod,
                    kep = item.kep
                };
                if (!dbclient.DolgKepMuv(kep, 0, ref errormess))
                {
                    return false;
                }
            }

            // besznyelv
            List<Besznyelv> dolgbnyelv = importclient.GetBesznyelvForDolg(regikod);
            // Language skills keep their language identifier, date, level, place, field and type.
            foreach (Besznyelv item in dolgbnyelv)
            {
                Besznyelv bny = new Besznyelv
                {
                    nyelv_azon = item.nyelv_azon,
                    bny_datum = item.bny_datum,
                    bny_foka = item.bny_foka,
                    bny_helye = item.bny_helye,
                    bny_szakirany = item.bny_szakirany,
                    bny_tipus = item.bny_tipus,
                    dolg_kod = ujkod
                };
                if (!dbclient.DolgBesznyelvkMuv(bny, 0, ref errormess))
                {
                    return false;
                }
            }

            // dolgnyug
            List<Dolgnyug> dolgnyug = importclient.GetNyugdijasIdoszakokForDolg(regikod);
            // Pension periods are copied with their start and end days.
            foreach (Dolgnyug item in dolgnyug)
            {
                Dolgnyug dny = new Dolgnyug
                {
                    dolg_kod = ujkod,
                    dny_napig = item.dny_napig,
                    dny_naptol = item.dny_naptol
                };
                if (!dbclient.DolgNyugMuv(dny, 0, ref errormess))
                {
                    return false;
                }
            }

            // bdolgszak
            List<BDolgszak> dolgszakk = importclient.GetDolgSzakkForDolg(regikod);
            // Qualifications keep their identifier, date, issuer, document number and degree.
            foreach (BDolgszak item in dolgszakk)
            {
                BDolgszak ds = new BDolgszak
                {
                    dolg_kod = ujkod,
                    dolgszak_datum = item.dolgszak_datum,
                    kibocsato = item.kibocsato,
                    okiratsz = item.okiratsz,
                    szakk_azon = item.szakk_azon,
                    vegzettseg = item.vegzettseg
                };
                if (!dbclient.DolgSzakkMuv(ds, 0, ref errormess))
                {
                    return false;
                }
            }

            // ado_bev
            List<Adobev> dolgadobev = importclient.GetAdobevForDolg(regikod);
            // Tax return rows keep the year and the company flag.
            foreach (Adobev item in dolgadobev)
            {
                Adobev adobev = new Adobev
                {
                    dolg_kod = ujkod,
                    bevall_ev = item.bevall_ev,
                    ceges_bevall = item.ceges_bevall
                };
                if (!dbclient.AdoBevMuv(adobev, 0, ref errormess))
                {
                    return false;
                }
            }

            // hozzat
            List<Hozzat> dolghozzat = importclient.GetHozzatartozoForDolg(regikod);
            // Maps each relative's source key to the key it gets in the target database. The
            // tax-relief sub-rows and spouse reliefs below look up this map, so relatives must be
            // copied before them.
            Dictionary<int,int> hozzat2regujkodot = new Dictionary<int, int>();
            // The source key of the relative is not set on the new record; the target assigns it.
            foreach (Hozzat item in dolghozzat)
            {
                Hozzat hozzat = new Hozzat
                {
                    dolg_kod = ujkod,
                    hozzat_adokedv_ig = item.hozzat_adokedv_ig,
                    hozzat_adokedv_tol = item.hozzat_adokedv_tol,
                    hozzat_adosz = item.hozzat_adosz,
                    hozzat_allamp = item.hozzat_allamp,
                    hozzat_atitulus = item.hozzat_atitulus,
                    hozzat_autonev1 = item.hozzat_autonev1,
                    hozzat_autonev2 = item.hozzat_autonev2,
                    hozzat_avezeteknev = item.hozzat_avezeteknev,
                    hozzat_cim = item.hozzat_cim,
                    hozzat_gyszabi_ig = item.hozzat_gyszabi_ig,
                    hozzat_gyszabi_tol = item.hozzat_gyszabi_tol,
                    hozzat_ideiglenes = item.hozzat_ideiglenes,
                    hozzat_szuldat = item.hozzat_szuldat,
                    hozzat_szulhely = item.hozzat_szulhely,
                    hozzat_taj = item.hozzat_taj,
                    hozzat_tipus = item.hozzat_tipus,
                    hozzat_titulus = item.hozzat_titulus,
                    hozzat_utonev1 = item.hozzat_utonev1,
                    hozzat_utonev2 = item.hozzat_utonev2,
                    hozzat_vezeteknev = item.hozzat_vezeteknev,
                    hozzat_fogyszab_ig = item.hozzat_fogyszab_ig,
                    hozzat_fogyszab_tol = item.hozzat_fogyszab_tol
                };
                // The map entry is added only after a successful save, so a relative whose save
                // failed never appears in it.
                if (!dbclient.HozzatartozoMuv(hozzat, 0, ref errormess))
                {
                    return false;
                }
                // The new key is read back from the saved object, so this line depends on
                // HozzatartozoMuv filling hozzat_azon. Dictionary.Add throws if the same source
                // key appears twice.
                hozzat2regujkodot.Add(item.hozzat_azon, hozzat.hozzat_azon);
            }

            // adokedv
            List<Adokedv> dolgadokedv = importclient.GetAdokedvForDolg(regikod);
            // Tax-relief rows are copied with their sub-rows. Each relief is saved before its own
            // sub-rows, because the sub-rows point to its new key.
            foreach (Adokedv item in dolgadokedv)
            {
                Adokedv akedv = new Adokedv
                {
                    dolg_kod = ujkod,
                    akedv_adojel = item.akedv_adojel,
                    akedv_ig = item.akedv_ig,
                    akedv_igenybevett = item.akedv_igenybevett,
                    akedv_igenybevevo = item.akedv_igenybevevo,
                    akedv_jar = item.akedv_jar,
                    akedv_megj = item.akedv_megj,
                    akedv_tit = item.akedv_tit,
                    akedv_tol = item.akedv_tol,
                    akedv_unev1 = item.akedv_unev1,
                    akedv_unev2 = item.akedv_unev2,
                    akedv_veznev = item.akedv_veznev
                };
                // After this save, akedv.adokedv_azon is read as the new key for the sub-rows
                // below.
                if (!dbclient.AdokedvMuv(akedv, 0, ref errormess))
                {
                    return false;
                }

                // bakhmin
                List<Bakhmin> dolgbakhmin = importclient.GetAllBakhminForAdokedv(item.adokedv_azon);
                // Sub-rows are read by the source relief key, then tied to the new relief key, the
                // new employee code and the new relative key.
                foreach (Bakhmin bitem in dolgbakhmin)
                {
                    // The relative lookup uses the indexer, which throws if the sub-row refers to
                    // a relative not copied above for this employee.
                    Bakhmin bakhmin = new Bakhmin
                    {
                        akedv_azon = akedv.adokedv_azon,
                        dolg_kod = ujkod,
                        hmin_jogcim = bitem.hmin_jogcim,
                        hmin_min = bitem.hmin_min,
                        hmin_tud = bitem.hmin_tud,
                        hmin_valt = bitem.hmin_valt,
                        hozzat_azon = hozzat2regujkodot[bitem.hozzat_azon]
                    };
                    // A failed sub-row save ends the whole employee copy, including any reliefs
                    // not yet processed.
                    if (!dbclient.BakhminMuv(bakhmin, 0, ref errormess))
                    {
                        return false;
                    }
                }
            }

            // hazkedv
            List<Hazkedv> dolghazkedv = importclient.GetHazaskedvForDolg(regikod);
            // Spouse relief rows refer to a relative, so they can only be copied after the
            // relative map is complete.
            foreach (Hazkedv item in dolghazkedv)
            {

                // As with the sub-rows, the relative's source key must be in the map, or the
                // indexer throws.
                Hazkedv hkedv = new Hazkedv
                {
                    dolg_kod = ujkod,
                    hozzat_azon = hozzat2regujkodot[item.hozzat_azon],
                    hkedv_ig = item.hkedv_ig,
                    hkedv_igenybevett = item.hkedv_igenybevett,
                    hkedv_igenybevevo = item.hkedv_igenybevevo,
                    hkedv_jar = item.hkedv_jar,
                    hkedv_megj = item.hkedv_megj,
                    hkedv_tol = item.hkedv_tol,
                    hkedv_tud = item.hkedv_tud
                };
                // Everything except the employee code and the relative key is copied unchanged.
                if (!dbclient.HazkedvMuv(hkedv, 0, ref errormess))
                {
                    return false;
                }
            }

            // bnyilatk
            List<bnyilatk> dolgbnyilatk = importclient.GetBnyiltkForDolg(regikod);
            // Declarations are copied with the employer name, tax numbers, start date and amounts
            // unchanged.
            foreach (bnyilatk item in dolgbnyilatk)
            {
                bnyilatk bnyilatkozat = new bnyilatk
                {
                    dolg_kod = ujkod,
                    nyilatk_alk_nev = item.nyilatk_alk_nev,
                    nyilatk_alk_tvadosz = item.nyilatk_alk_tvadosz,
                    nyilatk_kezddat = item.nyilatk_kezddat,
                    nyilatk_ev_munkadosz = item.nyilatk_ev_munkadosz,
                    nyilatk_tv_adosz = item.nyilatk_tv_adosz,
                    nyilatk_tv_jarkot = item.nyilatk_tv_jarkot
                };
                if (!dbclient.BnyilatkMuv(bnyilatkozat, 0, ref errormess))
                {
                    return false;
                }
            }

            // gyedido
            List<GyedIdo> dolggyedido = importclient.GetGyedidoForDolg(regikod);
            // Childcare benefit periods keep their type and date range.
            foreach (GyedIdo item in dolggyedido)
            {
                GyedIdo gyedido = new GyedIdo
                {
                    dolg_kod = ujkod,
                    gyed_ig = item.gyed_ig,
                    gyed_tipus = item.gyed_tipus,
                    gyed_tol= item.gyed_tol
                };
                if (!dbclient.gyedIdoMuv(gyedido, 0, ref errormess))
                {
                    return false;
                }
            }

            // dolgkedvez
            List<Kedvez> dolgkedvez = importclient.GetKedvezForDolg(regikod);
            // Allowances keep their type, dates, request and supporting-document fields.
            foreach (Kedvez item in dolgkedvez)
            {
                Kedvez kedvez = new Kedvez
                {
                    dolg_kod = ujkod,
                    kedvez_egyeb = item.kedvez_egyeb,
                    kedvez_kezddat = item.kedvez_kezddat,
                    kedvez_tipus = item.kedvez_tipus,
                    kedvez_vegdat = item.kedvez_vegdat,
                    kerelem = item.kerelem,
                    cspotlek_igaz = item.cspotlek_igaz
                };
                if (!dbclient.KedvezMuv(kedvez, 0, ref errormess))
                {
                    return false;
                }
            }

            // nyptag
            List<Nyptag> dolgnyptag = importclient.GetNyNyptagForDolg(regikod);
            // Pension fund memberships keep the fund identifiers, date range and supplement.
            foreach (Nyptag item in dolgnyptag)
            {
                Nyptag nyptag = new Nyptag
                {
                    dolg_kod = ujkod,
                    nyug_hivkod = item.nyug_hivkod,
                    ptag_azon = item.ptag_azon,
                    ptag_ig = item.ptag_ig,
                    ptag_kieg = item.ptag_kieg,
                    ptag_tol = item.ptag_tol
                };
                if (!dbclient.NyptagMuv(nyptag, 0, ref errormess))
                {
                    return false;
                }
            }

            // sulyosfogy
            List<SulyosFogy> dolgsulyosfogy = importclient.GetSulyosFogyForDolg(regikod);
            // Severe disability rows keep their period, reason, dates and entitlement flags.
            foreach (SulyosFogy item in dolgsulyosfogy)
            {
                SulyosFogy sfogy = new SulyosFogy
                {
                    dolg_kod = ujkod,
                    sfogy_idosz = item.sfogy_idosz,
                    sfogy_ig = item.sfogy_ig,
                    sfogy_igaz = item.sfogy_igaz,
                    sfogy_oka = item.sfogy_oka,
                    sfogy_tol = item.sfogy_tol,
                    sfogy_jar = item.sfogy_jar,
                    rehab_jar  = item.rehab_jar,
                    potszab_jar = item.potszab_jar
                };
                if (!dbclient.SulyosFogyMuv(sfogy, 0, ref errormess))
                {
                    return false;
                }
            }

            // dolgletilt
            List<DolgLetilt> dolgletilto = importclient.GetAktivDolgLetiltok(regikod,m_AlkKezdDat);
            // Unlike the tables above, only the deductions the provider returns for this employee
            // at m_AlkKezdDat are copied, not all of them.
            foreach (DolgLetilt item in dolgletilto)
            {
                DolgLetilt dletilt = new DolgLetilt
                {
                    dolg_kod = ujkod,
                    arany_szaz = item.arany_szaz,
                    bj_cim = item.bj_cim,
                    bj_jogosult = item.bj_jogosult,
                    bj_kozl = item.bj_kozl,
                    bj_szamla = item.bj_szamla,
                    bj_szaz = item.bj_szaz,
                    dletilt_beerk = item.dletilt_beerk,
                    dletilt_egyeb = item.dletilt_egyeb,
                    dletilt_megj = item.dletilt_megj,
                    dletilt_megnev = item.dletilt_megnev,
                    dletilt_megszun = item.dletilt_megszun,
                    dletilt_prior = item.dletilt_prior,
                    hatarozatszam = item.hatarozatszam,
                    letilt_tipus = item.letilt_tipus,
                    max_szaz = item.max_szaz,
                    nincs_minnetto = item.nincs_minnetto,
                    vegrehajtaskero = item.vegrehajtaskero
                };
                // The new deduction's key is returned through this ref argument, not read back
                // from the record.
                int keletkkod = 0;
                // This save takes one more ref parameter than the others; keletkkod then holds the
                // target key that the breakdown rows below must use.
                if (!dbclient.DolgLetiltMuv(dletilt, 0, ref keletkkod, ref errormess))
                {
                    return false;
                }

                // dolgfelbont
                List<DolgLetiltFelbont> dletfels = importclient.GetLetiltFelbontForDolgLetilt(regikod, item.dletilt_azon);
                // Breakdown rows are read with both the old employee code and the source deduction
                // key.
                foreach (DolgLetiltFelbont felbontitem in dletfels)
                {
                    // Each breakdown row is tied to the new deduction key and the new employee
                    // code; all other fields are copied unchanged.
                    DolgLetiltFelbont felbnt = new DolgLetiltFelbont
                    {
                        dletilt_azon = keletkkod,
                        dlfelbont_bejut = felbontitem.dlfelbont_bejut,
                        dlfelbont_cim = felbontitem.dlfelbont_cim,
                        dlfelbont_fixszaz = felbontitem.dlfelbont_fixszaz,
                        dlfelbont_fokovet = felbontitem.dlfelbont_fokovet,
                        dlfelbont_idoszakos = felbontitem.dlfelbont_idoszakos,
                        dlfelbont_idoszakosvege = felbontitem.dlfelbont_idoszakosvege,
                        dlfelbont_jogosult = felbontitem.dlfelbont_jogosult,
                        dlfelbont_jogszamla = felbontitem.dlfelbont_jogszamla,
                        dlfelbont_kozl = felbontitem.dlfelbont_kozl,
                        dlfelbont_minosszeg = felbontitem.dlfelbont_minosszeg,
                        dlfelbont_nev = felbontitem.dlfelbont_nev,
                        dlfelbont_osszeg = felbontitem.dlfelbont_osszeg,
                        dlfelbont_sorrend = felbontitem.dlfelbont_sorrend,
                        dlfelbont_szaz = felbontitem.dlfelbont_szaz,
                        dlfelbont_utalando = felbontitem.dlfelbont_utalando,
                        dolg_kod = ujkod
                    };
                    // A failed breakdown save leaves the parent deduction already saved in the
                    // target database.
                    if (!dbclient.DolgLetiltFelbontMuv(felbnt, 0, ref errormess))
                    {
                        return false;
                    }
                }
            }

            // Employment records are copied last, and only when the user asked for them.
            if (m_AlkmodAtvesz)
            {
                // alkimport
                List<Dolgalk> dolgalkok = importclient.GetDolgAlkForDolg(regikod, true);
                // The second argument is passed as true; only the records the provider returns for
                // it are copied.
                foreach (Dolgalk item in dolgalkok)
                {
                    // The job and pay fields are copied, but the record starts fresh: the entry
                    // and start dates become m_AlkKezdDat, the exit data and carried-over date are
                    // cleared, and the identifiers, link, sequence, GUID and carried-over id are
                    // reset.
                    Dolgalk dalkrec = new Dolgalk
                    {

                        alkmin_kod = item.alkmin_kod,
                        alk_azon = item.alk_azon,
                        alk_kapcs = 0,
                        alk_nem_szuntmeg = 0,
                        alk_sorszam = 0,
                        berez_kod = item.berez_kod,
                        bjogvisz_kod = item.bjogvisz_kod,
                        daGuid = string.Empty,
                        dolg_alk_adoe = item.dolg_alk_adoe,
                        dolg_alk_belep = m_AlkKezdDat,
                        dolg_alk_egyeb = item.dolg_alk_egyeb,
                        dolg_alk_hozdat = null,
                        dolg_alk_id = 0,
                        dolg_alk_kilep = null,
                        dolg_alk_kezddat = m_AlkKezdDat,
                        dolg_alk_megj = item.dolg_alk_megj,
                        dolg_alk_minber = item.dolg_alk_minber,
                        dolg_alk_munk = item.dolg_alk_munk,
                        dolg_alk_musz = item.dolg_alk_musz,
                        dolg_alk_ora = item.dolg_alk_ora,
                        dolg_alk_tevkezd = item.dolg_alk_tevkezd,
                        dolg_alk_tevveg = item.dolg_alk_tevveg,
                        dolg_alk_tovabbi = item.dolg_alk_tovabbi,
                        dolg_alk_tr = item.dolg_alk_tr,
                        dolg_alk_vall = item.dolg_alk_vall,
                        dolg_kod = ujkod,
                        egyszeru_jelleg = item.egyszeru_jelleg,
                        feor08_kod = item.feor08_kod,
                        feor_kod = item.feor_kod,
                        hatar_datum = item.hatar_datum,
                        hozott_alk_azon = string.Empty,
                        kilep_kod = null,
                        nem_csoportos = item.nem_csoportos,
                        netto_adokedv = item.netto_adokedv,
                        szakmakod08 = item.szakmakod08,
                        szerv_kod = item.szerv_kod,
                        teaor_kod = item.teaor_kod,
                        mszerztip = item.mszerztip,
                        foglforma = item.foglforma,
                        reszvenyes = item.reszvenyes,
                        teaor25_kod = item.teaor25_kod,
                        szakmakod25 = item.szakmakod25
                    };
                    // As elsewhere, the first failed employment save ends the copy of this
                    // employee.
                    if (!dbclient.DolgAlkMuv(dalkrec, 0, ref errormess))
                    {
                        return false;
                    }
                }
            }
            // Reached only when every table was copied without a failed save.
            return true;
        }

        /// <summary>
        /// Keeps m_ErrorCount in step with binding validation: each added error adds one, and any
        /// other action removes one, so the count returns to zero once every error has cleared.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // ValidationErrorEventAction has only Added and Removed, so the else branch handles
            // removal.
            if (e.Action == ValidationErrorEventAction.Added)
                this.m_ErrorCount++;
            else
                this.m_ErrorCount--;

            // The count only affects Indithat, so that is the only property raised.
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Indithat"));
        }

        #region connection string
        /// <summary>
        /// Builds the entity connection strings for the company database and the shared database
        /// from the chosen company's settings, then replaces importclient with a provider that uses
        /// them. m_KivalCeg must be set before this is called.
        /// </summary>
        private void ConnectionStringBeallit()
        {
            // Entity Framework connection format: {0} is filled with the SQL Server provider
            // string, which must end with a semicolon, because MultipleActiveResultSets=True is
            // appended directly after it.
            string appcserfel = "metadata=res://*/BerCegdataModel.csdl|res://*/BerCegdataModel.ssdl|res://*/BerCegdataModel.msl;provider=System.Data.SqlClient;provider connection string='{0}MultipleActiveResultSets=True'";
            string kozoserfel = "metadata=res://*/BerKozosDataModel.csdl|res://*/BerKozosDataModel.ssdl|res://*/BerKozosDataModel.msl;provider=System.Data.SqlClient;provider connection string='{0}MultipleActiveResultSets=True'";
            // Windows authentication adds Integrated Security=True; otherwise the stored user id
            // and password are put into the string.
            if (m_KivalCeg.IntegratedSecurity)
            {
                connstring = string.Format(appcserfel, "Data Source=" + m_KivalCeg.Sqlserver + ";Initial Catalog=" + m_KivalCeg.Catalog + ";Integrated Security=True;");
            }
            else
            {
                connstring = string.Format(appcserfel, "Data Source=" + m_KivalCeg.Sqlserver + ";Initial Catalog=" + m_KivalCeg.Catalog + ";User Id=" + m_KivalCeg.Userid + ";Password=" + m_KivalCeg.Paswword + ";");
            }
            // The shared database has its own server, catalog and authentication settings, chosen
            // the same way.
            if (m_KivalCeg.KozosIntegratedSecurity)
            {
                kozosconnstring = string.Format(kozoserfel, "Data Source=" + m_KivalCeg.KozosSqlserver + ";Initial Catalog=" + m_KivalCeg.KozosCatalog + ";Integrated Security=True;");
            }
            else
            {
                kozosconnstring = string.Format(kozoserfel, "Data Source=" + m_KivalCeg.KozosSqlserver + ";Initial Catalog=" + m_KivalCeg.KozosCatalog + ";User Id=" + m_KivalCeg.KozosUserid + ";Password=" + m_KivalCeg.KozosPaswword + ";");
            }
            // Replacing the provider makes any later employee popup and copy read from the newly
            // chosen company; the earlier provider is just dropped here.
            importclient = new berdataprovider(connstring, kozosconnstring);
        }

        #endregion

    }
}
