using System;
using System.Globalization;
using System.Linq;
using Xunit;

namespace berdotnet.Tests
{
    /// <summary>
    /// The rules that the records of the main jobs enforce (IDataErrorInfo, IsValid, computed values,
    /// BeginEdit/CancelEdit), and the small rule helpers they rest on. Only rules that ask no database.
    /// </summary>
    public class RecordRulesTests
    {
        private static berdataprovider Provider() { return new berdataprovider(DataModelTests.CegConn, DataModelTests.KozosConn); }

        private static void Beallit(object rec, string property, object value)
        {
            var p = rec.GetType().GetProperty(property);
            Type t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
            p.SetValue(rec, value == null ? null : Convert.ChangeType(value, t, CultureInfo.InvariantCulture));
        }

        #region Dolgozó
        /// <summary>A new employee in edit mode: required names and the check digits of the numbers; outside edit mode nothing is reported.</summary>
        [Theory]
        [InlineData("Vezeteknev", "", "A vezetéknév kitöltése kötelező!")]
        [InlineData("Vezeteknev", "Kovács", null)]
        [InlineData("Utonev1", " ", "Az utónév kitöltése kötelező!")]
        [InlineData("Tajszam", "111111111", "Hibás tajszám!")]
        [InlineData("Tajszam", "111111110", null)]
        [InlineData("Bankszam", "11773017-11111018-00000000", "Hibás bankszámlaszám!")]
        [InlineData("Bankszam", "11773016-11111018-00000000", null)]
        [InlineData("SzallasBanksz", "11773016-11111019", "Hibás bankszámlaszám!")]
        [InlineData("Szemelyiszam", "18005171248", "Hibás személyiszám!")]
        [InlineData("Szemelyiszam", "18005171249", null)]
        [InlineData("Email", "nem email", "Hibás email cím!")]
        [InlineData("Email", "anna@example.org", null)]
        public void Employee_fields_are_checked_in_edit_mode(string property, string value, string hiba)
        {
            EditableDolgozoRecord rec = new EditableDolgozoRecord(Provider());
            rec.Szuldat = new DateTime(1980, 5, 17);
            rec.InEditMode = true;
            Beallit(rec, property, value);
            Assert.Equal(hiba, rec[property]);
            if (hiba != null && property != "Email") Assert.False(rec.IsValid());
            rec.InEditMode = false;
            Assert.Null(rec[property]);
            Assert.True(rec.IsValid());
        }

        /// <summary>The foreign state is required exactly for a foreign resident; clearing the residence clears the state.</summary>
        [Fact]
        public void Foreign_state_goes_with_foreign_residence()
        {
            EditableDolgozoRecord rec = new EditableDolgozoRecord(Provider());
            rec.InEditMode = true;
            rec.KulfoldiAllam = "AT";
            Assert.Equal("A külföldi természetes személy szerinti államot csak külföldi illetőségű személy esetén szabad kitölteni!", rec["KulfoldiAllam"]);
            rec.KulfoldiIlletosegu = true;
            rec.KulfoldiAllam = "";
            Assert.Equal("Külföldi illetőségű személy esetén kötelező kitölteni a külföldi természetes személy szerinti államot", rec["KulfoldiAllam"]);
            rec.KulfoldiAllam = "AT";
            rec.KulfoldiIlletosegu = false;
            Assert.Equal("", rec.KulfoldiAllam);
            Assert.Null(rec["KulfoldiAllam"]);
        }

        /// <summary>The employee's name as the lists show it, with and without the title.</summary>
        [Theory]
        [InlineData("Dr.", "Kovács", "Anna", "", "Dr. Kovács Anna", "Kovács Anna")]
        [InlineData("", "Nagy", "Péter", "Pál", "Nagy Péter Pál", "Nagy Péter Pál")]
        [InlineData("", "", "", "", "", "")]
        public void Employee_name_is_joined_from_its_parts(string titulus, string vezeteknev, string utonev1, string utonev2, string nev, string nevtitulusnelkul)
        {
            EditableDolgozoRecord rec = new EditableDolgozoRecord(Provider()) { Titulus = titulus, Vezeteknev = vezeteknev, Utonev1 = utonev1, Utonev2 = utonev2 };
            Assert.Equal(nev, rec.DolgozoNev);
            Assert.Equal(nevtitulusnelkul, rec.DolgozoNevTitulusNelkul);
        }

