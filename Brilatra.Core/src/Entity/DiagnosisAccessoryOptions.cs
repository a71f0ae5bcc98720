using System.ComponentModel.DataAnnotations.Schema;

namespace Brilatra.Core.Entity
{
    /// <summary>
    /// Accessory choices for one ear of a diagnosis. Most fields store numeric codes as strings, as
    /// listed in each summary.
    /// </summary>
    [Table("DiagnosisAccessoryOptions")]
    public class DiagnosisAccessoryOptions : BaseEntity
    {
        /// <summary>
        /// 检测Id
        /// </summary>
        public string DiagnosisId { get; set; }

        /// <summary>
        /// 助听器机型ID
        /// </summary>
        public string HisId { get; set; }

        /// <summary>
        /// 左右耳朵
        /// </summary>
        public string DutSide { get; set; }

        /// <summary>
        /// 助听器类型    　[100：耳背式助听器       　PRODUCTTYPEBTE=\\\"100\\\"
        /// 　　200：盒型助听器       PRODUCTTYPEOTH=\\\"300\\\"　　300：耳道式助听器         PRODUCTTYPEITE=\\\"200\\\"　　400：耳背式滤波器[FM]
        /// 　　500：盒型滤波器[FM]　伴侣式麦克风[FM]　　　　600：
        /// 　　700：耳道式滤波器[FM]
        /// 　　CIC
        /// ]END
        /// </summary>
        public string AidType { get; set; }

        /// <summary>
        /// 其他配件连接方式
        /// </summary>
        public string AccessoryConnectionType { get; set; }

        /// <summary>
        /// 耳机选择：（1：标准；2：锁销式；3：螺纹式；4：助听器直插式）
        /// </summary>
        public string Earpiece { get; set; }

        /// <summary>
        /// 导声管选择：（[1：标准；2：超低频；3：PDP])　滤波器导声管
        /// </summary>
        public string VentType { get; set; }

        /// <summary>
        /// 导声管长度（0：零，1：2mm；2：3mm; 3：4mm; 4：5mm; 5：6mm；6：7mm; 7：8mm; 8：10mm; 9：12mm; 10：14mm; 11：16mm 12：20mm）
        /// </summary>
        public string VentLength { get; set; }

        /// <summary>
        /// 噼噗音抑制器
        /// </summary>
        public string DamperInHook { get; set; }

        /// <summary>
        /// 皮壳类型(1:填充-插入式软皮壳
        /// 2:特立式软皮壳 )
        /// </summary>
        public string TipType { get; set; }

        /// <summary>
        /// 皮壳大小
        /// </summary>
        public string TipSize { get; set; }

        /// <summary>
        /// 深度类型 ：插入深度（F（0: Normal, 1: Deep, 2: Medium, 3: Shallow）， 空（无数据），-1（非法值）），导声管深度（0：标准；1: 少突出0.5毫米; 2：少突出1毫米; 3：多突出0.5毫米; 4：多突出1毫米）
        /// </summary>
        public string FittingDepth { get; set; }

        /// <summary>
        /// 导声软管  　（1：常规软管,2：超低频软管,3：宽频带软管)
        /// </summary>
        public string TubingType { get; set; }

        /// <summary>
        /// 锁销式助听器选择　（1：无硬管;2：宽口径硬管;3：标准硬管; 4：窄口径硬管）
        /// </summary>
        public string SoundBoreType { get; set; }
    }
}
