/*
 * Frame helpers: one returns the DataContext of the current content, or null when that content is
 * not a FrameworkElement. The other removes back entries until CanGoBack is false.
 */
using System.Windows;
using System.Windows.Controls;

namespace MelroBex.Helpers
{
    public static class FrameExtensions
    {
        public static object GetDataContext(this Frame frame)
        {
            if (frame.Content is FrameworkElement element)
            {
                return element.DataContext;
            }
            return null;
        }

        public static void CleanNavigation(this Frame frame)
        {
            while (frame.CanGoBack)
            {
                /* Remove navigation entry */
                frame.RemoveBackEntry();
            }
        }
    }
}
