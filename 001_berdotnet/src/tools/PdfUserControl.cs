/*
 * Wraps an Acrobat ActiveX PDF viewer in a Windows Forms control: LoadPdf shows a file fitted to
 * page width, LoadPdfAndPrint loads it and prints every page, and Close disposes the viewer.
 */
using System.Windows.Forms;
using AxAcroPDFLib;

namespace berdotnet.tools
{
	public partial class PdfUserControl : UserControl
	{
        public PdfUserControl()
		{
			InitializeComponent();
		}
        public void LoadPdf(string File)
        {
            axAcroPDF2.setView("FitH");
            axAcroPDF2.src = File;
			axAcroPDF2.setShowToolbar(true);
        }
        public void LoadPdfAndPrint(string File)
        {
            axAcroPDF2.setView("FitH");
            axAcroPDF2.LoadFile(File);
			axAcroPDF2.printAll();
		}
        public void Close()
        {
            if (axAcroPDF2 != null) axAcroPDF2.Dispose();
        }

    }
}
