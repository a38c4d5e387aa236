using System;
using System.Linq;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows;

namespace berdotnet
{
    static class Util
    {
        /// <summary>
        /// The icon handle is converted to a WPF image at its own size; the icon stays owned by the
        /// caller.
        /// </summary>
        internal static ImageSource ToImageSource(this System.Drawing.Icon icon)
        {
            return Imaging.CreateBitmapSourceFromHIcon(
                icon.Handle,
                Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());
        }

        /// <summary>
        /// Input that already contains an underscore is returned unchanged, because it is assumed
        /// to mark an access key already. Otherwise "Save" becomes "_Save", so the first character
        /// becomes the access key.
        /// </summary>
        internal static string TryAddKeyboardAccellerator(this string input)
        {
            if (input.Contains("_"))
                return input;

            // add an underscore the first letter as default accelleration key            
            return "_" + input;
        }
    }

    public class ValtozokClass : ModelBase
    {
        private string m_ValtozoNev;
        private string m_ValtozoLeir;

        public string ValtozoNev
        {
            get { return m_ValtozoNev; }
            set
            {
                m_ValtozoNev = value;
                FirePropertyChanged("ValtozoNev");
            }
        }

        public string ValtozoLeir
        {
            get { return m_ValtozoLeir; }
            set
            {
                m_ValtozoLeir = value;
                FirePropertyChanged("ValtozoLeir");
            }
        }

        public override void BeginEdit()
        {

        }

        public override void CancelEdit()
        {

        }

        public override void EndEdit()
        {

        }
    }

    class VisualTreeHelpers
    {
        /// <summary>
        /// The search starts at the parent, so current itself never matches; null is returned at
        /// the root.
        /// </summary>
        public static T FindAncestor<T>(DependencyObject current)
           where T : DependencyObject
        {
            current = VisualTreeHelper.GetParent(current);

            while (current != null)
            {
                if (current is T)
                {
                    return (T)current;
                }
                current = VisualTreeHelper.GetParent(current);
            };
            return null;
        }

        /// <summary>
        /// Unlike the overload above, the search includes current itself and returns it only when
        /// it is the same reference as lookupItem.
        /// </summary>
        public static T FindAncestor<T>(DependencyObject current, T lookupItem)
            where T : DependencyObject
        {
            while (current != null)
            {
                if (current is T && ((T)current == lookupItem))
                {
                    return (T)current;
                }
                current = VisualTreeHelper.GetParent(current);
            };
            return null;
        }

        /// <summary>
        /// With an empty name the nearest T, including current itself, is returned. With a name,
        /// both the type and FrameworkElement.Name must match.
        /// </summary>
        public static T FindAncestor<T>(DependencyObject current, string parentName)
           where T : DependencyObject
        {
            while (current != null)
            {
                if (!string.IsNullOrEmpty(parentName))
                {
                    var frameworkElement = current as FrameworkElement;
                    if (current is T && frameworkElement != null && frameworkElement.Name == parentName)
                    {
                        return (T)current;
                    }
                }
                else if (current is T)
                {
                    return (T)current;
                }
                current = VisualTreeHelper.GetParent(current);
            };
            return null;
        }

        // Finds a Child of a given item in the visual tree. 
        public static T FindChild<T>(DependencyObject parent, string childName)
           where T : DependencyObject
        {
            // Confirm parent is valid. 
            if (parent == null) return null;

            T foundChild = null;
            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                // If the child is not of the request child type child
                T childType = child as T;
                // The search is depth first in child order and the first match wins. A T with a
                // non-matching name is searched further down before its siblings are.
                if (childType == null)
                {
                    // recursively drill down the tree
                    foundChild = FindChild<T>(child, childName);

                    // If the child is found, break so we do not overwrite the found child. 
                    if (foundChild != null) break;
                }
                else if (!string.IsNullOrEmpty(childName))
                {
                    var frameworkElement = child as FrameworkElement;
                    // If the child's name is set for search
                    if (frameworkElement != null && frameworkElement.Name == childName)
                    {
                        // if the child's name is of the request name
                        foundChild = (T)child;
                        break;
                    }
                    else
                    {
                        // recursively drill down the tree
                        foundChild = FindChild<T>(child, childName);

                        // If the child is found, break so we do not overwrite the found child. 
                        if (foundChild != null) break;
                    }
                }
                else
                {
                    // child element found.
                    foundChild = (T)child;
                    break;
                }
            }

            return foundChild;
        }

        // Finds a Child of a given item in the visual tree. 
        public static T FindChild<T>(DependencyObject parent)
           where T : DependencyObject
        {
            // Confirm parent is valid. 
            if (parent == null) return null;

            T foundChild = null;
            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                // If the child is not of the request child type child
                T childType = child as T;
                if (childType == null)
                {
                    // recursively drill down the tree
                    foundChild = FindChild<T>(child);

                    // If the child is found, break so we do not overwrite the found child. 
                    if (foundChild != null) break;
                }
                else
                {
                    // child element found.
                    foundChild = (T)child;
                    break;
                }
            }

            return foundChild;
        }
    }
}
