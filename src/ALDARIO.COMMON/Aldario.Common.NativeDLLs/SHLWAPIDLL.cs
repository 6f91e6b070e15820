/*
 * Declares the Windows shlwapi PathRelativePathTo call, which writes the relative path between two
 * paths into a StringBuilder.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Aldario.Common.NativeDLLs
{
    public static class SHLWAPIDLL
    {
        public const int FILE_ATTRIBUTE_DIRECTORY = 0x10;

        [DllImport("shlwapi.dll", CharSet = CharSet.Auto)]
        public static extern bool PathRelativePathTo(StringBuilder pszPath, string pszFrom, int dwAttrFrom, string pszTo, int dwAttrTo);
    }
}
