namespace Brilatra.Core.Entity
{
    /// <summary>
    /// 听力图点类型
    /// </summary>
    public enum HLPointTypeEnum
    {
        NormalPoint
    }
}
