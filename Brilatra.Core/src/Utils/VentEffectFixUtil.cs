/*
 * Finds a vent effect correction entry in AppSession.VentEffectFixeCacheList by matching the aid
 * type exactly and the entry name by prefix. One overload derives both keys from the accessory
 * options of the chosen ear; the other takes them from the caller. Both return null when the cache
 * is missing, empty or has no match, and the first match in list order wins.
 */
using Brilatra.Core.Dto;
using Brilatra.Core.SolraraEntity;
using System.Linq;

namespace Brilatra.Core.Utils
{
    /// <summary>
    /// 通气管 有效长度孔径修正值
    /// </summary>
    public class VentEffectFixUtil
    {
        /// <summary>
        /// 获取通气有效长度修正数据
        /// </summary>
        /// <param name="dutSide"></param>
        /// <returns></returns>
        public static VentEffectFix GetVentEffectFix(string dutSide)
        {
            if (string.IsNullOrEmpty(dutSide))
            {
                return null;
            }

            if (AppSession.VentEffectFixeCacheList == null || AppSession.VentEffectFixeCacheList.Count == 0)
            {
                return null;
            }

            DiagnosisAccessoryOptionsDto vent = null;
            // dutSide is compared without regard to case; any value other than right or left
            // leaves vent null, so the method returns null.
            if (dutSide.ToLower().Equals("right")) //右耳
            {
                vent = AppSession.RightAccessoryOptions;
            }
            else if (dutSide.ToLower().Equals("left"))//左
            {
                vent = AppSession.LeftAccessoryOptions;
            }
            if (vent == null)
                return null;

            var aidType = vent.AidType;

            var ventType = vent.VentType;



            if (string.IsNullOrEmpty(aidType) || string.IsNullOrEmpty(ventType))
            {
                return null;
            }

            // The vent type becomes a name prefix: closed maps to 0.0mm, opened to the literal 开放,
            // and any other value is used as given.
            string tmpName = "0.0mm";
            if (string.IsNullOrEmpty(ventType))
            {
                tmpName = "0.0mm";
            }
            else if (ventType.ToLower().Equals("closed"))
            {
                tmpName = "0.0mm";
            }
            else if (ventType.ToLower().Equals("opened"))
            {
                tmpName = "开放";
            }
            else
            {
                tmpName = ventType;
            }

            // StartsWith makes this a prefix match, so a prefix of 1 would match both 1.0mm and
            // 1.5mm and the earlier entry is returned. Cache entries need non-null AidType and
            // Name.
            return AppSession.VentEffectFixeCacheList.AsQueryable().FirstOrDefault(c => c.AidType.Equals(aidType) && c.Name.StartsWith(tmpName));
        }

        /// <summary>
        /// 获取通气管 有效长度孔径修正值
        /// </summary>
        /// <param name="aidType"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static VentEffectFix GetVentEffectFix(string aidType, string name)
        {
            if (AppSession.VentEffectFixeCacheList == null || AppSession.VentEffectFixeCacheList.Count == 0)
            {
                return null;
            }

            // The arguments are not checked here; name must be non-null because StartsWith throws
            // on a null argument.
            return AppSession.VentEffectFixeCacheList.AsQueryable().FirstOrDefault(c => c.AidType.Equals(aidType) && c.Name.StartsWith(name));
        }
    }
}
