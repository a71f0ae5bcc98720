/*
 * Holds one hearing-level curve as eleven integer fields from 125 Hz to 8 kHz, where -100 marks a
 * frequency with no value, together with drawing state for its chart. LevelInfos is an array view
 * of the same levels, built lazily from the fields and cached. RemoveShape writes both the cache
 * and the fields, SetLevels and RemoveAll drop the cache, and the LevelInfos setter copies values
 * back into the fields. The level fields are excluded from JSON, so serialized data carries levels
 * only through LevelInfos. Other methods read the fields to compare curves, average key
 * frequencies, list missing ones and convert to LibIAP.HL.
 */
using Brilatra.Core.Utils;
using LibIAP;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Brilatra.Core.Entity
{
    public class HL
    {
        /// <summary>
        /// Cache behind LevelInfos; null means it is rebuilt from the fields on the next read.
        /// </summary>
        private LevelInfo[] _LevelInfos;
        public LevelInfo[] LevelInfos
        {
            set
            {
                _LevelInfos = value;
                // Only an 11-element array is copied into the fields, in order from f125 to f8000.
                // Any other length is still kept as the cache while the fields stay as they were,
                // so the two views then disagree.
                if (_LevelInfos.Length==11)
                {
                    f125 = _LevelInfos[0].Value;
                    f250 = _LevelInfos[1].Value;
                    f500 = _LevelInfos[2].Value;
                    f750 = _LevelInfos[3].Value;
                    f1000 = _LevelInfos[4].Value;
                    f1500 = _LevelInfos[5].Value;
                    f2000 = _LevelInfos[6].Value;
                    f3000 = _LevelInfos[7].Value;
                    f4000 = _LevelInfos[8].Value;
                    f6000 = _LevelInfos[9].Value;
                    f8000 = _LevelInfos[10].Value;
                }
            }

            get
            {
                // Built once from the current fields and then cached. Later direct writes to the
                // fields do not update the cache; only RemoveAll and SetLevels clear it and force a
                // rebuild.
                if (_LevelInfos == null)
                {
                    _LevelInfos = new LevelInfo[11];

                    for (int i=0;i< 11; i++)
                    {

                        // Each entry records the field name in FName, copies the field's current
                        // value and starts as a NormalPoint. A PointType set later through
                        // UpdatePointInfo lives only in this cache.
                        LevelInfo info = i switch
                        {
                            0 => new LevelInfo
                            {
                                FName = "f125",
                                Value = this.f125,
                                PointType = HLPointTypeEnum.NormalPoint
                            },
                            1 => new LevelInfo
                            {
                                FName = "f250",
                                Value = this.f250,
                                PointType = HLPointTypeEnum.NormalPoint
                            },
                            2 => new LevelInfo
                            {
                                FName = "f500",
                                Value = this.f500,
                                PointType = HLPointTypeEnum.NormalPoint
                            },
                            3 => new LevelInfo
                            {
                                FName = "f750",
                                Value = this.f750,
                                PointType = HLPointTypeEnum.NormalPoint
                            },
                            4 => new LevelInfo
                            {
                                FName = "f1000",
                                Value = this.f1000,
                                PointType = HLPointTypeEnum.NormalPoint
                            },
                            5 => new LevelInfo
                            {
                                FName = "f1500",
                                Value = this.f1500,
                                PointType = HLPointTypeEnum.NormalPoint
                            },
                            6 => new LevelInfo
                            {
                                FName = "f2000",
                                Value = this.f2000,
                                 PointType = HLPointTypeEnum.NormalPoint
                             },
                            7 => new LevelInfo
                            {
                                FName = "f3000",
                                Value = this.f3000,
                                 PointType = HLPointTypeEnum.NormalPoint
                             },
                            8 => new LevelInfo
                            {
                                FName = "f4000",
                                Value = this.f4000,
                                 PointType = HLPointTypeEnum.NormalPoint
                             },
                            9 => new LevelInfo
                            {
                                FName = "f6000",
                                Value = this.f6000,
                                 PointType = HLPointTypeEnum.NormalPoint
                             },
                            10 => new LevelInfo
                            {
                                FName = "f8000",
                                Value = this.f8000,
                                 PointType = HLPointTypeEnum.NormalPoint
                             },
                            _ => null,
                        };

                        if (info!=null)
                        {
                            _LevelInfos[i] = info;
                        }
                    }
                }

                return _LevelInfos;
            }
        }

        /// <summary>
        /// HL波形图线
        /// </summary>
        [JsonIgnore]
        public Path CurvePolyline { get; set; }

        /// <summary>
        /// 曲线上的所有点坐标信息
        /// </summary>
        [JsonIgnore]
        public PointCollection CoordinatePoints { get; set; }

        /// <summary>
        /// 绘制的所有形状图(可以AddRange)
        /// </summary>
        [JsonIgnore]
        public List<UIElement> Shapes { get; set; }

        #region 11 频率等级数据值
        /// <summary>
        /// All eleven start at -100, the no-value marker that GetLevels, GetAvg, IsEmpty and
        /// CheckRequired test for. JsonIgnore keeps them out of JSON, so LevelInfos carries the
        /// levels instead.
        /// </summary>
        [JsonIgnore]
        public int f125 = -100;
        [JsonIgnore]
        public int f250 = -100;
        [JsonIgnore]
        public int f500 = -100;
        [JsonIgnore]
        public int f750 = -100;
        [JsonIgnore]
        public int f1000 = -100;
        [JsonIgnore]
        public int f1500 = -100;
        [JsonIgnore]
        public int f2000 = -100;
        [JsonIgnore]
        public int f3000 = -100;
        [JsonIgnore]
        public int f4000 = -100;
        [JsonIgnore]
        public int f6000 = -100;
        [JsonIgnore]
        public int f8000 = -100;
        #endregion

        /// <summary>
        /// A curve built this way is empty, with every level at -100.
        /// </summary>
        public HL()
        {
            Shapes = new List<UIElement>();
        }

        public HL(int[] levels)
        {
            // A 0 in the input means no value and becomes -100, so a real 0 dB level cannot be
            // passed this way; an array of any other length leaves every level empty. This
            // reverses GetLevels: HL(x.GetLevels()) reproduces x except that levels at 0 become
            // -100.
            if (levels.Length == 11)
            {
                f125 = levels[0] == 0 ? -100 : levels[0];
                f250 = levels[1] == 0 ? -100 : levels[1];
                f500 = levels[2] == 0 ? -100 : levels[2];
                f750 = levels[3] == 0 ? -100 : levels[3];
                f1000 = levels[4] == 0 ? -100 : levels[4];
                f1500 = levels[5] == 0 ? -100 : levels[5];
                f2000 = levels[6] == 0 ? -100 : levels[6];
                f3000 = levels[7] == 0 ? -100 : levels[7];
                f4000 = levels[8] == 0 ? -100 : levels[8];
                f6000 = levels[9] == 0 ? -100 : levels[9];
                f8000 = levels[10] == 0 ? -100 : levels[10];
            }

            Shapes = new List<UIElement>();
        }

        public HL(LevelInfo[] levelInfos)
        {
            // Values are copied as given, with no mapping of 0 to -100.
            if (levelInfos.Length == 11)
            {
                f125 = levelInfos[0].Value;
                f250 = levelInfos[1].Value;
                f500 = levelInfos[2].Value;
                f750 = levelInfos[3].Value;
                f1000 = levelInfos[4].Value;
                f1500 = levelInfos[5].Value;
                f2000 = levelInfos[6].Value;
                f3000 = levelInfos[7].Value;
                f4000 = levelInfos[8].Value;
                f6000 = levelInfos[9].Value;
                f8000 = levelInfos[10].Value;
            }

            Shapes = new List<UIElement>();

            // The caller's array itself becomes the cache, not a copy, so later RemoveShape and
            // UpdatePointInfo calls also change the caller's LevelInfo objects. When the length is
            // not 11, the cache holds that array while the fields stay at -100.
            _LevelInfos = levelInfos;
        }

        /// <summary>
        /// 是否和目标HL等级值相等
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public bool Equals(HL target)
        {
            if (target == null)
            {
                return false;
            }

            // Compares through GetLevels, which reads -100 as 0, so an empty point equals a point
            // at 0 dB. Point types, shapes and the curve are ignored. This overload does not
            // override object.Equals, so == and collection lookups still compare references.
            var sValues = this.GetLevels();

            var tValues = target.GetLevels();

            if (sValues.SequenceEqual(tValues))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取频道等级 数值信息  有效数值返回
        /// </summary>
        /// <returns></returns>
        public int[] GetLevels()
        {
            // Starts as eleven zeros, so each -100 field is left as 0. The order matches
            // GetFrequency: index 0 is 125 Hz and index 10 is 8 kHz.
            int[] arrayLevel = new int[11];

            if (f125 != -100)
            {
                arrayLevel[0] = f125;
            }

            if (f250 != -100)
            {
                arrayLevel[1] = f250;
            }

            if (f500 != -100)
            {
                arrayLevel[2] = f500;
            }

            if (f750 != -100)
            {
                arrayLevel[3] = f750;
            }

            if (f1000 != -100)
            {
                arrayLevel[4] = f1000;
            }

            if (f1500 != -100)
            {
                arrayLevel[5] = f1500;
            }

            if (f2000 != -100)
            {
                arrayLevel[6] = f2000;
            }

            if (f3000 != -100)
            {
                arrayLevel[7] = f3000;
            }

            if (f4000 != -100)
            {
                arrayLevel[8] = f4000;
            }

            if (f6000 != -100)
            {
                arrayLevel[9] = f6000;
            }

            if (f8000 != -100)
            {
                arrayLevel[10] = f8000;
            }

            return arrayLevel;
        }

        /// <summary>
        /// 设置各个频段的值,注意:此处必须是调机App用的频段值
        /// </summary>
        /// <param name="levels"></param>
        public void SetLevels(int[] levels)
        {
            // Values are stored as given, with no 0 to -100 mapping, unlike the int[] constructor.
            // An array of the wrong length is ignored. The cache is dropped, as in RemoveAll, so
            // that LevelInfos is rebuilt from the new fields.
            if(levels.Length == 11)
            {
                f125 = levels[0];
                f250 = levels[1];
                f500 = levels[2];
                f750 = levels[3];
                f1000 = levels[4];
                f1500 = levels[5];
                f2000 = levels[6];
                f3000 = levels[7];
                f4000 = levels[8];
                f6000 = levels[9];
                f8000 = levels[10];
                _LevelInfos = null;
            }
        }

        /// <summary>
        /// 获取HL的平均值 对HL点数据 求平均值，向下取整（使用那几个数据点来算均值呢？ 选取 500 1000 2000 4000这4个值相加， 除以“有效值”的个数） 
        /// </summary>
        /// <returns></returns>
        public decimal GetAvg()
        {
            // Example: f500 30, f1000 40, f2000 -100 and f4000 55 give a total of 125 over a count
            // of 3, which is 41.67, floored to 41.
            int total = 0;
            int count = 0;
            if (f500 != -100)
            {
                count++;
                total += f500;
            }

            if (f1000 != -100)
            {
                count++;
                total += f1000;
            }

            if (f2000 != -100)
            {
                count++;
                total += f2000;
            }

            if (f4000 != -100)
            {
                count++;
                total += f4000;
            }

            if (count > 0)
            {
                // The decimal multiply avoids integer division. Math.Floor rounds toward negative
                // infinity, so a negative mean such as -2.5 becomes -3.
                return Math.Floor(total * 1.00M / count);
            }

            // Zero is also the result when none of the four points is set.
            return 0;
        }

        /// <summary>
        /// 获取数据等级对应频率值 最多11段
        /// </summary>
        /// <param name="levelIndex"></param>
        /// <returns></returns>
        public static string GetFrequency(int levelIndex)
        {
            // Labels follow the field order; any index outside 0 to 10 gives an empty string.
            switch (levelIndex)
            {
                case 0: return "125";

                case 1: return "250";

                case 2: return "500";
                
                case 3: return "750";

                case 4: return "1k";

                case 5: return "1.5k";

                case 6: return "2k";

                case 7: return "3k";

                case 8: return "4k";

                case 9: return "6k";

                case 10: return "8k";

                default: return "";
            }
        }

        /// <summary>
        /// 更新点信息
        /// </summary>
        /// <param name="levelIndex"></param>
        /// <param name="hlPointType"></param>
        /// <param name="elements"></param>
        public void UpdatePointInfo(int levelIndex, HLPointTypeEnum hlPointType, List<UIElement> elements)
        { 
            // Reading LevelInfos builds the cache first if needed. Unlike RemoveShape, there is no
            // range check, so an index outside 0 to 10 throws IndexOutOfRangeException. The point
            // type is kept only in the cache, so a later SetLevels or RemoveAll resets it to
            // NormalPoint.
            this.LevelInfos[levelIndex].PointType= hlPointType;

            if (elements != null && elements.Count > 0)
            {
                // Elements are only appended. RemoveShape and RemoveAll leave Shapes as it is.
                this.Shapes.AddRange(elements);
            }
        }

        /// <summary>
        /// 根据绘制图形对象的Uid 获取所有show形状
        /// (区分图形显示对象，以及后面数据 统计分析用)
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public List<UIElement> GetShapes(string uid)
        {
            List<UIElement> elements = new List<UIElement>();

            foreach(var element in this.Shapes)
            {
                // Matches UIElement.Uid by exact string equality. The returned list is new, and
                // the matching elements stay in Shapes.
                if (element.Uid == uid)
                {
                    elements.Add(element);
                }
            }
            return elements;
        }

        /// <summary>
        /// 根据 频段索引下标 清空数据
        /// </summary>
        /// <param name="levelIndex"></param>
        public void RemoveShape(int levelIndex)
        {
            // Out-of-range indexes are ignored without any error.
            if (levelIndex < 0 || levelIndex > 10) return;

            // Sets both the cached entry and the field so that LevelInfos and the fields keep
            // agreeing. The drawn elements in Shapes are not touched.
            this.LevelInfos[levelIndex].Value = -100;

            switch (levelIndex)
            {
                case 0:
                    this.f125 = -100;
                    break;
                case 1:
                    this.f250 = -100;
                    break;
                case 2:
                    this.f500 = -100;
                    break;
                case 3:
                    this.f750 = -100;
                    break;
                case 4:
                    this.f1000 = -100;
                    break;
                case 5:
                    this.f1500 = -100;
                    break;
                case 6:
                    this.f2000 = -100;
                    break;
                case 7:
                    this.f3000 = -100;
                    break;
                case 8:
                    this.f4000 = -100;
                    break;
                case 9:
                    this.f6000 = -100;
                    break;
                case 10:
                    this.f8000 = -100;
                    break;
            }
        }

        /// <summary>
        /// 清空所有频段数据
        /// </summary>
        public void RemoveAll()
        {
            this.f125 = -100;
            this.f250 = -100;
            this.f500 = -100;
            this.f750 = -100;
            this.f1000 = -100;
            this.f1500 = -100;
            this.f2000 = -100;
            this.f3000 = -100;
            this.f4000 = -100;
            this.f6000 = -100;
            this.f8000 = -100;
            // Dropping the cache means the next LevelInfos read rebuilds every entry as a
            // NormalPoint from the now empty fields. Shapes and CoordinatePoints are kept.
            this._LevelInfos = null;
            this.CurvePolyline = null;
        }

        public bool IsEmpty()
        {
            bool isEmpty = true;

            var values = new List<int>();
            if (this.f125 != -100)
            {
                isEmpty = false;
                values.Add(this.f125);
            }

            if (this.f250 != -100)
            {
                isEmpty = false;
                values.Add(this.f250);
            }

            if (this.f500 != -100)
            {
                isEmpty = false;
                values.Add(this.f500);
            }

            if (this.f750 != -100)
            {
                isEmpty = false;
                values.Add(this.f750);
            }

            if (this.f1000 != -100)
            {
                isEmpty = false;
                values.Add(this.f1000);
            }

            if (this.f1500 != -100)
            {
                isEmpty = false;
                values.Add(this.f1500);
            }

            if (this.f2000 != -100)
            {
                isEmpty = false;
                values.Add(this.f2000);
            }

            if (this.f3000 != -100)
            {
                isEmpty = false;
                values.Add(this.f3000);
            }

            if (this.f4000 != -100)
            {
                isEmpty = false;
                values.Add(this.f4000);
            }

            if (this.f6000 != -100)
            {
                isEmpty = false;
                values.Add(this.f6000);
            }

            if (this.f8000 != -100)
            {
                isEmpty = false;
                values.Add(this.f8000);
            }

            // A curve whose only set values are 0 counts as empty too; f500 at 0 with everything
            // else at -100 returns true. With nothing set, values is empty and Any is false, so
            // the result is also true.
            if (values.Any(x=>x!=0)==false)
            {
                isEmpty = true;
            }
          
            return isEmpty;
        }

        /// <summary>
        /// Checks the same four frequencies that GetAvg averages. It returns an empty string when
        /// all four are set. Otherwise it returns the localized HL_MissingData text, a colon and
        /// each missing frequency followed by a space; with 1000 and 4000 missing, the tail reads
        /// "1000 4000 ".
        /// </summary>
        public string CheckRequired()
        {
            string result = string.Empty;

            if (this.f500 == -100)
            {
                result += "500 ";
            }

            if (this.f1000 == -100)
            {
                result += "1000 ";
            }

            if (f2000 == -100)
            {
                result += "2000 ";
            }

            if (f4000 == -100)
            {
                result += "4000 ";
            }

            if (!string.IsNullOrEmpty(result))
            {
                result = LanguageManager.Instance["HL_MissingData"] + ":" + result;
            }

            return result;
        }

        /// <summary>
        /// 原始程序
        /// </summary>
        /// <returns></returns>
        public LibIAP.HL ConvertToLibHL()
        {
            // Every negative level, -100 included, is clamped to 0 before reaching LibIAP.HL, so a
            // real negative threshold such as -10 also becomes 0. The order runs from f125 to
            // f8000.
            LibIAP.HL hl  = new LibIAP.HL(
                        new int[] {
                        this.f125<0?0 : this.f125,
                        this.f250<0?0 : this.f250,
                        this.f500<0?0 : this.f500,
                        this.f750<0?0 : this.f750,
                        this.f1000<0?0 : this.f1000,
                        this.f1500<0?0 : this.f1500,
                        this.f2000<0?0 : this.f2000,
                        this.f3000<0?0 : this.f3000,
                        this.f4000<0?0 : this.f4000,
                        this.f6000<0?0 : this.f6000,
                        this.f8000<0?0 : this.f8000
                        });

            return hl;
        }
    }
}
