/*
 * Drives the application's view models through their commands and validation steps. The tests use
 * a real Prism EventAggregator and shared static AppSession state, which each test resets before
 * use. The constructor subscribes to MessageEvent, so any message a view model publishes is
 * captured as "Filter: Message" for assertions. The login test uses a temporary database created
 * by SQLiteUtil.Init. The region test relies on the JSON setup from RegionUtilTests.
 */
using Brilatra.Core.Dto;
using Brilatra.Core.Entity;
using Brilatra.Core.Enums;
using Brilatra.Core.Events.Events;
using Brilatra.Core.Utils;
using Brilatra.Modules.ModuleName.ViewModels;
using Brilatra.ViewModels;
using Prism.Events;
using System.Linq;
using Xunit;

namespace Brilatra.Tests
{
    public class ProgramTests
    {
        private readonly EventAggregator eventAggregator = new EventAggregator();
        private string shown;

        public ProgramTests()
        {
            // Each test gets a new aggregator and subscription, so `shown` only holds messages
            // published during that test.
            eventAggregator.GetEvent<MessageEvent>().Subscribe(m => shown = m.Filter + ": " + m.Message);
        }

        [Fact]
        public void Login_checks_the_account_against_the_User_table()
        {
            using var data = new TempDataFolder();
            // Init builds the database, with its seeded User row, inside the temporary data folder
            // set just before.
            SQLiteUtil.Init();
            AppSession.UserInfo = null;
            var login = new LoginViewModel { Account = "mdzh", Password = "12345" };
            bool succeeded = false;
            login.LoginSucceeded += () => succeeded = true;

            // With the wrong password, the view model reports the error, raises no LoginSucceeded
            // and leaves AppSession.UserInfo null.
            login.LoginCommand.Execute(null);
            Assert.Equal(("Username or password is wrong", false), (login.Message, succeeded));
            Assert.Null(AppSession.UserInfo);

            login.Password = "123456";
            login.LoginCommand.Execute(null);
            Assert.True(succeeded);
            // A successful login stores the account and user name from the User table in
            // AppSession.UserInfo.
            Assert.Equal(("mdzh", "门店账号"), (AppSession.UserInfo.Account, AppSession.UserInfo.UserName));
        }

        [Fact]
        public void Login_asks_for_an_empty_field_first()
        {
            // A whitespace-only account counts as empty, and the account is checked before the
            // password.
            var login = new LoginViewModel { Account = " ", Password = "" };

            login.LoginCommand.Execute(null);
            Assert.Equal("Please enter a username", login.Message);

            login.Account = "mdzh";
            login.LoginCommand.Execute(null);
            Assert.Equal("Please enter a password", login.Message);
        }

        [Fact]
        public void Audiogram_step_refuses_when_neither_ear_has_data()
        {
            var audiogram = new FitAudiogramViewModel(eventAggregator);
            // Index 4 is the 1k point, as the last assertion shows. Blanking it still leaves no
            // data for either ear.
            audiogram.RightLevels[4].Value = " ";

            // Validation fails, publishes a "Main" message and leaves the session's right hearing
            // data unset.
            Assert.False(audiogram.CommitSessionAndValidateForDeviceStep());
            Assert.Equal("Main: No audiogram data.", shown);
            Assert.Null(AppSession.RightHearingData);
            // Index 0 is 125, index 4 is 1k and index 10 is 8k, which is the same eleven-point
            // layout HLData uses.
            Assert.Equal(new[] { "125", "1k", "8k" }, new[] { 0, 4, 10 }.Select(i => audiogram.LeftLevels[i].Frequency));
        }

