using Brilatra.Common;
using Brilatra.Core.Entity;
using Brilatra.Core.Extensions;
using Brilatra.Core.Utils;
using Prism.Events;
using Prism.Mvvm;
using System.Collections.Generic;
using System.Linq;

namespace Brilatra.Modules.ModuleName.ViewModels
{
    /// <summary>
    /// The eleven hearing levels of each ear; an empty box is a frequency not measured.
    /// </summary>
    public class FitAudiogramViewModel : BindableBase, ILoadWhenShown
    {
        private readonly IEventAggregator eventAggregator;

        public FitAudiogramViewModel(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
        }

        public List<AudiogramLevel> RightLevels { get; } = NewLevels();

        public List<AudiogramLevel> LeftLevels { get; } = NewLevels();

        private static List<AudiogramLevel> NewLevels()
        {
            return Enumerable.Range(0, 11).Select(i => new AudiogramLevel { Frequency = HL.GetFrequency(i) }).ToList();
        }

        /// <summary>
        /// Shows the session's hearing data; called each time the view is shown.
        /// </summary>
        public void Load()
        {
            Show(RightLevels, AppSession.RightHearingData);
            Show(LeftLevels, AppSession.LeftHearingData);
        }

        private static void Show(List<AudiogramLevel> levels, HL hl)
        {
            for (int i = 0; i < levels.Count; i++)
            {
                int value = hl == null ? -100 : hl.LevelInfos[i].Value;
                levels[i].Value = value == -100 ? "" : value.ToString();
            }
        }

        /// <summary>
        /// An ear with every box empty is stored as no hearing data.
        /// </summary>
        private void CommitSession()
        {
            AppSession.RightHearingData = ToHL(RightLevels);
            AppSession.LeftHearingData = ToHL(LeftLevels);
        }

        private static HL ToHL(List<AudiogramLevel> levels)
        {
            if (levels.All(x => !int.TryParse(x.Value, out _)))
            {
                return null;
            }

            var hl = new HL();
            hl.SetLevels(levels.Select(x => int.TryParse(x.Value, out int value) ? value : -100).ToArray());
            return hl;
        }

        private static bool HasData(HL hl)
        {
            return hl != null && !hl.IsEmpty();
        }

        public void PreparePrevStepToHome()
        {
            CommitSession();
        }

        /// <summary>
        /// Stores the levels, then refuses when neither ear has data or an ear with data lacks a
        /// required frequency.
        /// </summary>
        public bool CommitSessionAndValidateForDeviceStep()
        {
            CommitSession();
            var ears = new[] { AppSession.RightHearingData, AppSession.LeftHearingData }.Where(HasData).ToList();
            if (ears.Count == 0)
            {
                eventAggregator.PublishMessage(LanguageManager.Instance["FitAudiogram_Tip_Validation_HeaingData"], "Main");
                return false;
            }

            string missing = ears.Select(x => x.CheckRequired()).FirstOrDefault(x => !string.IsNullOrEmpty(x));
            if (missing != null)
            {
                eventAggregator.PublishMessage(missing, "Main");
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// One audiogram box: the frequency label and the level typed in dB HL.
    /// </summary>
    public class AudiogramLevel : BindableBase
    {
        public string Frequency { get; set; }

        private string _value;
        public string Value
        {
            get { return _value; }
            set { _value = value; RaisePropertyChanged(); }
        }
    }
}
