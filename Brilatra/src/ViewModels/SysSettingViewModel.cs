/*
 * Shows the running assembly's version and, after Load, the newest version the update service
 * reports. LatestVersion stays null when the service returns no config.
 */
using Brilatra.Common;
using Brilatra.Core.IService;
using Prism.Mvvm;

namespace Brilatra.ViewModels
{
    /// <summary>
    /// 系统设置：the running version and the newest one the update server offers.
    /// </summary>
    public class SysSettingViewModel : BindableBase, ILoadWhenShown
    {
        private readonly IUpdateService updateService;

        public SysSettingViewModel(IUpdateService updateService)
        {
            this.updateService = updateService;
        }

        public string SysVersion { get { return App.ResourceAssembly.GetName().Version.ToString(); } }

        private string _latestVersion;
        public string LatestVersion
        {
            get { return _latestVersion; }
            set { _latestVersion = value; RaisePropertyChanged(); }
        }

        public async void Load()
        {
            LatestVersion = (await updateService.GetDownloadConfigAsync())?.LatestVersion;
        }
    }
}
