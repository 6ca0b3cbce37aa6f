using System;

namespace BRATAFEN.BL.Common.Extensions
{
    public static class StringExtensions
    {
        /// <summary>True for an absolute file path or file: URI, e.g. "C:\docs\a.pdf" or "file:///tmp/a.pdf".</summary>
        public static bool IsLocalPath(this string value)
        {
            return Uri.TryCreate(value, UriKind.Absolute, out var uri) && uri.IsFile;
        }

        /// <summary>True for an absolute URI that is not a file path, e.g. "https://host/a.pdf".</summary>
        public static bool IsUri(this string value)
        {
            return Uri.TryCreate(value, UriKind.Absolute, out var uri) && !uri.IsFile;
        }
    }
}
