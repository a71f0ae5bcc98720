using Brilatra.Core.Enums;
using Brilatra.Core.Utils;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Brilatra.Core.Models
{
    /// <summary>
    /// Snapshot of one adjustment step. OpreationType says which of the fields below carry the
    /// meaningful value for that step.
    /// </summary>
    public class OperationRecord
    {

        /// <summary>
        /// 操作类型<log>(1币宝石切换，2数值改变，3滑块拖动 ， 4场景切换，
        /// 5EQ数值改变，6音量改变，7语音反馈切换，8是否启用语音按键，9降噪调节，10环境噪音调节)</log>
        /// </summary>
        public OpreationTypeEnums OpreationType { get; set; }
        /// <summary>
        /// 45场景数据
        /// </summary>
        public string ProgramDatas { get; set; }

        /// <summary>
        /// 124币宝石且切换
        /// </summary>
        public int CbbIndex { get; set; }

        /// <summary> 
        /// 24币宝石
        /// </summary>
        public int WBG { get; set; }
        /// <summary> 
        /// 24音乐声咬合
        /// </summary>        
        public int Occlusion { get; set; }

        /// <summary> 
        /// 24语言声咬合
        /// </summary>
        public int Delta { get; set; }
        /// <summary> 
        /// 5EQ数值(10段)。
        /// </summary>
        public List<int> EQ { get; set; }
        /// <summary> 
        /// 6音量
        /// </summary>
        public int Voice { get; set; }
        /// <summary> 
        /// 7语音反馈开始
        /// </summary>
        public bool Feedback { get; set; }
        /// <summary> 
        /// 8启用语音按键
        /// </summary>
        public bool UseVoiceBtn { get; set; }
        /// <summary> 
        /// 9降噪调节
        /// </summary>
        public int NoiseReduction { get; set; }

        /// <summary> 
        /// 10环境噪音调节
        /// </summary>
        public int AmbientReduction { get; set; }

        /// <summary>
        /// Deep copy made by a JSON round trip, so the EQ list is a new instance. Only members that
        /// Newtonsoft.Json serializes are carried over.
        /// </summary>
        public OperationRecord Clone()
        {
            return JsonConvert.DeserializeObject<OperationRecord>(JsonConvert.SerializeObject(this));
        }
    }
}
