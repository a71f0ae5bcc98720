using Prism.Mvvm;
using System;

namespace Brilatra.Core.Entity
{
    /// <summary>
    /// Shared audit columns for the stored entities. IsDeleted marks a row as deleted without
    /// removing it.
    /// </summary>
    public class BaseEntity : BindableBase
    {
        public string Id { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateDate { get; set; }

        /// <summary>
        /// 创建人ID
        /// </summary>
        public string CreateUserId { get; set; }

        /// <summary>
        /// 创建人姓名
        /// </summary>
        public string CreateUserName { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateDate { get; set; }

        /// <summary>
        /// 更新人用户ID
        /// </summary>
        public string UpdateUserId { get; set; }

        /// <summary>
        /// 更新人姓名
        /// </summary>
        public string UpdateUserName { get; set; }


        /// <summary>
        /// 是否删除
        /// </summary>
        public bool IsDeleted { get; set; }
    }
}
