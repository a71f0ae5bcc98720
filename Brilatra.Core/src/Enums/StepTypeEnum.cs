namespace Brilatra.Core.Enums
{
    /// <summary>
    /// 步骤类型
    /// </summary>
    public enum StepTypeEnum
    {
    }
}
