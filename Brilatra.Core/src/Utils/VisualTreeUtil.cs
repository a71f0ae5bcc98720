using System.Windows;
using System.Windows.Media;

namespace Brilatra.Core.Utils
{
    /// <summary>
    /// 可视化树操作工具类
    /// </summary>
    public class VisualTreeUtil
    {
        /// <summary>
        /// 查子元素
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="childName"></param>
        /// <returns></returns>
        public static T FindChild<T>(DependencyObject parent, string childName)
            where T : DependencyObject
        {
            // Confirm parent is valid.
            if (parent == null) return null;

            // Depth-first search in child order; the first element matching both type and Name is
            // returned, or null.
            T foundChild = null;

            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                // If the child is of the request child type, check its name
                T childType = child as T;
                if (childType != null)
                {
                    var frameworkElement = child as FrameworkElement;
                    // Only FrameworkElement names are compared; a null childName matches no
                    // element whose Name is an empty string.
                    if (frameworkElement != null && frameworkElement.Name == childName)
                    {
                        // if the child's name is of the request name
                        foundChild = (T)child;
                        // A matching child ends the search before its own subtree is searched.
                        break;
                    }
                }

                // recursively drill down the tree
                foundChild = FindChild<T>(child, childName);

                // If the child is found, break so we do not overwrite the found child. 
                if (foundChild != null) break;
            }

            return foundChild;
        }
    }
}
