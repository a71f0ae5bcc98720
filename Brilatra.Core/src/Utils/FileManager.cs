using System.IO;

namespace Brilatra.Core.Utils
{
    /// <summary>
    /// Paths of the program's own folders under the data folder. Each folder is created when it is
    /// asked for.
    /// </summary>
    public class FileManager
    {
        /// <summary>
        /// 升级包目录
        /// </summary>
        public string GetUpdateDir()
        {
            return CreateDir(Path.Combine(AppSession.ApplicationDataPath, "Update"));
        }

        /// <summary>
        /// 指定版本升级包路径
        /// </summary>
        public string GetUpdateZipPathByVersion(string version)
        {
            return Path.Combine(GetUpdateDir(), version + ".zip");
        }

        /// <summary>
        /// 运行日志目录
        /// </summary>
        public string GetRunLogDir()
        {
            return CreateDir(Path.Combine(AppSession.ApplicationDataPath, "Logs"));
        }

        private static string CreateDir(string path)
        {
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
