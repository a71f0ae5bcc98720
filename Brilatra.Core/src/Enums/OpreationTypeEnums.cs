namespace Brilatra.Core.Enums
{
    /// <summary>
    /// 操作类型
    /// </summary>
    public enum OpreationTypeEnums
    {
    }
}
