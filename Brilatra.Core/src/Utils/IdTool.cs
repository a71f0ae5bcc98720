/*
 * Hands out 64-bit primary keys from one shared generator whose generator id is 0.
 */
using IdGen;

namespace Brilatra.Core.Utils
{
    /// <summary>
    /// 主键生成
    /// </summary>
    public static class IdTool
    {
        private static readonly IdGenerator generator = new IdGenerator(0);

        public static long NewId()
        {
            return generator.CreateId();
        }
    }
}
