using Brilatra.Core.Dto;
using Brilatra.Core.IService;
using Prism.Commands;
using Prism.Mvvm;
using System;

namespace Brilatra.ViewModels
{
    /// <summary>
    /// 下载设置：the update address and the automatic download and install switches.
    /// </summary>
    public class DownloadSettingDialogViewModel : BindableBase
    {
        private readonly IUpdateService updateService;

        public DownloadSettingDialogViewModel(IUpdateService updateService)
        {
            this.updateService = updateService;
            SaveCommand = new DelegateCommand(ExecuteSaveCommand);
        }

        private UpdateConfigDto _config;
        public UpdateConfigDto Config
        {
            get { return _config; }
            set { _config = value; RaisePropertyChanged(); }
        }

        public DelegateCommand SaveCommand { get; }

        /// <summary>
        /// Raised when the settings are saved and the dialog can close.
        /// </summary>
        public event Action RequestClose;

        public async void Load()
        {
            Config = await updateService.GetUpdateConfigAsync();
        }

        private async void ExecuteSaveCommand()
        {
            await updateService.SaveUpdateConfigAsync(Config);
            RequestClose?.Invoke();
        }
    }
}
