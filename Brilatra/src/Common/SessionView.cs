using System.Windows.Controls;

namespace Brilatra.Common
{
    /// <summary>
    /// A view model that reads the session again each time its view is shown.
    /// </summary>
    public interface ILoadWhenShown
    {
        void Load();
    }

    /// <summary>
    /// A region view whose view model is loaded each time the view is shown: when the region
    /// switches to it, and when the main window is shown again after a login.
    /// </summary>
    public class SessionView : UserControl
    {
        public SessionView()
        {
            IsVisibleChanged += (s, e) =>
            {
                if (IsVisible && DataContext is ILoadWhenShown viewModel)
                {
                    viewModel.Load();
                }
            };
        }
    }
}
