using Brilatra.Core.Utils;

namespace Brilatra.Core.Entity
{
    /// <summary>
    /// One node of a code tree. ParentId and ParentPath link it to its ancestors, and Sort orders
    /// it among its siblings.
    /// </summary>
    public class ClassCode
    {
        /// <summary>
        /// 分类类型
        /// </summary>
        public string ClassCodeType { get; set; }

        /// <summary>
        /// Json文件 数据结构
        /// </summary>
        public string JsonFile { get; set; }

        /// <summary>
        /// 分类码 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 分类码 编码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 父节点ID
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// 父节点ID路径
        /// </summary>
        public string ParentPath { get; set; }

        /// <summary>
        /// 当前编码排序
        /// </summary>
        public int Sort { get; set; }
    }
}