        /// <summary>A bank account typed without its zero blocks is filled out to three blocks of eight.</summary>
        [Fact]
        public void Bank_account_is_filled_out_to_three_blocks()
        {
            EditableDolgozoRecord rec = new EditableDolgozoRecord(Provider());
            rec.Bankszam = "11773016-11111018-0";
            Assert.Equal("11773016-11111018-00000000", rec.Bankszam);
            rec.Bankszam = "11773016-11111018";
            Assert.Equal("11773016-11111018-00000000", rec.Bankszam);
            EditableUjDolgozoRecord uj = new EditableUjDolgozoRecord(Provider(), new UjDolgozoAdat());
            uj.Bankszam = "11773016-11111018";
            Assert.Equal("11773016-11111018-00000000", uj.Bankszam);
        }

        /// <summary>The company's bank account of two blocks of eight is stored as typed; an account, the employee's or the company's, can be cleared.</summary>
        [Fact]
        public void Bank_account_of_two_blocks_is_kept()
        {
            EditableDolgozoRecord rec = new EditableDolgozoRecord(Provider());
            rec.Bankszam = "11773016-11111018";
            rec.Bankszam = "";
            Assert.Equal("", rec.Bankszam);
            EditableBcegRecord ceg = new EditableBcegRecord(Provider());
            ceg.CegBankszam = "11773016-11111018";
            Assert.Equal("11773016-11111018", ceg.CegBankszam);
            ceg.CegBankszam = "";
            Assert.Equal("", ceg.CegBankszam);
        }

        /// <summary>
        /// A stored employee opened as the employee window does: the address comes from its XML;
        /// CancelEdit brings back the name and the address, also past a second BeginEdit of another
        /// editor, and announces the names joined from the parts; EndEdit keeps the edit and notes a new tax number.
        /// </summary>
        [Fact]
        public void Employee_edit_is_cancelled_or_kept()
        {
            berdataprovider db = Provider();
            Dolgozo dolg = new Dolgozo { dolg_kod = 7, vezeteknev = "Kovács", utonev1 = "Anna", adoszam = "8123456789",
                lakcim = db.CimXmlbe(new cimtipus { Irszam = "1011", Telepules = "Budapest" }) };
            EditableDolgozoRecord rec = new EditableDolgozoRecord(db, dolg);
            Assert.Equal("Budapest", rec.CimTelepules);

            rec.BeginEdit();
            rec.Vezeteknev = "Szabó";
            rec.BeginEdit();
            rec.CimTelepules = "Győr";
            var bejelentett = new System.Collections.Generic.List<string>();
            rec.PropertyChanged += (s, e) => bejelentett.Add(e.PropertyName);
            rec.CancelEdit();
            Assert.Equal("Kovács", rec.Vezeteknev);
            Assert.Equal("Budapest", rec.CimTelepules);
            foreach (string nev in new[] { "DolgozoNev", "DolgozoNevTitulusNelkul", "DolgozoSzuletesiNev", "AnyjaNeve", "CsaladiAllapotNev", "JarulekFizetesNev" })
                Assert.Contains(nev, bejelentett);
            Assert.False(rec.AdoazonValtozott);

            rec.BeginEdit();
            rec.Adoszam = "8123456790";
            rec.EndEdit();
            Assert.Equal("8123456790", rec.Adoszam);
            Assert.True(rec.AdoazonValtozott);
        }

