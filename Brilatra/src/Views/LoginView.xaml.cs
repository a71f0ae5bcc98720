using Brilatra.ViewModels;
using System.Windows;

namespace Brilatra.Views
{
    /// <summary>
    /// Login dialog: DialogResult is true once the user is signed in.
    /// </summary>
    public partial class LoginView : Window
    {
        public LoginView()
        {
            InitializeComponent();
            DataContextChanged += (s, e) => ((LoginViewModel)DataContext).LoginSucceeded += () => DialogResult = true;
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ((LoginViewModel)DataContext).Password = ((System.Windows.Controls.PasswordBox)sender).Password;
        }
    }
}
