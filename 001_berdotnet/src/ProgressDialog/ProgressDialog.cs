using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace berdotnet.ProgressDialog
{
    /// <summary>What the progress window shows: the sub-label with the reported text, a cancel button, the time left.</summary>
    public class ProgressDialogSettings
    {
        public static readonly ProgressDialogSettings WithSubLabel = new ProgressDialogSettings(false, false, false);
        public static readonly ProgressDialogSettings WithSubLabelAndCancel = new ProgressDialogSettings(true, true, false);

        public bool ShowCancelButton { get; private set; }
        public bool IsCancelable { get; private set; }
        public bool ShowTimeRemaining { get; private set; }

        public ProgressDialogSettings(bool showCancelButton, bool isCancelable, bool showTimeRemaining)
        {
            ShowCancelButton = showCancelButton;
            IsCancelable = isCancelable;
            ShowTimeRemaining = showTimeRemaining;
        }
    }

    /// <summary>
    /// A modal window that runs an operation on a BackgroundWorker and shows what it reports; the
    /// operation reports through Report / ReportWithCancellationCheck.
    /// </summary>
    internal class ProgressDialog : Window
    {
        private readonly TextBlock m_SubLabel = new TextBlock { Margin = new Thickness(0, 4, 0, 4), TextTrimming = TextTrimming.CharacterEllipsis };
        private readonly ProgressBar m_Bar = new ProgressBar { Height = 18, IsIndeterminate = true };
        private readonly TextBlock m_TimeLeft = new TextBlock();
        private readonly Button m_Cancel = new Button { Content = "Mégsem", HorizontalAlignment = HorizontalAlignment.Right, Padding = new Thickness(8, 2, 8, 2), Margin = new Thickness(0, 6, 0, 0) };
        private readonly Stopwatch m_Ido = Stopwatch.StartNew();
        private readonly ProgressDialogSettings m_Settings;
        private BackgroundWorker m_Worker;
        private bool m_Kesz;

        private ProgressDialog(string label, ProgressDialogSettings settings)
        {
            m_Settings = settings;
            Title = label;
            Width = 420;
            SizeToContent = SizeToContent.Height;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            StackPanel panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(new TextBlock { Text = label, FontWeight = FontWeights.Bold });
            panel.Children.Add(m_SubLabel);
            panel.Children.Add(m_Bar);
            if (settings.ShowTimeRemaining) panel.Children.Add(m_TimeLeft);
            if (settings.ShowCancelButton) panel.Children.Add(m_Cancel);
            m_Cancel.IsEnabled = settings.IsCancelable;
            m_Cancel.Click += (s, e) => Megszakit();
            Content = panel;
        }

        private void Megszakit()
        {
            if (m_Worker != null && m_Worker.WorkerSupportsCancellation && !m_Worker.CancellationPending)
            {
                m_Worker.CancelAsync();
                m_Cancel.IsEnabled = false;
                m_SubLabel.Text = "Megszakítás...";
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // The window stays until the operation has ended; closing it asks for cancellation.
            if (!m_Kesz)
            {
                e.Cancel = true;
                Megszakit();
            }
            base.OnClosing(e);
        }

        private void Mutat(int szazalek, string szoveg)
        {
            if (szoveg != null) m_SubLabel.Text = szoveg;
            if (szazalek < 0) return;
            m_Bar.IsIndeterminate = false;
            m_Bar.Value = Math.Min(szazalek, 100);
            if (szazalek > 0)
            {
                TimeSpan hatra = TimeSpan.FromTicks(m_Ido.Elapsed.Ticks * (100 - Math.Min(szazalek, 100)) / szazalek);
                m_TimeLeft.Text = "Hátralévő idő: " + hatra.ToString(@"hh\:mm\:ss");
            }
        }

        public static ProgressDialogResult Execute(Window owner, string label, Action<BackgroundWorker> operation, ProgressDialogSettings settings = null)
        {
            return Execute(owner, label, (bw, we) => operation(bw), settings);
        }

        public static ProgressDialogResult Execute(Window owner, string label, Action<BackgroundWorker, DoWorkEventArgs> operation, ProgressDialogSettings settings = null)
        {
            settings = settings ?? ProgressDialogSettings.WithSubLabel;
            ProgressDialog dialog = new ProgressDialog(label, settings);
            if (owner != null && owner.IsVisible) dialog.Owner = owner;
            ProgressDialogResult result = null;
            BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = settings.IsCancelable };
            dialog.m_Worker = worker;
            worker.DoWork += (s, e) => operation(worker, e);
            worker.ProgressChanged += (s, e) => dialog.Mutat(e.ProgressPercentage, e.UserState as string);
            worker.RunWorkerCompleted += (s, e) =>
            {
                result = new ProgressDialogResult(e);
                dialog.m_Kesz = true;
                dialog.Close();
            };
            dialog.Loaded += (s, e) => worker.RunWorkerAsync();
            dialog.ShowDialog();
            return result;
        }

        /// <summary>Shows the text under the label; the bar keeps its place.</summary>
        public static void Report(BackgroundWorker worker, string message)
        {
            worker.ReportProgress(-1, message);
        }

        public static void Report(BackgroundWorker worker, int percent, string format, params object[] args)
        {
            worker.ReportProgress(percent, string.Format(format, args));
        }

        /// <summary>True (and the operation marked cancelled) when the user asked to cancel; else reports the text.</summary>
        public static bool ReportWithCancellationCheck(BackgroundWorker worker, DoWorkEventArgs e, string message)
        {
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return true;
            }
            Report(worker, message);
            return false;
        }

        public static bool ReportWithCancellationCheck(BackgroundWorker worker, DoWorkEventArgs e, int percent, string format, params object[] args)
        {
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return true;
            }
            Report(worker, percent, format, args);
            return false;
        }
    }
}
