/*
 * Short extension helpers for null-or-empty checks, whole-number parsing and environment expansion
 * on strings and sequences.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MasterPackager.Commons
{
    public static class StringExtensions
    {
        public static bool IsEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static bool IsNotEmpty(this string value)
        {
            return !string.IsNullOrEmpty(value);
        }

        public static bool IsNumeric(this string value)
        {
            // Accepts only whole numbers in long range, so "12.5" and "99999999999999999999" both
            // give false.
            return long.TryParse(value, out _);
        }

        public static long ToLong(this string value)
        {
            // Throws on null, on text that is not a whole number, and on overflow.
            return long.Parse(value);
        }

        public static string ExpandEnvVars(this string value)
        {
            return Environment.ExpandEnvironmentVariables(value);
        }

        public static bool IsEmpty<T>(this IEnumerable<T> values)
        {
            // A null sequence counts as empty instead of throwing.
            return values == null || !values.Any();
        }

        public static bool IsNotEmpty<T>(this IEnumerable<T> values)
        {
            return !values.IsEmpty();
        }
    }
}
