using Brilatra.Core.Dto;
using System.Collections.Generic;
using System.Linq;

namespace Brilatra.Core.SolraraEntity
{
    /// <summary>
    /// 通气管有效长度孔径修正值：one aid type and vent size, with its correction per frequency.
    /// </summary>
    public class VentEffectFix
    {
        public string AidType { get; set; }

        /// <summary>
        /// 通气孔名称，如 1.0mm、开放
        /// </summary>
        public string Name { get; set; }

        public List<FreqValue> FixValues { get; set; } = new List<FreqValue>();

        public int GetFixByFreq(int freq)
        {
            return FixValues.FirstOrDefault(x => x.freq == freq)?.value ?? 0;
        }
    }
}
