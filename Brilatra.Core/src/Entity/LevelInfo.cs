namespace Brilatra.Core.Entity
{
    /// <summary>
    /// One audiogram point. FName names the matching field on HL, for example "f1000".
    /// </summary>
    public class LevelInfo
    { 
        /// <summary>
        /// Value 对应的属性名称。
        /// </summary>
        public string FName { get; set; }

        /// <summary>
        /// 频段等级值(dB值)。
        /// </summary>
        public int Value { get; set; }

        /// <summary>
        /// 频点等级数据的线型类型(直线，曲线)。
        /// </summary>
        public HLPointTypeEnum PointType { get; set; } 
    }
}
