namespace Brilatra.Core.Enums
{
    /// <summary>
    /// 场景类型
    /// </summary>
    public enum ProgramTypeEnum
    {
    }
}
