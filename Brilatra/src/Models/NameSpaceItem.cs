/*
 * Bindable step tab whose Icon holds a view type name used as the navigation key, whose Namespace
 * holds the localized caption and whose IsSelected marks the highlighted tab. Each setter raises a
 * change notification.
 */
using Prism.Mvvm;

namespace Brilatra.Models
{
    public class NameSpaceItem : BindableBase
    {
        private string _icon;
        public string Icon
        {
            get { return _icon; }
            set { _icon = value; RaisePropertyChanged(); }
        }

        private string _namespace;
        public string Namespace
        {
            get { return _namespace; }
            set { _namespace = value; RaisePropertyChanged(); }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; RaisePropertyChanged(); }
        }

    }
}
