/*
 * Displays an image that can be zoomed with a slider. The constructor puts a scale-then-translate
 * transform group on image1, and ImageLoad sets the source and records the bitmap size. Each
 * slider change rewrites the scale and calls Scrollbarsegit, which resizes p0 to match the scaled
 * image. Both methods find the scale by position, so it must stay the first child of the group.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace berdotnet.tools
{
    /// <summary>
    /// Interaction logic for imageviewusercontrol.xaml
    /// </summary>
    public partial class imageviewusercontrol : UserControl
    {
        /// <summary>
        /// Unscaled image size in device-independent units, taken from the first loaded bitmap;
        /// Scrollbarsegit multiplies these by the current scale.
        /// </summary>
        private double origw = 0;
        private double origh = 0;
        public imageviewusercontrol()
        {
            InitializeComponent();

            // Must modify the RenderTransform object before
            // using ScaleTransform
            TransformGroup transformGroup = new TransformGroup();
            ScaleTransform aScale = new ScaleTransform();
            transformGroup.Children.Add(aScale);
            TranslateTransform aTranslation = new TranslateTransform();
            transformGroup.Children.Add(aTranslation);
            this.image1.RenderTransform = transformGroup;
        }
        public void ImageLoad(string fname)
        {
            // A missing file is ignored and leaves the shown image unchanged.
            if (File.Exists(fname))
            {
                // Create source
                BitmapImage bi = new BitmapImage();
                // BitmapImage.UriSource must be in a BeginInit/EndInit block
                bi.BeginInit();
                bi.UriSource = new Uri(fname, UriKind.Absolute);
                // OnLoad reads the whole file during EndInit, so the file is not kept open
                // afterwards.
                bi.CacheOption = BitmapCacheOption.OnLoad;
                bi.EndInit();

                // Set image source
                Image img = new Image();
                img.Source = bi;
                // Maintain image aspect ratio
                img.Stretch = Stretch.Uniform;
                // Only a load into an empty control is shown. While image1 has a source, later
                // calls do not replace it, so ImageFree must run first to show another file.
                if (image1.Source == null)
                {
                    image1.Source = bi;
                    origw = bi.Width;
                    origh = bi.Height;
                    Scrollbarsegit();
                }
                bi.Freeze();
            }
        }

        public void ImageFree()
        {
            image1.Source = null;
        }

        private void Scrollbarsegit()
        {
            TransformGroup tg = (TransformGroup)image1.RenderTransform;
            ScaleTransform st = (ScaleTransform)tg.Children[0];
            int ki = 0;
            TranslateTransform tt = (TranslateTransform)((TransformGroup)image1.RenderTransform).Children.First(tr => tr is TranslateTransform);
            // Example: a 400x300 image at scale 2 with no translation gives p0 a size of 800x600.
            p0.Width = origw * st.ScaleX + Math.Abs(tt.X) + ki;
            p0.Height = origh * st.ScaleY + Math.Abs(tt.Y) + ki;
        }

        private void slider1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The handler can run while the XAML is still being built, before image1 exists.
            if (image1 != null)
            {
                TransformGroup tg = (TransformGroup)image1.RenderTransform;
                ScaleTransform st = (ScaleTransform)tg.Children[0];
                double v = e.NewValue;
                st.ScaleX = v;
                st.ScaleY = v;
                Scrollbarsegit();
            }
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            image1.Source = null;
        }
    }
}