        [Fact]
        public void Device_step_needs_a_model_and_then_stores_the_choices()
        {
            AppSession.RightHAModel = null;
            AppSession.LeftHAModel = null;
            var device = new FitDeviceV2ViewModel(eventAggregator);
            // Load is called before validation because it fills Models and restores any saved
            // selection.
            device.Load();

            Assert.False(device.CommitSessionAndValidateForFittingStep());
            Assert.Equal("Main: Please select a hearing aid model", shown);

            // Choosing only the left model is enough. The right side stays null in the session.
            device.LeftModel = device.Models.Last();
            Assert.True(device.CommitSessionAndValidateForFittingStep());
            Assert.Equal((null, "ITE-300"), (AppSession.RightHAModel, AppSession.LeftHAModel.Name));

            var shownAgain = new FitDeviceV2ViewModel(eventAggregator);
            shownAgain.Load();
            // A new view model matches the saved left model to an item in its own Models list. The
            // selection is therefore the very object the list holds, so a list control can show it
            // as selected.
            Assert.Same(shownAgain.Models.Last(), shownAgain.LeftModel);
        }

        [Fact]
        public void Home_form_shows_the_chosen_region_again_and_jumps_to_a_step()
        {
            // The home view model reads region JSON, so the files must be where the code looks on
            // this platform.
            RegionUtilTests.ShowJsonWhereTheCodeLooks();
            AppSession.Language = AppConstant.Language_en_US;
            AppSession.CustomerInfoDto = null;
            AppSession.CountryOrDistrict = null;
            var home = new HomeViewModel(eventAggregator);
            home.Load();
            home.SelectedCountry = home.Countries[0];
            // Province code 440000 is Guangdong. The second city in its list is Shenzhen.
            home.SelectedProvince = home.Provinces.Single(x => x.Code == "440000");
            home.SelectedCity = home.Cities[1];

            var shownAgain = new HomeViewModel(eventAggregator);
            shownAgain.Load();
            // The selections are stored in the session, so a new view model shows the same
            // country, province and city after Load.
            Assert.Equal(("China", "Guangdong", "Shenzhen"), (shownAgain.SelectedCountry.Name, shownAgain.SelectedProvince.Name, shownAgain.SelectedCity.Name));

            // Changing the country clears the city list, loads that country's provinces and clears
            // province and city in the session DTO.
            shownAgain.SelectedCountry = shownAgain.Countries[1];
            Assert.Null(shownAgain.Cities);
            Assert.Equal("Bangkok", shownAgain.Provinces[0].Name);
            Assert.Equal(("Thailand", null, null), (AppSession.CustomerInfoDto.Country, AppSession.CustomerInfoDto.Province, AppSession.CustomerInfoDto.City));

            NavigationViewEnum? jumpedTo = null;
            eventAggregator.GetEvent<HomeViewTitleChangedEvent>().Subscribe(step => jumpedTo = step);
            // The string parameter is turned into the matching NavigationViewEnum value and
            // published as HomeViewTitleChangedEvent.
            shownAgain.JumpCommand.Execute("Device");
            Assert.Equal(NavigationViewEnum.Device, jumpedTo);
        }

        [Fact]
        public void Fitting_view_reads_the_chosen_curves_only_when_asked_to()
        {
            // The cached vent-effect list is cleared so the curves are read fresh for the chosen
            // model.
            AppSession.VentEffectFixeCacheList = null;
            // Models is filled by the constructor, so Load is not needed here.
            var models = new FitDeviceV2ViewModel(eventAggregator).Models;
            AppSession.RightHAModel = models[1];
            AppSession.LeftHAModel = null;
            // Load reads curves only while this flag is true, and it resets the flag afterwards.
            AppSession.FittingViewNeedReRead = true;
            var fitting = new FittingViewModel();

            fitting.Load();
            Assert.Equal(new[] { 138, 142, 145, 144, 136 }, fitting.RightMPO.MPO.Select(x => x.value));
            Assert.Equal(new[] { 40, 48, 55, 52, 44 }, fitting.RightFOG.FOG.Select(x => x.value));
            // No left model is chosen, so both left curves stay null.
            Assert.Equal((null, null), (fitting.LeftMPO, fitting.LeftFOG));
            Assert.False(AppSession.FittingViewNeedReRead);

            var shown = fitting.RightMPO;
            AppSession.RightHAModel = models[2];
            fitting.Load();
            // After another model is chosen without setting the flag again, Load keeps the same
            // MPO object instead of reading the new model.
            Assert.Same(shown, fitting.RightMPO);
        }
    }
}
