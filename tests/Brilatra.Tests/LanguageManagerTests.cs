/*
 * Checks the LanguageManager singleton: its indexer returns a resource string for a key and null
 * for an unknown key. ChangeLanguage switches the UI culture and raises one property-change
 * notification for the indexer.
 */
using Brilatra.Core.Utils;
using System.ComponentModel;
using System.Globalization;
using Xunit;

namespace Brilatra.Tests
{
    public class LanguageManagerTests
    {
        [Fact]
        public void Looks_up_keys_and_gives_null_for_unknown_ones()
        {
            Assert.Equal("App-IAP", LanguageManager.Instance["SystemTitle"]);
            Assert.Equal("If the fitting is not complete, just click the selection interface again. \nTo start calibrating, please click the \"Calculate Reference Fitting Data\".",
                LanguageManager.Instance["ReFit_Calc_Cover_Cmd"]);
            // An unknown key gives null, not the key itself or an empty string.
            Assert.Null(LanguageManager.Instance["NoSuchKey"]);
        }

        [Fact]
        public void ChangeLanguage_sets_the_culture_and_tells_bindings_to_reread_every_text()
        {
            // The current culture is saved so the finally block can restore it. This keeps other
            // tests from running in Thai.
            var before = CultureInfo.CurrentUICulture;
            string raised = null;
            PropertyChangedEventHandler handler = (s, e) => raised = e.PropertyName;
            LanguageManager.Instance.PropertyChanged += handler;
            try
            {
                LanguageManager.Instance.ChangeLanguage(new CultureInfo("th-TH"));

                Assert.Equal("th-TH", CultureInfo.CurrentUICulture.Name);
                // "Item[]" is the property name that WPF bindings treat as a change of the
                // indexer. It makes every binding to LanguageManager.Instance[key] read its text
                // again.
                Assert.Equal("Item[]", raised);
            }
            finally
            {
                LanguageManager.Instance.PropertyChanged -= handler;
                LanguageManager.Instance.ChangeLanguage(before);
            }
        }
    }
}
