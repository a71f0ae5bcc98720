using Brilatra.Core.Events.Events;
using Brilatra.ViewModels;
using Prism.Events;
using System.Windows;
using System.Windows.Controls;

namespace Brilatra.Views
{
    /// <summary>
    /// Hands the window's events to MainWindowViewModel and shows the messages meant for it.
    /// </summary>
    public partial class MainWindow : Window
    {
        private bool navigating;

        public MainWindow(IEventAggregator eventAggregator)
        {
            InitializeComponent();
            eventAggregator.GetEvent<MessageEvent>().Subscribe(message =>
            {
                if (message.Filter == "Main")
                {
                    Dispatcher.Invoke(() => messageText.Text = message.Message);
                }
            });
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ((MainWindowViewModel)DataContext).LoadedCommand.Execute(e);
        }

        /// <summary>
        /// The view model moves the highlight itself; the selection changes that causes are not
        /// handed back to it.
        /// </summary>
        private void Namespaces_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (navigating || DataContext is not MainWindowViewModel viewModel)
            {
                return;
            }

            navigating = true;
            try
            {
                viewModel.NavigateTitleCommand.Execute(e);
            }
            finally
            {
                navigating = false;
            }
        }
    }
}
