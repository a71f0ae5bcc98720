/*
 * Finds OcclusionFixs entries in AppSession.OcclusionFixeCacheList by an integer EnumValue and
 * maps between OcclusionControlEnum and the integers 0 to 3. The side-based lookup takes the value
 * from the side's global parameters, stored as JSON in AppSession.DiagnosisInfo. The other two
 * lookups take the value from an argument or from the enum. Each lookup returns null when the
 * cache is null or empty, or when no entry has the wanted value.
 */
using Brilatra.Core.Dto;
using Brilatra.Core.HeacadEntity;
using LibIAP.IAP.CustomizedInfo;
using Newtonsoft.Json;
using System;
using System.Linq;

namespace Brilatra.Core.Utils
{
    public class OcclusionFixUtil
    {
        /// <summary>
        /// 根据设定值和之前再测量中获取的“Occlusion”参数来计算测试时要使用的“Occlusion”信号的提升量
        /// </summary>
        /// <param name="OcclusionAdj">手动调节参数</param>
        /// <returns></returns>
        public static OcclusionFixs GetOcclusionFix(string dutSide, int OcclusionAdj, int sceneId)
        {
            // A null or empty side gives null before the cache is checked.
            if (string.IsNullOrEmpty(dutSide)) return null;

            if (AppSession.OcclusionFixeCacheList == null || AppSession.OcclusionFixeCacheList.Count == 0) return null;

            HAGlobalParameter glo = null;

            // Only "right" and "left" (case-insensitive) are read. Any other side leaves glo null
            // and returns null.
            if (dutSide.ToLower().Equals("right"))
            {
                var str = AppSession.DiagnosisInfo.RightGlobalParameter;
                if (!string.IsNullOrEmpty(str))
                {
                    // The stored OcclusionAdj wins. The argument is used only when the stored
                    // value is 0 and the argument is non-zero. For example, stored 2 with argument
                    // 1 uses 2, while stored 0 with argument 1 uses 1.
                    glo = JsonConvert.DeserializeObject<HAGlobalParameter>(str);
                    if (OcclusionAdj != 0 && glo.OcclusionAdj == 0)
                    {
                        glo.OcclusionAdj = OcclusionAdj;
                    }
                }
            }
            else if(dutSide.ToLower().Equals("left"))
            {
                var str = AppSession.DiagnosisInfo.LeftGlobalParameter;
                if (!string.IsNullOrEmpty(str))
                {
                    glo = JsonConvert.DeserializeObject<HAGlobalParameter>(str);
                    if (OcclusionAdj != 0 && glo.OcclusionAdj == 0)
                    {
                        glo.OcclusionAdj = OcclusionAdj;
                    }
                }
            }

            if (glo == null) return null;

            // This value is used as is, without the 0..3 clamping that GetOcclusionFixByEnumValue
            // applies.
            int enumValue = glo.OcclusionAdj;

            // On an in-memory list, AsQueryable runs as an ordinary LINQ FirstOrDefault. When
            // several entries share the value, the first one in the list wins.
            var ocFix = AppSession.OcclusionFixeCacheList.AsQueryable().FirstOrDefault(c => c.EnumValue.Equals(enumValue));

            return ocFix;
        }

        public static OcclusionFixs GetOcclusionFixByEnumValue(int enumValue)
        {
            if (AppSession.OcclusionFixeCacheList == null || AppSession.OcclusionFixeCacheList.Count == 0) return null;

            // Out-of-range values fall back to 0. For example, 5 or -1 look up the entry for 0.
            if (enumValue < 0 || enumValue > 3)
            {
                enumValue = 0;
            }

            var ocFix = AppSession.OcclusionFixeCacheList.AsQueryable().FirstOrDefault(c => c.EnumValue.Equals(enumValue));

            return ocFix;
        }

        public static OcclusionFixs GetByOcclusionControl(OcclusionControlEnum occlusionControl)
        {
            if (AppSession.OcclusionFixeCacheList == null || AppSession.OcclusionFixeCacheList.Count == 0) return null;

            // Natural, Intermediate, Hard and Mitigated map to 0, 1, 2 and 3, the reverse of
            // GetOcclusionControlEnum. Any other enum value keeps 0.
            var enumValue = 0;

            if (occlusionControl.Equals(OcclusionControlEnum.Natural))
            {
                enumValue = 0;
            }
            else if (occlusionControl.Equals(OcclusionControlEnum.Intermediate))
            {
                enumValue = 1;
            }
            else if (occlusionControl.Equals(OcclusionControlEnum.Hard))
            {
                enumValue = 2;
            }
            else if (occlusionControl.Equals(OcclusionControlEnum.Mitigated))
            {
                enumValue = 3;
            }
            var ocFix = AppSession.OcclusionFixeCacheList.AsQueryable().FirstOrDefault(c => c.EnumValue.Equals(enumValue));

            return ocFix;
        }

        public static OcclusionControlEnum GetOcclusionControlEnum(int enumValue)
        {
            OcclusionControlEnum occlusionControl = OcclusionControlEnum.Natural;
            // Values outside 0..3 match none of the branches below, so they return Natural.
            if (enumValue < 0 || enumValue > 3) occlusionControl = OcclusionControlEnum.Natural;

            if (enumValue == 0)
            {
                occlusionControl = OcclusionControlEnum.Natural;
            }
            else if (enumValue == 1)
            {
                occlusionControl = OcclusionControlEnum.Intermediate;
            }
            else if (enumValue == 2)
            {
                occlusionControl = OcclusionControlEnum.Hard;
            }
            else if (enumValue == 3)
            {
                occlusionControl = OcclusionControlEnum.Mitigated;
            }
            return occlusionControl;
        }
    }
}
