/*
 * Turns byte counts into readable sizes such as "1.5 kB". The extension methods widen int and uint
 * to long and pass the value through string.Format with an "fs" format, which routes it to
 * FileSizeFormatProvider.Format. That method picks the largest 1024-based unit the magnitude
 * reaches, divides by it, and applies the precision written after "fs". Other formats and
 * arguments fall back to ordinary formatting.
 */
using System;

namespace Aldario.Common.FileUtilities
{
    public static class FileSizeExtension
    {
        /// <summary>
        /// numberFormat is appended after "fs", so "0.0" builds "{0:fs0.0}". A null value leaves
        /// plain "fs", which uses the default precision.
        /// </summary>
        public static string ToFileSize(this long l, string numberFormat = null)
        {
            return string.Format(new FileSizeFormatProvider(), "{0:fs" + numberFormat + "}", l);
        }
        public static string ToFileSize(this int i, string numberFormat = null)
        {
            return string.Format(new FileSizeFormatProvider(), "{0:fs" + numberFormat + "}", (long)i);
        }
        public static string ToFileSize(this uint value, string numberFormat = null)
        {
            return string.Format(new FileSizeFormatProvider(), "{0:fs" + numberFormat + "}", (long)value);
        }
    }

    public class FileSizeFormatProvider : IFormatProvider, ICustomFormatter
    {
        private const string _fileSizeFormat = "fs";

        /// <summary>
        /// string.Format asks for an ICustomFormatter and gets this instance, so Format runs for
        /// every placeholder in the call.
        /// </summary>
        public object GetFormat(Type formatType)
        {
            if (formatType == typeof(ICustomFormatter))
                return this;
            return null;
        }

        public const decimal OneKiloByte = 1024M;
        public const decimal OneMegaByte = OneKiloByte * 1024M;
        public const decimal OneGigaByte = OneMegaByte * 1024M;
        public const decimal OneTeraByte = OneGigaByte * 1024M;
        public const decimal OnePetaByte = OneTeraByte * 1024M;
        public const decimal OneExaByte = OnePetaByte * 1024M;
        public const decimal OneZetaByte = OneExaByte * 1024M;
        public const decimal OneYottaByte = OneZetaByte * 1024M;

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            // A placeholder with no format, or one not starting with "fs", is formatted normally,
            // so this provider can share a call with other placeholders.
            if (format == null || !format.StartsWith(_fileSizeFormat))
            {
                return defaultFormat(format, arg, formatProvider);
            }

            // Strings are passed through unchanged rather than parsed as numbers by
            // Convert.ToDecimal.
            if (arg is string)
            {
                return defaultFormat(format, arg, formatProvider);
            }

            decimal size;

            try
            {
                size = Convert.ToDecimal(arg);
            }
            catch (InvalidCastException)
            {
                return defaultFormat(format, arg, formatProvider);
            }

            // The sign is split off so the unit is chosen by magnitude, e.g. -2048 becomes "-"
            // plus "2 kB".
            string sign = size < 0 ? "-" : string.Empty;
            size = Math.Abs(size);

            string suffix;
            // Example: 1536 is at least 1024 but below 1048576, so it becomes 1.5 with "kB".
            if (size >= OneYottaByte)
            {
                size /= OneYottaByte;
                suffix = "YB";
            }
            else if (size >= OneZetaByte)
            {
                size /= OneZetaByte;
                suffix = "ZB";
            }
            else if (size >= OneExaByte)
            {
                size /= OneExaByte;
                suffix = "EB";
            }
            else if (size >= OnePetaByte)
            {
                size /= OnePetaByte;
                suffix = "PB";
            }
            else if (size >= OneTeraByte)
            {
                size /= OneTeraByte;
                suffix = "TB";
            }
            else if (size >= OneGigaByte)
            {
                size /= OneGigaByte;
                suffix = "GB";
            }
            else if (size >= OneMegaByte)
            {
                size /= OneMegaByte;
                suffix = "MB";
            }
            else if (size >= OneKiloByte)
            {
                size /= OneKiloByte;
                suffix = "kB";
            }
            else
            {
                suffix = "B";
            }

            // Substring(2) drops "fs", and the rest is a custom numeric format. The default "0.##"
            // drops trailing zeros, so 2 prints as "2".
            var precision = format.Substring(2);
            if (String.IsNullOrEmpty(precision)) precision = "0.##";
            return String.Format("{0}{1:" + precision + "} {2}", sign, size, suffix);
        }

        static private string defaultFormat(string format, object arg, IFormatProvider formatProvider)
        {
            // IFormattable arguments keep the requested format and provider, while other arguments
            // ignore the format.
            var formattableArg = arg as IFormattable;
            if (formattableArg != null)
            {
                return formattableArg.ToString(format, formatProvider);
            }
            return arg.ToString();
        }
    }
}
