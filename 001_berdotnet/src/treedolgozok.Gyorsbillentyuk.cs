/*
 * Turns Alt+letter shortcuts into button clicks on this window and on the detail control it
 * currently hosts. A single PreviewKeyDown handler reads the pressed letter first. It then
 * switches on the string code in akttreeitem to learn which control type aktusercontrol holds and
 * which of that control's buttons to press. Before pressing, each branch checks a gate: the target
 * button's IsEnabled, or, for a group of save actions, the control's Tarolhat property. The press
 * is simulated by raising the routed Click event, so the buttons' own Click handlers do the real
 * work. The handler relies on akttreeitem and aktusercontrol describing the same control.
 */
using berdotnet;
using Microsoft.SqlServer.Management.Smo;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Windows.Interop;
using System.Security.Policy;
using System.IO.Packaging;
using berdotnet.dolgozok;
using System.Windows.Controls.Primitives;
using System.Net.Mail;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for treedolgozok.xaml
    /// </summary>
    public partial class treedolgozok : Window
    {




        /// <summary>
        /// This is the single entry point for every shortcut in this window. The outer switch picks
        /// the action by letter. Each inner switch on akttreeitem then picks the control type and
        /// its button for that action. So one code can answer several letters, and each letter
        /// accepts its own set of codes. A letter or code with no case does nothing. e.Handled is
        /// not set anywhere here, so after a shortcut fires the key event still carries on along
        /// its normal routing toward the focused element.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // This is an equality test against ModifierKeys.Alt, not a flag test, so Alt must be
            // the only modifier held. Alt+M passes. Ctrl+Alt+M or Alt+Shift+M leave extra bits set
            // in Modifiers, fail the comparison and pass through untouched. Keys typed without Alt
            // also skip everything below, so ordinary typing in text fields is never intercepted
            // by this handler.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                // While Alt is held, WPF delivers the keystroke with e.Key set to Key.System and
                // puts the actual key in e.SystemKey. That is why the letter is read from
                // SystemKey; switching on e.Key would never see a letter here. Only M, R, J, T, S,
                // L, F and K have cases. Any other Alt combination falls out of this switch with
                // no effect.
                switch (e.SystemKey)
                {
                    // Alt+M is the only shortcut with a window-level target. The window's own
                    // ButtonModosit is tried first, and the detail control is consulted only as a
                    // fallback. Example: with ButtonModosit enabled and akttreeitem "T003", the
                    // window button is clicked and wind_dolgszakk's ModositButton is left alone.
                    // Disable ButtonModosit and the same keystroke clicks ModositButton instead,
                    // provided that button is enabled.
                    case Key.M:
                            // Módosítás gomb
                            if (ButtonModosit.IsEnabled)
                            {
                                // Raising ButtonBase.ClickEvent with the button as source sends
                                // the Click event through the button's Click handlers, which are
                                // the same handlers a mouse click reaches. It does not go through
                                // the button's OnClick, so a Command bound to the button would not
                                // run. Every shortcut in this handler therefore depends on the
                                // action being attached as a Click handler.
                                ButtonModosit.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, ButtonModosit));
                            }
                            else if (aktusercontrol != null)
                            {
                            // This is reached only when the window button is disabled and a detail
                            // control is loaded. The string switch compares akttreeitem exactly,
                            // so "T0179" and "T01791" are separate codes, and a case label's order
                            // in the switch does not affect which one matches. Codes with no case
                            // here leave Alt+M without effect in this fallback; T001, T002, T009
                            // and T0176 are examples.
                            switch (akttreeitem)
                            {
                                // Every case in this switch and in the switches below follows the
                                // same three steps. It casts aktusercontrol to the type paired
                                // with the code, tests a gate, then raises Click on the chosen
                                // button. The as-cast assumes the loaded control really is that
                                // type. A code must therefore be paired here with the same control
                                // type that is loaded into aktusercontrol for that code.
                                case "T003":
                                    // wind_dolgszakk answers to T003 under all five of Alt+M,
                                    // Alt+R, Alt+J, Alt+T and Alt+S. Each time, the gate is the
                                    // enabled state of the specific button being pressed.
                                    wind_dolgszakk wind_dolgszakkf = aktusercontrol as wind_dolgszakk;
                                    // The click is simulated only while the button is enabled. The
                                    // shortcut therefore follows the same enable and disable rules
                                    // the control applies to this button for mouse users, for
                                    // example while an edit is already in progress.
                                    if (wind_dolgszakkf.ModositButton.IsEnabled)
                                    {
                                        wind_dolgszakkf.ModositButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_dolgszakkf.ModositButton));
                                    }
                                    break;
                                case "T004":
                                    // All case sections of one C# switch share a single
                                    // declaration scope, so each local such as wind_besznyelvf can
                                    // be declared only once per inner switch. The same names
                                    // reappear under other letters because each letter has its own
                                    // inner switch block. A new case that reuses a name already
                                    // declared in the same switch will not compile.
                                    wind_besznyelv wind_besznyelvf = aktusercontrol as wind_besznyelv;
                                    if (wind_besznyelvf.ModositButton.IsEnabled)
                                    {
                                        wind_besznyelvf.ModositButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_besznyelvf.ModositButton));
                                    }
                                    break;
                                case "T005":
                                    // wind_dolgmegj under T005 has only modify, delete and new
                                    // shortcuts. T005 has no case under Alt+T or Alt+S, so save
                                    // and cancel for this control are reachable only through its
                                    // buttons.
                                    wind_dolgmegj wind_dolgmegjf = aktusercontrol as wind_dolgmegj;
                                    if (wind_dolgmegjf.ModositButton.IsEnabled)
                                    {
                                        wind_dolgmegjf.ModositButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_dolgmegjf.ModositButton));
                                    }
                                    break;
                                case "T007":
                                    // wind_hozzat under T007 answers to Alt+M, Alt+R, Alt+J, Alt+T
                                    // and Alt+S, and every one of those is gated on the pressed
                                    // button's IsEnabled.
                                    wind_hozzat wind_hozzatf = aktusercontrol as wind_hozzat;
                                    if (wind_hozzatf.ModositButton.IsEnabled)
                                    {
                                        wind_hozzatf.ModositButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_hozzatf.ModositButton));
                                    }
                                    break;
                                case "T008":
                                    // wind_dolgnyug under T008 is reachable only through Alt+M,
                                    // Alt+R and Alt+J; T008 has no case under the save or cancel
                                    // letters.
                                    wind_dolgnyug wind_dolgnyugf = aktusercontrol as wind_dolgnyug;
                                    if (wind_dolgnyugf.ModositButton.IsEnabled)
                                    {
                                        wind_dolgnyugf.ModositButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_dolgnyugf.ModositButton));
                                    }
                                    break;
                                case "T010":
                                    // wind_bnyilatk under T010 answers to all five of Alt+M,
                                    // Alt+R, Alt+J, Alt+T and Alt+S. Under Alt+T its gate is
                                    // Tarolhat rather than the button's IsEnabled.
                                    wind_bnyilatk wind_bnyilatkf = aktusercontrol as wind_bnyilatk;
                                    if (wind_bnyilatkf.ModositButton.IsEnabled)
                                    {
                                        wind_bnyilatkf.ModositButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_bnyilatkf.ModositButton));
                                    }
                                    break;
                                // The two stacked labels share one body, so T011 and T0172 both
                                // reach the same wind_tovabbiadat handling. These two codes also
                                // share a case under Alt+T. They have no case under Alt+R, Alt+J
                                // or Alt+S.
                                case "T011":
                                case "T0172":
                                    wind_tovabbiadat wind_tovabbiadatf = aktusercontrol as wind_tovabbiadat;
                                    // wind_tovabbiadat names its modify button ButtonModosit, the
                                    // same name as the window's button tested at the top of Alt+M,
                                    // rather than ModositButton. Inside this branch the name is
                                    // always reached through wind_tovabbiadatf, so it refers to
                                    // the control's button, not the window's.
                                    if (wind_tovabbiadatf.ButtonModosit.IsEnabled)
                                    {
                                        wind_tovabbiadatf.ButtonModosit.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_tovabbiadatf.ButtonModosit));
                                    }                                      
                                    break;
                                case "T012":
                                    // wind_nyptag under T012 answers to all five of Alt+M, Alt+R,
                                    // Alt+J, Alt+T and Alt+S. Its save shortcut is gated on
                                    // Tarolhat.
                                    wind_nyptag wind_nyptagf = aktusercontrol as wind_nyptag;
                                    if (wind_nyptagf.ModositButton.IsEnabled)
                                    {
                                        wind_nyptagf.ModositButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_nyptagf.ModositButton));
                                    }
                                    break;
                                case "T013":
                                    // wind_adokedv under T013 has only modify, delete and new
                                    // shortcuts; T013 appears under Alt+M, Alt+R and Alt+J and no
                                    // other letter.
                                    wind_adokedv wind_adokedvf = aktusercontrol as wind_adokedv;
                                    if (wind_adokedvf.ModositButton.IsEnabled)
                                    {
                                        wind_adokedvf.ModositButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_adokedvf.ModositButton));
                                    }
                                    break;
                                case "T014":
                                    // wind_kedvez under T014 answers to all five of Alt+M, Alt+R,
                                    // Alt+J, Alt+T and Alt+S. As with T010 and T012, its save is
                                    // gated on Tarolhat.
                                    wind_kedvez wind_kedvezf = aktusercontrol as wind_kedvez;
                                    if (wind_kedvezf.ModositButton.IsEnabled)
                                    {
                                        wind_kedvezf.ModositButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_kedvezf.ModositButton));
                                    }
                                    break;
                                case "T015":
                                    // wind_letiltas spells its modify button ModosittButton, with
                                    // a double t; wind_lakhatas under T0092 uses the same
                                    // spelling. T015 also has an Alt+K case for KivalasztButton,
                                    // giving it modify, delete, new and select shortcuts but no
                                    // save or cancel.
                                    wind_letiltas wind_letiltasf = aktusercontrol as wind_letiltas;
                                    if (wind_letiltasf.ModosittButton.IsEnabled)
                                    {
                                        wind_letiltasf.ModosittButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_letiltasf.ModosittButton));
                                    }
                                    break;
                                case "T016":
                                    // wind_cegesbevall under T016 has modify, save and cancel
                                    // shortcuts. It has no case under Alt+R or Alt+J.
                                    wind_cegesbevall wind_cegesbevallf = aktusercontrol as wind_cegesbevall;
                                    if (wind_cegesbevallf.ModositButton.IsEnabled)
                                    {
                                        wind_cegesbevallf.ModositButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_cegesbevallf.ModositButton));
                                    }
                                    break;
                                case "T0173":
                                    // wind_dolgalkmegj under T0173 is reachable through Alt+M,
                                    // Alt+R and Alt+J only.
                                    wind_dolgalkmegj wind_dolgalkmegjf = aktusercontrol as wind_dolgalkmegj;
                                    if (wind_dolgalkmegjf.ModositButton.IsEnabled)
                                    {
                                        wind_dolgalkmegjf.ModositButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_dolgalkmegjf.ModositButton));
                                    }
                                    break;
                                case "T0174":
                                    // wind_dolgalkSzerzodes under T0174 answers to all five of
                                    // Alt+M, Alt+R, Alt+J, Alt+T and Alt+S. Its save is gated on
                                    // Tarolhat.
                                    wind_dolgalkSzerzodes wind_dolgalkSzerzodesf = aktusercontrol as wind_dolgalkSzerzodes;
                                    if (wind_dolgalkSzerzodesf.ModositButton.IsEnabled)
                                    {
                                        wind_dolgalkSzerzodesf.ModositButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_dolgalkSzerzodesf.ModositButton));
                                    }
                                    break;
                                case "T0175":
                                    // wind_evesszabadsag under T0175 answers to all five of Alt+M,
                                    // Alt+R, Alt+J, Alt+T and Alt+S. Its save is gated on
                                    // Tarolhat, while modify, delete, new and cancel use the
                                    // buttons' IsEnabled.
                                    wind_evesszabadsag wind_evesszabadsagf = aktusercontrol as wind_evesszabadsag;
                                    if (wind_evesszabadsagf.ModositButton.IsEnabled)
                                    {
                                        wind_evesszabadsagf.ModositButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_evesszabadsagf.ModositButton));
                                    }
                                    break;
                                case "T0178":
                                    // wind_tartostav under T0178 answers to all five of Alt+M,
                                    // Alt+R, Alt+J, Alt+T and Alt+S. Its save is gated on
                                    // Tarolhat.
                                    wind_tartostav wind_tartostavf = aktusercontrol as wind_tartostav;
                                    if (wind_tartostavf.ModositButton.IsEnabled)
                                    {
                                        wind_tartostavf.ModositButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_tartostavf.ModositButton));
                                    }
                                    break;
                                case "T01791":
                                    // T01791 and T0179 are different codes with different control
                                    // types. Because the match is exact, "T01791" never matches
                                    // "T0179". wind_mfelbelokesz under T01791 has all five
                                    // shortcuts, while wind_szamfejtelokeszit under T0179 has only
                                    // save and cancel.
                                    wind_mfelbelokesz wind_mfelbelokeszf = aktusercontrol as wind_mfelbelokesz;
                                    if (wind_mfelbelokeszf.ModositButton.IsEnabled)
                                    {
                                        wind_mfelbelokeszf.ModositButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_mfelbelokeszf.ModositButton));
                                    }
                                    break;
                                case "T018":
                                    // wind_gyedido under T018 answers to all five of Alt+M, Alt+R,
                                    // Alt+J, Alt+T and Alt+S. Its save is gated on Tarolhat.
                                    wind_gyedido wind_gyedidof = aktusercontrol as wind_gyedido;
                                    if (wind_gyedidof.ModositButton.IsEnabled)
                                    {
                                        wind_gyedidof.ModositButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_gyedidof.ModositButton));
                                    }
                                    break;
                                case "T0181":
                                    // wind_daidokeret under T0181 answers to all five of Alt+M,
                                    // Alt+R, Alt+J, Alt+T and Alt+S. Its save is gated on
                                    // Tarolhat.
                                    wind_daidokeret wind_daidokeretf = aktusercontrol as wind_daidokeret;
                                    if (wind_daidokeretf.ModositButton.IsEnabled)
                                    {
                                        wind_daidokeretf.ModositButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_daidokeretf.ModositButton));
                                    }
                                    break;
                                case "T019":
                                    // wind_hazaskedv under T019 answers to all five of Alt+M,
                                    // Alt+R, Alt+J, Alt+T and Alt+S. Its save is gated on
                                    // Tarolhat.
                                    wind_hazaskedv wind_hazaskedvf = aktusercontrol as wind_hazaskedv;
                                    if (wind_hazaskedvf.ModositButton.IsEnabled)
                                    {
                                        wind_hazaskedvf.ModositButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_hazaskedvf.ModositButton));
                                    }
                                    break;
                                case "T020":
                                    // wind_apehdolgnyomt under T020 has modify, save and cancel
                                    // shortcuts, like T016. It has no case under Alt+R or Alt+J.
                                    wind_apehdolgnyomt wind_apehdolgnyomtf = aktusercontrol as wind_apehdolgnyomt;
                                    if (wind_apehdolgnyomtf.ModositButton.IsEnabled)
                                    {
                                        wind_apehdolgnyomtf.ModositButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_apehdolgnyomtf.ModositButton));
                                    }
                                    break;
                                case "T021":
                                    // wind_sulyosfogy under T021 has all five shortcuts. Unlike
                                    // most controls with a save shortcut, its save is gated on
                                    // TarolButton.IsEnabled rather than Tarolhat.
                                    wind_sulyosfogy wind_sulyosfogyf = aktusercontrol as wind_sulyosfogy;
                                    if (wind_sulyosfogyf.ModositButton.IsEnabled)
                                    {
                                        wind_sulyosfogyf.ModositButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_sulyosfogyf.ModositButton));
                                    }
                                    break;
                                case "T0092":
                                    // The case for T0092 sits last here but in the middle under
                                    // Alt+R and Alt+J; the position makes no difference to
                                    // matching. wind_lakhatas uses the ModosittButton spelling
                                    // noted for T015.
                                    wind_lakhatas wind_lakhatasf = aktusercontrol as wind_lakhatas;
                                    if (wind_lakhatasf.ModosittButton.IsEnabled)
                                    {
                                        wind_lakhatasf.ModosittButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_lakhatasf.ModosittButton));
                                    }                                      
                                    break;
                            }
                        }                           
                        // This ends Alt+M whether or not any button was pressed. At most one
                        // button is clicked per keystroke, because the window button and the
                        // control fallback are joined by else-if.
                        break;
                    // Alt+R has no window-level button, so it acts only through the loaded detail
                    // control. With no control loaded, aktusercontrol is null and the keystroke
                    // does nothing.
                    case Key.R:
                        // Törlés gomb
                        if (aktusercontrol != null)
                            {
                            // Compared with Alt+M, this switch adds T0176 and T0180 and has no
                            // case for T011, T0172, T016 or T020. Every gate here is the delete
                            // button's IsEnabled, which is always named TorolButton, so delete
                            // depends on each control keeping that exact member name.
                            switch (akttreeitem)
                            {
                                case "T003":
                                    wind_dolgszakk wind_dolgszakkf = aktusercontrol as wind_dolgszakk;
                                    if (wind_dolgszakkf.TorolButton.IsEnabled)
                                    {
                                        wind_dolgszakkf.TorolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_dolgszakkf.TorolButton));
                                    }
                                    break;
                                case "T004":
                                    wind_besznyelv wind_besznyelvf = aktusercontrol as wind_besznyelv;
                                    if (wind_besznyelvf.TorolButton.IsEnabled)
                                    {
                                        wind_besznyelvf.TorolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_besznyelvf.TorolButton));
                                    }
                                    break;
                                case "T005":
                                    wind_dolgmegj wind_dolgmegjf = aktusercontrol as wind_dolgmegj;
                                    if (wind_dolgmegjf.TorolButton.IsEnabled)
                                    {
                                        wind_dolgmegjf.TorolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_dolgmegjf.TorolButton));
                                    }
                                    break;
                                case "T007":
                                    wind_hozzat wind_hozzatf = aktusercontrol as wind_hozzat;
                                    if (wind_hozzatf.TorolButton.IsEnabled)
                                    {
                                        wind_hozzatf.TorolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_hozzatf.TorolButton));
                                    }
                                    break;
                                case "T008":
                                    wind_dolgnyug wind_dolgnyugf = aktusercontrol as wind_dolgnyug;
                                    if (wind_dolgnyugf.TorolButton.IsEnabled)
                                    {
                                        wind_dolgnyugf.TorolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_dolgnyugf.TorolButton));
                                    }
                                    break;
                                case "T010":
                                    wind_bnyilatk wind_bnyilatkf = aktusercontrol as wind_bnyilatk;
                                    if (wind_bnyilatkf.TorolButton.IsEnabled)
                                    {
                                        wind_bnyilatkf.TorolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_bnyilatkf.TorolButton));
                                    }
                                    break;
                                case "T012":
                                    wind_nyptag wind_nyptagf = aktusercontrol as wind_nyptag;
                                    if (wind_nyptagf.TorolButton.IsEnabled)
                                    {
                                        wind_nyptagf.TorolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_nyptagf.TorolButton));
                                    }
                                    break;
                                case "T013":
                                    wind_adokedv wind_adokedvf = aktusercontrol as wind_adokedv;
                                    if (wind_adokedvf.TorolButton.IsEnabled)
                                    {
                                        wind_adokedvf.TorolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_adokedvf.TorolButton));
                                    }
                                    break;
                                case "T014":
                                    wind_kedvez wind_kedvezf = aktusercontrol as wind_kedvez;
                                    if (wind_kedvezf.TorolButton.IsEnabled)
                                    {
                                        wind_kedvezf.TorolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_kedvezf.TorolButton));
                                    }
                                    break;
                                case "T015":
                                    wind_letiltas wind_letiltasf = aktusercontrol as wind_letiltas;
                                    if (wind_letiltasf.TorolButton.IsEnabled)
                                    {
                                        wind_letiltasf.TorolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_letiltasf.TorolButton));
                                    }
                                    break;
                                case "T0092":
                                    // wind_lakhatas uses TorolButton for delete here, even though
                                    // its modify button under Alt+M is spelled ModosittButton.
                                    wind_lakhatas wind_lakhatasf = aktusercontrol as wind_lakhatas;
                                    if (wind_lakhatasf.TorolButton.IsEnabled)
                                    {
                                        wind_lakhatasf.TorolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_lakhatasf.TorolButton));
                                    }
                                    break;
                                case "T0173":
                                    wind_dolgalkmegj wind_dolgalkmegjf = aktusercontrol as wind_dolgalkmegj;
                                    if (wind_dolgalkmegjf.TorolButton.IsEnabled)
                                    {
                                        wind_dolgalkmegjf.TorolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_dolgalkmegjf.TorolButton));
                                    }
                                    break;
                                case "T0174":
                                    wind_dolgalkSzerzodes wind_dolgalkSzerzodesf = aktusercontrol as wind_dolgalkSzerzodes;
                                    if (wind_dolgalkSzerzodesf.TorolButton.IsEnabled)
                                    {
                                        wind_dolgalkSzerzodesf.TorolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_dolgalkSzerzodesf.TorolButton));
                                    }
                                    break;
                                case "T0175":
                                    wind_evesszabadsag wind_evesszabadsagf = aktusercontrol as wind_evesszabadsag;
                                    if (wind_evesszabadsagf.TorolButton.IsEnabled)
                                    {
                                        wind_evesszabadsagf.TorolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_evesszabadsagf.TorolButton));
                                    }
                                    break;
                                case "T0176":
                                    // wind_szamfejt under T0176 has delete, new and select
                                    // shortcuts. It has no Alt+M case, so modify for this control
                                    // is not reachable by keyboard through this handler.
                                    wind_szamfejt wind_szamfejtf = aktusercontrol as wind_szamfejt;
                                    if (wind_szamfejtf.TorolButton.IsEnabled)
                                    {
                                        wind_szamfejtf.TorolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_szamfejtf.TorolButton));
                                    }
                                    break;
                                case "T0178":
                                    wind_tartostav wind_tartostavf = aktusercontrol as wind_tartostav;
                                    if (wind_tartostavf.TorolButton.IsEnabled)
                                    {
                                        wind_tartostavf.TorolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_tartostavf.TorolButton));
                                    }
                                    break;
                                case "T01791":
                                    wind_mfelbelokesz wind_mfelbelokeszf = aktusercontrol as wind_mfelbelokesz;
                                    if (wind_mfelbelokeszf.TorolButton.IsEnabled)
                                    {
                                        wind_mfelbelokeszf.TorolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_mfelbelokeszf.TorolButton));
                                    }
                                    break;
                                case "T018":
                                    wind_gyedido wind_gyedidof = aktusercontrol as wind_gyedido;
                                    if (wind_gyedidof.TorolButton.IsEnabled)
                                    {
                                        wind_gyedidof.TorolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_gyedidof.TorolButton));
                                    }
                                    break;
                                case "T0180":
                                    // wind_idoadatNormal under T0180 has delete here plus
                                    // LetrehozButton under Alt+L and FrissitButton under Alt+F. It
                                    // has no modify, new, save or cancel shortcut.
                                    wind_idoadatNormal wind_idoadatNormalf = aktusercontrol as wind_idoadatNormal;
                                    if (wind_idoadatNormalf.TorolButton.IsEnabled)
                                    {
                                        wind_idoadatNormalf.TorolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_idoadatNormalf.TorolButton));
                                    }
                                    break;
                                case "T0181":
                                    wind_daidokeret wind_daidokeretf = aktusercontrol as wind_daidokeret;
                                    if (wind_daidokeretf.TorolButton.IsEnabled)
                                    {
                                        wind_daidokeretf.TorolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_daidokeretf.TorolButton));
                                    }
                                    break;
                                case "T019":
                                    wind_hazaskedv wind_hazaskedvf = aktusercontrol as wind_hazaskedv;
                                    if (wind_hazaskedvf.TorolButton.IsEnabled)
                                    {
                                        wind_hazaskedvf.TorolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_hazaskedvf.TorolButton));
                                    }
                                    break;
                                case "T021":
                                    wind_sulyosfogy wind_sulyosfogyf = aktusercontrol as wind_sulyosfogy;
                                    if (wind_sulyosfogyf.TorolButton.IsEnabled)
                                    {
                                        wind_sulyosfogyf.TorolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_sulyosfogyf.TorolButton));
                                    }
                                    break;
                            }
                        }
                        break;
                    // Alt+J presses the control's button for a new entry. As with Alt+R, nothing
                    // happens unless a detail control is loaded.
                    case Key.J:
                            // Új menu
                            if (aktusercontrol != null)
                            {
                            // The codes here are exactly those under Alt+R except T0180. Example:
                            // with akttreeitem "T0180", Alt+R can reach wind_idoadatNormal's
                            // TorolButton, but Alt+J finds no case and does nothing.
                            switch (akttreeitem)
                            {
                                case "T003":
                                    wind_dolgszakk wind_dolgszakkf = aktusercontrol as wind_dolgszakk;
                                    // Each control names its new-entry button differently, from
                                    // UjDolgSzakkButton through UjSulyosFogyButton. A control
                                    // added to this switch needs its own exact member name, since
                                    // no shared name is assumed.
                                    if (wind_dolgszakkf.UjDolgSzakkButton.IsEnabled)
                                    {
                                        wind_dolgszakkf.UjDolgSzakkButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_dolgszakkf.UjDolgSzakkButton));
                                    }
                                    break;
                                case "T004":
                                    wind_besznyelv wind_besznyelvf = aktusercontrol as wind_besznyelv;
                                    if (wind_besznyelvf.UjBesznyelvButton.IsEnabled)
                                    {
                                        wind_besznyelvf.UjBesznyelvButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_besznyelvf.UjBesznyelvButton));
                                    }
                                    break;
                                case "T005":
                                    wind_dolgmegj wind_dolgmegjf = aktusercontrol as wind_dolgmegj;
                                    if (wind_dolgmegjf.UjDolgMegjButton.IsEnabled)
                                    {
                                        wind_dolgmegjf.UjDolgMegjButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_dolgmegjf.UjDolgMegjButton));
                                    }
                                    break;
                                case "T007":
                                    wind_hozzat wind_hozzatf = aktusercontrol as wind_hozzat;
                                    if (wind_hozzatf.UjHozzatButton.IsEnabled)
                                    {
                                        wind_hozzatf.UjHozzatButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_hozzatf.UjHozzatButton));
                                    }
                                    break;
                                case "T008":
                                    wind_dolgnyug wind_dolgnyugf = aktusercontrol as wind_dolgnyug;
                                    if (wind_dolgnyugf.UjDolgnyugButton.IsEnabled)
                                    {
                                        wind_dolgnyugf.UjDolgnyugButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_dolgnyugf.UjDolgnyugButton));
                                    }
                                    break;
                                case "T010":
                                    wind_bnyilatk wind_bnyilatkf = aktusercontrol as wind_bnyilatk;
                                    if (wind_bnyilatkf.UjNyilatkButton.IsEnabled)
                                    {
                                        wind_bnyilatkf.UjNyilatkButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_bnyilatkf.UjNyilatkButton));
                                    }
                                    break;
                                case "T012":
                                    wind_nyptag wind_nyptagf = aktusercontrol as wind_nyptag;
                                    if (wind_nyptagf.UjNyptagButton.IsEnabled)
                                    {
                                        wind_nyptagf.UjNyptagButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_nyptagf.UjNyptagButton));
                                    }
                                    break;
                                case "T013":
                                    wind_adokedv wind_adokedvf = aktusercontrol as wind_adokedv;
                                    if (wind_adokedvf.UjAdokedvButton.IsEnabled)
                                    {
                                        wind_adokedvf.UjAdokedvButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_adokedvf.UjAdokedvButton));
                                    }
                                    break;
                                case "T014":
                                    wind_kedvez wind_kedvezf = aktusercontrol as wind_kedvez;
                                    if (wind_kedvezf.UjKedvezButton.IsEnabled)
                                    {
                                        wind_kedvezf.UjKedvezButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_kedvezf.UjKedvezButton));
                                    }
                                    break;
                                case "T015":
                                    wind_letiltas wind_letiltasf = aktusercontrol as wind_letiltas;
                                    if (wind_letiltasf.UjLetiltButton.IsEnabled)
                                    {
                                        wind_letiltasf.UjLetiltButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_letiltasf.UjLetiltButton));
                                    }
                                    break;
                                case "T0092":
                                    wind_lakhatas wind_lakhatasf = aktusercontrol as wind_lakhatas;
                                    // wind_lakhatas under T0092 uses UjLakhatasButton here and
                                    // TorolButton under Alt+R, with the same IsEnabled gate as the
                                    // other cases.
                                    if (wind_lakhatasf.UjLakhatasButton.IsEnabled)
                                    {
                                        wind_lakhatasf.UjLakhatasButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_lakhatasf.UjLakhatasButton));
                                    }
                                    break;
                                case "T0173":
                                    wind_dolgalkmegj wind_dolgalkmegjf = aktusercontrol as wind_dolgalkmegj;
                                    if (wind_dolgalkmegjf.UjDolgAlkMegjButton.IsEnabled)
                                    {
                                        wind_dolgalkmegjf.UjDolgAlkMegjButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_dolgalkmegjf.UjDolgAlkMegjButton));
                                    }
                                    break;
                                case "T0174":
                                    wind_dolgalkSzerzodes wind_dolgalkSzerzodesf = aktusercontrol as wind_dolgalkSzerzodes;
                                    if (wind_dolgalkSzerzodesf.UjSzerzodesButton.IsEnabled)
                                    {
                                        wind_dolgalkSzerzodesf.UjSzerzodesButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_dolgalkSzerzodesf.UjSzerzodesButton));
                                    }
                                    break;
                                case "T0175":                                    
                                    wind_evesszabadsag wind_evesszabadsagf = aktusercontrol as wind_evesszabadsag;
                                    if (wind_evesszabadsagf.UjSzabadsagButton.IsEnabled)
                                    {
                                        wind_evesszabadsagf.UjSzabadsagButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_evesszabadsagf.UjSzabadsagButton));
                                    }
                                    break;
                                case "T0176":
                                    wind_szamfejt wind_szamfejtf = aktusercontrol as wind_szamfejt;
                                    // wind_szamfejt uses the short name UjSzfejButton here, and
                                    // the IsEnabled check is on that member.
                                    if (wind_szamfejtf.UjSzfejButton.IsEnabled)
                                    {
                                        wind_szamfejtf.UjSzfejButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_szamfejtf.UjSzfejButton));
                                    }
                                    break;
                                case "T0178":
                                    wind_tartostav wind_tartostavf = aktusercontrol as wind_tartostav;
                                    if (wind_tartostavf.UjTartostavButton.IsEnabled)
                                    {
                                        wind_tartostavf.UjTartostavButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_tartostavf.UjTartostavButton));
                                    }
                                    break;
                                case "T01791":
                                    wind_mfelbelokesz wind_mfelbelokeszf = aktusercontrol as wind_mfelbelokesz;
                                    if (wind_mfelbelokeszf.UjMfelbElokeszButton.IsEnabled)
                                    {
                                        wind_mfelbelokeszf.UjMfelbElokeszButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_mfelbelokeszf.UjMfelbElokeszButton));
                                    }
                                    break;
                                case "T018":
                                    wind_gyedido wind_gyedidof = aktusercontrol as wind_gyedido;
                                    if (wind_gyedidof.UjGyedIdoButton.IsEnabled)
                                    {
                                        wind_gyedidof.UjGyedIdoButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_gyedidof.UjGyedIdoButton));
                                    }
                                    break;
                                case "T0181":
                                    wind_daidokeret wind_daidokeretf = aktusercontrol as wind_daidokeret;
                                    if (wind_daidokeretf.UjDaIdokeretButton.IsEnabled)
                                    {
                                        wind_daidokeretf.UjDaIdokeretButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_daidokeretf.UjDaIdokeretButton));
                                    }
                                    break;
                                case "T019":
                                    wind_hazaskedv wind_hazaskedvf = aktusercontrol as wind_hazaskedv;
                                    if (wind_hazaskedvf.UjHazaskedvButton.IsEnabled)
                                    {
                                        wind_hazaskedvf.UjHazaskedvButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_hazaskedvf.UjHazaskedvButton));
                                    }
                                    break;
                                case "T021":
                                    wind_sulyosfogy wind_sulyosfogyf = aktusercontrol as wind_sulyosfogy;
                                    if (wind_sulyosfogyf.UjSulyosFogyButton.IsEnabled)
                                    {
                                        wind_sulyosfogyf.UjSulyosFogyButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_sulyosfogyf.UjSulyosFogyButton));
                                    }
                                    break;
                            }
                        }
                        break;
                    // Alt+T presses the save button, TarolButton, on every control it handles. It
                    // covers the widest set of codes, including T001, T002, T009, T0091, T0171,
                    // T0177, T0179 and T0182, which have no modify, delete or new shortcut.
                    case Key.T:
                        if (aktusercontrol != null)
                            {
                            // Two different gates are used in this switch. Controls tested on
                            // Tarolhat are T001 (both variants), T002, T009, T0091, T010, T012,
                            // T014, T0171, T0174, T0175, T0177, T0178, T01791, T018, T0181 and
                            // T019. The rest test TarolButton.IsEnabled: T003, T004, T007, T011,
                            // T0172, T016, T0179, T0182, T020 and T021.
                            switch (akttreeitem)
                            {
                                // T001 maps to two control types. TermeszetesSzemely selects
                                // between them: true expects DolgozoSzemelyesAdatok, false expects
                                // EgyebAlapAdatok. The flag must therefore match the control
                                // loaded for T001, or the cast picks the wrong type. Alt+S repeats
                                // the same split.
                                case "T001":
                                    if (TermeszetesSzemely)
                                    {
                                        DolgozoSzemelyesAdatok DolgozoSzemelyesAdatokf = aktusercontrol as DolgozoSzemelyesAdatok;
                                        // Here the gate is the control's Tarolhat property, not
                                        // TarolButton.IsEnabled. For every Tarolhat case in this
                                        // switch, the button's own enabled state is not consulted
                                        // before the click is raised.
                                        if (DolgozoSzemelyesAdatokf.Tarolhat)
                                        {
                                            DolgozoSzemelyesAdatokf.TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, DolgozoSzemelyesAdatokf.TarolButton));
                                        }
                                    }
                                    else
                                    {
                                        // EgyebAlapAdatok is handled exactly like
                                        // DolgozoSzemelyesAdatok: the Tarolhat gate, then a Click
                                        // on its TarolButton.
                                        EgyebAlapAdatok EgyebAlapAdatokf = aktusercontrol as EgyebAlapAdatok;
                                        if (EgyebAlapAdatokf.Tarolhat)
                                        {
                                            EgyebAlapAdatokf.TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, EgyebAlapAdatokf.TarolButton));
                                        }
                                    }
                                    break;
                                case "T002":
                                    // DolgozoElerhetosegAdatok under T002 has only save and cancel
                                    // shortcuts. Its save is gated on Tarolhat and its cancel on
                                    // MegsemButton.IsEnabled.
                                    DolgozoElerhetosegAdatok DolgozoElerhetosegAdatokf = aktusercontrol as DolgozoElerhetosegAdatok;
                                    if (DolgozoElerhetosegAdatokf.Tarolhat)
                                    {
                                        DolgozoElerhetosegAdatokf.TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, DolgozoElerhetosegAdatokf.TarolButton));
                                    }
                                    break;
                                case "T003":
                                    wind_dolgszakk wind_dolgszakkf = aktusercontrol as wind_dolgszakk;
                                    if (wind_dolgszakkf.TarolButton.IsEnabled)
                                    {
                                        wind_dolgszakkf.TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_dolgszakkf.TarolButton));
                                    }
                                    break;
                                case "T004":
                                    wind_besznyelv wind_besznyelvf = aktusercontrol as wind_besznyelv;
                                    if (wind_besznyelvf.TarolButton.IsEnabled)
                                    {
                                        wind_besznyelvf.TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_besznyelvf.TarolButton));
                                    }
                                    break;
                                case "T007":
                                    wind_hozzat wind_hozzatf = aktusercontrol as wind_hozzat;
                                    if (wind_hozzatf.TarolButton.IsEnabled)
                                    {
                                        wind_hozzatf.TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_hozzatf.TarolButton));
                                    }
                                    break;
                                case "T009":
                                    // OstermeloAdatok under T009 has only save and cancel
                                    // shortcuts. Save is gated on Tarolhat.
                                    OstermeloAdatok OstermeloAdatokf = aktusercontrol as OstermeloAdatok;
                                    if (OstermeloAdatokf.Tarolhat)
                                    {
                                        OstermeloAdatokf.TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, OstermeloAdatokf.TarolButton));
                                    }
                                    break;
                                case "T0091":
                                    // SzepKartyaAdatok under T0091 has only save and cancel
                                    // shortcuts. Save is gated on Tarolhat.
                                    SzepKartyaAdatok SzepKartyaAdatokf = aktusercontrol as SzepKartyaAdatok;
                                    if (SzepKartyaAdatokf.Tarolhat)
                                    {
                                        SzepKartyaAdatokf.TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, SzepKartyaAdatokf.TarolButton));
                                    }
                                    break;
                                case "T010":
                                    wind_bnyilatk wind_bnyilatkf = aktusercontrol as wind_bnyilatk;
                                    // For wind_bnyilatk the save gate is Tarolhat, although its
                                    // modify, delete, new and cancel shortcuts are gated on the
                                    // buttons' IsEnabled.
                                    if (wind_bnyilatkf.Tarolhat)
                                    {
                                        wind_bnyilatkf.TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_bnyilatkf.TarolButton));
                                    }
                                     break;
                               case "T011":
                                case "T0172":
                                    // T011 and T0172 share this body, as under Alt+M. This is the
                                    // only letter besides Alt+M that handles these two codes;
                                    // their save is gated on TarolButton.IsEnabled.
                                    wind_tovabbiadat wind_tovabbiadatf = aktusercontrol as wind_tovabbiadat;
                                    if (wind_tovabbiadatf.TarolButton.IsEnabled)
                                    {
                                        wind_tovabbiadatf.TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_tovabbiadatf.TarolButton));
                                    }
                                    break;
                                case "T012":
                                    wind_nyptag wind_nyptagf = aktusercontrol as wind_nyptag;
                                    if (wind_nyptagf.Tarolhat)
                                    {
                                        wind_nyptagf.TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_nyptagf.TarolButton));
                                    }
                                    break;
                                case "T014":
                                    wind_kedvez wind_kedvezf = aktusercontrol as wind_kedvez;
                                    if (wind_kedvezf.Tarolhat)
                                    {
                                        wind_kedvezf.TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_kedvezf.TarolButton));
                                    }
                                    break;
                                case "T016":
                                    // wind_cegesbevall under T016 uses the button's IsEnabled as
                                    // its save gate, not Tarolhat.
                                    wind_cegesbevall wind_cegesbevallf = aktusercontrol as wind_cegesbevall;
                                    if (wind_cegesbevallf.TarolButton.IsEnabled)
                                    {
                                        wind_cegesbevallf.TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_cegesbevallf.TarolButton));
                                    }
                                    break;
                                case "T0171":
                                    // AlkalmazasmodAlapAdatok under T0171 has only save and cancel
                                    // shortcuts. Save is gated on Tarolhat.
                                    AlkalmazasmodAlapAdatok AlkalmazasmodAlapAdatokf = aktusercontrol as AlkalmazasmodAlapAdatok;
                                    if (AlkalmazasmodAlapAdatokf.Tarolhat)
                                    {
                                        AlkalmazasmodAlapAdatokf.TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, AlkalmazasmodAlapAdatokf.TarolButton));
                                    }
                                    break;
                                case "T0174":
                                    wind_dolgalkSzerzodes wind_dolgalkSzerzodesf = aktusercontrol as wind_dolgalkSzerzodes;
                                    if (wind_dolgalkSzerzodesf.Tarolhat)
                                    {
                                        wind_dolgalkSzerzodesf.TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_dolgalkSzerzodesf.TarolButton));
                                    }
                                    break;
                                case "T0175":
                                    wind_evesszabadsag wind_evesszabadsagf = aktusercontrol as wind_evesszabadsag;
                                    if (wind_evesszabadsagf.Tarolhat)
                                    {
                                        wind_evesszabadsagf.TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_evesszabadsagf.TarolButton));
                                    }
                                    break;
                                case "T0177":
                                    // wind_hozott under T0177 has only save and cancel shortcuts.
                                    // Save is gated on Tarolhat.
                                    wind_hozott wind_hozottf = aktusercontrol as wind_hozott;
                                    if (wind_hozottf.Tarolhat)
                                    {
                                        wind_hozottf.TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_hozottf.TarolButton));
                                    }
                                    break;
                                case "T0178":
                                    wind_tartostav wind_tartostavf = aktusercontrol as wind_tartostav;
                                    if (wind_tartostavf.Tarolhat)
                                    {
                                        wind_tartostavf.TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_tartostavf.TarolButton));
                                    }
                                    break;
                                case "T0179":
                                    // wind_szamfejtelokeszit under T0179 has only save and cancel
                                    // shortcuts. Save is gated on TarolButton.IsEnabled.
                                    wind_szamfejtelokeszit wind_szamfejtelokeszitf = aktusercontrol as wind_szamfejtelokeszit;
                                    if (wind_szamfejtelokeszitf.TarolButton.IsEnabled)
                                    {
                                        wind_szamfejtelokeszitf.TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_szamfejtelokeszitf.TarolButton));
                                    }
                                    break;
                                case "T01791":
                                    wind_mfelbelokesz wind_mfelbelokeszf = aktusercontrol as wind_mfelbelokesz;
                                    if (wind_mfelbelokeszf.Tarolhat)
                                    {
                                        wind_mfelbelokeszf.TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_mfelbelokeszf.TarolButton));
                                    }
                                    break;
                                case "T018":
                                    wind_gyedido wind_gyedidof = aktusercontrol as wind_gyedido;
                                    if (wind_gyedidof.Tarolhat)
                                    {
                                        wind_gyedidof.TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_gyedidof.TarolButton));
                                    }
                                    break;
                                case "T0181":
                                    wind_daidokeret wind_daidokeretf = aktusercontrol as wind_daidokeret;
                                    if (wind_daidokeretf.Tarolhat)
                                    {
                                        wind_daidokeretf.TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_daidokeretf.TarolButton));
                                    }
                                    break;
                                case "T0182":
                                    // wind_epotlek under T0182 has only save and cancel shortcuts.
                                    // Save is gated on TarolButton.IsEnabled.
                                    wind_epotlek wind_epotlekf = aktusercontrol as wind_epotlek;
                                    if (wind_epotlekf.TarolButton.IsEnabled)
                                    {
                                          wind_epotlekf.TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_epotlekf.TarolButton));
                                    }
                                    break;
                                case "T019":
                                    wind_hazaskedv wind_hazaskedvf = aktusercontrol as wind_hazaskedv;
                                    if (wind_hazaskedvf.Tarolhat)
                                    {
                                        wind_hazaskedvf.TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_hazaskedvf.TarolButton));
                                    }
                                    break;
                                case "T020":
                                    // wind_apehdolgnyomt under T020 is gated on
                                    // TarolButton.IsEnabled, like T016, the other control with
                                    // modify, save and cancel shortcuts only.
                                    wind_apehdolgnyomt wind_apehdolgnyomtf = aktusercontrol as wind_apehdolgnyomt;
                                    if (wind_apehdolgnyomtf.TarolButton.IsEnabled)
                                    {
                                        wind_apehdolgnyomtf.TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_apehdolgnyomtf.TarolButton));
                                    }
                                    break;
                                case "T021":
                                    wind_sulyosfogy wind_sulyosfogyf = aktusercontrol as wind_sulyosfogy;
                                    if (wind_sulyosfogyf.TarolButton.IsEnabled)
                                    {
                                        wind_sulyosfogyf.TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_sulyosfogyf.TarolButton));
                                    }
                                    break;
                            }
                        }
                        break;
                    // Alt+S presses MegsemButton on the loaded control. Nothing happens when no
                    // detail control is loaded.
                    case Key.S:
                        // Mégsem gomb
                        if (aktusercontrol != null)
                            {
                            // The codes here are those of Alt+T except T011 and T0172, which have
                            // no case in this switch. Every gate in this switch is
                            // MegsemButton.IsEnabled, including controls whose save under Alt+T
                            // used Tarolhat. Example: with akttreeitem "T0172", Alt+T can save
                            // through wind_tovabbiadat, but Alt+S finds no case and does nothing.
                            switch (akttreeitem)
                            {
                                case "T001":
                                    // This uses the same TermeszetesSzemely split as under Alt+T.
                                    // True expects DolgozoSzemelyesAdatok and false expects
                                    // EgyebAlapAdatok; either way the gate is that control's
                                    // MegsemButton.IsEnabled.
                                    if (TermeszetesSzemely)
                                    {
                                        DolgozoSzemelyesAdatok DolgozoSzemelyesAdatokf = aktusercontrol as DolgozoSzemelyesAdatok;
                                        if (DolgozoSzemelyesAdatokf.MegsemButton.IsEnabled)
                                        {
                                            DolgozoSzemelyesAdatokf.MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, DolgozoSzemelyesAdatokf.MegsemButton));
                                        }
                                    }
                                    else
                                    {
                                        EgyebAlapAdatok EgyebAlapAdatokf = aktusercontrol as EgyebAlapAdatok;
                                        if (EgyebAlapAdatokf.MegsemButton.IsEnabled)
                                        {
                                            EgyebAlapAdatokf.MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, EgyebAlapAdatokf.MegsemButton));
                                        }
                                    }
                                    break;
                                case "T002":
                                    DolgozoElerhetosegAdatok DolgozoElerhetosegAdatokf = aktusercontrol as DolgozoElerhetosegAdatok;
                                    if (DolgozoElerhetosegAdatokf.MegsemButton.IsEnabled)
                                    {
                                        DolgozoElerhetosegAdatokf.MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, DolgozoElerhetosegAdatokf.MegsemButton));
                                    }
                                    break;
                                case "T003":
                                    wind_dolgszakk wind_dolgszakkf = aktusercontrol as wind_dolgszakk;
                                    if (wind_dolgszakkf.MegsemButton.IsEnabled)
                                    {
                                        wind_dolgszakkf.MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_dolgszakkf.MegsemButton));
                                    }
                                    break;
                                case "T004":
                                    wind_besznyelv wind_besznyelvf = aktusercontrol as wind_besznyelv;
                                    if (wind_besznyelvf.MegsemButton.IsEnabled)
                                    {
                                        wind_besznyelvf.MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_besznyelvf.MegsemButton));
                                    }
                                    break;
                                case "T007":
                                    wind_hozzat wind_hozzatf = aktusercontrol as wind_hozzat;
                                    if (wind_hozzatf.MegsemButton.IsEnabled)
                                    {
                                        wind_hozzatf.MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_hozzatf.MegsemButton));
                                    }
                                    break;
                                case "T009":
                                    OstermeloAdatok OstermeloAdatokf = aktusercontrol as OstermeloAdatok;
                                    if (OstermeloAdatokf.MegsemButton.IsEnabled)
                                    {
                                        OstermeloAdatokf.MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, OstermeloAdatokf.MegsemButton));
                                    }
                                    break;
                                case "T0091":
                                    SzepKartyaAdatok SzepKartyaAdatokf = aktusercontrol as SzepKartyaAdatok;
                                    if (SzepKartyaAdatokf.MegsemButton.IsEnabled)
                                    {
                                        SzepKartyaAdatokf.MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, SzepKartyaAdatokf.MegsemButton));
                                    }
                                    break;
                                case "T010":
                                    wind_bnyilatk wind_bnyilatkf = aktusercontrol as wind_bnyilatk;
                                    if (wind_bnyilatkf.MegsemButton.IsEnabled)
                                    {
                                        wind_bnyilatkf.MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_bnyilatkf.MegsemButton));
                                    }
                                    break;
                                case "T012":
                                    wind_nyptag wind_nyptagf = aktusercontrol as wind_nyptag;
                                    if (wind_nyptagf.MegsemButton.IsEnabled)
                                    {
                                        wind_nyptagf.MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_nyptagf.MegsemButton));
                                    }
                                    break;
                                case "T014":
                                    wind_kedvez wind_kedvezf = aktusercontrol as wind_kedvez;
                                    if (wind_kedvezf.MegsemButton.IsEnabled)
                                    {
                                        wind_kedvezf.MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_kedvezf.MegsemButton));
                                    }
                                    break;
                                case "T016":
                                    wind_cegesbevall wind_cegesbevallf = aktusercontrol as wind_cegesbevall;
                                    if (wind_cegesbevallf.MegsemButton.IsEnabled)
                                    {
                                        wind_cegesbevallf.MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_cegesbevallf.MegsemButton));
                                    }
                                    break;
                                case "T0171":
                                    AlkalmazasmodAlapAdatok AlkalmazasmodAlapAdatokf = aktusercontrol as AlkalmazasmodAlapAdatok;
                                    if (AlkalmazasmodAlapAdatokf.MegsemButton.IsEnabled)
                                    {
                                        AlkalmazasmodAlapAdatokf.MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, AlkalmazasmodAlapAdatokf.MegsemButton));
                                    }
                                    break;
                                case "T0174":
                                    wind_dolgalkSzerzodes wind_dolgalkSzerzodesf = aktusercontrol as wind_dolgalkSzerzodes;
                                    if (wind_dolgalkSzerzodesf.MegsemButton.IsEnabled)
                                    {
                                        wind_dolgalkSzerzodesf.MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_dolgalkSzerzodesf.MegsemButton));
                                    }
                                    break;
                                case "T0175":
                                    wind_evesszabadsag wind_evesszabadsagf = aktusercontrol as wind_evesszabadsag;
                                    if (wind_evesszabadsagf.MegsemButton.IsEnabled)
                                    {
                                        wind_evesszabadsagf.MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_evesszabadsagf.MegsemButton));
                                    }
                                    break;
                                case "T0177":
                                    wind_hozott wind_hozottf = aktusercontrol as wind_hozott;
                                    if (wind_hozottf.MegsemButton.IsEnabled)
                                    {
                                        wind_hozottf.MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_hozottf.MegsemButton));
                                    }
                                    break;
                                case "T0178":
                                    wind_tartostav wind_tartostavf = aktusercontrol as wind_tartostav;
                                    if (wind_tartostavf.MegsemButton.IsEnabled)
                                    {
                                        wind_tartostavf.MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_tartostavf.MegsemButton));
                                    }
                                    break;
                                case "T0179":
                                    wind_szamfejtelokeszit wind_szamfejtelokeszitf = aktusercontrol as wind_szamfejtelokeszit;
                                    if (wind_szamfejtelokeszitf.MegsemButton.IsEnabled)
                                    {
                                        wind_szamfejtelokeszitf.MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_szamfejtelokeszitf.MegsemButton));
                                    }
                                    break;
                                case "T01791":
                                    wind_mfelbelokesz wind_mfelbelokeszf = aktusercontrol as wind_mfelbelokesz;
                                    if (wind_mfelbelokeszf.MegsemButton.IsEnabled)
                                    {
                                        wind_mfelbelokeszf.MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_mfelbelokeszf.MegsemButton));
                                    }
                                    break;
                                case "T018":
                                    wind_gyedido wind_gyedidof = aktusercontrol as wind_gyedido;
                                    if (wind_gyedidof.MegsemButton.IsEnabled)
                                    {
                                        wind_gyedidof.MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_gyedidof.MegsemButton));
                                    }
                                    break;
                                case "T0181":
                                    wind_daidokeret wind_daidokeretf = aktusercontrol as wind_daidokeret;
                                    if (wind_daidokeretf.MegsemButton.IsEnabled)
                                    {
                                        wind_daidokeretf.MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_daidokeretf.MegsemButton));
                                    }
                                    break;
                                case "T0182":
                                    wind_epotlek wind_epotlekf = aktusercontrol as wind_epotlek;
                                    if (wind_epotlekf.MegsemButton.IsEnabled)
                                    {
                                        wind_epotlekf.MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_epotlekf.MegsemButton));
                                    }
                                    break;
                                case "T019":
                                    wind_hazaskedv wind_hazaskedvf = aktusercontrol as wind_hazaskedv;
                                    if (wind_hazaskedvf.MegsemButton.IsEnabled)
                                    {
                                        wind_hazaskedvf.MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_hazaskedvf.MegsemButton));
                                    }
                                    break;
                                case "T020":
                                    wind_apehdolgnyomt wind_apehdolgnyomtf = aktusercontrol as wind_apehdolgnyomt;
                                    if (wind_apehdolgnyomtf.MegsemButton.IsEnabled)
                                    {
                                        wind_apehdolgnyomtf.MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_apehdolgnyomtf.MegsemButton));
                                    }
                                    break;
                                case "T021":
                                    wind_sulyosfogy wind_sulyosfogyf = aktusercontrol as wind_sulyosfogy;
                                    if (wind_sulyosfogyf.MegsemButton.IsEnabled)
                                    {
                                        wind_sulyosfogyf.MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_sulyosfogyf.MegsemButton));
                                    }
                                    break;
                            }
                        }
                        break;
                    // Alt+L has a single case. It presses LetrehozButton on wind_idoadatNormal
                    // when akttreeitem is "T0180". Any other code, or no control loaded, leaves
                    // the keystroke without effect.
                    case Key.L:
                            // Létrehozás
                            if (aktusercontrol != null)
                            {
                            switch (akttreeitem)
                            {
                                case "T0180":
                                    wind_idoadatNormal wind_idoadatNormalf = aktusercontrol as wind_idoadatNormal;
                                    if (wind_idoadatNormalf.LetrehozButton.IsEnabled)
                                    {
                                        wind_idoadatNormalf.LetrehozButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_idoadatNormalf.LetrehozButton));
                                    }
                                    break;
                            }
                        }
                        break;
                   // Alt+F also has only the T0180 case, pressing FrissitButton on
                   // wind_idoadatNormal. This key is handled only when Alt is the sole modifier,
                   // like every other letter here.
                   case Key.F:
                            // Frissít
                            if (aktusercontrol != null)
                            {
                            switch (akttreeitem)
                            {
                                case "T0180":
                                    wind_idoadatNormal wind_idoadatNormalf = aktusercontrol as wind_idoadatNormal;
                                    if (wind_idoadatNormalf.FrissitButton.IsEnabled)
                                    {
                                        wind_idoadatNormalf.FrissitButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_idoadatNormalf.FrissitButton));
                                    }
                                    break;
                            }
                        }
                        break;
                    // Alt+K presses KivalasztButton on one of three control types: wind_letiltas
                    // under T015, wind_szamfejt under T0176 and wind_idokeretek under T0183. Each
                    // is gated on that button's IsEnabled.
                    case Key.K:
                            // Kiválaszt
                            if (aktusercontrol != null)
                            {
                            switch (akttreeitem)
                            {
                                case "T015":
                                    wind_letiltas wind_letiltasf = aktusercontrol as wind_letiltas;
                                    if (wind_letiltasf.KivalasztButton.IsEnabled)
                                    {
                                        wind_letiltasf.KivalasztButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_letiltasf.KivalasztButton));
                                    }
                                    break;
                                case "T0176":
                                    wind_szamfejt wind_szamfejtf = aktusercontrol as wind_szamfejt;
                                    if (wind_szamfejtf.KivalasztButton.IsEnabled)
                                    {
                                        wind_szamfejtf.KivalasztButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_szamfejtf.KivalasztButton));
                                    }
                                    break;
                                case "T0183":
                                    // wind_idokeretek under T0183 appears only in this switch, so
                                    // its select button is the only shortcut this handler offers
                                    // for that code.
                                    wind_idokeretek wind_idokeretekf = aktusercontrol as wind_idokeretek;
                                    if (wind_idokeretekf.KivalasztButton.IsEnabled)
                                    {
                                        wind_idokeretekf.KivalasztButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, wind_idokeretekf.KivalasztButton));
                                    }                                      
                                    break;
                            }
                        }
                        // This closes Alt+K. Since no letter case sets e.Handled, the keystroke
                        // continues its normal routing after any of these clicks.
                        break;
                }
            }
        }


    }
}
