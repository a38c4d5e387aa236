using System;
using Xunit;

namespace berdotnet.Tests
{
    /// <summary>
    /// The year-end jobs' rules that ask no database and no WPF: the flat-rate settlement's net
    /// share and the form cell's formula as its editor composes and reads it. (The posting export's
    /// parameters start from prgvar, which holds WPF types, so they can't be made here.)
    /// </summary>
    public class EvdevioTests
    {
        private static berdataprovider Provider() { return new berdataprovider(DataModelTests.CegConn, DataModelTests.KozosConn); }

        /// <summary>A flat-rate settlement's net amount follows its gross in the invoice's own net/gross ratio.</summary>
        [Fact]
        public void Flat_rate_settlement_net_follows_the_invoice_ratio()
        {
            EditableAtalanyKiegyRecord rec = new EditableAtalanyKiegyRecord(Provider(), 7);
            rec.SzamlaBrutto = 127000m;
            rec.SzamlaNetto = 100000m;
            rec.KiegyBrutto = 63500m;
            Assert.Equal(50000m, rec.KiegyNetto);
        }

        /// <summary>
        /// The form cell editor composes the cell's formula from its choices (repeating rows of the
        /// absence data, only the suspended insurance, five to a page from the second, a variable) and
        /// reads the same choices back from it when it opens again.
        /// </summary>
        [Fact]
        public void Form_cell_choices_go_into_the_formula_and_back()
        {
            EditableApehnyomtKepletRecord rec = new EditableApehnyomtKepletRecord(Provider(), null);
            rec.MezoTipus = 0;
            rec.IsmetlodoAdat = true;
            rec.IsmetlodoJel = "^";
            rec.BiztSzun = 1;
            rec.EgyoldalraKiirhatoIsmetlodoAdatokSzama = 5;
            rec.IsmetlesUgras = 2;
            rec.Szoveg = "$KIESOKEZD";
            string keplet = rec.Keplet;
            Assert.Equal("^-5/2$KIESOKEZD", keplet);

            EditableApehnyomtKepletRecord ujra = new EditableApehnyomtKepletRecord(Provider(), null);
            ujra.Keplet = keplet;
            ujra.KepletErtelmez();
            Assert.True(ujra.IsmetlodoAdat);
            Assert.Equal("^", ujra.IsmetlodoJel);
            Assert.Equal((short)1, ujra.BiztSzun);
            Assert.Equal((short?)5, ujra.EgyoldalraKiirhatoIsmetlodoAdatokSzama);
            Assert.Equal((short?)2, ujra.IsmetlesUgras);
            Assert.Equal((short)0, ujra.MezoTipus);
            Assert.Equal("$KIESOKEZD", ujra.Szoveg);
        }

        /// <summary>
        /// A count to a page without a jump is read back from the formula too, and the formula
        /// composed again from the read choices is the same.
        /// </summary>
        [Fact]
        public void Form_cell_count_without_jump_goes_back_unchanged()
        {
            EditableApehnyomtKepletRecord rec = new EditableApehnyomtKepletRecord(Provider(), null);
            rec.Keplet = "^-5/$KIESOKEZD";
            rec.KepletErtelmez();
            Assert.Equal((short?)5, rec.EgyoldalraKiirhatoIsmetlodoAdatokSzama);
            Assert.Null(rec.IsmetlesUgras);
            Assert.Equal("$KIESOKEZD", rec.Szoveg);
            rec.KepletOsszerak();
            Assert.Equal("^-5/$KIESOKEZD", rec.Keplet);
        }
    }
}
