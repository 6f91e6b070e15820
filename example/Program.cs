/*
 * Command-line demo that takes a file path, a reference folder and a proposed name, then prints
 * what the file helpers make of them: a valid file name, the relative path, name and extension, a
 * shortened path, the file size and an unused temp folder path.
 */
using System;
using System.IO;
using Aldario.Common.FileUtilities;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // With fewer than three arguments it prints usage and exits with code 1; extra
            // arguments are ignored.
            if (args.Length < 3)
            {
                Console.WriteLine("Usage: Example <file> <reference folder> <proposed file name>");
                return 1;
            }

            var file = args[0];
            var fileName = Path.GetFileName(file);
            var relativePath = FilePathHelper.GetRelativePath(file, false, args[1]);

            Console.WriteLine("Valid file name: {0}", args[2].GenerateValidFileName());
            Console.WriteLine("Relative path: {0}", relativePath);
            Console.WriteLine("Name: {0}, extension: {1}",
                FilePathHelper.GetFileNameWithoutExtension(fileName), FilePathHelper.GetFileExtension(fileName));
            Console.WriteLine("Relative path cut to 20: {0}", FilePathHelper.CutPathToCustomLength(relativePath, 20));
            // FileInfo.Length reads the file on disk, so a missing file throws here after the
            // earlier lines have printed.
            Console.WriteLine("Size: {0}", new FileInfo(file).Length.ToFileSize());
            Console.WriteLine("Unique temp folder: {0}", FilePathHelper.GetUniqueTempFolderPath());
            return 0;
        }
    }
}
