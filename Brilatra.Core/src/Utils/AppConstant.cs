using System.Collections.Generic;

namespace Brilatra.Core.Utils
{
    /// <summary>
    /// Fixed names and codes shared by the program and the core.
    /// </summary>
    public static class AppConstant
    {
        /// <summary>
        /// 本地数据库文件名
        /// </summary>
        public const string DBName = "Brilatra.db";

        /// <summary>
        /// Stored sex values that mean male, in every language the program writes.
        /// </summary>
        public static readonly List<string> MaleList = new List<string> { "1", "Male", "男", "ชาย" };

        public const string Language_zh_CN = "zh-CN";

        public const string Language_en_US = "en-US";

        public const string Language_th_TH = "th-TH";
    }
}
