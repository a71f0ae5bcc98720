// Stand-in for Prism's dialog service: shows a view registered by name in a modal window.
using System;
using System.Collections.Generic;
using System.Windows;

namespace Prism.Services.Dialogs
{
    public interface IDialogService
    {
        void ShowDialog(string name);
    }

    public class DialogService : IDialogService
    {
        private readonly Dictionary<string, Func<FrameworkElement>> dialogFactories = new Dictionary<string, Func<FrameworkElement>>();

        public void RegisterDialog(string name, Func<FrameworkElement> factory)
        {
            dialogFactories[name] = factory;
        }

        public void ShowDialog(string name)
        {
            // Unlike Prism, this stub requires no IDialogAware view model, which would supply the
            // title and close request.
            var window = new Window
            {
                Content = dialogFactories[name](),
                Owner = Application.Current?.MainWindow,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                ResizeMode = ResizeMode.NoResize
            };
            window.ShowDialog();
        }
    }
}
