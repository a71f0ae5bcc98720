/*
 * Lets the user pick a hearing-aid model for each ear from a list loaded once when the view model
 * is built. Each time the view is shown it displays the session's choices, and it writes them back
 * to the session only when moving on passes validation. Models are matched to the session by Name,
 * so a null session entry, or a session model whose name is not in the file, shows as no device.
 */
using Brilatra.Common;
using Brilatra.Core.Dto;
using Brilatra.Core.Extensions;
using Brilatra.Core.Utils;
using Newtonsoft.Json;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Brilatra.Modules.ModuleName.ViewModels
{
    /// <summary>
    /// The hearing-aid model of each ear, chosen from Resources/Json/HAModels.json; the first
    /// choice, null, is no device.
    /// </summary>
    public class FitDeviceV2ViewModel : BindableBase, ILoadWhenShown
    {
        private readonly IEventAggregator eventAggregator;

        public FitDeviceV2ViewModel(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
            string modelsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "Json", "HAModels.json");
            // The null placed by the property initializer stays first, ahead of the file's models.
            Models.AddRange(JsonConvert.DeserializeObject<List<HAModel>>(File.ReadAllText(modelsFile)));
        }

        public List<HAModel> Models { get; } = new List<HAModel> { null };

        private HAModel _rightModel;
        public HAModel RightModel
        {
            get { return _rightModel; }
            set { _rightModel = value; RaisePropertyChanged(); }
        }

        private HAModel _leftModel;
        public HAModel LeftModel
        {
            get { return _leftModel; }
            set { _leftModel = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// Shows the session's choices; called each time the view is shown.
        /// </summary>
        public void Load()
        {
            // Yields the list's own instance with that name, which the selection binding can
            // match; when nothing matches, the result is null.
            RightModel = Models.FirstOrDefault(x => x != null && x.Name == AppSession.RightHAModel?.Name);
            LeftModel = Models.FirstOrDefault(x => x != null && x.Name == AppSession.LeftHAModel?.Name);
        }

        public bool CommitSessionAndValidateForFittingStep()
        {
            // At least one ear needs a model; when neither has one, the session is left unchanged.
            if (RightModel == null && LeftModel == null)
            {
                eventAggregator.PublishMessage(LanguageManager.Instance["FitDeivce_Tip_Validation_SelectDevice"], "Main");
                return false;
            }

            // A null side is stored as null, which clears any earlier model for that ear.
            AppSession.RightHAModel = RightModel;
            AppSession.LeftHAModel = LeftModel;
            return true;
        }
    }
}
