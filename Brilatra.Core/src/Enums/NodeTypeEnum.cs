/*
 * Names which setting a node of an undo step holds, from the target curve to the occlusion
 * correction.
 */
namespace Brilatra.Core.Enums
{
    /// <summary>
    /// 撤销步骤中的节点类型
    /// </summary>
    public enum NodeTypeEnum
    {
        TargetCurve,
        GainControl,
        AdjustableMOP,
        FrequencyDetail,
        VolumeSetting,
        VolumeButton,
        FeedbackControl,
        NoiseReduction,
        NoiseLevel,
        WideBandGain,
        OcclusionFix
    }
}
