using System.ComponentModel.DataAnnotations.Schema;

namespace Brilatra.Core.Entity
{
    /// <summary>
    /// 登录用户
    /// </summary>
    [Table("User")]
    public class UserInfo : BaseEntity
    {
        /// <summary>
        /// 账号
        /// </summary>
        public string Account { get; set; }

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }
    }
}
