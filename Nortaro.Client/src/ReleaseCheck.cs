using System;

namespace Nortaro.Client
{
    public static class ReleaseCheck
    {
        /// <summary>
        /// Compares a licensed release with a software release, part by dot-separated part, numbers
        /// as numbers. Only as many parts as the licensed release has are compared, so "3" covers
        /// "3.2.1". Below zero: the licensed release is older; zero or more: it covers the release.
        /// </summary>
        public static int Compare(string licensedRelease, string release)
        {
            var licensedParts = licensedRelease.Split('.');
            var parts = (release ?? string.Empty).Split('.');
            for (var i = 0; i < licensedParts.Length; i++)
            {
                var part = i < parts.Length ? parts[i].Trim() : "0";
                var licensedPart = licensedParts[i].Trim();
                var result = int.TryParse(licensedPart, out var licensedNumber) && int.TryParse(part, out var number)
                    ? licensedNumber.CompareTo(number)
                    : string.Compare(licensedPart, part, StringComparison.OrdinalIgnoreCase);
                if (result != 0)
                {
                    return result;
                }
            }

            return 0;
        }
    }
}