        /// <summary>CancelEdit keeps what the edit did not touch: the further data and the foreign residence.</summary>
        [Fact]
        public void Employee_cancel_keeps_the_untouched_data()
        {
            Dolgozo dolg = new Dolgozo { dolg_kod = 7, vezeteknev = "Kovács", dolg_tovabbi = "<TovabbiAdatok />" };
            EditableDolgozoRecord rec = new EditableDolgozoRecord(Provider(), dolg);
            rec.KulfoldiIlletosegu = true;
            rec.BeginEdit();
            rec.Vezeteknev = "Szabó";
            rec.CancelEdit();
            Assert.Equal("<TovabbiAdatok />", rec.Record.dolg_tovabbi);
            Assert.True(rec.KulfoldiIlletosegu);
        }
        #endregion

        #region Alkalmazás
        /// <summary>CancelEdit brings back the employment's fields and its extra data; a full-time form sets full time.</summary>
        [Fact]
        public void Employment_edit_is_cancelled()
        {
            EditableDolgAlkRecord rec = new EditableDolgAlkRecord(Provider());
            rec.FoglForma = 1;
            rec.Hetiora = 40;
            Assert.Equal((short?)0, rec.TeljesResz);
            rec.BeginEdit();
            rec.FoglForma = 2;
            rec.Hetiora = 20;
            rec.KedvezmenyesBenzinkutas = 1;
            Assert.Equal((short?)1, rec.TeljesResz);
            rec.CancelEdit();
            Assert.Equal((short?)1, rec.FoglForma);
            Assert.Equal((short?)40, rec.Hetiora);
            Assert.Equal((short?)0, rec.TeljesResz);
            Assert.Equal((short)0, rec.KedvezmenyesBenzinkutas);
        }

        /// <summary>A cancelled edit of a stored wage subsidy puts back the stored row's claim and the month count and total kept beside it.</summary>
        [Fact]
        public void Wage_subsidy_edit_is_cancelled_with_its_months_and_total()
        {
            Mteremt mter = new Mteremt { dolg_alk_id = 3, mt_id = 1, mt_tipus = 12, mt_naptol = new DateTime(2024, 3, 1), mt_ig6 = new DateTime(2024, 6, 30), mt_igenyelt = 100000m };
            EditableMteremtRecord rec = new EditableMteremtRecord(Provider(), mter);
            rec.BeginEdit();
            rec.HonapokSzama = 6;
            rec.MteremtIgenyelt = 50000m;
            rec.CancelEdit();
            Assert.Same(mter, rec.Record);
            Assert.Equal(100000m, mter.mt_igenyelt);
            Assert.Equal(4, rec.HonapokSzama);
            Assert.Equal(400000m, rec.TeljesOsszeg);
        }
        #endregion

        #region Bérparaméter
        /// <summary>A pay parameter row edited and cancelled in the grid: the row's own record gets its values back.</summary>
        [Fact]
        public void Pay_parameter_edit_is_cancelled_on_its_record()
        {
            Parameter par = new Parameter { ev = 2024, jogcimkod = "1000", alk_kar = "01", par_keplet = "A*2", par_hmin = 1, par_hminosszeg = 1000m };
            EditableBerParameterRecord rec = new EditableBerParameterRecord(Provider(), par, null);
            rec.BeginEdit();
            rec.ParKeplet = "A*3";
            rec.HaviMinimum = 2000m;
            rec.CancelEdit();
            Assert.Same(par, rec.Record);
            Assert.Equal("A*2", par.par_keplet);
            Assert.Equal(1000m, par.par_hminosszeg);
        }

        /// <summary>A pay code's visibility row edited and cancelled: the row's own record gets its values back.</summary>
        [Fact]
        public void Pay_code_visibility_edit_is_cancelled_on_its_record()
        {
            JogcimLathato jog = new JogcimLathato { Ev = 2024, Jogcimkod = "1000", JogcimMegnev = "Alapbér", Lathato = true };
            EditableJogcimMegjelRecord rec = new EditableJogcimMegjelRecord(Provider(), jog);
            rec.BeginEdit();
            rec.Lathato = false;
            rec.CancelEdit();
            Assert.Same(jog, rec.Record);
            Assert.True(jog.Lathato);
        }
        #endregion

