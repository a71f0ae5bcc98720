using Brilatra.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Brilatra.Views
{
    /// <summary>
    /// Download settings, shown in a dialog window that closes once they are saved or cancelled.
    /// </summary>
    public partial class DownloadSettingDialogView : UserControl
    {
        public DownloadSettingDialogView()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var viewModel = (DownloadSettingDialogViewModel)DataContext;
            viewModel.RequestClose += () => Window.GetWindow(this).Close();
            viewModel.Load();
        }
    }
}
