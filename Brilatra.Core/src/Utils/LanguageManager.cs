/*
 * Serves translated strings from the Lang resources by key and tells bindings to refresh when the
 * culture changes. The indexer looks strings up for the current UI culture, so a language change
 * takes effect on the next read that the raised event triggers.
 */
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using System;

namespace Brilatra.Core.Utils
{
    public class LanguageManager : INotifyPropertyChanged
    {
        /// <summary>
        /// Lazy creates the shared instance once, on the first use of Instance, and by default does
        /// so thread-safely.
        /// </summary>
        private static readonly Lazy<LanguageManager> _lazy = new(() => new LanguageManager());
        public static LanguageManager Instance => _lazy.Value;


        private readonly ResourceManager _resourceManager;

        public string this[string name]
        {
            get
            {
                if (name == null)
                {
                    throw new ArgumentNullException(nameof(name));
                }
               

                // A key missing from the resources returns null.
                return _resourceManager.GetString(name);
            }
        }
        public event PropertyChangedEventHandler? PropertyChanged;

        public LanguageManager()
        {
            _resourceManager = new("Brilatra.Core.Resources.Lang", typeof(LanguageManager).Assembly);
        }

        public void ChangeLanguage(CultureInfo cultureInfo)
        {
            CultureInfo.CurrentCulture = cultureInfo;
            CultureInfo.CurrentUICulture = cultureInfo;
            // The name "Item[]" tells bindings that every indexer value has changed, so all
            // translated text is reread.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
        }
    }
}
