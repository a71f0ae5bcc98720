/*
 * Validates the entered account and password. It then looks for a matching, undeleted row in the
 * User table of the SQLite database under AppSession.ApplicationDataPath. A match stores the user
 * in AppSession.UserInfo and raises LoginSucceeded. An empty field or no match sets Message to a
 * localized text instead.
 */
using Brilatra.Core.Entity;
using Brilatra.Core.Extensions;
using Brilatra.Core.Utils;
using Microsoft.Data.Sqlite;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.IO;

namespace Brilatra.ViewModels
{
    /// <summary>
    /// Checks the account and password against the User table; the password is stored as its MD5
    /// hash.
    /// </summary>
    public class LoginViewModel : BindableBase
    {
        public string Account { get; set; }

        /// <summary>
        /// LoginView sets this from the PasswordBox. It raises no change notification.
        /// </summary>
        public string Password { get; set; }

        private string _message;
        public string Message
        {
            get { return _message; }
            set { _message = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// Raised once AppSession.UserInfo holds the signed-in user.
        /// </summary>
        public event Action LoginSucceeded;

        public DelegateCommand LoginCommand { get; }

        public LoginViewModel()
        {
            LoginCommand = new DelegateCommand(ExecuteLoginCommand);
        }

        private void ExecuteLoginCommand()
        {
            // An account of only spaces is rejected, but a password is rejected only when empty,
            // so " " is checked against the database.
            if (string.IsNullOrWhiteSpace(Account))
            {
                Message = LanguageManager.Instance["LoginViewModel_Tip_Validation_Account"];
                return;
            }
            if (string.IsNullOrEmpty(Password))
            {
                Message = LanguageManager.Instance["LoginViewModel_Tip_Validation_Password"];
                return;
            }

            // Each attempt opens its own connection. The using declarations dispose the reader,
            // command and connection when the method returns.
            using var conn = new SqliteConnection("Data Source=" + Path.Combine(AppSession.ApplicationDataPath, AppConstant.DBName));
            conn.Open();
            // Values go in as parameters rather than SQL text. IsDeleted=0 turns away deleted
            // accounts even when the password matches.
            using var command = new SqliteCommand("SELECT Id, UserName FROM User WHERE Account=@Account AND Password=@Password AND IsDeleted=0", conn);
            command.Parameters.AddWithValue("@Account", Account);
            command.Parameters.AddWithValue("@Password", Password.GetMD5());
            using var reader = command.ExecuteReader();
            // Only the first matching row is read.
            if (!reader.Read())
            {
                Message = LanguageManager.Instance["Login_AccountOrPwd_Error"];
                return;
            }

            // "as string" gives null when a column holds a non-text value or DBNull, so Id can end
            // up null without an error.
            AppSession.UserInfo = new UserInfo { Id = reader["Id"] as string, Account = Account, UserName = reader["UserName"] as string };
            // Clears an earlier error message after a successful sign-in.
            Message = null;
            LoginSucceeded?.Invoke();
        }
    }
}
