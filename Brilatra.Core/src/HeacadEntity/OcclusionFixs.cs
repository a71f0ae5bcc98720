namespace Brilatra.Core.HeacadEntity
{
    /// <summary>
    /// 堵耳效应修正：one entry per occlusion control level, EnumValue 0 to 3.
    /// </summary>
    public class OcclusionFixs
    {
        public int EnumValue { get; set; }
    }
}
