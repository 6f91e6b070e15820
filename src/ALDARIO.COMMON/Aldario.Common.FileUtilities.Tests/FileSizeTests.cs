/*
 * Tests for the ToFileSize extension on long, int and uint and for FileSizeFormatProvider,
 * including custom number formats and fallback to normal formatting.
 */
using System.Globalization;
using Xunit;

namespace Aldario.Common.FileUtilities.Tests
{
    public class FileSizeTests
    {
        public FileSizeTests()
        {
            // Invariant culture fixes the decimal point and thousands separator, so the expected
            // strings match on any machine.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void ToFileSize_FormatsWithUnitSignAndNumberFormat()
        {
            // 1536 / 1024 = 1.5, shown in kB.
            Assert.Equal("1.5 kB", 1536L.ToFileSize());
            Assert.Equal("-1.5 kB", (-1536).ToFileSize());
            Assert.Equal("3 MB", (3u * 1024 * 1024).ToFileSize());
            Assert.Equal("1.50 kB", 1536L.ToFileSize("0.00"));
        }

        [Fact]
        public void FileSizeFormatProvider_FallsBackToDefaultFormatting()
        {
            var provider = new FileSizeFormatProvider();
            Assert.Equal("1.5 kB", string.Format(provider, "{0:fs}", 1536));
            Assert.Equal("1,536", string.Format(provider, "{0:N0}", 1536));
            // A string argument is not treated as a size and prints unchanged.
            Assert.Equal("1536", string.Format(provider, "{0:fs}", "1536"));
        }
    }
}
