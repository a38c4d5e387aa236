using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace berdotnet
{
    /// <summary>
    /// A message box whose three buttons carry the texts the caller gives. The buttons answer
    /// Yes, No and Cancel; closing the box otherwise answers Cancel.
    /// </summary>
    public static class MyMessageBox
    {
        public static MessageBoxResult ShowYesNoCancel(string text, string caption, string yesText, string noText, string cancelText, MessageBoxImage icon)
        {
            MessageBoxResult result = MessageBoxResult.Cancel;
            Window w = new Window
            {
                Title = caption,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                ShowInTaskbar = false
            };
            if (Application.Current != null && Application.Current.MainWindow != null && Application.Current.MainWindow.IsVisible)
                w.Owner = Application.Current.MainWindow;

            StackPanel panel = new StackPanel { Margin = new Thickness(12) };
            DockPanel top = new DockPanel();
            if (icon != MessageBoxImage.None)
            {
                Image img = new Image { Width = 32, Height = 32, Margin = new Thickness(0, 0, 12, 0), VerticalAlignment = VerticalAlignment.Top };
                System.Drawing.Icon sysicon = icon == MessageBoxImage.Hand ? System.Drawing.SystemIcons.Hand
                    : icon == MessageBoxImage.Exclamation ? System.Drawing.SystemIcons.Exclamation
                    : icon == MessageBoxImage.Asterisk ? System.Drawing.SystemIcons.Asterisk
                    : System.Drawing.SystemIcons.Question;
                img.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(sysicon.Handle, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                top.Children.Add(img);
            }
            top.Children.Add(new TextBlock { Text = text, TextWrapping = TextWrapping.Wrap, MaxWidth = 480 });
            panel.Children.Add(top);

            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 12, 0, 0) };
            Button yes = new Button { Content = yesText, MinWidth = 80, Margin = new Thickness(4, 0, 0, 0), IsDefault = true };
            Button no = new Button { Content = noText, MinWidth = 80, Margin = new Thickness(4, 0, 0, 0) };
            Button cancel = new Button { Content = cancelText, MinWidth = 80, Margin = new Thickness(4, 0, 0, 0), IsCancel = true };
            yes.Click += (s, e) => { result = MessageBoxResult.Yes; w.Close(); };
            no.Click += (s, e) => { result = MessageBoxResult.No; w.Close(); };
            cancel.Click += (s, e) => { result = MessageBoxResult.Cancel; w.Close(); };
            buttons.Children.Add(yes);
            buttons.Children.Add(no);
            buttons.Children.Add(cancel);
            panel.Children.Add(buttons);

            w.Content = panel;
            w.ShowDialog();
            return result;
        }
    }
}
