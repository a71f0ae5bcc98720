namespace Brilatra.Core.Dto
{
    /// <summary>
    /// The accessory choices of one ear that the vent correction is looked up by.
    /// </summary>
    public class DiagnosisAccessoryOptionsDto
    {
        /// <summary>
        /// 助听器类型
        /// </summary>
        public string AidType { get; set; }

        /// <summary>
        /// 导声管类型
        /// </summary>
        public string VentType { get; set; }
    }
}
