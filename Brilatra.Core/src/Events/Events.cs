using Brilatra.Core.Enums;
using Prism.Events;

namespace Brilatra.Core.Events.Events
{
    /// <summary>
    /// Published by the home page to jump straight to a step tab.
    /// </summary>
    public class HomeViewTitleChangedEvent : PubSubEvent<NavigationViewEnum>
    {
    }

    /// <summary>
    /// A message for the user; Filter names the window that shows it, e.g. "Main".
    /// </summary>
    public class MessageEvent : PubSubEvent<MessageModel>
    {
    }

    public class MessageModel
    {
        public string Filter { get; set; }

        public string Message { get; set; }
    }
}
