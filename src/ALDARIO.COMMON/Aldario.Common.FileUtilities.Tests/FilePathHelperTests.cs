/*
 * xUnit tests that fix how the path helpers behave: replacing invalid file name characters,
 * building relative paths, naming temp folders, splitting name from extension and shortening long
 * paths. The expected paths use backslashes, so these assertions assume Windows separators.
 */
using System.IO;
using Xunit;

namespace Aldario.Common.FileUtilities.Tests
{
    public class FilePathHelperTests
    {
        [Fact]
        public void GenerateValidFileName_ReplacesInvalidCharsAndTrailingDots()
        {
            // The slash and the null character each become an underscore, and the run of three
            // trailing dots becomes one underscore.
            Assert.Equal("a_b_c_", "a/b\0c...".GenerateValidFileName());
            // The optional argument replaces the default underscore.
            Assert.Equal("a-b", "a/b".GenerateValidFileName("-"));
        }

        [Fact]
        public void GetRelativePath_GoesFromTheReferenceFolder()
        {
            var root = Path.Combine(Path.GetTempPath(), "relative-path-test");
            var reference = Path.Combine(root, "reference");
            Assert.Equal(@"sub\file.txt", FilePathHelper.GetRelativePath(Path.Combine(reference, "sub", "file.txt"), false, reference));
            Assert.Equal(@"..\other\file.txt", FilePathHelper.GetRelativePath(Path.Combine(root, "other", "file.txt"), false, reference));
            // With the flag false the reference folder itself comes out as ..\reference, while
            // true gives ".", so the flag decides whether the path is taken as a folder.
            Assert.Equal(@"..\reference", FilePathHelper.GetRelativePath(reference, false, reference));
            Assert.Equal(".", FilePathHelper.GetRelativePath(reference, true, reference));
        }

        [Fact]
        public void GetUniqueTempFolderPath_GivesAnotherOnceTheFolderExists()
        {
            var first = FilePathHelper.GetUniqueTempFolderPath();
            // The separator is appended because GetTempPath ends with one and GetDirectoryName
            // drops it.
            Assert.Equal(Path.GetTempPath(), Path.GetDirectoryName(first) + Path.DirectorySeparatorChar);
            Assert.StartsWith("tmp_ALDARIO", Path.GetFileName(first));
            Assert.False(Directory.Exists(first));

            // Creating the first folder makes the helper choose another name on the next call; the
            // finally block deletes it again.
            Directory.CreateDirectory(first);
            try
            {
                var second = FilePathHelper.GetUniqueTempFolderPath();
                Assert.NotEqual(first, second);
                Assert.False(Directory.Exists(second));
            }
            finally
            {
                Directory.Delete(first);
            }
        }

        [Fact]
        public void GetFileNameWithoutExtensionAndGetFileExtension_SplitAtTheDot()
        {
            Assert.Equal("Garfield", FilePathHelper.GetFileNameWithoutExtension("Garfield.jpg"));
            Assert.Equal("jpg", FilePathHelper.GetFileExtension("Garfield.jpg"));
            Assert.Equal("Garfield", FilePathHelper.GetFileNameWithoutExtension("Garfield"));
            Assert.Equal("", FilePathHelper.GetFileExtension("Garfield"));
            // Only the last dot splits the name, and a dot in a folder name is not read as an
            // extension.
            Assert.Equal("Garfield.v2", FilePathHelper.GetFileNameWithoutExtension("Garfield.v2.jpg"));
            Assert.Equal("jpg", FilePathHelper.GetFileExtension("Garfield.v2.jpg"));
            Assert.Equal(@"C:\my.folder\Garfield", FilePathHelper.GetFileNameWithoutExtension(@"C:\my.folder\Garfield"));
            Assert.Equal("", FilePathHelper.GetFileExtension(@"C:\my.folder\Garfield"));
        }

        [Fact]
        public void CutPathToCustomLength_KeepsDriveAndLastWholeParts()
        {
            const string path = @"C:\Folder#1\Folder#2\fileName.e";
            // The path is 31 characters; with a limit of 25 or 22 the drive and the last two parts
            // are kept around "...", giving 26 characters even though that is over the limit.
            Assert.Equal(@"C:\...\Folder#2\fileName.e", FilePathHelper.CutPathToCustomLength(path, 25));
            Assert.Equal(@"C:\...\Folder#2\fileName.e", FilePathHelper.CutPathToCustomLength(path, 22));
            Assert.Equal(path, FilePathHelper.CutPathToCustomLength(path, path.Length));
        }
    }
}
