using Brilatra.Core.Events.Events;
using Prism.Events;
using Prism.Services.Dialogs;
using System.Windows;

namespace Brilatra.Core.Extensions
{
    public static class PrismExtensions
    {
        /// <summary>
        /// Shows a message in the window named by filter.
        /// </summary>
        public static void PublishMessage(this IEventAggregator aggregator, string message, string filter)
        {
            aggregator.GetEvent<MessageEvent>().Publish(new MessageModel { Filter = filter, Message = message });
        }

        /// <summary>
        /// OK/Cancel confirmation in a message box; true when the user chooses OK.
        /// </summary>
        public static bool Confirm(this IDialogService dialogService, string title, string content)
        {
            return MessageBox.Show(content, title, MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK;
        }
    }
}
