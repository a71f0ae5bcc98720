using System.Collections.Generic;
using System.Linq;

namespace Brilatra.Core.Dto
{
    /// <summary>
    /// One value of a curve at one frequency (Hz).
    /// </summary>
    public class FreqValue
    {
        public int freq { get; set; }

        public int value { get; set; }
    }

    /// <summary>
    /// 最大输出曲线
    /// </summary>
    public class HAMPO
    {
        public List<FreqValue> MPO { get; set; } = new List<FreqValue>();
    }

    /// <summary>
    /// 满档增益曲线
    /// </summary>
    public class HAFOG
    {
        public List<FreqValue> FOG { get; set; } = new List<FreqValue>();
    }

    /// <summary>
    /// The user's adjustment of the output limit per frequency.
    /// </summary>
    public class AdjustableMPO
    {
        public List<FreqValue> MPO { get; set; } = new List<FreqValue>();

        public int GetMPOByFreq(int freq)
        {
            return MPO.FirstOrDefault(x => x.freq == freq)?.value ?? 0;
        }
    }
}
