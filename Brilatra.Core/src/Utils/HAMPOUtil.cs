/*
 * Reads MPO or FOG data from AppSession's right or left HAModel, chosen by the side string.
 * Per-frequency adjustments are then applied to each MPO value in place, followed by a fixed
 * offset and a ceiling.
 */
using Brilatra.Core.Dto;
using System;
using System.Windows;

namespace Brilatra.Core.Utils
{
    public class HAMPOUtil
    {


        /// <summary>
        /// 修改增益值
        /// </summary>
        /// <param name="dutSide">right or left </param>
        /// <param name="adjustableMPO">增大或减少的数值</param>
        /// <returns></returns>
        public static HAMPO GetHAMPO(string dutSide,AdjustableMPO adjustableMPO)
        {
            HAMPO hAMPO = null;
            // The vent-effect fix is fetched for whichever side is given, before the model check.
            var ventEffectFix = VentEffectFixUtil.GetVentEffectFix(dutSide);

            // Any side other than "right" (case-insensitive) selects the left model. A missing
            // model leaves the result null.
            if (dutSide.ToLower().Equals("right"))
            {
                if (AppSession.RightHAModel != null)
                {
                    hAMPO = AppSession.RightHAModel.GetHAMPOInfo(ventEffectFix);
                }
            }
            else
            {
                if (AppSession.LeftHAModel != null)
                {
                    hAMPO = AppSession.LeftHAModel.GetHAMPOInfo(ventEffectFix);
                }
            }

            if (adjustableMPO != null && hAMPO != null)
            {
                foreach (var hampo in hAMPO.MPO) 
                {
                    // The user adjustment is added before the offset and ceiling below, so it is
                    // also subject to the 145 limit.
                    hampo.value += adjustableMPO.GetMPOByFreq(hampo.freq);
                }
            }
            if (hAMPO != null)
            {
                foreach (var hampo in hAMPO.MPO)
                {
                    // Each value is raised by 20 and capped at 145. For example, 110 becomes 130,
                    // and 130 becomes 145 rather than 150.
                    if(hampo.value + 20 <= 145)
                    {
                        hampo.value += 20;
                    }
                    else
                    {
                        hampo.value = 145;
                    }


                }
            }

            return hAMPO;
        }

        public static HAFOG GetHAFOG(string dutSide)
        {
            HAFOG hAFOG = null;

            if (dutSide.ToLower().Equals("right"))
            {
                if (AppSession.RightHAModel != null)
                {
                    hAFOG = AppSession.RightHAModel.GetHAFOGInfo();
                }
            }
            else
            {
                if (AppSession.LeftHAModel != null)
                {
                    hAFOG = AppSession.LeftHAModel.GetHAFOGInfo();
                }
            }

            return hAFOG;
        }

    }
}
