/*
 * Bindable record of one fitting session for a customer, mapped to the DiagnosisInfo table. It
 * holds per-ear data strings, hearing-aid model IDs and names, serial numbers and global
 * parameters. Each setter that has a backing field raises a change notification. Status also
 * refreshes three display properties computed from it (a status text, a color string and an icon
 * name), so bound views follow a status change. CreateDateDesc and UpdateDateDesc format the
 * inherited audit dates, and Clone copies the record through a JSON round trip.
 */
using Brilatra.Core.Utils;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;

namespace Brilatra.Core.Entity
{
    /// <summary>
    /// The Table attribute names the database table this entity maps to.
    /// </summary>
    [Table("DiagnosisInfo")]
    public class DiagnosisInfo : BaseEntity
    {
        string fittingNumber;
        /// <summary>
        /// 本次检测编号
        /// </summary>
        public string FittingNumber
        {
            get { return fittingNumber; }
            set { fittingNumber = value; RaisePropertyChanged(nameof(FittingNumber)); }
        }

        string customerId;
        /// <summary>
        /// 所属顾客ID
        /// </summary>
        public string CustomerId
        {
            get { return customerId; }
            set { customerId = value; RaisePropertyChanged(nameof(CustomerId)); }
        }

        string leftData;
        /// <summary>
        /// 左耳起点数据
        /// </summary>
        public string LeftData
        {
            get { return leftData; }
            set { leftData = value; RaisePropertyChanged(nameof(LeftData)); }
        }

        string rightData;
        /// <summary>
        /// 右耳起点数据
        /// </summary>
        public string RightData
        {
            get { return rightData; }
            set { rightData = value; RaisePropertyChanged(nameof(RightData)); }
        }

        string rightProgramData;
        /// <summary>
        /// 右耳调机数据
        /// </summary>
        public string RightProgramData
        {
            get { return rightProgramData; }
            set { rightProgramData = value; RaisePropertyChanged(nameof(RightProgramData)); }
        }

        string leftProgramData;
        /// <summary>
        /// 左耳调机数据
        /// </summary>
        public string LeftProgramData
        {
            get { return leftProgramData; }
            set { leftProgramData = value; RaisePropertyChanged(nameof(LeftProgramData)); }
        }

        /// <summary>
        /// Numeric model ID kept alongside the RightModel name. The two are separate fields, and
        /// neither setter updates the other.
        /// </summary>
        int rightModelID;
        /// <summary>
        /// 右耳助听器型号
        /// </summary>
        public int RightModelID
        {
            get { return rightModelID; }
            set { rightModelID = value; RaisePropertyChanged(nameof(RightModelID)); }
        }

        int leftModelID;
        /// <summary>
        /// 左耳助听器型号
        /// </summary>
        public int LeftModelID
        {
            get { return leftModelID; }
            set { leftModelID = value; RaisePropertyChanged(nameof(LeftModelID)); }
        }

        string rightModel;
        /// <summary>
        /// 右耳助听器型号
        /// </summary>
        public string RightModel
        {
            get { return rightModel; }
            set { rightModel = value; RaisePropertyChanged(nameof(RightModel)); }
        }

        string leftModel;
        /// <summary>
        /// 左耳助听器型号
        /// </summary>
        public string LeftModel
        {
            get { return leftModel; }
            set { leftModel = value; RaisePropertyChanged(nameof(LeftModel)); }
        }

        string rightSerialNumber;
        /// <summary>
        /// 右耳机身码
        /// </summary>
        public string RightSerialNumber
        {
            get { return rightSerialNumber; }
            set { rightSerialNumber = value; RaisePropertyChanged(nameof(RightSerialNumber)); }
        }

        string leftSerialNumber;
        /// <summary>
        /// 左耳机身码
        /// </summary>
        public string LeftSerialNumber
        {
            get { return leftSerialNumber; }
            set { leftSerialNumber = value; RaisePropertyChanged(nameof(LeftSerialNumber)); }
        }

        string rightGlobalParameter;
        /// <summary>
        /// 右耳通用参数信息
        /// </summary>
        public string RightGlobalParameter
        {
            get { return rightGlobalParameter; }
            set { rightGlobalParameter = value; RaisePropertyChanged(nameof(RightGlobalParameter)); }
        }

        string leftGlobalParameter;
        /// <summary>
        /// 左耳通用参数信息
        /// </summary>
        public string LeftGlobalParameter
        {
            get { return leftGlobalParameter; }
            set { leftGlobalParameter = value; RaisePropertyChanged(nameof(LeftGlobalParameter)); }
        }

        string fitType;
        /// <summary>
        /// 匹配式
        /// </summary>
        public string FitType
        {
            get { return fitType; }
            set { fitType = value; RaisePropertyChanged(nameof(FitType)); }
        }

        /// <summary>
        /// Only 1 counts as finished; 0 and any other value are treated as unfinished by the
        /// derived properties.
        /// </summary>
        int status;
        /// <summary>
        /// 状态 0 未完成  1 完成
        /// </summary>
        public int Status
        {
            get { return status; }
            set
            {
                // The three derived properties have no setters, so their notifications come from
                // here. Without these calls, bound status text, color or icon would keep showing
                // the old state after Status changes.
                status = value;
                RaisePropertyChanged(nameof(Status));
                RaisePropertyChanged(nameof(StatusDesc));
                RaisePropertyChanged(nameof(StatusColor));
                RaisePropertyChanged(nameof(PackIconKind));
            }
        }


        /// <summary>
        /// 语言
        /// </summary>
        public string Locale { get; set; }

        /// <summary>
        /// 状态描述
        /// </summary>
        public string StatusDesc
        {
            // This is computed on read. A change to Status also raises a notification for it.
            get
            {
                if (this.Status == 1)
                {
                    // Text is looked up in LanguageManager by key, so it reflects the language in
                    // effect when it is read.
                    return LanguageManager.Instance["Common_Finished"];
                }

                return LanguageManager.Instance["Common_UnFinish"];
            }
        }

        /// <summary>
        /// 状态颜色
        /// </summary>
        public string StatusColor
        {
            get
            {
                if (this.Status == 1)
                {
                    // Returned as a string: a hex RGB value for finished, and the named color Gray
                    // otherwise.
                    return "#2962ff";
                }

                return "Gray";
            }
        }

        /// <summary>
        /// 图标名称
        /// </summary>
        public string PackIconKind
        {
            get
            {
                if (this.Status == 1)
                {
                    // Icon kind names as strings: CalendarCheck for finished, CalendarTextOutline
                    // otherwise.
                    return "CalendarCheck";
                }

                return "CalendarTextOutline";
            }
        }

        /// <summary>
        /// 创建时间描写
        /// </summary>
        public string CreateDateDesc
        {
            get
            {
                // HH gives a 24-hour clock, so 3 pm prints as 15. An unset date prints with year
                // 0001.
                return this.CreateDate.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }

        /// <summary>
        /// 修改时间描述
        /// </summary>
        public string UpdateDateDesc
        {
            get
            {
                return this.UpdateDate.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }

        /// <summary>
        /// 深拷贝
        /// </summary>
        /// <returns></returns>
        public DiagnosisInfo Clone()
        {
            // Serializes the public properties and reads them back into a new object, so every
            // settable property is copied, inherited ones included. The read-only display
            // properties are recomputed from the copied Status. Event subscribers are not
            // serialized, so the copy starts with no PropertyChanged listeners.
            return JsonConvert.DeserializeObject<DiagnosisInfo>(JsonConvert.SerializeObject(this));
        }
    }
}