        #region Adókedvezmény
        /// <summary>
        /// A tax allowance may not end before it starts; an open end is allowed. (An end date not before the
        /// start is checked against the employee's other allowances in the database.)
        /// </summary>
        [Theory]
        [InlineData("2024-01-01", "2023-12-31", "Az adókedvezmény érvényességének vége nem lehet korábbi, mint az adókedvezmény érvényességének kezdete!")]
        [InlineData("2024-01-01", null, null)]
        public void Tax_allowance_ends_after_it_starts(string tol, string ig, string hiba)
        {
            EditableAdokedvRecord rec = new EditableAdokedvRecord(Provider(), 7);
            rec.AdokedvTol = DateTime.Parse(tol, CultureInfo.InvariantCulture);
            rec.AdokedvIg = ig == null ? (DateTime?)null : DateTime.Parse(ig, CultureInfo.InvariantCulture);
            Assert.Null(rec["AdokedvIg"]);
            rec.InEditMode = true;
            Assert.Equal(hiba, rec["AdokedvIg"]);
        }

        /// <summary>A stored tax declaration edited without changing its start date is not a duplicate of itself.</summary>
        [Fact]
        public void Tax_declaration_edited_keeps_its_own_date()
        {
            EditableBnyilatkRecord rec = new EditableBnyilatkRecord(Provider(), new bnyilatk { dolg_kod = 7, nyilatk_kezddat = new DateTime(2024, 1, 1) });
            rec.InEditMode = true;
            rec.BeginEdit();
            Assert.Null(rec["NyilatkKezdDat"]);
        }
        #endregion

        #region Lakhatási támogatás, tartós távollét
        /// <summary>A housing support being edited: a name to refer to it by, a checked tax number and account when given.</summary>
        [Theory]
        [InlineData("LakhatasMegnev", "", "A lakhatási támogatásnak kötelező megnevezést adni, a késöbbiekben ezzel a megnevezéssel tud hívatkozni rá!")]
        [InlineData("Adoszam", "12345677242", "Hibás adószám!")]
        [InlineData("Adoszam", "12345676242", null)]
        [InlineData("Adoszam", "12345676245", "Hibás adószám!")]
        [InlineData("LakhatasSzamlaszam", "11773016-11111019", "Hibás bankszámlaszám!")]
        [InlineData("LakhatasSzamlaszam", "11773016-1111101", "Hibás bankszámlaszám!")]
        [InlineData("LakhatasSzamlaszam", "", null)]
        public void Housing_support_fields_are_checked_in_edit_mode(string property, string value, string hiba)
        {
            EditableLakhatasRecord rec = new EditableLakhatasRecord(Provider(), 7);
            rec.LakhatasMegnev = "Albérlet";
            rec.BeginEdit();
            Beallit(rec, property, value);
            Assert.Equal(hiba, rec[property]);
            rec.EndEdit();
            Assert.Null(rec[property]);
        }

        /// <summary>A cancelled edit of a stored housing support puts the values back into the caller's entity itself.</summary>
        [Fact]
        public void Housing_support_edit_is_cancelled_in_the_stored_entity()
        {
            Lakhata lakhatas = new Lakhata { dolg_kod = 7, lakhatas_azon = 3, lakhatas_megnev = "Albérlet" };
            EditableLakhatasRecord rec = new EditableLakhatasRecord(Provider(), lakhatas);
            rec.BeginEdit();
            rec.LakhatasMegnev = "Szálló";
            rec.CancelEdit();
            Assert.Same(lakhatas, rec.Record);
            Assert.Equal("Albérlet", lakhatas.lakhatas_megnev);
        }

        /// <summary>A long absence may end on the day it starts, not before; an open end is allowed.</summary>
        [Theory]
        [InlineData("2024-03-10", "2024-03-05", "A tartós távollét kezdete nem lehet későbbi, mint a tartós távollét vége!", "A tartós távollét vége nem lehet korábbi, mint a tartós távollét kezdete!")]
        [InlineData("2024-03-10", "2024-03-10", null, null)]
        [InlineData("2024-03-10", null, null, null)]
        public void Long_absence_ends_after_it_starts(string naptol, string napig, string kezdhiba, string veghiba)
        {
            EditableTartostavRecord rec = new EditableTartostavRecord(Provider(), 3);
            rec.TartostavNaptol = DateTime.Parse(naptol, CultureInfo.InvariantCulture);
            rec.TartostavNapig = napig == null ? (DateTime?)null : DateTime.Parse(napig, CultureInfo.InvariantCulture);
            rec.InEditMode = true;
            Assert.Equal(kezdhiba, rec["TartostavNaptol"]);
            Assert.Equal(veghiba, rec["TartostavNapig"]);
        }

