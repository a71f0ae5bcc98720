/*
 * Shows the session's customer. On first load it creates an empty one in AppSession, so this view
 * and the session share one object.
 */
using Brilatra.Common;
using Brilatra.Core.Entity;
using Brilatra.Core.Utils;
using Prism.Mvvm;

namespace Brilatra.ViewModels
{
    /// <summary>
    /// The current customer shown beside the fitting steps.
    /// </summary>
    public class FitLeftBarViewModel : BindableBase, ILoadWhenShown
    {
        private CustomerInfoDto _customer;
        public CustomerInfoDto Customer
        {
            get { return _customer; }
            set { _customer = value; RaisePropertyChanged(); }
        }

        public void Load()
        {
            // Edits made through Customer change the session's object itself, because both hold
            // the same instance.
            AppSession.CustomerInfoDto ??= new CustomerInfoDto();
            Customer = AppSession.CustomerInfoDto;
        }
    }
}
