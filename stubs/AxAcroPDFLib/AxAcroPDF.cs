// Stands in for AxAcroPDFLib.AxAcroPDF, the Windows Forms host of Adobe Reader's PDF ActiveX
// control (AcroPDF.PDF). Like the wrapper aximp makes, it hosts the control by its CLSID and
// passes each call on to it through IDispatch, so it shows and prints PDFs where Adobe Reader
// is installed; elsewhere creating the control fails as the original does.
using System;
using System.Reflection;
using System.Windows.Forms;

namespace AxAcroPDFLib
{
    [System.ComponentModel.DesignTimeVisible(true)]
    public class AxAcroPDF : AxHost
    {
        public AxAcroPDF() : base("ca8a9780-280d-11cf-a24d-444553540000")
        {
        }

        private object Call(string name, params object[] args)
        {
            object ocx = GetOcx();
            if (ocx == null) throw new InvalidActiveXStateException(name, ActiveXInvokeKind.MethodInvoke);
            return ocx.GetType().InvokeMember(name, BindingFlags.InvokeMethod, null, ocx, args);
        }

        /// <summary>The file shown by the control.</summary>
        public string src
        {
            get
            {
                object ocx = GetOcx();
                if (ocx == null) throw new InvalidActiveXStateException("src", ActiveXInvokeKind.PropertyGet);
                return (string)ocx.GetType().InvokeMember("src", BindingFlags.GetProperty, null, ocx, null);
            }
            set
            {
                object ocx = GetOcx();
                if (ocx == null) throw new InvalidActiveXStateException("src", ActiveXInvokeKind.PropertySet);
                ocx.GetType().InvokeMember("src", BindingFlags.SetProperty, null, ocx, new object[] { value });
            }
        }

        public bool LoadFile(string fileName) { return (bool)Call("LoadFile", fileName); }

        public void setShowToolbar(bool on) { Call("setShowToolbar", on); }

        public void setView(string viewMode) { Call("setView", viewMode); }

        public void printAll() { Call("printAll"); }
    }
}
