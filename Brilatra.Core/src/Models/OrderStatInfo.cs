/*
 * Display tile data made of icon, title, content, color and target strings. Although the class
 * derives from BindableBase, no setter raises PropertyChanged, so a value changed after binding is
 * not pushed to the view.
 */
using Prism.Mvvm;

namespace Brilatra.Core.Models
{
    public  class OrderStatInfo: BindableBase
    {
        private string icon;

        public string Icon
        {
            get { return icon; }
            set { icon = value; }
        }

        private string title;

        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        private string content;

        public string Content
        {
            get { return content; }
            set { content = value; }
        }

        private string color;

        public string Color
        {
            get { return color; }
            set { color = value; }
        }

        private string target;

        public string Target
        {
            get { return target; }
            set { target = value; }
        }
    }
}
