/*
 * Shows and replaces the stored photo for one Dolgkod. LoadData fetches the record through the
 * berdataprovider and wraps it in an EditableDolgKepRecord. If no record exists, it creates an
 * empty one and sets m_UjKep to true. A picked image file is written through DolgKepMuv, and the
 * photo control changes only after the write succeeds. m_UjKep chooses between insert and modify,
 * and a successful write sets it to false.
 */
using Microsoft.Win32;
using System.ComponentModel;
using System.IO;
using System.Windows.Controls;
using System;
using System.Windows;
using System.Windows.Media.Imaging;

namespace berdotnet
{
  public partial class wind_fenykep : UserControl, INotifyPropertyChanged
  {
    private berdataprovider dbclient = null;
    private int m_Dolgkod = 0;
    /// <summary>
    /// Chooses the operation for DolgKepMuv: MuvType.Rogzites while true, MuvType.Modositas once a
    /// picture is stored or loaded.
    /// </summary>
    private bool m_UjKep = true;
    private EditableDolgKepRecord m_KepRecord;

    public wind_fenykep(berdataprovider DBClient, int Dolgkod)
    {
      InitializeComponent();
      InitializeComponent();
      // Binding to itself lets the XAML reach KepRecord directly.
      this.DataContext = this;

      dbclient = DBClient;
      m_Dolgkod = Dolgkod;

      LoadData(Dolgkod);
    }

    public EditableDolgKepRecord KepRecord
    {
      get { return m_KepRecord; }
      set
      {
        m_KepRecord = value;
        if (PropertyChanged != null)
        {
          PropertyChanged(this, new PropertyChangedEventArgs("KepRecord"));
        }
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    private void FeltoltButton_Click(object sender, RoutedEventArgs e)
    {
      OpenFileDialog ofd = new OpenFileDialog();
      ofd.Filter = "Image Files(*.BMP;*.JPG;*.GIF)|*.BMP;*.JPG;*.GIF|All files (*.*)|*.* ";

      // ShowDialog returns a nullable bool, so a closed or cancelled dialog also fails this test.
      if (ofd.ShowDialog() == true )
      {
        
        BitmapImage ujKepForras;
        byte[] ujKep;
        // Both the decode and the byte read happen before the record is touched, so a bad file
        // only shows a message and leaves KepRecord unchanged.
        try
        {
          ujKepForras = new BitmapImage(new Uri(ofd.FileName));
          ujKep = File.ReadAllBytes(ofd.FileName);
        }
        catch (Exception ex)
        {
          MessageBox.Show(ex.Message);
          return;
        }
        // The previous bytes are kept so the record can be rolled back if the database call fails.
        byte[] regiKep = KepRecord.Kep;
        KepRecord.Kep = ujKep;

        string errMsg = String.Empty;
        dbclient.DolgKepMuv(KepRecord.Record, m_UjKep ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref errMsg);
        // A non-empty errMsg marks a failed write, not a return value.
        if (!String.IsNullOrEmpty(errMsg))
        {
          KepRecord.Kep = regiKep;
          MessageBox.Show(errMsg);
          return;
        }
        // After the first successful insert, later uploads go out as modifications.
        m_UjKep = false;
        photo.Source = ujKepForras;
      }
    }

    private void LoadData(int Dolgkod)
    {
      // A null result means nothing is stored yet, so a blank record for the code is created
      // instead.
      DolgKep dkep = dbclient.GetDolgKep(m_Dolgkod);
      if (dkep != null)
      {
        KepRecord = new EditableDolgKepRecord(dbclient, dkep);
        m_UjKep = false;
      }
      else
      {
        KepRecord = new EditableDolgKepRecord(dbclient, m_Dolgkod);
        m_UjKep = true;
      }

      if (KepRecord.Kep != null)
      {
        photo.Source = ToImage(KepRecord.Kep);
      }
    }
public BitmapImage ToImage(byte[] array)
{
    using (var ms = new System.IO.MemoryStream(array))
    {
        var image = new BitmapImage();
        image.BeginInit();
        // OnLoad decodes the whole image at EndInit, which lets the MemoryStream be disposed when
        // the using block ends.
        image.CacheOption = BitmapCacheOption.OnLoad;
        image.StreamSource = ms;
        image.EndInit();
        return image;
    }
}
  }
}
