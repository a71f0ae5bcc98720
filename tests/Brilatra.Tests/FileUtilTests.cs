/*
 * Exercises FileUtil's file and folder helpers inside a TempDataFolder, which points the session's
 * data path at a fresh temporary folder. The tests cover binary history files named from a side
 * and a model, copies under new names, recursive copy, move and delete (including read-only files
 * and failure cases), and copies into folders that do not exist yet.
 */
using Brilatra.Core.Utils;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Brilatra.Tests
{
    public class FileUtilTests
    {
        [Fact]
        public void WriteBinFile_names_the_file_by_side_and_model()
        {
            using var data = new TempDataFolder();

            // The side is shortened to its first letter. The model name has its slash and space
            // turned into hyphens, and twelve digits follow before ".bin".
            string name = FileUtil.WriteBinFile(new byte[] { 1, 2, 3 }, "RIGHT", "A/B 1");

            Assert.Matches(new Regex(@"^H_R_A-B-1_\d{12}\.bin$"), name);
            // The file is written under the session data folder in Resources\his, and its bytes
            // match the input.
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(data.Path, "Resources\\his", name)));
            Assert.StartsWith("H_L_", FileUtil.WriteBinFile(new byte[] { 1 }, "left", "M"));
            // An empty payload or a null side writes nothing and returns an empty name.
            Assert.Equal("", FileUtil.WriteBinFile(new byte[0], "right", "M"));
            Assert.Equal("", FileUtil.WriteBinFile(new byte[] { 1 }, null, "M"));
        }

        [Fact]
        public void CopyToFile_copies_under_a_new_name_keeping_the_extension()
        {
            using var data = new TempDataFolder();
            string source = Path.Combine(data.Path, "report.txt");
            File.WriteAllText(source, "text");
            string target = Path.Combine(data.Path, "out");

            // The "out" target folder does not exist beforehand, so CopyToFile must create it. The
            // new base name keeps the source's ".txt" extension.
            Assert.Equal("copy.txt", FileUtil.CopyToFile(source, target, "copy"));
            Assert.Equal("text", File.ReadAllText(Path.Combine(target, "copy.txt")));
            // Without a new name, the source file name is kept.
            Assert.Equal("report.txt", FileUtil.CopyToFile(source, target));
            Assert.True(File.Exists(Path.Combine(target, "report.txt")));
        }

        [Fact]
        public void Folders_are_copied_moved_and_deleted_with_their_subfolders()
        {
            using var data = new TempDataFolder();
            string source = Path.Combine(data.Path, "a");
            Directory.CreateDirectory(Path.Combine(source, "sub"));
            File.WriteAllText(Path.Combine(source, "sub", "f.txt"), "x");
            // The read-only flag shows that copy and move still succeed when a file in a subfolder
            // is read-only.
            File.SetAttributes(Path.Combine(source, "sub", "f.txt"), FileAttributes.ReadOnly);

            FileUtil.CopyFolder(source, Path.Combine(data.Path, "b"));
            Assert.Equal("x", File.ReadAllText(Path.Combine(data.Path, "b", "sub", "f.txt")));
            Assert.True(Directory.Exists(source));

            // Moving removes the source tree after its contents reach the target.
            FileUtil.MoveFolder(source, Path.Combine(data.Path, "c"));
            Assert.Equal("x", File.ReadAllText(Path.Combine(data.Path, "c", "sub", "f.txt")));
            Assert.False(Directory.Exists(source));

            // A file that can't be copied or moved ends the call with an error, and its source stays.
            Directory.CreateDirectory(Path.Combine(source, "sub"));
            File.WriteAllText(Path.Combine(source, "sub", "f.txt"), "y");
            // The target "c" already holds sub/f.txt from the earlier move, so the file move fails
            // with an IOException.
            Assert.ThrowsAny<IOException>(() => FileUtil.MoveFolder(source, Path.Combine(data.Path, "c")));
            // A directory named f.txt at the target makes the file copy fail with
            // UnauthorizedAccessException instead of overwriting.
            Directory.CreateDirectory(Path.Combine(data.Path, "d", "sub", "f.txt"));
            Assert.Throws<System.UnauthorizedAccessException>(() => FileUtil.CopyFolder(source, Path.Combine(data.Path, "d")));
            // After both failures the source file still holds its new contents.
            Assert.Equal("y", File.ReadAllText(Path.Combine(source, "sub", "f.txt")));

            // Deletion removes the whole tree, including the file that was moved there from a
            // read-only source.
            FileUtil.DeleteDirectory(Path.Combine(data.Path, "c"));
            Assert.False(Directory.Exists(Path.Combine(data.Path, "c")));
        }

        [Fact]
        public void CopyFile_refuses_a_missing_source_and_creates_the_target_folder()
        {
            using var data = new TempDataFolder();
            string source = Path.Combine(data.Path, "s.bin");

            // A missing source raises FileNotFoundException rather than creating an empty target.
            Assert.Throws<FileNotFoundException>(() => FileUtil.CopyFile(source, Path.Combine(data.Path, "t.bin")));

            File.WriteAllText(source, "1");
            // The "new" folder does not exist yet, so CopyFile creates the parent directory of the
            // target path.
            FileUtil.CopyFile(source, Path.Combine(data.Path, "new", "t.bin"));
            Assert.Equal("1", File.ReadAllText(Path.Combine(data.Path, "new", "t.bin")));
        }
    }
}
