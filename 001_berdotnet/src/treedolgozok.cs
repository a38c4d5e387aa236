/*
 * EditAblakHozzaAd rebuilds the editor panel `st` for the tree item selected in `akttreeitem`,
 * hosting one user control for the current employee (`m_AktDolg`) or the current employment record
 * (`m_AktDolgAlk`). It first compares the window's state with the snapshot kept in the `Edit_*`
 * fields and returns early when nothing relevant changed. Otherwise it disposes and removes the
 * old controls and stores a new snapshot. It then builds the control for the item, wires its
 * buttons and combos to this window's handlers, and sets `Modosithat` and `Atsorolhat` for the
 * item.
 */
using System;
using System.Data.SqlTypes;
using Microsoft.SqlServer;
using Microsoft.SqlServer.Management.Smo;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using berdotnet.dolgozok;
using System.Security.Cryptography.X509Certificates;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for treedolgozok.xaml
    /// </summary>
    public partial class treedolgozok : Window, INotifyPropertyChanged, IDisposable
    {
        #region kulso_metodus_szolgaltatasai

        /// <summary>
        /// `uj` matters for the record itself only in T001, T002, T0032, T009, T0091 and T0171,
        /// where true replaces the current record with a fresh one. In T001 it also picks the save
        /// handler. Every other case reads `uj` only through the snapshot comparison.
        /// </summary>
        private void EditAblakHozzaAd(bool uj)
        {
            // The control is rebuilt only when at least one of twelve values differs from the last
            // snapshot. For example, two calls in a row with the same `akttreeitem`, the same
            // DolgKod and DolgAlkId, and unchanged flags return here on the second call.
            if (Edit_DolgKod == m_AktDolg.DolgKod && this.m_AktDolgAlk.DolgAlkId == Edit_DolgAlkId
                && uj == Edit_Uj && akttreeitem == Edit_TreeItem && Modosithat == Edit_Modosithat && Edital == Edit_Edital
                && TermeszetesSzemely == Edit_TermeszetesSzemely
                && Atalanyadozo == Edit_Atalanyadozo && Tanulo == Edit_Tanulo
                && VanIdokeretEvben == Edit_VanIdokeretEvben && VanNemIdokeretEvben == Edit_VanNemIdokeretEvben
                && No == Edit_No)
                {
                // Returning keeps the existing control, its event subscriptions and
                // `aktusercontrol` exactly as they were, so any unsaved input in the panel
                // survives.
                return;
            }
            // The old controls are disposed before `Clear` because removing them from `Children`
            // only detaches them from the panel. It does not release whatever they hold.
            if (st.Children != null && st.Children.Count > 0)
            {
                foreach (object aktv in st.Children)
                {
                    // Children that do not implement IDisposable are not disposed here; `Clear`
                    // below only removes them from the panel.
                    if (aktv is IDisposable)
                    {
                        (aktv as IDisposable).Dispose();
                    }
                }
            }
            // `aktusercontrol` is reset before the switch, so a case whose guard fails, or that
            // adds nothing, leaves it null rather than pointing at a disposed control.
            aktusercontrol = null;
            st.Children.Clear();
            // The snapshot is taken before the switch. In the cases that replace `m_AktDolg` or
            // `m_AktDolgAlk` when `uj` is true, `Edit_DolgKod` and `Edit_DolgAlkId` therefore
            // still hold the codes of the previous record.
            Edit_DolgKod = m_AktDolg.DolgKod;
            Edit_DolgAlkId = this.m_AktDolgAlk.DolgAlkId;
            Edit_Uj = uj;
            Edit_TreeItem = akttreeitem;
            // This stores `Modosithat` as it was before the switch reassigns it, so the next
            // call's comparison uses the pre-switch value.
            Edit_Modosithat = Modosithat;
            Edit_Edital = Edital;
            Edit_TermeszetesSzemely = TermeszetesSzemely;
            Edit_Atalanyadozo = Atalanyadozo;
            Edit_Tanulo = Tanulo;
            Edit_No = No;
            Edit_VanIdokeretEvben = VanIdokeretEvben;
            Edit_VanNemIdokeretEvben = VanNemIdokeretEvben;
            // The cases fall into three groups. Some edit the employee record directly. Others
            // need a selected employee (`VanKivalDolg`). The rest need a selected employment
            // record (`VanKivalDolgAlk`). When a guard is false the panel stays empty.
            switch (akttreeitem)
            {
                // T001 edits the base data of the employee record held in `m_AktDolg`. Which
                // control is shown depends on `TermeszetesSzemely`.
                case "T001":
                    if (uj)
                    {
                        // A new `EditableDolgozoRecord` replaces the current one, so the control
                        // starts from an empty record flagged with `UjDolgozo`.
                        m_AktDolg = new EditableDolgozoRecord(dbclient);
                        m_AktDolg.UjDolgozo = true;
                    }
                    else
                    {
                        m_AktDolg.UjDolgozo = false;
                    }
                    // The record's edit mode follows `m_Edital` at the moment the control is
                    // built. Later changes to `m_Edital` reach it only through another rebuild.
                    m_AktDolg.InEditMode = m_Edital;
                    // Both flags depend on the size of `m_Dolgozos`. With an empty list, both are
                    // false; with three employees, both are true.
                    Modosithat = m_Dolgozos.Count > 0;
                    Atsorolhat = m_Dolgozos.Count > 0;
                    
                    // Person records get `DolgozoSzemelyesAdatok` and all others get
                    // `EgyebAlapAdatok`. Both receive the same `m_AktDolg`, so edits land in that
                    // shared record.
                    if (TermeszetesSzemely)
                    {
                        DolgozoSzemelyesAdatok dsza = new DolgozoSzemelyesAdatok(dbclient, m_AktDolg);
                        // When `uj` is true, saving goes to `UjdolgozoRogzitoButton_Click`;
                        // otherwise it goes to `RogzitoButton_Click`.
                        if (uj) dsza.TarolButton.Click += new RoutedEventHandler(UjdolgozoRogzitoButton_Click);
                        else dsza.TarolButton.Click += RogzitoButton_Click;
                        // Cancel always goes to `RogzitoButton_Click`, even for a new record.
                        dsza.MegsemButton.Click += RogzitoButton_Click;
                        st.Children.Add(dsza);
                        aktusercontrol = dsza;
                    }
                    else
                    {
                        EgyebAlapAdatok egyal = new EgyebAlapAdatok(dbclient, m_AktDolg);
                        if (uj) egyal.TarolButton.Click += new RoutedEventHandler(UjdolgozoRogzitoButton_Click);
                        else egyal.TarolButton.Click += RogzitoButton_Click;
                        egyal.MegsemButton.Click += RogzitoButton_Click;
                        st.Children.Add(egyal);
                        aktusercontrol = egyal;
                    }
                    break;

                // T002 follows the same record setup as T001 but always shows
                // `DolgozoElerhetosegAdatok`, and `Atsorolhat` is forced to false.
                case "T002":
                    if (uj)
                    {
                        m_AktDolg = new EditableDolgozoRecord(dbclient);
                        m_AktDolg.UjDolgozo = true;
                    }
                    else
                    {
                        m_AktDolg.UjDolgozo = false;
                    }
                    m_AktDolg.InEditMode = m_Edital;
                    Modosithat = m_Dolgozos.Count > 0;
                    Atsorolhat = false;
                    DolgozoElerhetosegAdatok dela = new DolgozoElerhetosegAdatok(dbclient, m_AktDolg);
                    // Save and cancel share `RogzitoButton_Click`.
                    dela.TarolButton.Click += RogzitoButton_Click;
                    dela.MegsemButton.Click += RogzitoButton_Click;
                    st.Children.Add(dela);
                    aktusercontrol = dela;
                    break;

                // T003 starts the list-style pattern used by many cases below. The control loads
                // its own rows by DolgKod. Its new and modify buttons call `EditalasKezd_Click`,
                // and its save and cancel buttons call `EditalasVege_Click`. Both flags are
                // cleared.
                case "T003":
                    if (this.VanKivalDolg)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        // Only the employee code is passed, not the record, so the control reads
                        // its data independently of `m_AktDolg`.
                        wind_dolgszakk dsz = new wind_dolgszakk(dbclient, m_AktDolg.DolgKod);
                        dsz.TarolButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        dsz.MegsemButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        dsz.UjDolgSzakkButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        dsz.ModositButton.Click +=new RoutedEventHandler(EditalasKezd_Click);
                        st.Children.Add(dsz);
                        aktusercontrol = dsz;
                    }
                    break;
                // T0031 follows the T003 pattern with `wind_dolgiskveg`.
                case "T0031":
                    if (this.VanKivalDolg)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_dolgiskveg entity = new wind_dolgiskveg(dbclient, m_AktDolg.DolgKod);
                        entity.TarolButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.MegsemButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.UjDolgIskVegButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        entity.ModositButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;
                // T004 follows the T003 pattern with `wind_besznyelv`.
                case "T004":
                    if (this.VanKivalDolg)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_besznyelv entity = new wind_besznyelv(dbclient, m_AktDolg.DolgKod);
                        entity.TarolButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.MegsemButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.UjBesznyelvButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        entity.ModositButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;
                // T0032 repeats the record setup of T002, with `wind_koltsegelszamol` bound to the
                // shared `m_AktDolg`.
                case "T0032":
                    if (uj)
                    {
                        m_AktDolg = new EditableDolgozoRecord(dbclient);
                        m_AktDolg.UjDolgozo = true;
                    }
                    else
                    {
                        m_AktDolg.UjDolgozo = false;
                    }
                    m_AktDolg.InEditMode = m_Edital;
                    Modosithat = m_Dolgozos.Count > 0;
                    Atsorolhat = false;
                    wind_koltsegelszamol entt = new wind_koltsegelszamol(dbclient, m_AktDolg);
                    entt.TarolButton.Click += RogzitoButton_Click;
                    entt.MegsemButton.Click += RogzitoButton_Click;
                    st.Children.Add(entt);
                    aktusercontrol = entt;
                    break;
                // T005 shows `wind_dolgmegj` with no buttons wired to this window, so this window
                // takes no part in starting or ending its edits.
                case "T005":
                    if (this.VanKivalDolg)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_dolgmegj megjegyz = new wind_dolgmegj(dbclient, m_AktDolg.DolgKod);
                        st.Children.Add(megjegyz);
                        aktusercontrol = megjegyz;
                    }
                    break;
                // T006 shows `wind_fenykep` for the selected employee, with no handlers attached.
                case "T006":
                    if (this.VanKivalDolg)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_fenykep fenykep = new wind_fenykep(dbclient, m_AktDolg.DolgKod);
                        st.Children.Add(fenykep);
                    }
                    break;
                // T007 follows the T003 pattern with `wind_hozzat`.
                case "T007":
                    if (this.VanKivalDolg)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_hozzat hoz = new wind_hozzat(dbclient, m_AktDolg.DolgKod);
                        hoz.TarolButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        hoz.MegsemButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        hoz.UjHozzatButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        hoz.ModositButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        st.Children.Add(hoz);
                        aktusercontrol = hoz;
                    }
                    break;
                // T008 shows `wind_dolgnyug` with no handlers attached.
                case "T008":
                    if (this.VanKivalDolg)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_dolgnyug dnye = new wind_dolgnyug(dbclient, m_AktDolg.DolgKod);
                        st.Children.Add(dnye);
                        aktusercontrol = dnye;
                    }
                    break;
                // T009 repeats the record setup of T002 and binds `OstermeloAdatok` to
                // `m_AktDolg`, with save and cancel on `RogzitoButton_Click`.
                case "T009":
                    if (uj)
                    {
                        m_AktDolg = new EditableDolgozoRecord(dbclient);
                        m_AktDolg.UjDolgozo = true;
                    }
                    else
                    {
                        m_AktDolg.UjDolgozo = false;
                    }
                    m_AktDolg.InEditMode = m_Edital;
                    Modosithat = m_Dolgozos.Count > 0;
                    Atsorolhat = false;
                    OstermeloAdatok osztalap = new OstermeloAdatok(dbclient, m_AktDolg);
                    osztalap.TarolButton.Click += RogzitoButton_Click;
                    osztalap.MegsemButton.Click += RogzitoButton_Click;
                    st.Children.Add(osztalap);
                    aktusercontrol = osztalap;
                    break;
                // T0091 is the same as T009 but hosts `SzepKartyaAdatok`.
                case "T0091":
                    if (uj)
                    {
                        m_AktDolg = new EditableDolgozoRecord(dbclient);
                        m_AktDolg.UjDolgozo = true;
                    }
                    else
                    {
                        m_AktDolg.UjDolgozo = false;
                    }
                    m_AktDolg.InEditMode = m_Edital;
                    Modosithat = m_Dolgozos.Count > 0;
                    Atsorolhat = false;
                    SzepKartyaAdatok szepkartya = new SzepKartyaAdatok(dbclient, m_AktDolg);
                    szepkartya.TarolButton.Click += RogzitoButton_Click;
                    szepkartya.MegsemButton.Click += RogzitoButton_Click;
                    st.Children.Add(szepkartya);
                    aktusercontrol = szepkartya;
                    break;
                // T010 follows the T003 pattern with `wind_bnyilatk`.
                case "T010":
                    if (this.VanKivalDolg)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_bnyilatk entity = new wind_bnyilatk(dbclient, m_AktDolg.DolgKod);
                        entity.TarolButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.MegsemButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.UjNyilatkButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        entity.ModositButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;
                // T011 uses the control that is also used by T0172. Here it gets 0 and a null
                // DolgAlkId, and its modify button is `ButtonModosit`.
                case "T011":
                    if (this.VanKivalDolg)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        // The control also receives `prgvar.Aktidoszak_id`, so its data depends on
                        // the period stored there.
                        wind_tovabbiadat entity = new wind_tovabbiadat(dbclient, prgvar.Aktidoszak_id, 0, m_AktDolg.DolgKod, null);
                        entity.TarolButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.MegsemButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.ButtonModosit.Click += new RoutedEventHandler(EditalasKezd_Click);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;
                // T012 follows the T003 pattern with `wind_nyptag`.
                case "T012":
                    if (this.VanKivalDolg)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_nyptag entity = new wind_nyptag(dbclient, m_AktDolg.DolgKod);
                        entity.TarolButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.MegsemButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.UjNyptagButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        entity.ModositButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;
                // T0121 follows the T003 pattern with `wind_dolgonkentes`.
                case "T0121":
                    if (this.VanKivalDolg)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_dolgonkentes entity = new wind_dolgonkentes(dbclient, m_AktDolg.DolgKod);
                        entity.TarolButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.MegsemButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.UjDolgOnkentesButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        entity.ModositButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;
                // T013 shows `wind_adokedv` with no handlers attached.
                case "T013":
                    if (this.VanKivalDolg)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_adokedv adokedv = new wind_adokedv(dbclient, m_AktDolg.DolgKod);
                        st.Children.Add(adokedv);
                        aktusercontrol = adokedv;
                    }
                    break;
                // T0131 also needs `TermeszetesSzemely` and `No` to be true. If either is false,
                // the panel stays empty and the flags keep their earlier values.
                case "T0131":
                    if (this.VanKivalDolg && TermeszetesSzemely && No)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_anyakedv anyakedv = new wind_anyakedv(dbclient, m_AktDolg.DolgKod);
                        st.Children.Add(anyakedv);
                        aktusercontrol = anyakedv;
                    }
                    break;
                // T0132 has the same extra conditions as T0131 and additionally needs a birth
                // date.
                case "T0132":
                    if (this.VanKivalDolg && TermeszetesSzemely && No)
                    {
                        // When `Szuldat` is null, nothing is added, no message is shown, and
                        // `Modosithat` and `Atsorolhat` keep their values from before the call.
                        if (m_AktDolg.Szuldat != null)
                        {
                            Modosithat = false;
                            Atsorolhat = false;
                            // The cast to DateTime succeeds because of the null check above. The
                            // control receives the birth date as a plain value, not the record.
                            wind_szulo30kedv egy = new wind_szulo30kedv(dbclient, m_AktDolg.DolgKod, (DateTime)m_AktDolg.Szuldat);
                            st.Children.Add(egy);
                            aktusercontrol = egy;
                        }
                    }
                    break;
                // T022 needs a selected person. Unlike T0132, a missing birth date produces a
                // message instead of a silent empty panel.
                case "T022":
                    if (this.VanKivalDolg && TermeszetesSzemely)
                    {
                        if (m_AktDolg.Szuldat == null)
                        {
                            // After the message the panel stays empty and the flags are unchanged.
                            // Because the snapshot was already stored, reselecting the same item
                            // with unchanged state returns early and does not show the message
                            // again.
                            MessageBox.Show("Nincs kitöltve a dolgozó születési dátuma, így 25 év alatti kedvezmény nyilatkozat nem adható meg.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {
                            Modosithat = false;
                            Atsorolhat = false;
                            wind_nyilatk25 egy = new wind_nyilatk25(dbclient, m_AktDolg.DolgKod, (DateTime)m_AktDolg.Szuldat);
                            st.Children.Add(egy);
                            aktusercontrol = egy;
                        }
                    }
                    break;
                // T014 follows the T003 pattern with `wind_kedvez`.
                case "T014":
                    if (this.VanKivalDolg)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_kedvez entity = new wind_kedvez(dbclient, m_AktDolg.DolgKod);
                        entity.TarolButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.MegsemButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.UjKedvezButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        entity.ModositButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;
                // T015 passes the whole employee record, not just DolgKod, to `wind_letiltas`, and
                // wires no handlers.
                case "T015":
                    if (this.VanKivalDolg)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_letiltas entity = new wind_letiltas(dbclient, m_AktDolg);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;
                // T0092 also passes the whole record, to `wind_lakhatas`, with no handlers.
                case "T0092":
                    if (this.VanKivalDolg)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_lakhatas entity = new wind_lakhatas(dbclient, m_AktDolg);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;
                // T016 has no new button. Only modify starts editing, and save or cancel ends it.
                case "T016":
                    if (this.VanKivalDolg)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_cegesbevall entity = new wind_cegesbevall(dbclient, m_AktDolg.DolgKod);
                        entity.TarolButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.MegsemButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.ModositButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;
                // T018 follows the T003 pattern with `wind_gyedido`.
                case "T018":
                    if (this.VanKivalDolg)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_gyedido entity = new wind_gyedido(dbclient, m_AktDolg.DolgKod);
                        entity.TarolButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.MegsemButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.UjGyedIdoButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        entity.ModositButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;
                // T019 follows the T003 pattern with `wind_hazaskedv`.
                case "T019":
                    if (this.VanKivalDolg)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_hazaskedv entity = new wind_hazaskedv(dbclient, m_AktDolg.DolgKod);
                        entity.TarolButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.MegsemButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.UjHazaskedvButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        entity.ModositButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;
                // T020 builds `wind_apehdolgnyomt` from `m_NyomtatvanyEv` and `m_NyomtatvanyFajta`
                // as they are at this moment, plus the employee code.
                case "T020":
                    if (this.VanKivalDolg)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_apehdolgnyomt entity = new wind_apehdolgnyomt(dbclient, m_NyomtatvanyEv, m_NyomtatvanyFajta , m_AktDolg.DolgKod);
                        entity.TarolButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.MegsemButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.ModositButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        // Changes in the control's period and type combos are reported to this
                        // window, which can then update the values used for the next rebuild.
                        entity.comboBoxidoszak.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.comboBoxidoszak_SelectionChanged);
                        entity.fajtaCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.fajtaCombo_SelectionChanged);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;
                // T021 follows the T003 pattern with `wind_sulyosfogy`.
                case "T021":
                    if (this.VanKivalDolg)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_sulyosfogy entity = new wind_sulyosfogy(dbclient, m_AktDolg.DolgKod);
                        entity.TarolButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.MegsemButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.UjSulyosFogyButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        entity.ModositButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;
                // T0171 edits the current employment record `m_AktDolgAlk` and needs a selected
                // employee. It is the only case that builds a new `EditableDolgAlkRecord`.
                case "T0171":
                    if (this.VanKivalDolg)
                    {
                        // A new employment record is linked to the current employee by copying
                        // `m_AktDolg.DolgKod` into it before the control sees it.
                        if (uj)
                        {
                            this.m_AktDolgAlk = new EditableDolgAlkRecord(dbclient);
                            this.m_AktDolgAlk.UjDolgAlk = true;
                            this.m_AktDolgAlk.DolgKod = m_AktDolg.DolgKod;
                        }
                        else
                        {
                            this.m_AktDolgAlk.UjDolgAlk = false;
                        }
                        this.m_AktDolgAlk.InEditMode = m_Edital;
                        // Here `Modosithat` depends on `m_DolgAlkok` instead of the employee list.
                        // An employee with no employment records gets false.
                        Modosithat = this.m_DolgAlkok.Count > 0;
                        Atsorolhat = false;
                        
                        // Person records get `AlkalmazasmodAlapAdatok`, which also receives the
                        // employee record. All others get `EgyebDolgAlkmodAdatok`, which receives
                        // only the employment record. Save and cancel go to
                        // `RogzitoAlkAlapButton_Click` either way.
                        if (TermeszetesSzemely)
                        {
                            AlkalmazasmodAlapAdatok entity = new AlkalmazasmodAlapAdatok(dbclient, this.m_AktDolgAlk, m_AktDolg);
                            entity.TarolButton.Click += new RoutedEventHandler(RogzitoAlkAlapButton_Click);
                            entity.MegsemButton.Click += new RoutedEventHandler(RogzitoAlkAlapButton_Click);
                            st.Children.Add(entity);
                            aktusercontrol = entity;
                        }
                        else
                        {
                            EgyebDolgAlkmodAdatok egyebent = new EgyebDolgAlkmodAdatok(dbclient, this.m_AktDolgAlk);
                            egyebent.TarolButton.Click += new RoutedEventHandler(RogzitoAlkAlapButton_Click);
                            egyebent.MegsemButton.Click += new RoutedEventHandler(RogzitoAlkAlapButton_Click);
                            st.Children.Add(egyebent);
                        }
                    }
                    break;
                // T0172 reuses `wind_tovabbiadat` with 1 and the current DolgAlkId. This switches
                // it from the employee-level use in T011 to the employment-level use.
                case "T0172":
                    if (this.VanKivalDolgAlk)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_tovabbiadat entity = new wind_tovabbiadat(dbclient, prgvar.Aktidoszak_id, 1, m_AktDolg.DolgKod, m_AktDolgAlk.DolgAlkId);
                        entity.TarolButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.MegsemButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.ButtonModosit.Click += new RoutedEventHandler(EditalasKezd_Click);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;
                // T0173 shows `wind_dolgalkmegj` for the current DolgAlkId, with no handlers
                // attached.
                case "T0173":
                    if (this.VanKivalDolgAlk)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_dolgalkmegj dolgalkmegj = new wind_dolgalkmegj(dbclient, m_AktDolgAlk.DolgAlkId);
                        st.Children.Add(dolgalkmegj);
                        aktusercontrol = dolgalkmegj;
                    }
                    break;
                // T0174 reads both codes from `m_AktDolgAlk`, not from `m_AktDolg`. It has no
                // modify button, so only new starts editing.
                case "T0174":
                    if (this.VanKivalDolgAlk)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_dolgalkSzerzodes entity = new wind_dolgalkSzerzodes(dbclient, m_AktDolgAlk.DolgKod, m_AktDolgAlk.DolgAlkId);
                        entity.TarolButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        // Deleting ends editing through the same handler as saving and cancelling.
                        entity.TorolButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.MegsemButton.Click +=new RoutedEventHandler(EditalasVege_Click);
                        entity.UjSzerzodesButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;
                // T0175 needs several employment fields and the year `m_Ev`, passed as a short, so
                // the control works from the state at build time.
                case "T0175":
                    if (this.VanKivalDolgAlk)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_evesszabadsag entity = new wind_evesszabadsag(dbclient, m_AktDolgAlk.DolgKod, m_AktDolgAlk.DolgAlkId, m_AktDolgAlk.AlkKapcs, (short)m_Ev, m_AktDolgAlk.DolgAlkBelep, m_AktDolgAlk.DolgAlkKilep, m_AktDolgAlk.AlkAzon);
                        entity.TarolButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.TorolButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.MegsemButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.UjSzabadsagButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        entity.ModositButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;
                // T0177 shows the control for records brought in. Unlike most list cases,
                // `Modosithat` depends on `m_DolgAlkok`, and the record's edit mode follows
                // `m_Edital`.
                case "T0177":
                    if (this.VanKivalDolgAlk)
                    {
                        Modosithat = this.m_DolgAlkok.Count > 0;
                        Atsorolhat = false;
                        this.m_AktDolgAlk.InEditMode = m_Edital;
                        // The current row `m_AktHozott` and the sort order `m_HozottSorrend` are
                        // passed in, so a rebuild can restore the previous selection and ordering.
                        wind_hozott hozott = new wind_hozott(dbclient, this.m_AktDolgAlk, this.m_AktHozott, m_Edital, this.m_HozottSorrend);
                        hozott.TarolButton.Click += new RoutedEventHandler(HozottEditalasVege_Click);
                        hozott.MegsemButton.Click += new RoutedEventHandler(HozottEditalasVege_Click);
                        // The window follows the control's current row and sort combo, which keeps
                        // `m_AktHozott` and `m_HozottSorrend` up to date for the next rebuild.
                        hozott.HozottRecords.CurrentChanged += new EventHandler(HozottRecords_CurrentChanged);
                        hozott.sorrendCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.HozottsorrendCombo_SelectionChanged);
                        st.Children.Add(hozott);
                        aktusercontrol = hozott;
                    }
                    break;
                // T0179 works like T0177 but for payroll preparation. It has its own end-of-edit
                // handler and keeps its state in `m_AktszamfejtElokeszit`, `m_SzelokeszitSorrend`,
                // `m_ElokeszitFajta` and `m_FejDatum`.
                case "T0179":
                    if (this.VanKivalDolgAlk)
                    {
                        Modosithat = this.m_DolgAlkok.Count > 0;
                        Atsorolhat = false;
                        // The year, the selection, the order, the type and the date all come from
                        // window fields. Whatever the combo handlers write into them shapes the
                        // control built on the next rebuild.
                        wind_szamfejtelokeszit entity = new wind_szamfejtelokeszit(dbclient, m_AktDolgAlk.DolgAlkId, m_Ev, m_AktDolgAlk.AlkAzon,
                            this.m_AktszamfejtElokeszit, m_Edital, this.m_SzelokeszitSorrend, this.m_ElokeszitFajta, this.m_FejDatum);
                        entity.TarolButton.Click += new RoutedEventHandler(SzelokeszitEditalasVege_Click);
                        entity.MegsemButton.Click += new RoutedEventHandler(SzelokeszitEditalasVege_Click);
                        // Four subscriptions report the current row, sort order, type and date
                        // back to this window.
                        entity.SzelokeszitRecords.CurrentChanged += new System.EventHandler(this.SzelokeszitRecords_CurrentChanged);
                        entity.sorrendCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.sorrendCombo_SelectionChanged);
                        entity.fajtaCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.szelokeszitfajtaCombo_SelectionChanged);
                        entity.comboBoxFizbizdat.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.fizbizdatCombo_SelectionChanged);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;
                // T01791 follows the list pattern with a delete button. It uses only the current
                // DolgAlkId.
                case "T01791":
                    if (this.VanKivalDolgAlk)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_mfelbelokesz entity = new wind_mfelbelokesz(dbclient, m_AktDolgAlk.DolgAlkId);
                        entity.TarolButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.TorolButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.MegsemButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.UjMfelbElokeszButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        entity.ModositButton.Click +=new RoutedEventHandler(EditalasKezd_Click);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;
                // T01792 starts the group whose save and delete go to
                // `TartostavEditalasVege_Click`, while cancel uses the plain `EditalasVege_Click`.
                case "T01792":
                    if (this.VanKivalDolgAlk)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_besber entity = new wind_besber(dbclient, m_AktDolgAlk.DolgAlkId);
                        entity.TarolButton.Click += new RoutedEventHandler(TartostavEditalasVege_Click);
                        entity.TorolButton.Click += new RoutedEventHandler(TartostavEditalasVege_Click);
                        entity.MegsemButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.UjBesberButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        entity.ModositButton.Click +=new RoutedEventHandler(EditalasKezd_Click);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;

                // T01797 also needs `Tanulo`. Besides the DolgAlkId, it passes the record's
                // `AlkminKod`.
                case "T01797":
                    if (this.VanKivalDolgAlk && Tanulo)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_normativa entity = new wind_normativa(dbclient, m_AktDolgAlk.DolgAlkId, m_AktDolgAlk.AlkminKod);
                        st.Children.Add(entity);
                        aktusercontrol = entity;

                    }
                    break;

                // T01793 follows the same save, delete and cancel wiring as T01792, with
                // `wind_dolgmunkakor`.
                case "T01793":
                    if (this.VanKivalDolgAlk)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_dolgmunkakor entity = new wind_dolgmunkakor(dbclient, m_AktDolgAlk.DolgAlkId);
                        entity.TarolButton.Click += new RoutedEventHandler(TartostavEditalasVege_Click);
                        entity.TorolButton.Click += new RoutedEventHandler(TartostavEditalasVege_Click);
                        entity.MegsemButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.UjMunkakorButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        entity.ModositButton.Click +=new RoutedEventHandler(EditalasKezd_Click);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;
                // T01794 follows the same wiring as T01792, with `wind_munkveghely`.
                case "T01794":
                    if (this.VanKivalDolgAlk)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_munkveghely entity = new wind_munkveghely(dbclient, m_AktDolgAlk.DolgAlkId);
                        entity.TarolButton.Click += new RoutedEventHandler(TartostavEditalasVege_Click);
                        entity.TorolButton.Click += new RoutedEventHandler(TartostavEditalasVege_Click);
                        entity.MegsemButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.UjMunkVegHelyButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        entity.ModositButton.Click +=new RoutedEventHandler(EditalasKezd_Click);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;

                // T01795 needs `Atalanyadozo` and receives the start date `DolgAlkBelep`. No
                // handlers are wired.
                case "T01795":
                    if (this.VanKivalDolgAlk && Atalanyadozo)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_jogviszmin entity = new wind_jogviszmin(dbclient, m_AktDolgAlk.DolgAlkId, m_AktDolgAlk.DolgAlkBelep);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;

                // T01796 has the same condition and inputs as T01795, with `wind_koltseghanyad`.
                case "T01796":
                    if (this.VanKivalDolgAlk && Atalanyadozo)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_koltseghanyad entity = new wind_koltseghanyad(dbclient, m_AktDolgAlk.DolgAlkId, m_AktDolgAlk.DolgAlkBelep);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;

                // T0178 uses the T01792 wiring, with the delete and save handler
                // `TartostavEditalasVege_Click`.
                case "T0178":
                    if (this.VanKivalDolgAlk)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_tartostav entity = new wind_tartostav(dbclient, m_AktDolgAlk.DolgAlkId);
                        entity.TarolButton.Click += new RoutedEventHandler(TartostavEditalasVege_Click);
                        entity.TorolButton.Click += new RoutedEventHandler(TartostavEditalasVege_Click);
                        entity.MegsemButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.UjTartostavButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        entity.ModositButton.Click +=new RoutedEventHandler(EditalasKezd_Click);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;
                // T01781 uses the same wiring as T0178, with `wind_tartosallas`.
                case "T01781":
                    if (this.VanKivalDolgAlk)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_tartosallas entity = new wind_tartosallas(dbclient, m_AktDolgAlk.DolgAlkId);
                        entity.TarolButton.Click += new RoutedEventHandler(TartostavEditalasVege_Click);
                        entity.TorolButton.Click += new RoutedEventHandler(TartostavEditalasVege_Click);
                        entity.MegsemButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.UjTartosallasButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        entity.ModositButton.Click +=new RoutedEventHandler(EditalasKezd_Click);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;
                // T01782 receives the DolgAlkId and `AlkKapcs`. No handlers are wired.
                case "T01782":
                    if (this.VanKivalDolgAlk)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_bertam entity = new wind_bertam(dbclient, m_AktDolgAlk.DolgAlkId, m_AktDolgAlk.AlkKapcs);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;
                // T01783 routes save, delete and cancel all to `EditalasVege_Click`.
                case "T01783":
                    if (this.VanKivalDolgAlk)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_mteremt entity = new wind_mteremt(dbclient, m_AktDolgAlk.DolgAlkId);
                        entity.TarolButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.TorolButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.MegsemButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.UjMteremtButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        entity.ModositButton.Click +=new RoutedEventHandler(EditalasKezd_Click);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;
                // T01784 has the same wiring as T01783, with `wind_koltsterit`.
                case "T01784":
                    if (this.VanKivalDolgAlk)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_koltsterit entity = new wind_koltsterit(dbclient, m_AktDolgAlk.DolgAlkId);
                        entity.TarolButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.TorolButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.MegsemButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.UjKoltsteritButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        entity.ModositButton.Click +=new RoutedEventHandler(EditalasKezd_Click);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;
                // T0181 sends save and delete to `MunkaidokeretEditalasVege_Click`, while cancel
                // uses the plain end handler.
                case "T0181":
                    if (this.VanKivalDolgAlk)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_daidokeret entity = new wind_daidokeret(dbclient, m_AktDolgAlk.DolgAlkId);
                        entity.TarolButton.Click += new RoutedEventHandler(MunkaidokeretEditalasVege_Click);
                        entity.MegsemButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.TorolButton.Click += new RoutedEventHandler(MunkaidokeretEditalasVege_Click);
                        entity.UjDaIdokeretButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        entity.ModositButton.Click+=new RoutedEventHandler(EditalasKezd_Click);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;
                // T0180 is built for `m_KivalasztottEv` and `m_KivalasztottHonap`. The window
                // listens to the month combo and to content changes of `kivevLabel`.
                case "T0180":
                    if (this.VanKivalDolgAlk)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_idoadatNormal entity = new wind_idoadatNormal(dbclient, m_AktDolgAlk, m_KivalasztottEv, m_KivalasztottHonap);
                        entity.HonapCombo.SelectionChanged +=new System.Windows.Controls.SelectionChangedEventHandler(this.HonapCombo_SelectionChanged);
                        entity.kivevLabel.ContentChanged +=new DependencyPropertyChangedEventHandler(this.KivevLabel_ContentChanged);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;

                // T0182 sets `Modosithat` to true without checking any list, unlike the other
                // record-level cases.
                case "T0182":
                    if (this.VanKivalDolgAlk)
                    {
                        Modosithat = true;
                        Atsorolhat = false;
                        wind_epotlek entity = new wind_epotlek(dbclient, m_AktDolgAlk.DolgAlkId, m_Edital);
                        // The selected year is set after construction and passed as a short. The
                        // year combo reports changes back through `EvcomboCombo_SelectionChanged`.
                        entity.KivalasztottEv = (short)m_KivalasztottEv;
                        entity.TarolButton.Click += RogzitoButton_Click;
                        entity.MegsemButton.Click += RogzitoButton_Click;
                        entity.EvcomboCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.EvcomboCombo_SelectionChanged);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;

                // T0183 passes both the employee and employment records to `wind_idokeretek`, with
                // no handlers.
                case "T0183":
                    if (this.VanKivalDolgAlk)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_idokeretek entity = new wind_idokeretek(dbclient, m_AktDolg, m_AktDolgAlk);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;
                // T0184 uses the same year, month and label wiring as T0180, with `wind_efogl`.
                case "T0184":
                    if (this.VanKivalDolgAlk)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_efogl entity = new wind_efogl(dbclient, m_AktDolgAlk, m_KivalasztottEv, m_KivalasztottHonap);
                        entity.HonapCombo.SelectionChanged +=new System.Windows.Controls.SelectionChangedEventHandler(this.HonapCombo_SelectionChanged);
                        entity.kivevLabel.ContentChanged +=new DependencyPropertyChangedEventHandler(this.KivevLabel_ContentChanged);
                        st.Children.Add(entity);
                    }
                    break;
                // T0185 follows the list pattern with a delete button, using
                // `wind_dolgalkbeosztas`.
                case "T0185":
                    if (this.VanKivalDolgAlk)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_dolgalkbeosztas entity = new wind_dolgalkbeosztas(dbclient, m_AktDolgAlk.DolgAlkId);
                        entity.TarolButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.TorolButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.MegsemButton.Click += new RoutedEventHandler(EditalasVege_Click);
                        entity.UjBeosztasButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                        entity.ModositButton.Click +=new RoutedEventHandler(EditalasKezd_Click);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;
                // T0176 and T0170 build the same `wind_szamfejt` control. The last argument is
                // false here and true in T0170, and each case wires a different action button.
                case "T0176":
                    if (this.VanKivalDolgAlk)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        wind_szamfejt entity = new wind_szamfejt(dbclient, prgvar.Aktidoszak_id, m_AktDolg, m_AktDolgAlk, false);
                        // The initial current row is copied into `m_KivalasztottSzamfejtes` here
                        // because the CurrentChanged subscription below is added only after
                        // construction and would miss it. If the list has no current item, the
                        // field keeps its previous value.
                        if (entity.SzfejRecords.CurrentItem != null)
                        {
                            this.m_KivalasztottSzamfejtes = (EditableSzfejRecord)entity.SzfejRecords.CurrentItem;
                        }
                        // Only the select button is wired in this variant.
                        entity.KivalasztButton.Click += new RoutedEventHandler(this.KivalasztButton_Click);
                        entity.SzfejRecords.CurrentChanged +=new EventHandler(this.SzfejRecords_CurrentChanged);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;
                // T0170 is the `true` variant of the same control. It wires the correction button
                // instead of the select button.
                case "T0170":
                    if (this.VanKivalDolgAlk)
                    {
                        Modosithat = false;
                        Atsorolhat = false;
                        // The period passed in is `prgvar.Aktidoszak_id`, as in T0176, so both
                        // variants list records for the same period.
                        wind_szamfejt entity = new wind_szamfejt(dbclient, prgvar.Aktidoszak_id, m_AktDolg, m_AktDolgAlk, true);
                        if (entity.SzfejRecords.CurrentItem != null)
                        {
                            this.m_KivalasztottSzamfejtes = (EditableSzfejRecord)entity.SzfejRecords.CurrentItem;
                        }
                        entity.KorrekcioButton.Click += new RoutedEventHandler(this.KorrekcioButton_Click);
                        entity.SzfejRecords.CurrentChanged += new EventHandler(this.SzfejRecords_CurrentChanged);
                        st.Children.Add(entity);
                        aktusercontrol = entity;
                    }
                    break;

                // An unknown item code leaves the panel empty and clears both flags. The snapshot
                // already stored means the same unknown code returns early next time.
                default: Modosithat = false;
                    Atsorolhat = false;
                    break;
            }
        }
        #endregion

    }
}