        /// <summary>A cancelled edit of a stored long absence or idle period puts the old values back into the stored row itself.</summary>
        [Fact]
        public void Long_absence_edit_is_cancelled_on_the_stored_row()
        {
            Tartostav ttav = new Tartostav { dolg_alk_id = 3, ttav_id = 1, ttav_naptol = new DateTime(2024, 3, 10), ttav_megj = "Gyes" };
            EditableTartostavRecord rec = new EditableTartostavRecord(Provider(), ttav);
            rec.BeginEdit();
            rec.TartostavMegj = "Gyed";
            rec.CancelEdit();
            Assert.Same(ttav, rec.Record);
            Assert.Equal("Gyes", ttav.ttav_megj);

            Tartosalla tall = new Tartosalla { dolg_alk_id = 3, tall_id = 1, tall_naptol = new DateTime(2024, 3, 10), tall_megj = "Állásidő" };
            EditableTartosallasRecord allas = new EditableTartosallasRecord(Provider(), tall);
            allas.BeginEdit();
            allas.TartosallasMegj = "Leállás";
            allas.CancelEdit();
            Assert.Same(tall, allas.Record);
            Assert.Equal("Állásidő", tall.tall_megj);
        }

        /// <summary>A blank housing support split sums its months: one month filled in is the yearly total.</summary>
        [Fact]
        public void Blank_housing_support_split_sums_its_months()
        {
            EditableLakhatasBontasRecord rec = new EditableLakhatasBontasRecord(Provider());
            rec.Ertek1 = 10000m;
            Assert.Equal(10000m, rec.OsszTamogatas);
        }
        #endregion

        #region További adatok
        /// <summary>
        /// The further-data rows as wind_tovabbiadat builds and stores them: each row shows its own
        /// name (the window finds the current row again by it), a cancelled edit leaves the stored
        /// value, a kept one goes into the "ta" form.
        /// </summary>
        [Fact]
        public void Further_data_rows_keep_their_names_and_store_kept_values()
        {
            berdataprovider db = Provider();
            EditableTovabbiAdatRecord szoveg = new EditableTovabbiAdatRecord(db, new TovabbiAdat { ValtNev = "I_SZAKKEPZ", ValtTipus = "C", Certek = "N" });
            EditableTovabbiAdatRecord masik = new EditableTovabbiAdatRecord(db, new TovabbiAdat { ValtNev = "I_EVNEMKI", ValtTipus = "C" });
            Assert.Equal("I_SZAKKEPZ", szoveg.ValtNev);
            Assert.NotEqual(szoveg.ValtNev, masik.ValtNev);
            Assert.True(szoveg.KarakteresAdat);

            szoveg.BeginEdit();
            szoveg.Certek = "I";
            szoveg.CancelEdit();
            masik.BeginEdit();
            masik.Certek = "X";
            masik.EndEdit();
            string xml = db.TovabbiAdatXmlbe(new System.Collections.Generic.List<TovabbiAdat> { szoveg.Record, masik.Record });
            Assert.Equal("<tovabbi><ta nev=\"I_SZAKKEPZ\">N</ta><ta nev=\"I_EVNEMKI\">X</ta></tovabbi>", xml);
        }
        #endregion

