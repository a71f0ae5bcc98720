/*
 * Builds the program by hand at startup: sets the data folder and language, sets up file logging,
 * initializes the database, creates the shared services and registers them with the container, and
 * registers each region view and dialog with a factory that builds its view model. The main window
 * and its regions are created before the login, and LoginOut later hides and reuses that same
 * window. ShutdownMode stays explicit during the first login, so closing the dialog cannot end the
 * program before the main window is shown.
 */
using Brilatra.Common;
using Brilatra.Core.IService;
using Brilatra.Core.Service;
using Brilatra.Core.Utils;
using Brilatra.Modules.ModuleName.ViewModels;
using Brilatra.ViewModels;
using Brilatra.Views;
using NLog;
using NLog.Config;
using NLog.Targets;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.Globalization;
using System.IO;
using System.Windows;

namespace Brilatra
{
    /// <summary>
    /// Start of the program: data folder, language, run log, database, services and views, then
    /// the login and the main window.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            ShutdownMode = ShutdownMode.OnExplicitShutdown;

            // The per-user local data folder; FileManager and UpdateService build their paths from
            // it, so it must be set before either is used.
            AppSession.ApplicationDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Brilatra");
            AppSession.Language = AppConstant.Language_en_US;
            // Each run starts in English; the language is fixed here, not read from settings.
            LanguageManager.Instance.ChangeLanguage(new CultureInfo(AppSession.Language));

            var fileManager = new FileManager();
            var logConfig = new LoggingConfiguration();
            // One log file per day, named by NLog's ${shortdate} layout; GetRunLogDir creates the
            // Logs folder and with it the data folder above it.
            logConfig.AddRuleForAllLevels(new FileTarget("file") { FileName = Path.Combine(fileManager.GetRunLogDir(), "${shortdate}.log") });
            LogManager.Configuration = logConfig;
            SQLiteUtil.Init();

            var container = new ContainerProvider();
            var eventAggregator = new EventAggregator();
            var regionManager = new RegionManager();
            var dialogService = new DialogService();
            var updateService = new UpdateService(fileManager);
            container.RegisterInstance<IEventAggregator>(eventAggregator);
            container.RegisterInstance<IRegionManager>(regionManager);
            container.RegisterInstance<IDialogService>(dialogService);
            container.RegisterInstance<IUpdateService>(updateService);
            container.RegisterInstance(fileManager);

            // Each registration pairs a view name with a factory that builds the view and its view
            // model; the factories capture the instances created above instead of resolving them
            // from the container.
            regionManager.RegisterViewWithName("HomeView", () => new HomeView { DataContext = new HomeViewModel(eventAggregator) });
            regionManager.RegisterViewWithName("FitAudiogramView", () => new FitAudiogramView { DataContext = new FitAudiogramViewModel(eventAggregator) });
            regionManager.RegisterViewWithName("FitDeviceV2View", () => new FitDeviceV2View { DataContext = new FitDeviceV2ViewModel(eventAggregator) });
            regionManager.RegisterViewWithName("FittingView", () => new FittingView { DataContext = new FittingViewModel() });
            regionManager.RegisterViewWithName("FitLeftBarView", () => new FitLeftBarView { DataContext = new FitLeftBarViewModel() });
            regionManager.RegisterViewWithName("SysSettingView", () => new SysSettingView { DataContext = new SysSettingViewModel(updateService) });
            dialogService.RegisterDialog("DownloadSettingDialogView", () => new DownloadSettingDialogView { DataContext = new DownloadSettingDialogViewModel(updateService) });

            // ShowMainWindow finds the main window's view model through this IConfigureService
            // registration.
            container.RegisterInstance<IConfigureService>(new MainWindowViewModel(container, updateService, eventAggregator, dialogService, fileManager, LogManager.GetLogger("Brilatra")));

            var mainWindow = new MainWindow(eventAggregator);
            // The regions are bound to the main window's named hosts before any view is shown in
            // them.
            regionManager.AddRegion("ContentRegion", mainWindow.ContentRegion);
            regionManager.AddRegion("FitLeftContentRegion", mainWindow.FitLeftContentRegion);
            MainWindow = mainWindow;

            // Only a dialog result of true signs in; cancelling or closing the dialog ends the
            // program.
            if (Login())
            {
                ShowMainWindow(container);
                // From here on, closing the main window ends the program.
                ShutdownMode = ShutdownMode.OnMainWindowClose;
            }
            else
            {
                Shutdown();
            }
        }

        private static bool Login()
        {
            // ShowDialog returns bool?, so both null and false count as a failed login.
            return new LoginView { DataContext = new LoginViewModel() }.ShowDialog() == true;
        }

        /// <summary>
        /// The view model is set again after Configure, so that the window shows the signed-in user.
        /// </summary>
        private static void ShowMainWindow(IContainerProvider containerProvider)
        {
            var configureService = containerProvider.Resolve<IConfigureService>();
            // Assigning the same object again would not raise a change, so clearing it first makes
            // every binding read the configured view model afresh.
            Current.MainWindow.DataContext = null;
            configureService.Configure();
            Current.MainWindow.DataContext = configureService;
            Current.MainWindow.Show();
        }

        /// <summary>
        /// 退出登录：hides the main window and shows the login again; the program ends when the
        /// login is cancelled.
        /// </summary>
        public static void LoginOut(IContainerProvider containerProvider)
        {
            // The window is hidden, not closed: after the first login ShutdownMode is
            // OnMainWindowClose, so closing it would end the program.
            Current.MainWindow.Hide();
            if (Login())
            {
                ShowMainWindow(containerProvider);
            }
            else
            {
                Current.Shutdown();
            }
        }
    }
}
