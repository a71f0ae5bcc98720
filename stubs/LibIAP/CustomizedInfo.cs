// Stand-in for LibIAP's customized device settings: the occlusion control levels and the global
// parameters that hold the occlusion adjustment.
namespace LibIAP.IAP.CustomizedInfo
{
    public enum OcclusionControlEnum
    {
        Natural,
        Intermediate,
        Hard,
        Mitigated
    }

    public class HAGlobalParameter
    {
        public int OcclusionAdj { get; set; }
    }
}