        #region Hozzátartozó
        /// <summary>A relative's disability leave may not end before it starts, in the field check and in the whole-record check.</summary>
        [Fact]
        public void Relative_disability_leave_ends_after_it_starts()
        {
            EditableHozzatartozoRecord rec = new EditableHozzatartozoRecord(Provider(), 7) { HozzatVezeteknev = "Kovács", HozzatUtonev1 = "Bence" };
            rec.InEditMode = true;
            rec.HozzatFogyszabTol = new DateTime(2024, 3, 10);
            rec.HozzatFogyszabIg = new DateTime(2024, 3, 5);
            Assert.Equal("A fogyatékkal élő gyerek után járó szabadság vége nem lehet korábbi, mint a kezdete!", rec["HozzatFogyszabIg"]);
            Assert.False(rec.IsValid());
            rec.HozzatFogyszabIg = new DateTime(2024, 3, 10);
            Assert.True(rec.IsValid());
        }
        #endregion

        #region Letiltás
        /// <summary>A new garnishment in edit mode: name, type and date required, percentages 0-100, a checked account.</summary>
        [Theory]
        [InlineData("DLetiltMegnev", "", "A letiltás megnevezését kötelező kitölteni!")]
        [InlineData("DLetiltMegnev", "Végrehajtás", null)]
        [InlineData("MaximumSzazalek", "100.5", "A maximálisan vonható százaléknak 0 és 100 közé kell esnie!")]
        [InlineData("MaximumSzazalek", "100", null)]
        [InlineData("BehajtasiJutalekSzazalek", "-1", "A behajtási jutalék százaléknak 0 és 100 közé kell esnie!")]
        [InlineData("AranySzazalek", "101", "Az arányosítási százaléknak 0 és 100 közé kell esnie!")]
        [InlineData("BehajtasiJutalekSzamla", "11773016-11111019", "Hibás bankszámlaszám!")]
        [InlineData("BehajtasiJutalekSzamla", "11773016-11111018", null)]
        [InlineData("LetiltTipusNev", null, "A letiltás típusát kötelező meghatározni!")]
        [InlineData("BeerkezesDatuma", null, "A beérkezés dátumát kötelező kitölteni!")]
        public void Garnishment_fields_are_checked_in_edit_mode(string property, string value, string hiba)
        {
            EditableDolgLetiltRecord rec = new EditableDolgLetiltRecord(Provider(), 7);
            rec.BeginEdit();
            if (value != null) Beallit(rec, property, value);
            Assert.Equal(hiba, rec[property]);
            rec.EndEdit();
            Assert.Null(rec[property]);
        }

        /// <summary>A part of a garnishment being edited: a name, a percentage 0-100, a checked account, no percentage up to a sum.</summary>
        [Theory]
        [InlineData("FelbontNev", "", "A megnevezést kötelező kitölteni!")]
        [InlineData("Szazalek", "100.5", "A százaléknak 0 és 100 közé kell esnie!")]
        [InlineData("Szazalek", "0", null)]
        [InlineData("JogosultSzamlaszama", "11773016-11111019", "Hibás bankszámlaszám!")]
        [InlineData("FixSzaz", "1", "Az adott összeg erejéig tartó letiltás nem lehet százalékos!")]
        public void Garnishment_part_fields_are_checked_in_edit_mode(string property, string value, string hiba)
        {
            EditableDolgLetiltFelbontRecord rec = new EditableDolgLetiltFelbontRecord(Provider(), 7, 1);
            rec.FelbontNev = "Jogosult";
            rec.BeginEdit();
            Beallit(rec, property, value);
            Assert.Equal(hiba, rec[property]);
            Assert.Equal(hiba == null, rec.IsValid());
            rec.CancelEdit();
            Assert.Null(rec[property]);
        }

        /// <summary>CancelEdit brings back the garnishment and its recipient's address; the recipient line follows the parts.</summary>
        [Fact]
        public void Garnishment_edit_is_cancelled()
        {
            EditableDolgLetiltRecord rec = new EditableDolgLetiltRecord(Provider(), 7);
            rec.DLetiltMegnev = "Végrehajtás";
            rec.BehajtasiJutalekJogosult = "Végrehajtó Iroda";
            rec.BehajtasiJutalekIrszam = "1011";
            rec.BehajtasiJutalekTelepules = "Budapest";
            rec.BehajtasiJutalekSzamla = "11773016-11111018";
            Assert.Equal("Jogosult: Végrehajtó Iroda, cím:1011 Budapest, szsz: 11773016-11111018", rec.BehajtasiJogosultSzoveg);
            rec.BeginEdit();
            rec.DLetiltMegnev = "Tartásdíj";
            rec.BehajtasiJutalekTelepules = "Pécs";
            rec.CancelEdit();
            Assert.Equal("Végrehajtás", rec.DLetiltMegnev);
            Assert.Equal("Budapest", rec.BehajtasiJutalekTelepules);
            Assert.Equal("Magyarország", rec.BehajtasiJutalekCim.Orszag);
        }

