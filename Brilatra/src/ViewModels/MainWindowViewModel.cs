/*
 * Drives the main window: it builds the menu and the four step tabs, navigates the Prism regions,
 * runs the update check and download, and prunes old run logs. The constructor resolves the region
 * manager, trims logs, builds Namespaces and subscribes to HomeViewTitleChangedEvent. Configure
 * must run afterwards to fill the user name, menus, initial region views and IAP instance, and it
 * starts RefreshAsync without waiting for it. Tab changes flow into NavigateToTab, which checks
 * adjacency with CanNavigateByTab, lets the outgoing view model validate in
 * TryPrepareStepTransition, calls NavigateToView and then syncs IsSelected through titleIndex.
 * Download progress goes to the popup ProgressBar that ExecuteLoadedCommand locates.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;
using Brilatra.Common;
using Brilatra.Common.Moduls;
using Brilatra.Core.Dto;
using Brilatra.Core.Enums;
using Brilatra.Core.Events.Events;
using Brilatra.Core.Extensions;
using Brilatra.Core.IService;
using Brilatra.Core.Utils;
using Brilatra.Models;
using Brilatra.Modules.ModuleName.ViewModels;
using LibIAP;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;

namespace Brilatra.ViewModels
{
    public class MainWindowViewModel : BindableBase, IConfigureService
    {
        private DownloadStateEnum _downloadState;

        /// <summary>
        /// Set once in the constructor from the localized SystemTitle string, with no change
        /// notification.
        /// </summary>
        public string Title { get; set; }

        public DownloadStateEnum DownloadState
        {
            get { return _downloadState; }
            set { _downloadState = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// Assigned in Configure from the session user, or empty when no one is logged in, without
        /// raising a change notification.
        /// </summary>
        public string UserName { get; set; }

        private DownloadConfigDto _downloadConfig;
        public DownloadConfigDto DownloadConfig
        {
            get { return _downloadConfig; }
            set { _downloadConfig = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// The four step tabs in the order InitNamespaces fixes. NavigationViewEnum values are cast
        /// straight to indices into this list, so the list order and the enum values must stay
        /// aligned.
        /// </summary>
        private ObservableCollection<NameSpaceItem> _namespaces;

        public ObservableCollection<NameSpaceItem> Namespaces
        {
            get { return _namespaces; }
            set { _namespaces = value; RaisePropertyChanged(); }
        }


        private ObservableCollection<MenuBar> menuBars;

        public ObservableCollection<MenuBar> MenuBars
        {
            get { return menuBars; }
            set {
                menuBars = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Black by default. RefreshAsync sets it to orange (240, 134, 80) when a newer version is
        /// published and back to black otherwise.
        /// </summary>
        private Brush _isNewVersionColor;

        public Brush IsNewVersionColor
        { 
            get { return _isNewVersionColor; }
            set { _isNewVersionColor = value; RaisePropertyChanged();}
        }

        private readonly IContainerProvider containerProvider;
        private readonly IRegionManager regionManager;
        private readonly IUpdateService updateService;
        private readonly IEventAggregator eventAggregator;
        private readonly IDialogService dialogService;
        /// <summary>
        /// Supplies the run log directory for ClearLogs and the version-specific zip path that is
        /// used for downloading and for the completeness check.
        /// </summary>
        private readonly FileManager fileManager;
        private readonly NLog.ILogger logger;

        /// <summary>
        /// Position of the last selected tab, used as the fallback in GetCurrentTabIcon. It starts
        /// at the enum's zero value until a navigation sets it.
        /// </summary>
        private NavigationViewEnum titleIndex;

        /// <summary>
        /// Reads the running assembly's version on every get, for example 1.2.0.0.
        /// </summary>
        public String SysVersion { get { return App.ResourceAssembly.GetName().Version.ToString(); } }

        public DelegateCommand<MenuBar> NavigateCommand { get; set; }
        public DelegateCommand LoginoutCommand { get; set; }
        public DelegateCommand<RoutedEventArgs> LoadedCommand { get; set; }
        public DelegateCommand<string> DownloadCommand { get; set; }

        public DelegateCommand<SelectionChangedEventArgs> NavigateTitleCommand { get; set; }

        public DelegateCommand HelpCommand { get; set; }

        public MainWindowViewModel(IContainerProvider containerProvider, 
            IUpdateService updateService,
            IEventAggregator eventAggregator,
            IDialogService dialogService,
            FileManager fileManager, NLog.ILogger logger
            )
        {
            this.Title = LanguageManager.Instance["SystemTitle"];
            MenuBars = new ObservableCollection<MenuBar>();

            this.NavigateCommand = new DelegateCommand<MenuBar>(MenuBar_Navigate);

            this.containerProvider = containerProvider;
            // The region manager is taken from the container instead of being injected; every
            // navigation in this class goes through it.
            this.regionManager = containerProvider.Resolve<IRegionManager>();
            this.updateService = updateService;
            this.eventAggregator = eventAggregator;
            this.dialogService = dialogService;
            this.fileManager = fileManager;
            this.logger = logger;

            this.IsNewVersionColor = Brushes.Black;
            // ClearLogs uses fileManager and logger, and InitNamespaces must run before any tab
            // navigation, so both calls must stay after the field assignments above.
            this.ClearLogs();
            this.InitNamespaces();
            NavigateTitleCommand = new DelegateCommand<SelectionChangedEventArgs>(ExecuteNavigateTitleCommand);
            HelpCommand = new DelegateCommand(ExecuteHelpCommand);
            DownloadCommand = new DelegateCommand<string>(ExecuteDownloadCommand);
            LoadedCommand = new DelegateCommand<RoutedEventArgs>(ExecuteLoadedCommand);
            LoginoutCommand = new DelegateCommand(ExecuteLoginOutCommand);

            // Lets other views switch the highlighted step tab by publishing the enum value of the
            // target tab.
            eventAggregator.GetEvent<HomeViewTitleChangedEvent>().Subscribe(OnHomeViewTitleChanged);
        }

        private void OnHomeViewTitleChanged(NavigationViewEnum navigation)
        {
            // Values outside the tab list are ignored. With four tabs, a value of 4 or -1 returns
            // without doing anything.
            if ((int)navigation < 0 || (int)navigation >= Namespaces.Count)
            {
                return;
            }

            // 主页跳转时跳过导航守卫
            NavigateToTab(Namespaces[(int)navigation], skipAdjacentGuard: true);
        }

        /// <summary>
        /// 退出登录
        /// </summary>
        private void ExecuteLoginOutCommand()
        {
            // Session data is cleared before navigating so the home view and later views find no
            // customer or hearing data.
            AppSession.UserInfo = null;
            AppSession.CustomerInfoDto = null;
            AppSession.DiagnosisInfo = null;
            AppSession.RightHearingData = null;
            AppSession.LeftHearingData = null;
            //清除客户信息
            regionManager.Regions["FitLeftContentRegion"].RemoveAll();
            //导航home
            NavigateToTab(Namespaces[(int)NavigationViewEnum.Home], skipAdjacentGuard: true);
            //跳转首页
            App.LoginOut(containerProvider);
        }

        private void MenuBar_Navigate(MenuBar bar)
        {
            // Ignores null entries and entries with no target, so a malformed menu item never
            // triggers a navigation.
            if (bar == null || string.IsNullOrEmpty(bar.NameSpace))
                return;
                   
            regionManager.Regions["ContentRegion"].RequestNavigate(bar.NameSpace);
        }

        /// <summary>
        /// 创建菜单栏
        /// </summary>
        public void CreateMenuBar()
        {
            // Clearing first keeps repeated Configure calls from adding duplicate entries; the
            // list always ends with exactly the Home and system settings entries.
            this.MenuBars.Clear();
            this.MenuBars.Add(new MenuBar() { Icon = "Home", Title = LanguageManager.Instance["MainWindow_Menu_Home"], NameSpace = "HomeView" });
            this.MenuBars.Add(new MenuBar() { Icon = "CogOutline", Title = LanguageManager.Instance["MainWindow_Menu_System"], NameSpace = "SysSettingView" });
        }

        /// <summary>
        /// Meant to run after login. It sets the user name, rebuilds the menu, shows the left bar
        /// and home view, creates the IAP instance and finally starts the update check.
        /// </summary>
        public void Configure()
        {
            if (AppSession.UserInfo != null)
            {
                UserName = AppSession.UserInfo.UserName;
            }
            else
            {
                UserName = "";
            }

            CreateMenuBar();

            regionManager.Regions["FitLeftContentRegion"].RequestNavigate("FitLeftBarView");
            regionManager.Regions["ContentRegion"].RequestNavigate("HomeView");

            // 创建 IAP 实例
            try
            {
                // If construction throws, the message and stack trace are shown in two message
                // boxes and Configure carries on, leaving AppSession.IAP unchanged.
                AppSession.IAP = new IAP();              
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                MessageBox.Show(ex.StackTrace);
            }

            // The task is discarded, so Configure returns before the update check finishes, and
            // the badge color and download state change later.
            _ = RefreshAsync();
        }

        private void ExecuteLoadedCommand(RoutedEventArgs e)
        {
            // Both casts assume the Loaded event's OriginalSource is the Window. The controls are
            // found by name in its visual tree.
            var toggleButtonSetting = VisualTreeUtil.FindChild<ToggleButton>((Window)e.OriginalSource, "downloadSwitch");
            var popupSetting = VisualTreeUtil.FindChild<Popup>((Window)e.OriginalSource, "downloadPopup");


            if (toggleButtonSetting != null && popupSetting != null)
            {
                // Cached so DownloadAsync can report progress. It stays null when the toggle or
                // the popup is not found.
                _progressBar = VisualTreeUtil.FindChild<ProgressBar>(popupSetting.Child, "progressBar");

                // Checking the toggle opens the popup, and closing the popup unchecks the toggle,
                // so the two stay in step however the popup is dismissed.
                toggleButtonSetting.Click += (s, args) =>
                {
                    if (toggleButtonSetting.IsChecked == true)
                    {
                        popupSetting.IsOpen = true;                 
                    }
                };

                popupSetting.Closed += (s, args) =>
                {
                    toggleButtonSetting.IsChecked = false;
                };
            }
        }

        /// <summary>
        /// The command parameter picks the action. Tags other than Download, Setting and Setup are
        /// ignored.
        /// </summary>
        private async void ExecuteDownloadCommand(string tag)
        {
            switch (tag)
            {
                case "Download":
                    await DownloadAsync();
                    break;
                case "Setting":
                    ShowSettingDialog();
                    break;
                case "Setup":
                    await SetupAppAsync(LanguageManager.Instance["MainWindow_Dialog_StartSetup_Manual"]);
                    break;
            }
        }

        private ProgressBar _progressBar;

        /// <summary>
        /// 检测升级
        /// </summary>
        /// <returns></returns>
        private async Task RefreshAsync()
        {
            // The result may be null. In that case, and when LatestVersion is empty or does not
            // parse, nothing below runs and the color and state keep their values.
            DownloadConfig = await updateService.GetDownloadConfigAsync();

            Version local = App.ResourceAssembly.GetName().Version;
            // 最新版本大于本机运行版本时：提示并拉起下载
           
            if (DownloadConfig != null && !string.IsNullOrEmpty(DownloadConfig.LatestVersion) &&
                   Version.TryParse(DownloadConfig.LatestVersion, out var v))
            {
                logger.Info("Using Version.TryParse: " + v);

                if (v > local)
                {
                    logger.Info("version1 is greater than version2 (using operator)");
                 
                    IsNewVersionColor = new SolidColorBrush(Color.FromRgb(240, 134, 80));
                    DownloadState = DownloadStateEnum.Download;

                    UpdateConfigDto updateConfig = await updateService.GetUpdateConfigAsync();
                    // Checks whether the file at the zip path for this version is a complete
                    // download of DownloadUrl.
                    bool isOver = await updateService.CheckIsDownloadOverAsync(DownloadConfig.DownloadUrl, fileManager.GetUpdateZipPathByVersion(DownloadConfig.LatestVersion));
                    // A complete download with auto setup asks to install. A complete download
                    // without it shows UpdateOver. An incomplete one downloads only when auto
                    // download is on and otherwise stays in the Download state for a manual start.
                    if (updateConfig.IsAutoSetup && isOver)
                    {
                        await SetupAppAsync(LanguageManager.Instance["MainWindow_Dialog_StartSetup_Auto"]);
                    }
                    else if (isOver)
                    {
                        DownloadState = DownloadStateEnum.UpdateOver;
                    }
                    else
                    {
                        if (updateConfig.IsAutoDownload)
                        {
                            await DownloadAsync();
                        }
                    }
                }
                else
                {
                    // An equal or older published version resets the badge to black and tells the
                    // update service that updating is over.
                    IsNewVersionColor = new SolidColorBrush(Colors.Black);
                    updateService.UpdateOver();
                }
            }
        }

        private void ShowSettingDialog()
        {
            dialogService.ShowDialog("DownloadSettingDialogView");
        }

        private async Task DownloadAsync()
        {
            // Without a parsed config and version there is no target path, so the call is skipped.
            if (DownloadConfig != null && !string.IsNullOrEmpty(DownloadConfig.LatestVersion))
            {
                await updateService.DownloadFileAsync( DownloadConfig.DownloadUrl, fileManager.GetUpdateZipPathByVersion(DownloadConfig.LatestVersion),
                     new Action<int>((percent) =>
                     {
                         // The percent goes to the cached popup bar. The second callback below
                         // copies each reported state into DownloadState for the view.
                         Dispatcher.CurrentDispatcher.Invoke(() => _progressBar.Value = percent);
                     }),
                      new Action<DownloadStateEnum>((state) =>
                       {
                           DownloadState = state;
                       })
                    );
            }
        }

        private async Task SetupAppAsync(string msg)
        {
            // Nothing is extracted unless the user confirms. Both the automatic path and the
            // manual Setup button pass through this prompt, with different messages.
            if (dialogService.Confirm(LanguageManager.Instance["Common_Dialog_Title"], msg))
            {
                if (DownloadConfig != null && !string.IsNullOrEmpty(DownloadConfig.LatestVersion))
                {
                    await updateService.ExtracteZipAndSetupAsync(DownloadConfig.LatestVersion);
                }
            }
        }

        /// <summary>
        /// 日志management，只保留最近的21份日志
        /// </summary>
        private void ClearLogs()
        {
            // Every file in the run log directory counts, whatever its name or extension.
            var dir = new DirectoryInfo(fileManager.GetRunLogDir());
            FileInfo[] files = dir.GetFiles();
            List<string> fileList = new List<string>();
            foreach (var item in files)
            {
                fileList.Add(item.FullName);
            }

            // Sorted by full path, so the 21 files that sort last are kept. For example, 25 files
            // delete indices 0 to 3 (four files), and with 21 or fewer files the loop does not
            // run.
            fileList.Sort();

            for (int i = 0; i < fileList.Count - 21; i++)
            {
                try
                {
                    var file = fileList[i];
                    File.Delete(file);
                }
                catch (Exception ex)
                {
                    // A failed delete is logged and the loop moves on to the next file.
                    logger.Error(ex.Message + ex.StackTrace);
                }
            }           
        }

        /// <summary>
        /// 初始化namespaces
        /// </summary>
        public void InitNamespaces()
        {
            // Home is selected at the start. Each Icon is a view type name that NavigateToTab
            // compares with the active view's type name, so it must match the registered view
            // exactly.
            Namespaces = new ObservableCollection<NameSpaceItem> { 
                new NameSpaceItem{ Icon = "HomeView",Namespace = LanguageManager.Instance["MainWindow_Menu_Home"], IsSelected = true},
                  new NameSpaceItem{ Icon = "FitAudiogramView",Namespace = LanguageManager.Instance["MainWindow_Menu_Audiogram"], IsSelected = false},
                new NameSpaceItem{ Icon = "FitDeviceV2View",Namespace = LanguageManager.Instance["MainWindow_Menu_Hearing_Aid"], IsSelected = false},
                new NameSpaceItem{ Icon = "FittingView",Namespace = LanguageManager.Instance["MainWindow_Menu_Fit"], IsSelected = false},
            };
        }

        #region  导航
        /// <summary>
        /// 帮助
        /// </summary>
        private void ExecuteHelpCommand()
        {
            // Looked for only in the application base directory. When it is missing, a localized
            // message goes to the Main channel and nothing opens.
            string helpFileName = "Help.pdf";

            //获取当前系统目录
            string helpFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, helpFileName);

            //判断对应帮助文档是否存在
            if (!File.Exists(helpFilePath))
            {
                eventAggregator.PublishMessage(LanguageManager.Instance["Common_HelpFile_NotFound"], "Main");
                return;
            }

            //使用默认的程序打开帮助文档
            var process = new System.Diagnostics.Process
            {
                //开始前的一些信息
                StartInfo =
                        {
                            FileName = helpFilePath,//打开指定的帮助文件
                            Verb = "Open",
                            CreateNoWindow = true,
                            UseShellExecute = true
                        }
            }; //创建自启动的进程
            // UseShellExecute hands the PDF to whatever program the system associates with it.
            process.Start(); //开始
        }

        private void ExecuteNavigateTitleCommand(SelectionChangedEventArgs e)
        {
           // Only the first newly selected item counts. Pure deselections carry no added items and
           // are ignored.
           NameSpaceItem newItem = e.AddedItems.Count > 0 ? e.AddedItems[0] as NameSpaceItem : null;
  
            if (newItem != null)
            {
                NavigateToTab(newItem);
            }
        }

        /// <summary>
        /// Runs in order: a no-op resync when the target is already showing, the adjacency guard,
        /// the step preparation, then navigation and the tab highlight. A failed check puts the
        /// highlight back on the current view.
        /// </summary>
        public void NavigateToTab(NameSpaceItem newItem, bool skipAdjacentGuard = false)
        {
            if (newItem == null)
            {
                return;
            }

            var activeView = regionManager.Regions["ContentRegion"].ActiveViews.FirstOrDefault();
            // The view is already active, so only the highlight is resynced, for example when the
            // selection event fires again for the current tab.
            if (activeView != null && activeView.GetType().Name.Equals(newItem.Icon))
            {
                titleIndex = (NavigationViewEnum)Namespaces.IndexOf(newItem);
                ChangeTitleState(titleIndex);
                return;
            }

            string currentIcon = GetCurrentTabIcon();
            // Only neighbouring steps may be reached by tab. A refused jump shows a prompt and
            // undoes the selection the TabControl already made.
            if (!skipAdjacentGuard && !CanNavigateByTab(currentIcon, newItem.Icon))
            {
                eventAggregator.PublishMessage(LanguageManager.Instance["MainWindow_Step_Navigation_Prompt"], "Main");
                RevertTitleStateToCurrentView();
                return;
            }

            // 前置校验未通过时停留在当前页；skipAdjacentGuard 时不做校验
            if (!skipAdjacentGuard && !TryPrepareStepTransition(currentIcon, newItem.Icon, activeView))
            {
                RevertTitleStateToCurrentView();
                return;
            }

            // The target view name is passed both as the target and as the destination, so
            // NavigateToView can tell a step coming from FitDeviceV2View.
            NavigateToView(newItem.Icon, currentIcon, newItem.Icon);
            titleIndex = (NavigationViewEnum)Namespaces.IndexOf(newItem);
            ChangeTitleState(titleIndex);
        }

        /// <summary>
        /// 步骤切换前的校验与数据刷新
        /// </summary>
        private bool TryPrepareStepTransition(string fromIcon, string toIcon, object activeView)
        {
            // The outgoing view's DataContext is where each step's view model is reached. Pairs
            // not listed in the switch pass with no check.
            var currentElement = activeView as FrameworkElement;

            switch (fromIcon)
            {
                case "HomeView" when toIcon == "FitAudiogramView":
                    // Leaving Home for the audiogram requires a current customer with a name.
                    if (AppSession.CustomerInfoDto == null || string.IsNullOrEmpty(AppSession.CustomerInfoDto.Name))
                    {
                        eventAggregator.PublishMessage(LanguageManager.Instance["FitAudiogram_Tip_Validation_CustomerInfo"], "Main");
                        return false;
                    }
                    return true;

                case "FitAudiogramView" when toIcon == "HomeView":
                    // Going back to Home lets the audiogram view model prepare first, and it is
                    // always allowed.
                    if (currentElement?.DataContext is FitAudiogramViewModel audiogramToHome)
                    {
                        audiogramToHome.PreparePrevStepToHome();
                    }
                    return true;

                case "FitAudiogramView" when toIcon == "FitDeviceV2View":
                    if (currentElement?.DataContext is FitAudiogramViewModel audiogramVm)
                    {
                        // Moving forward depends on the audiogram view model's own commit and
                        // validation. If the view model is not found, a hearing-data message is
                        // shown and the move is refused.
                        return audiogramVm.CommitSessionAndValidateForDeviceStep();
                    }
                    eventAggregator.PublishMessage(LanguageManager.Instance["FitAudiogram_Tip_Validation_HeaingData"], "Main");
                    return false;

                case "FitDeviceV2View" when toIcon == "FitAudiogramView":
                    return true;

                case "FitDeviceV2View" when toIcon == "FittingView":
                    if (currentElement?.DataContext is FitDeviceV2ViewModel deviceVm)
                    {
                        // Entering the fitting step depends on the device view model's commit and
                        // validation, with a select-device message when that view model is absent.
                        return deviceVm.CommitSessionAndValidateForFittingStep();
                    }
                    eventAggregator.PublishMessage(LanguageManager.Instance["FitDeivce_Tip_Validation_SelectDevice"], "Main");
                    return false;

                case "FittingView" when toIcon == "FitDeviceV2View":
                    return true;
            }

            return true;
        }

        private void NavigateToView(string targetIcon, string fromIcon, string toIcon)
        {
            // Every step view except Home also puts FitLeftBarView in the left region. Home only
            // changes the content region.
            switch (targetIcon)
            {
                case "HomeView":
                    regionManager.Regions["ContentRegion"].RequestNavigate("HomeView");
                    break;

                case "FitAudiogramView":
                    regionManager.Regions["FitLeftContentRegion"].RequestNavigate("FitLeftBarView");
                    regionManager.Regions["ContentRegion"].RequestNavigate("FitAudiogramView");
                    break;

                case "FitDeviceV2View":
                    regionManager.Regions["FitLeftContentRegion"].RequestNavigate("FitLeftBarView");
                    regionManager.Regions["ContentRegion"].RequestNavigate("FitDeviceV2View");
                    break;

                case "FittingView":

                    // The flag asking FittingView to read again is set only when arriving from the
                    // device step.
                    if (fromIcon == "FitDeviceV2View" && toIcon == "FittingView")
                    {
                        //设置标志为需要重新读取
                        AppSession.FittingViewNeedReRead = true;
                    }

                    regionManager.Regions["FitLeftContentRegion"].RequestNavigate("FitLeftBarView");
                    regionManager.Regions["ContentRegion"].RequestNavigate("FittingView");
                    break;
            }
        }

        private string GetCurrentTabIcon()
        {
            // Prefers the actual active view's type name when it is one of the tabs. Otherwise it
            // falls back to the tab at titleIndex.
            var activeView = regionManager.Regions["ContentRegion"].ActiveViews.FirstOrDefault();
            if (activeView != null)
            {
                var viewName = activeView.GetType().Name;
                if (Namespaces.Any(item => item.Icon == viewName))
                {
                    return viewName;
                }
            }

            return Namespaces[(int)titleIndex].Icon;
        }

        private void RevertTitleStateToCurrentView()
        {
            string currentIcon = GetCurrentTabIcon();
            // If no tab matches, titleIndex keeps its old value and that tab is highlighted again.
            for (int i = 0; i < Namespaces.Count; i++)
            {
                if (Namespaces[i].Icon == currentIcon)
                {
                    titleIndex = (NavigationViewEnum)i;
                    break;
                }
            }

            ChangeTitleState(titleIndex);
        }

        private void ChangeTitleState(NavigationViewEnum navigation)
        {
            // Every flag is cleared before one is set, so exactly one tab is selected. An index
            // outside the list throws from the collection indexer.
            foreach (var item in Namespaces)
            {
                item.IsSelected = false;
            }

            int index = (int)navigation;
            Namespaces[index].IsSelected = true;
        }

        /// <summary>
        /// 判断从指定Tab页跳转到目标Tab页是否允许（仅当前一步到下一步）
        /// </summary>
        private static bool CanNavigateByTab(string fromIcon, string toIcon)
        {
            // Empty names and same-tab moves are allowed, for example HomeView to HomeView.
            if (string.IsNullOrEmpty(fromIcon) || string.IsNullOrEmpty(toIcon) || fromIcon == toIcon)
            {
                return true;
            }

            // Each step reaches only its neighbours. For example, HomeView to FittingView is false
            // and FittingView to FitDeviceV2View is true, and any unknown source name yields
            // false.
            return fromIcon switch
            {
                "HomeView" => toIcon == "FitAudiogramView",
                "FitAudiogramView" => (toIcon == "HomeView" || toIcon == "FitDeviceV2View"),
                "FitDeviceV2View" => (toIcon == "FitAudiogramView" || toIcon == "FittingView"),
                "FittingView" => toIcon == "FitDeviceV2View",
                _ => false
            };
        }
        #endregion
    }
}
