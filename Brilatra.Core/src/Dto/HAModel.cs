using Brilatra.Core.SolraraEntity;
using System.Collections.Generic;
using System.Linq;

namespace Brilatra.Core.Dto
{
    /// <summary>
    /// 助听器型号：最大输出与满档增益
    /// </summary>
    public class HAModel
    {
        public string Name { get; set; }

        public string AidType { get; set; }

        /// <summary>
        /// 最大输出 (dB SPL)
        /// </summary>
        public List<FreqValue> MPO { get; set; } = new List<FreqValue>();

        /// <summary>
        /// 满档增益 (dB)
        /// </summary>
        public List<FreqValue> FOG { get; set; } = new List<FreqValue>();

        /// <summary>
        /// A new output limit curve of this model, with the vent correction at each frequency added
        /// when one is given.
        /// </summary>
        public HAMPO GetHAMPOInfo(VentEffectFix ventEffectFix)
        {
            return new HAMPO
            {
                MPO = MPO.Select(x => new FreqValue { freq = x.freq, value = x.value + (ventEffectFix?.GetFixByFreq(x.freq) ?? 0) }).ToList()
            };
        }

        /// <summary>
        /// A new full-on gain curve of this model.
        /// </summary>
        public HAFOG GetHAFOGInfo()
        {
            return new HAFOG
            {
                FOG = FOG.Select(x => new FreqValue { freq = x.freq, value = x.value }).ToList()
            };
        }
    }
}
