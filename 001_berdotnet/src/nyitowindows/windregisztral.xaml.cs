/*
 * A WPF registration dialog that checks the entered text against each key in prgvar.REGKOD, in
 * order, using cbar.regread. The first key whose parsed product code equals the REGPRGKOD entry at
 * the same index is accepted. On acceptance the dialog closes with DialogResult true, and cancel
 * closes it with false.
 */
using System;
using System.Windows;

namespace berdotnet.nyitowindows
{
    /// <summary>
    /// Interaction logic for windregisztral.xaml
    /// </summary>
    public partial class windregisztral : Window
    {
        public windregisztral()
        {
            InitializeComponent();
            this.textBoxreg.Focus();
        }
        #region Save
        private void buttonsave_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.textBoxreg.Text))
            {
                // nVan pairs each REGKOD key with the REGPRGKOD entry at the same position, so it
                // must advance even when parsing fails.
                int nVan = 0;
                Boolean lVan = false;
                foreach (string rgkod in prgvar.REGKOD)
                {
                    // A fresh reader per key keeps parsed fields from an earlier attempt from
                    // leaking into this comparison.
                    cbar.regread regConfig = new cbar.regread();
                    if (regConfig.regread_string(this.textBoxreg.Text, rgkod))
                    {
                        if (regConfig.Reg_pkod == prgvar.REGPRGKOD[nVan])
                        {
                            // Versions 255 and 254 also need a nonzero license count in ntlic
                            // before the dialog can close.
                            if (strproc.Eleme_e(regConfig.Reg_ver, new int[] { 255, 254 }))
                            {
                                if (this.ntlic.Value == 0)
                                {
                                    MessageBox.Show("A licenszkód kitöltése kötelező!", "Hiba!");
                                }
                                else
                                { 
                                    MessageBox.Show("Erre a névre regisztrálom a programot" + Environment.NewLine + regConfig.Reg_ceg);
                                    // In a dialog opened with ShowDialog, setting DialogResult
                                    // closes the window.
                                    this.DialogResult = true;
                                }
                            }
                            else
                            {
                                MessageBox.Show("Erre a névre regisztrálom a programot" + Environment.NewLine + regConfig.Reg_ceg);
                                this.DialogResult = true;
                            }
                            // This is set even when the license count is missing, so the
                            // invalid-registration message is skipped and the dialog stays open
                            // for correction.
                            lVan = true;
                            break;
                        }
                    }
                    nVan++;
                }
                if (!lVan)
                {
                    MessageBox.Show("Hibás regisztráció!", "Hiba!");
                }
            }
            else
            {
                MessageBox.Show("Hiányzó regisztráció!", "Hiba!");
            }
        }

        #endregion        
        #region Cancel
        private void buttonse_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
        #endregion Cancel
    }
}
