using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Aldario.Common.FileUtilities
{
    public static class FilePathHelper
    {
        public static string GenerateValidFileName(this string proposedFileName, string replacementText = "_")
        {
            // Replaces each run of invalid file-name characters with a single replacementText, and
            // also a run that ends in trailing dots at the end of the name, since Windows rejects
            // names ending in a dot. Example: "a<>b." becomes "a_b_".
            string strRegex = string.Format(@"([{0}]*\.+$)|([{0}]+)", Regex.Escape(new string(System.IO.Path.GetInvalidFileNameChars())));

            return Regex.Replace(proposedFileName, strRegex, replacementText);
        }

        // The result string will not have an absolute path. The path will have the following build: 
        // the reference as "base" and plus the relative path
        // Example: "ProgramData\app\cache" relative to "c:\Users\Public\Document" will be "..\..\ProgramData\app\cache"
        public static string GetRelativePath(string absolutePath, bool absolutePathIsDirectory, string referenceDirectoryPath)
        {
            // Relative inputs resolve against the current directory before the two paths are
            // compared.
            absolutePath = System.IO.Path.GetFullPath(absolutePath); //get full path
            referenceDirectoryPath = System.IO.Path.GetFullPath(referenceDirectoryPath); //get full path

            // 260 is MAX_PATH, the buffer size PathRelativePathTo requires.
            var sb = new StringBuilder(260);
            // The reference is always treated as a directory; only the target's kind comes from
            // absolutePathIsDirectory.
            if (NativeDLLs.SHLWAPIDLL.PathRelativePathTo(sb,
                referenceDirectoryPath,
              Common.NativeDLLs.SHLWAPIDLL.FILE_ATTRIBUTE_DIRECTORY,
                absolutePath,
               absolutePathIsDirectory ? Common.NativeDLLs.SHLWAPIDLL.FILE_ATTRIBUTE_DIRECTORY : 0))
            {
                var path = sb.ToString();
                // A target inside the reference comes back as ".\sub\file"; the prefix is cut to
                // give "sub\file".
                if (path.StartsWith(@".\"))
                    path = path.Substring(2, path.Length - 2);
                return path;
            }
            else
            {
                // The call fails when no relative path exists, as between two different drives.
                throw new System.IO.IOException(string.Format("The absolute path ({0}) and the reference path ({1}) do not have the same base",
                    absolutePath, referenceDirectoryPath));
            }
        }

        /// <summary>
        /// Return a unique temporary folder path.
        /// </summary>
        /// <returns>Unique Temp Folder Path</returns>
        public static string GetUniqueTempFolderPath()
        {
            // Path of Current User temp folder
            string tempPath = System.IO.Path.GetTempPath();

            // Specific temp folder name.
            tempPath = System.IO.Path.Combine(tempPath, "tmp_ALDARIO");

            // Probes tmp_ALDARIO0, tmp_ALDARIO1, ... and returns the first name with no existing
            // directory; nothing is created here.
            int i = 0;
            string pathWithId = tempPath + i;
            while (new System.IO.DirectoryInfo(pathWithId).Exists)
            {
                i++;
                pathWithId = tempPath + i;
            }

            return pathWithId;
        }

        /// <summary>
        /// get the file name without extension. i.e. Garfield.jpg -> Garfield
        /// 
        /// </summary>
        public static string GetFileNameWithoutExtension(string fileName)
        {
            // Only a dot after the last '\' or '/' marks an extension, so "dir.v2\file" is
            // returned whole. The directory part is kept: "C:\a\Garfield.jpg" gives
            // "C:\a\Garfield", and ".hidden" gives an empty string.
            var dotIndex = fileName.LastIndexOf(".", System.StringComparison.Ordinal);
            var endIndex = dotIndex > fileName.LastIndexOfAny(new[] { '\\', '/' }) ? dotIndex : fileName.Length;
            return fileName.Substring(0, endIndex);
        }

        /// <summary>
        /// get the file extension without the dot i.e. Garfield.jpg -> jpg
        /// </summary>
        public static string GetFileExtension(string fileName)
        {
            // Same dot rule as above; no extension or a trailing dot yields an empty string, and
            // "a.tar.gz" gives "gz".
            var dotIndex = fileName.LastIndexOf(".", System.StringComparison.Ordinal);
            var startIndex = dotIndex > fileName.LastIndexOfAny(new[] { '\\', '/' }) ? dotIndex + 1 : fileName.Length;
            return fileName.Substring(startIndex, fileName.Length - startIndex);
        }

        /// <summary>
        /// cut the path into max character length. C:\Folder#1\Folder#2\fileName.e -> C:\...\Folder#2\fileName.e
        /// </summary>
        public static string CutPathToCustomLength(string path, int length)
        {
            if (path.Length > length)
            {
                // Keeps the first three characters, meant as a drive root such as "C:\", plus the
                // last length-3 characters; length must be at least 3 or Substring throws.
                var beginn = path.Substring(0, 3);
                var end = path.Substring(path.Length - length + 3, length - 3);
                var charBeforeEnd = path[path.Length - length + 3 - 1];
                // The tail already starts at a folder boundary, so it is kept whole.
                if (charBeforeEnd.Equals('\\'))
                {
                    beginn = beginn + @"...\" + end;
                    return beginn;
                }
                var endAfterSeparator = string.Empty;
                bool separatorFound = false;
                // Drops the partial folder name at the start of the tail. Example:
                // "C:\Folder1\Folder2\file.e" at length 15 has tail "lder2\file.e" and returns
                // "C:\...\file.e". A tail with no '\' leaves only "C:\...\".
                for (int i = 0; i < end.Length; i++)
                {
                    if (separatorFound == true)
                    {
                        endAfterSeparator = endAfterSeparator + end[i];
                    }
                    else
                    {
                        if (end[i].ToString().Equals(@"\"))
                        {
                            separatorFound = true;

                        }
                    }
                }
                beginn = beginn + @"...\" + endAfterSeparator;

                return beginn;
            }
            return path;
        }
    }
}