        /// <summary>A payment made elsewhere, edited and cancelled: the row object the list holds gets its amount back.</summary>
        [Fact]
        public void Garnishment_payment_edit_is_cancelled_into_its_row()
        {
            DolgLetiltMasutt sor = new DolgLetiltMasutt { dolg_kod = 7, dletilt_azon = 1, dlfelbont_azon = 1, megfiz_azon = 3, megfiz_datum = new DateTime(2024, 3, 5), megfiz_osszeg = 11000m };
            EditableDolgLetiltMasuttRecord rec = new EditableDolgLetiltMasuttRecord(Provider(), sor, new DolgLetilt { bj_szaz = 10m }, new DolgLetiltFelbont { dlfelbont_bejut = 1 });
            Assert.Equal(1000m, rec.MegfizBehajtasiJutalek);
            rec.BeginEdit();
            rec.MegfizOsszeg = 22000m;
            rec.CancelEdit();
            Assert.Same(sor, rec.Record);
            Assert.Equal(11000m, sor.megfiz_osszeg);
        }
        #endregion

        #region Normatíva
        /// <summary>A norm being edited needs a value above zero; an emptied field is reported too.</summary>
        [Fact]
        public void Norm_may_not_be_left_empty()
        {
            EditableNormativaRecord rec = new EditableNormativaRecord(Provider(), 7);
            rec.InEditMode = true;
            rec.Normativa = null;
            Assert.Equal("Hibás normativa!", rec["Normativa"]);
        }
        #endregion

        #region Szabadság típus
        /// <summary>The three modes are radio buttons: the button being unchecked is written false and leaves the mode just chosen.</summary>
        [Fact]
        public void Leave_type_mode_follows_the_checked_button()
        {
            EditableSzabtipRecord rec = new EditableSzabtipRecord(Provider());
            rec.SzabtipFix = true;
            rec.SzabtipAranyos = false;
            Assert.True(rec.SzabtipFix);
            Assert.False(rec.SzabtipAranyos);
        }
        #endregion

        #region Szervezeti egység
        /// <summary>A cancelled edit goes back into the unit object the list holds, so the cancelled name is not saved with it.</summary>
        [Fact]
        public void Unit_edit_is_cancelled_in_the_held_unit()
        {
            Szerv szerv = new Szerv { szerv_kod = 3, szerv_megnev = "Bérszámfejtés" };
            EditableSzervRecord rec = new EditableSzervRecord(szerv);
            rec.BeginEdit();
            rec.SzervMegnev = "Könyvelés";
            rec.CancelEdit();
            Assert.Same(szerv, rec.Record);
            Assert.Equal("Bérszámfejtés", szerv.szerv_megnev);
        }
        #endregion

        #region Lista
        /// <summary>A new list's version taken as the current time, later than midnight today, is accepted; tomorrow is not.</summary>
        [Fact]
        public void List_version_today_with_a_time_is_valid()
        {
            EditableKexfejRecord rec = new EditableKexfejRecord(Provider());
            rec.Verzio = DateTime.Today.AddHours(12);
            Assert.True(string.IsNullOrEmpty(rec["Verzio"]));
            rec.Verzio = DateTime.Today.AddDays(1);
            Assert.False(string.IsNullOrEmpty(rec["Verzio"]));
        }
        #endregion

