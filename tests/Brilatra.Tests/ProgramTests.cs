using Brilatra.Core.Dto;
using Brilatra.Core.Entity;
using Brilatra.Core.Events.Events;
using Brilatra.Core.Utils;
using Brilatra.Modules.ModuleName.ViewModels;
using Brilatra.ViewModels;
using Prism.Events;
using System;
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
            eventAggregator.GetEvent<MessageEvent>().Subscribe(m => shown = m.Filter + ": " + m.Message);
        }

        [Fact]
        public void Login_checks_the_account_against_the_User_table()
        {
            using var data = new TempDataFolder();
            Environment.CurrentDirectory = AppContext.BaseDirectory;
            SQLiteUtil.Init();
            AppSession.UserInfo = null;
            var login = new LoginViewModel { Account = "mdzh", Password = "12345" };
            bool succeeded = false;
            login.LoginSucceeded += () => succeeded = true;

            login.LoginCommand.Execute(null);
            Assert.Equal(("Username or password is wrong", false), (login.Message, succeeded));
            Assert.Null(AppSession.UserInfo);

            login.Password = "123456";
            login.LoginCommand.Execute(null);
            Assert.True(succeeded);
            Assert.Equal(("mdzh", "门店账号"), (AppSession.UserInfo.Account, AppSession.UserInfo.UserName));
        }

        [Fact]
        public void Login_asks_for_an_empty_field_first()
        {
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
            audiogram.RightLevels[4].Value = " ";

            Assert.False(audiogram.CommitSessionAndValidateForDeviceStep());
            Assert.Equal("Main: No audiogram data.", shown);
            Assert.Null(AppSession.RightHearingData);
            Assert.Equal(new[] { "125", "1k", "8k" }, new[] { 0, 4, 10 }.Select(i => audiogram.LeftLevels[i].Frequency));
        }

        [Fact]
        public void Device_step_needs_a_model_and_then_stores_the_choices()
        {
            AppSession.RightHAModel = null;
            AppSession.LeftHAModel = null;
            var device = new FitDeviceV2ViewModel(eventAggregator);
            device.Load();

            Assert.False(device.CommitSessionAndValidateForFittingStep());
            Assert.Equal("Main: Please select a hearing aid model", shown);

            device.LeftModel = device.Models.Last();
            Assert.True(device.CommitSessionAndValidateForFittingStep());
            Assert.Equal((null, "ITE-300"), (AppSession.RightHAModel, AppSession.LeftHAModel.Name));

            var shownAgain = new FitDeviceV2ViewModel(eventAggregator);
            shownAgain.Load();
            Assert.Same(shownAgain.Models.Last(), shownAgain.LeftModel);
        }
    }
}
