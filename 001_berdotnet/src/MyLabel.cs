using System.Windows;
using System.Windows.Controls;

namespace berdotnet
{
    /// <summary>
    /// A Label that tells when its Content changes (the time-data pages show the chosen year in
    /// one, and the tree window follows it through ContentChanged).
    /// </summary>
    public class MyLabel : Label
    {
        public event DependencyPropertyChangedEventHandler ContentChanged;

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            if (ContentChanged != null)
            {
                ContentChanged(this, new DependencyPropertyChangedEventArgs(ContentProperty, oldContent, newContent));
            }
        }
    }
}