        #region Kódtáblák
        /// <summary>A new work number, age discount, job code or time code whose code was typed can be cancelled: the name goes back, the unsaved record is dropped.</summary>
        [Fact]
        public void New_code_edit_can_be_cancelled()
        {
            EditableMunkszRecord rec = new EditableMunkszRecord(Provider());
            rec.BeginEdit();
            rec.Munkaszam = "M1";
            rec.MunkszMegnev = "Raktár";
            rec.CancelEdit();
            Assert.Null(rec.MunkszMegnev);

            EditableKorkedvRecord kor = new EditableKorkedvRecord(Provider());
            kor.BeginEdit();
            kor.KorkedvKod = "K1";
            kor.CancelEdit();

            EditableMunkakorRecord mkor = new EditableMunkakorRecord(Provider());
            mkor.BeginEdit();
            mkor.MunkakorKod = "1234";
            mkor.CancelEdit();

            EditableIdokodRecord ido = new EditableIdokodRecord(Provider());
            ido.BeginEdit();
            ido.IdoKod = "T1";
            ido.CancelEdit();
        }

        /// <summary>A work number edit cancelled a second time leaves the record as the first cancel left it.</summary>
        [Fact]
        public void Work_number_cancelled_twice_stays_as_it_was()
        {
            Munksz munksz = new Munksz { munkaszam = "M1", munksz_megnev = "Raktár" };
            EditableMunkszRecord rec = new EditableMunkszRecord(Provider(), munksz);
            rec.BeginEdit();
            rec.MunkszMegnev = "Iroda";
            rec.CancelEdit();
            rec.CancelEdit();
            Assert.Equal("Raktár", rec.MunkszMegnev);
        }

        /// <summary>A list type edit cancelled a second time leaves the record as the first cancel left it.</summary>
        [Fact]
        public void List_type_cancelled_twice_stays_as_it_was()
        {
            EditableDoktipRecord rec = new EditableDoktipRecord(Provider(), new Doktip { doktip_azon = 5, doktip_megnev = "Bérlista" });
            rec.BeginEdit();
            rec.DoktipMegnev = "Névsor";
            rec.CancelEdit();
            rec.CancelEdit();
            Assert.Equal("Bérlista", rec.DoktipMegnev);
        }
        #endregion

        #region Szabályok, szövegkezelés
        /// <summary>A document number is counted up with its prefix and zero padding kept.</summary>
        [Theory]
        [InlineData("SZ0009", "SZ0010")]
        [InlineData("A99", "A100")]
        public void Document_number_counts_up_keeping_its_padding(string elozo, string kovetkezo)
        {
            Assert.Equal(kovetkezo, strproc.IncrementBizAzon(elozo));
        }

        /// <summary>Company names become database, XML and folder names: accents go plain, separators go.</summary>
        [Theory]
        [InlineData("Árvíztűrő Kft.", "CalvoVo_arvizturokft", "arvizturokft", "Árvíztűrő Kft.")]
        [InlineData(" Öt/Ős: \"Bt\" ", "CalvoVo_otosbt", "otosbt", "Öt_Ős _Bt_")]
        [InlineData("A_B", "CalvoVo_a_b", "ab", "A_B")]
        public void Company_name_gives_database_xml_and_folder_names(string cegnev, string adatbazis, string xmlnev, string konyvtar)
        {
            Assert.Equal(adatbazis, strproc.CegNevToDatabaseName(cegnev));
            Assert.Equal(xmlnev, strproc.CegNevToXmlNev(cegnev));
            Assert.Equal(konyvtar, strproc.CegnevbolKonyvtarnev(cegnev));
        }

        /// <summary>A folder path gets its closing backslash once; an empty one stays empty.</summary>
        [Theory]
        [InlineData(@"C:\Ber", @"C:\Ber\")]
        [InlineData(@"C:\Ber\", @"C:\Ber\")]
        [InlineData("", "")]
        public void Folder_path_ends_in_one_backslash(string utvonal, string teljes)
        {
            Assert.Equal(teljes, strproc.Teljesutvonal(utvonal));
            if (utvonal == "") return;
            strproc.Teljesutvonal(ref utvonal);
            Assert.Equal(teljes, utvonal);
        }
        #endregion
    }
}
