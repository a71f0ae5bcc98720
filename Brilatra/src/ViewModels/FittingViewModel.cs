/*
 * Holds the output-limit and full-on-gain curves of both sides. Load reads all four from HAMPOUtil
 * only while AppSession.FittingViewNeedReRead is set, then clears that flag. Later loads keep the
 * current curves until other code sets the flag again.
 */
using Brilatra.Common;
using Brilatra.Core.Dto;
using Brilatra.Core.Utils;
using Prism.Mvvm;

namespace Brilatra.ViewModels
{
    /// <summary>
    /// Output limit and full-on gain of each chosen hearing aid, read again when the device step
    /// asks for it.
    /// </summary>
    public class FittingViewModel : BindableBase, ILoadWhenShown
    {
        private HAMPO _rightMPO;
        public HAMPO RightMPO
        {
            get { return _rightMPO; }
            set { _rightMPO = value; RaisePropertyChanged(); }
        }

        private HAFOG _rightFOG;
        public HAFOG RightFOG
        {
            get { return _rightFOG; }
            set { _rightFOG = value; RaisePropertyChanged(); }
        }

        private HAMPO _leftMPO;
        public HAMPO LeftMPO
        {
            get { return _leftMPO; }
            set { _leftMPO = value; RaisePropertyChanged(); }
        }

        private HAFOG _leftFOG;
        public HAFOG LeftFOG
        {
            get { return _leftFOG; }
            set { _leftFOG = value; RaisePropertyChanged(); }
        }

        public void Load()
        {
            // When the flag is false, the four properties keep what they already hold. Before the
            // first read, that is null.
            if (!AppSession.FittingViewNeedReRead)
            {
                return;
            }

            RightMPO = HAMPOUtil.GetHAMPO("right", null);
            RightFOG = HAMPOUtil.GetHAFOG("right");
            LeftMPO = HAMPOUtil.GetHAMPO("left", null);
            LeftFOG = HAMPOUtil.GetHAFOG("left");
            // The flag is cleared only after all four reads. If one throws, it stays set and the
            // next Load reads again.
            AppSession.FittingViewNeedReRead = false;
        }
    }
}
