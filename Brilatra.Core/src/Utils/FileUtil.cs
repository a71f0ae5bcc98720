/*
 * Static file and folder helpers: saving a byte array as a timestamped .bin file under the
 * application data folder, copying or moving single files and whole folder trees, listing files by
 * extension and deleting a folder tree. The tree operations handle a folder's own files first and
 * then call themselves once for each subfolder. Several helpers clear the read-only flag through
 * RemoveReadOnlyAttribute so later overwrites and deletes are not refused. Failure handling
 * differs from method to method: the byte writer turns any error into an empty name, the
 * jpg/txt/pdf mover shows message boxes, and the folder copy and move log to the console and
 * rethrow.
 */
using Newtonsoft.Json;
using NLog;
using NLog.Targets;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace Brilatra.Core.Utils
{
    public static class FileUtil
    {
        /// <summary>
        /// 将字节写到文件
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string WriteBinFile(byte[] bytes, string dutSide, string model)
        {
            // The empty string is the result both for missing input and for any failure, so an
            // empty return means no file was written.
            var binFileName = string.Empty;

            try
            {
                // Null or empty byte arrays write no file.
                if (bytes == null || bytes.Length == 0)
                {
                    return binFileName;
                }

                binFileName = "H_";
                // Any side other than "right" (case-insensitive) gets the L_ marker, including
                // unexpected values. A null dutSide throws here and is caught below, giving an
                // empty result.
                if (dutSide.ToLower().Equals("right"))
                {
                    binFileName = binFileName + "R_";
                }
                else
                {
                    binFileName = binFileName + "L_";
                }
                // Slashes and spaces in the model become dashes. For example, side "Right" and
                // model "X 1/2" give H_R_X-1-2_ followed by the twelve-digit yyMMddHHmmss stamp
                // and .bin. Two calls for the same side and model within one second produce the
                // same name.
                binFileName = binFileName + model.Replace("/", "-").Replace(" ", "-") + "_" + DateTime.Now.ToString("yyMMddHHmmss") + ".bin";


                // Files go under Resources\his inside AppSession.ApplicationDataPath, and that
                // folder is created on first use.
                string fileDirPath = Path.Combine(AppSession.ApplicationDataPath, "Resources\\his");
                if (!Directory.Exists(fileDirPath))
                {
                    Directory.CreateDirectory(fileDirPath);
                }
                // From here fileDirPath holds the full file path, but only the bare name is
                // returned.
                fileDirPath = Path.Combine(fileDirPath, binFileName);

                using FileStream fs = new FileStream(fileDirPath, FileMode.Create);
                // The stream was opened with FileMode.Create, so an existing file of the same name
                // is replaced.
                fs.Write(bytes, 0, bytes.Length);
                fs.Close();

                return binFileName;
            }
            catch (Exception ex)
            {
                // Any I/O or path error, and a null model, end here as an empty string, and the
                // exception is discarded.
                return string.Empty;
            }
        }

        /// <summary>
        /// 将文件复制到指定文件夹下
        /// </summary>
        /// <param name="sourceName">文件名称(完整路径)</param>
        /// <param name="folderPath">文件夹路径</param>
        /// <param name="newFileNameWithoutExtension">新文件名称(不包含扩展名)</param>
        public static string CopyToFile(string sourceName, string folderPath, string newFileNameWithoutExtension = null)
        {
            // The destination folder is created first, even when the source file turns out not to
            // exist.
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            string fileName = Path.GetFileName(sourceName);
            string fileExtention = Path.GetExtension(sourceName);
            // By default the copy keeps the source file name.
            string newFileName = Path.Combine(folderPath, fileName);

            var copiedFileName = fileName;

            //检测是否需要更改文件名称
            if (!string.IsNullOrWhiteSpace(newFileNameWithoutExtension))
            {
                // The new name keeps the source extension.
                copiedFileName = newFileNameWithoutExtension + fileExtention;
                // For example, source a.txt with the new name run1 is copied to
                // folderPath\run1.txt.
                newFileName = Path.Combine(folderPath, copiedFileName);
            }

            FileInfo oldFile = new(sourceName);
            // A missing source is skipped without an error, yet the name is still returned, so the
            // return value does not prove that a file was copied.
            if (oldFile.Exists)
            {
                // Passing true overwrites an existing destination file.
                oldFile.CopyTo(newFileName, true);
            }

            return copiedFileName;
        }

        /// <summary>
        /// 移动文件
        /// </summary>
        /// <param name="Frompath"></param>
        /// <param name="directoryPath"></param>
        public static void MoveFile(string Frompath, string directoryPath)
        {
            try
            {
                // Only .jpg, .txt and .pdf files directly inside Frompath are handled. Subfolders
                // and other file types stay where they are.
                string[] imgAry = Directory.GetFiles(Frompath, "*.jpg");
                string[] txtAry = Directory.GetFiles(Frompath, "*.txt");
                string[] pdfAry = Directory.GetFiles(Frompath, "*.pdf");

                foreach (var item in imgAry)
                {
                    // Cuts off Frompath plus one separator to get the bare name. For example,
                    // Frompath dir and item dir\a.jpg give a.jpg.
                    string fileName = item.Substring(Frompath.Length + 1);
                    // Images overwrite existing destination files. A failure here has no inner
                    // handler: only a DirectoryNotFoundException is caught by the outer handler,
                    // and any other exception reaches the caller.
                    File.Copy(Path.Combine(Frompath, fileName), Path.Combine(directoryPath, fileName), true);
                }

                foreach (var item in txtAry)
                {
                    string fileName = item.Substring(Frompath.Length + 1);
                    try
                    {
                        // Text and PDF copies do not overwrite, so an existing file of the same
                        // name raises an IOException, which is handled below.
                        File.Copy(Path.Combine(Frompath, fileName), Path.Combine(directoryPath, fileName));
                    }
                    catch (IOException ex)
                    {
                        // A failed text copy is shown to the user and stops the method before any
                        // deletion, as a failed PDF copy does, so every source file is kept.
                        MessageBox.Show(ex.Message);
                        return;
                    }
                }

                foreach (var item in pdfAry)
                {
                    string fileName = item.Substring(Frompath.Length + 1);
                    try
                    {
                        File.Copy(Path.Combine(Frompath, fileName), Path.Combine(directoryPath, fileName));
                    }
                    catch (IOException ex)
                    {
                        MessageBox.Show(ex.Message);
                        return;
                    }
                }

                // Sources are removed only here, after all three copy loops have finished. This
                // turns the copy-then-delete sequence into a move.
                foreach (string txt in txtAry)
                {
                    File.Delete(txt);
                }
                foreach (string img in imgAry)
                {
                    File.Delete(img);
                }
                foreach (string pdf in pdfAry)
                {
                    File.Delete(pdf);
                }
            }
            catch (DirectoryNotFoundException ex)
            {
                // A missing source folder, or a missing destination met while copying images, is
                // shown in a message box instead of being thrown.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 查找某一类型的文件
        /// </summary>
        /// <param name="folderPath">文件夹路径</param>
        /// <param name="fileExtension">文件后缀， 例如：.json</param>
        /// <param name="searchOption">是否搜索子文件夹</param>
        /// <returns>符合条件的文件路径集合</returns>
        public static string[] FindPathByExtension(string folderPath, string fileExtension, 
            SearchOption searchOption = SearchOption.TopDirectoryOnly)
        {
            // The extension is appended to a wildcard, so ".json" becomes "*.json". Passing "json"
            // without the dot also matches names that merely end in json.
            return Directory.GetFiles(folderPath, $"*{fileExtension}", searchOption);
        }

        /// <summary>
        /// 复制文件到指定目录
        /// </summary>
        /// <param name="sourceFilePath"></param>
        /// <param name="destinationFilePath"></param>
        /// <exception cref="FileNotFoundException"></exception>
        public static void CopyFile(string sourceFilePath, string destinationFilePath)
        {
            // Fails early, before any folder is created.
            if (!File.Exists(sourceFilePath))
            {
                throw new FileNotFoundException("源文件不存在", sourceFilePath);
            }

            // Clearing the flag changes the source file's attributes on disk, not just for this
            // copy. The destination's flag is cleared after the copy, so the copied file ends up
            // writable.
            RemoveReadOnlyAttribute(sourceFilePath);

            // Missing destination folders are created, including nested ones.
            string destinationDirectory = Path.GetDirectoryName(destinationFilePath);
            if (!Directory.Exists(destinationDirectory))
            {
                Directory.CreateDirectory(destinationDirectory);
            }

            // Passing true overwrites an existing destination file.
            File.Copy(sourceFilePath, destinationFilePath, true);

            RemoveReadOnlyAttribute(destinationFilePath);
        }

        /// <summary>
        /// 移动文件到指定目录
        /// </summary>
        /// <param name="sourceFilePath"></param>
        /// <param name="destinationFilePath"></param>
        /// <exception cref="FileNotFoundException"></exception>
        public static void MoveFileOld(string sourceFilePath, string destinationFilePath)
        {
            if (!File.Exists(sourceFilePath))
            {
                throw new FileNotFoundException("源文件不存在", sourceFilePath);
            }

            RemoveReadOnlyAttribute(sourceFilePath);

            string destinationDirectory = Path.GetDirectoryName(destinationFilePath);
            if (!Directory.Exists(destinationDirectory))
            {
                Directory.CreateDirectory(destinationDirectory);
            }

            // File.Move does not overwrite, so an existing destination file makes this throw. By
            // then the source has already had its read-only flag cleared.
            File.Move(sourceFilePath, destinationFilePath);

            RemoveReadOnlyAttribute(destinationFilePath);
        }

        /// <summary>
        /// 复制文件夹到指定目录
        /// </summary>
        /// <param name="sourceFolderPath"></param>
        /// <param name="destinationFolderPath"></param>
        public static void CopyFolder(string sourceFolderPath, string destinationFolderPath)
        {
            // 检查源文件夹是否存在
            if (!Directory.Exists(sourceFolderPath))
            {
                // A missing source is only logged to the console, and the method returns without
                // throwing.
                Console.WriteLine($"源文件夹 {sourceFolderPath} 不存在。");
                return;
            }

            // 检查目标文件夹是否存在，如果不存在则创建
            if (!Directory.Exists(destinationFolderPath))
            {
                Directory.CreateDirectory(destinationFolderPath);
            }

            // The first failure stops the rest of this level and is passed on to the caller. A
            // partial copy can be left behind.
            try
            {
                // 复制文件
                foreach (var filePath in Directory.GetFiles(sourceFolderPath))
                {
                    string fileName = Path.GetFileName(filePath);
                    string destinationFilePath = Path.Combine(destinationFolderPath, fileName);

                    // 移除只读属性
                    RemoveReadOnlyAttribute(filePath);

                    // 复制文件
                    File.Copy(filePath, destinationFilePath, true);

                    // 移除只读属性
                    RemoveReadOnlyAttribute(destinationFilePath);
                }

                // 递归复制子文件夹
                foreach (var subfolderPath in Directory.GetDirectories(sourceFolderPath))
                {
                    string subfolderName = Path.GetFileName(subfolderPath);
                    string destinationSubfolderPath = Path.Combine(destinationFolderPath, subfolderName);

                    // Each subfolder is copied into a folder of the same name under the
                    // destination.
                    CopyFolder(subfolderPath, destinationSubfolderPath);
                }

                // Each recursion level prints its own success line.
                Console.WriteLine("文件已成功复制。");
            }
            catch (Exception ex)
            {
                Console.WriteLine("发生错误: " + ex.Message);
                throw;
            }
        }
        /// <summary>
        /// 移动文件夹到指定目录
        /// </summary>
        /// <param name="sourceFolderPath"></param>
        /// <param name="destinationFolderPath"></param>
        public static void MoveFolder(string sourceFolderPath, string destinationFolderPath)
        {
            // 检查源文件夹是否存在
            if (!Directory.Exists(sourceFolderPath))
            {
                Console.WriteLine($"源文件夹 {sourceFolderPath} 不存在。");
                return;
            }

            // 检查目标文件夹是否存在，如果不存在则创建
            if (!Directory.Exists(destinationFolderPath))
            {
                Directory.CreateDirectory(destinationFolderPath);
            }

            try
            {
                // 移动文件
                foreach (var filePath in Directory.GetFiles(sourceFolderPath))
                {
                    string fileName = Path.GetFileName(filePath);
                    string destinationFilePath = Path.Combine(destinationFolderPath, fileName);

                    // 移除只读属性
                    RemoveReadOnlyAttribute(filePath);

                    // 移动文件
                    File.Move(filePath, destinationFilePath);

                    // 移除只读属性
                    RemoveReadOnlyAttribute(destinationFilePath);
                }

                // 递归移动子文件夹
                foreach (var subfolderPath in Directory.GetDirectories(sourceFolderPath))
                {
                    string subfolderName = Path.GetFileName(subfolderPath);
                    string destinationSubfolderPath = Path.Combine(destinationFolderPath, subfolderName);

                    // Subfolders are moved depth-first, so by the time of the emptiness check
                    // below their contents have already left the source.
                    MoveFolder(subfolderPath, destinationSubfolderPath);
                }

                // 删除源文件夹
                if (Directory.GetFiles(sourceFolderPath).Length == 0 && Directory.GetDirectories(sourceFolderPath).Length == 0)
                {
                    // The non-recursive Directory.Delete is reached only when the folder is
                    // already empty, so a folder that still holds anything stays in place.
                    Directory.Delete(sourceFolderPath);
                }

                Console.WriteLine("文件已成功移动。");
            }
            catch (Exception ex)
            {
                // The first failure, such as a file of the same name in the destination, stops the
                // move and is passed on to the caller.
                Console.WriteLine("发生错误: " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// 删除文件夹
        /// </summary>
        /// <param name="directoryPath"></param>
        public static void DeleteDirectory(string directoryPath)
        {
            // 获取目录中的所有文件和子目录
            string[] files = Directory.GetFiles(directoryPath);
            // Nothing is caught here. A missing folder or a locked file throws to the caller,
            // possibly after part of the tree has already been deleted.
            string[] subdirectories = Directory.GetDirectories(directoryPath);

            // 移除文件的只读属性并删除文件
            foreach (string file in files)
            {
                // File.Delete refuses read-only files, so the flag is cleared first.
                RemoveReadOnlyAttribute(file);
                File.Delete(file);
            }

            // 递归删除子目录及其内容
            foreach (string subdirectory in subdirectories)
            {
                // Subfolders are emptied recursively first, because Directory.Delete without the
                // recursive flag removes only an empty folder.
                DeleteDirectory(subdirectory);
            }

            // 删除目标目录
            Directory.Delete(directoryPath);
        }

        /// <summary>
        /// Clears only the read-only bit and keeps every other attribute. Files that are not
        /// read-only are left untouched. File.GetAttributes throws for a missing path.
        /// </summary>
        private static void RemoveReadOnlyAttribute(string filePath)
        {
            FileAttributes fileAttributes = File.GetAttributes(filePath);
            if ((fileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                // For example, ReadOnly|Archive becomes Archive.
                fileAttributes &= ~FileAttributes.ReadOnly;
                File.SetAttributes(filePath, fileAttributes);
            }
        }
    }
}
