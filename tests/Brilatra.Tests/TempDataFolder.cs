using Brilatra.Core.Utils;
using System;
using System.IO;

namespace Brilatra.Tests
{
    /// <summary>
    /// A new empty folder, made the session's data folder, removed afterwards.
    /// </summary>
    public sealed class TempDataFolder : IDisposable
    {
        public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "brilatra-" + Guid.NewGuid().ToString("N"));

        public TempDataFolder()
        {
            Directory.CreateDirectory(Path);
            AppSession.ApplicationDataPath = Path;
        }

        public void Dispose()
        {
            Directory.Delete(Path, true);
        }
    }
}
