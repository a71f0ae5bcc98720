/*
 * Editable, bindable form of a customer, where each setter stores its backing field and raises a
 * change notification through RaisePropertyChanged. Several getters derive their result instead of
 * echoing the field: Sex is shown as a word in the session language, Age is counted from the
 * birthday, and Avatar falls back to an image path built from AvatarFileName. Age and Birthday are
 * linked in one direction only. Writing Age replaces the birthday, while writing Birthday changes
 * what Age reads without raising a notification for Age.
 */
using Brilatra.Core.Dto;
using Brilatra.Core.Utils;
using System;
using System.IO;
using System.Linq;

namespace Brilatra.Core.Entity
{
    /// <summary>
    /// New instances start with Formula set to NAL_NL2_Tonal. Unlike the other properties, Formula
    /// raises no change notification.
    /// </summary>
    public class CustomerInfoDto:BaseDto
    {
        /// <summary>
        /// 验配公式
        /// </summary>
        public string Formula { get; set; } = "NAL_NL2_Tonal";

        string name;
        /// <summary>
        /// 姓名
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; RaisePropertyChanged(nameof(Name)); }
        }

        string sex;
        /// <summary>
        /// 性别
        /// </summary>
        public string Sex
        {
            // Uses the same mapping as CustomerInfo.SexDesc: empty gives "", a value in
            // AppConstant.MaleList gives the male word for the session language, anything else
            // gives the female word, and an unhandled language returns the stored text. The value
            // read back is that word, not what was stored, while the setter keeps whatever text it
            // is given.
            get 
            {
                if (string.IsNullOrEmpty(sex))
                {
                    return "";
                }

                if (AppConstant.MaleList.Contains(sex))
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

                return sex;
            }
            set { sex = value; RaisePropertyChanged(nameof(Sex)); }
        }

        /// <summary>
        /// Starts at DateTime's default, year 1, which Age treats as no birthday.
        /// </summary>
        DateTime birthday;
        /// <summary>
        /// 生日
        /// </summary>
        public DateTime? Birthday
        {
            get { return birthday; }
            // Clearing the date does not leave it empty: a null value is replaced by today's date,
            // so the getter never returns null.
            set
            {
                if (value.HasValue)
                {
                    birthday = value.Value;
                }
                else
                {
                    birthday = DateTime.Today;
                }

                RaisePropertyChanged(nameof(Birthday));
            }
        }

        string _age;
        /// <summary>
        /// 年龄
        /// </summary>
        public string Age
        {
            get 
            {
                // A birthday that was never set keeps year 1 and reads as an empty age.
                if (!Birthday.HasValue || birthday.Year == 1)
                {
                    _age = "";
                }
                else
                {
                    // Counts calendar years only and ignores month and day. A birthday in December
                    // of ten years ago reads as 10 in January, before that birthday comes round.
                    _age = (DateTime.Now.Year - birthday.Year).ToString();
                }

                return _age;
            }
            set 
            {
                // Text that is not an integer, or an age that leaves no birth year after year 0, is
                // ignored. In that case neither the birthday nor the age changes.
                if (int.TryParse(value, out int age) && age < DateTime.Today.Year)
                {
                    // The getter recomputes _age from the birthday, so this stored text is
                    // overwritten on the next read.
                    _age = value;

                    // Entering 30 sets the birth year to the current year minus 30. Zero gives the
                    // current year, and a negative number such as -5 passes the check and gives a
                    // year five ahead.
                    var birthYear = DateTime.Today.Year - age;

                    // Only the year follows from an age, so month and day are fixed at 15 June.
                    // Going through the Birthday property also raises its notification, so date
                    // fields bound to it update too.
                    Birthday = new DateTime(birthYear, 6, 15);
                    RaisePropertyChanged(nameof(Age));
                }
            }
        }
        /// <summary>
        /// 国家
        /// </summary>
        public string country;
        /// <summary>
        /// Writing the public country field directly bypasses this setter and raises no
        /// notification.
        /// </summary>
        public string Country
        {
            get { return country; }
            set { country = value; RaisePropertyChanged(nameof(Country)); }
        }

        string province;
        /// <summary>
        /// 省份
        /// </summary>
        public string Province
        {
            get { return province; }
            set { province = value; RaisePropertyChanged(nameof(Province)); }
        }

        string city;
        /// <summary>
        /// 市区
        /// </summary>
        public string City
        {
            get { return city; }
            set { city = value; RaisePropertyChanged(nameof(City)); }
        }

        string address;
        /// <summary>
        /// 详细地址
        /// </summary>
        public string Address
        {
            get { return address; }
            set { address = value; RaisePropertyChanged(nameof(Address)); }
        }

        string contactInfo;
        /// <summary>
        /// 联系人信息
        /// </summary>
        public string ContactInfo
        {
            get { return contactInfo; }
            set { contactInfo = value; RaisePropertyChanged(nameof(ContactInfo)); }
        }

        string contact;
        /// <summary>
        /// 联系人邮箱
        /// </summary>
        public string Contact
        {
            get { return contact; }
            set { contact = value; RaisePropertyChanged(nameof(Contact)); }
        }
        string phoneNumber;
        /// <summary>
        /// 手机号
        /// </summary>
        public string PhoneNumber
        {
            get { return phoneNumber; }
            set { phoneNumber = value; RaisePropertyChanged(nameof(PhoneNumber)); }
        }

        string weiXin;
        /// <summary>
        /// 微信
        /// </summary>
        public string WeiXin
        {
            get { return weiXin; }
            set { weiXin = value; RaisePropertyChanged(nameof(WeiXin)); }
        }

        string remark;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return remark; }
            set { remark = value; RaisePropertyChanged(nameof(Remark)); }
        }

        string avatarFileName;
        /// <summary>
        /// 顾客照片名称
        /// </summary>
        public string AvatarFileName
        {
            get { return avatarFileName; }
            set { avatarFileName = value; RaisePropertyChanged(nameof(AvatarFileName)); }
        }

        string avatar;
        /// <summary>
        /// 顾客照片
        /// </summary>
        public string Avatar
        {
            get 
            {
                // An explicit Avatar path wins. Otherwise a path is built under the Images folder
                // of the program's folder.
                if (string.IsNullOrEmpty(avatar))
                {
                    string fileName = "";

                    // Null, empty or whitespace file names fall back to Images\avatar.jpg under
                    // the base directory.
                    if (string.IsNullOrWhiteSpace(avatarFileName))
                    {
                        fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Images\\avatar.jpg");
                    }
                    else
                    {
                        // Path.Combine returns avatarFileName alone when it is a rooted path, so
                        // an absolute file name is used as is. The result is not stored in avatar,
                        // so it follows later AvatarFileName changes, but setting AvatarFileName
                        // raises no notification for Avatar.
                        fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Images", avatarFileName);
                    }

                    return fileName;
                }

                return avatar;
            }

            // Setting null or an empty string makes Avatar return the path built from
            // AvatarFileName again.
            set { avatar = value; RaisePropertyChanged(nameof(Avatar)); }
        }

        string diagnosisId;
        /// <summary>
        /// 当前顾客的检测ID
        /// </summary>
        public string DiagnosisId
        {
            get { return diagnosisId; }
            set { diagnosisId = value; RaisePropertyChanged(nameof(DiagnosisId)); }
        }

        string wearingHistory;
        /// <summary>
        /// 配戴历史
        /// </summary>
        public string WearingHistory
        {
            get { return wearingHistory; }
            set { wearingHistory = value; RaisePropertyChanged(nameof(WearingHistory)); }
        }

        string brandHistory;
        /// <summary>
        /// 品牌历史
        /// </summary>
        public string BrandHistory
        {
            get { return brandHistory; }
            set { brandHistory = value; RaisePropertyChanged(nameof(BrandHistory)); }
        }
    }
}
