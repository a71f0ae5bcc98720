/*
 * Persisted customer record mapped to the CustomerInfo table. It adds personal, contact and
 * hearing-aid history fields to the audit columns inherited from BaseEntity. Two read-only
 * properties format data for display: BirthdayStr turns Birthday into a date string, and SexDesc
 * turns the stored Sex value into a word in the session language.
 */
using Brilatra.Core.Utils;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace Brilatra.Core.Entity
{
    /// <summary>
    /// 客户信息
    /// </summary>
    [Table("CustomerInfo")]
    public class CustomerInfo : BaseEntity
    {
        /// <summary>
        /// 姓名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 性别
        /// </summary>
        public string Sex { get; set; }

        /// <summary>
        /// 生日
        /// </summary>
        public DateTime Birthday { get; set; }

        /// <summary>
        /// Formats as year-month-day with fixed dashes. An unset Birthday is DateTime's default and
        /// prints 0001-01-01.
        /// </summary>
        public string BirthdayStr => Birthday.ToString("yyyy-MM-dd");
        /// <summary>
        /// 国家
        /// </summary>
        public string Country { get; set; }

        /// <summary>
        /// 省份
        /// </summary>
        public string Province { get; set; }

        /// <summary>
        /// 市区
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// 详细地址
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// 联系人信息
        /// </summary>
        public string ContactInfo { get; set; }

        /// <summary>
        /// 联系人邮箱
        /// </summary>
        public string Contact { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        public string PhoneNumber { get; set; }

        /// <summary>
        /// 微信
        /// </summary>
        public string WeiXin { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 顾客照片名称
        /// </summary>
        public string AvatarFileName { get; set; }

        /// <summary>
        /// 当前顾客的检测ID
        /// </summary>
        public string DiagnosisId { get; set; }

        /// <summary>
        /// 配戴历史
        /// </summary>
        public string WearingHistory { get; set; }

        /// <summary>
        /// 品牌历史
        /// </summary>
        public string BrandHistory { get; set; }

        /// <summary>
        /// 性别描述
        /// </summary>
        public string SexDesc
        {
            // Computed on each read from Sex and AppSession.Language and never stored, so it
            // follows a language change on the next read. It raises no change notification of its
            // own.
            get 
            {
                if (string.IsNullOrEmpty(Sex))
                {
                    return "";
                }

                // Membership in AppConstant.MaleList picks the male word. Any other non-empty
                // value, whatever it is, takes the female branch.
                if (AppConstant.MaleList.Contains(Sex))
                {
                    if (AppSession.Language.Equals(AppConstant.Language_zh_CN))
                    {
                        return "男";
                    }
                    else if (AppSession.Language.Equals(AppConstant.Language_en_US))
                    {
                        return "Male";
                    }
                    else if (AppSession.Language.Equals(AppConstant.Language_th_TH))
                    {
                        return "ชาย";
                    }
                }
                else
                {
                    if (AppSession.Language.Equals(AppConstant.Language_zh_CN))
                    {
                        return "女";
                    }
                    else if (AppSession.Language.Equals(AppConstant.Language_en_US))
                    {
                        return "Female";
                    }
                    else if (AppSession.Language.Equals(AppConstant.Language_th_TH))
                    {
                        return "ผู้หญิง";
                    }
                }

                // Reached only when the session language is none of the three handled ones; the
                // raw Sex value is then shown unchanged.
                return Sex;
            }
        }

        /// <summary>
        /// 验配公式
        /// </summary>
        public string Formula { get; set; }
    }
}
