extern alias device;

using Brilatra.Core.Dto;
using Brilatra.Core.Entity;
using Brilatra.Core.HeacadEntity;
using Brilatra.Core.SolraraEntity;
using System.Collections.Generic;

namespace Brilatra.Core.Utils
{
    /// <summary>
    /// State of the running program shared by all views: the signed-in user, the current customer
    /// and fitting, the device choices per ear and the cached correction tables.
    /// </summary>
    public static class AppSession
    {
        /// <summary>
        /// 当前登录用户
        /// </summary>
        public static UserInfo UserInfo { get; set; }

        /// <summary>
        /// 当前顾客
        /// </summary>
        public static CustomerInfoDto CustomerInfoDto { get; set; }

        /// <summary>
        /// 当前验配记录
        /// </summary>
        public static DiagnosisInfo DiagnosisInfo { get; set; }

        /// <summary>
        /// 右耳听力数据
        /// </summary>
        public static HL RightHearingData { get; set; }

        /// <summary>
        /// 左耳听力数据
        /// </summary>
        public static HL LeftHearingData { get; set; }

        /// <summary>
        /// 设备库实例
        /// </summary>
        public static device::LibIAP.IAP IAP { get; set; }

        /// <summary>
        /// Set when the fitting view must read the device data again the next time it is shown.
        /// </summary>
        public static bool FittingViewNeedReRead { get; set; }

        /// <summary>
        /// 应用数据目录
        /// </summary>
        public static string ApplicationDataPath { get; set; }

        /// <summary>
        /// 当前语言，如 zh-CN、en-US、th-TH
        /// </summary>
        public static string Language { get; set; }

        /// <summary>
        /// 国家/洲列表
        /// </summary>
        public static CountryOrDistrict CountryOrDistrict { get; set; }

        /// <summary>
        /// 当前国家的省份列表
        /// </summary>
        public static RegionList ProvinceList { get; set; }

        /// <summary>
        /// 通气管修正数据缓存
        /// </summary>
        public static List<VentEffectFix> VentEffectFixeCacheList { get; set; }

        /// <summary>
        /// 堵耳修正数据缓存
        /// </summary>
        public static List<OcclusionFixs> OcclusionFixeCacheList { get; set; }

        public static DiagnosisAccessoryOptionsDto RightAccessoryOptions { get; set; }

        public static DiagnosisAccessoryOptionsDto LeftAccessoryOptions { get; set; }

        /// <summary>
        /// 右耳助听器型号
        /// </summary>
        public static HAModel RightHAModel { get; set; }

        /// <summary>
        /// 左耳助听器型号
        /// </summary>
        public static HAModel LeftHAModel { get; set; }
    }
}
