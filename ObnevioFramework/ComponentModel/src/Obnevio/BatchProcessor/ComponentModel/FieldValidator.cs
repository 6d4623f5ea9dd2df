/*
 * Checks the values entered for one field against its FieldProperties and appends one
 * FieldValidationError per refused value to the caller's list. ValidateField applies the required
 * rule to the whole array. It then passes each non-empty string to Check, which tries length, then
 * type or list membership, then the pattern. Check returns the first failing message, or null.
 * TrueForAllEmpty serves the required rule.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Obnevio.BatchProcessor.ComponentModel.Design;
using Obnevio.ComponentModel;

namespace Obnevio.BatchProcessor.ComponentModel
{
    /// <summary>
    /// Checks field values against the field's definition: required, length, type, list values
    /// and pattern. Each refused value adds one error with its index.
    /// </summary>
    internal class FieldValidator : IFieldValidator
    {
        /// <summary>
        /// errors is appended to, never cleared, so one list can gather several fields. The result
        /// is true only if this call added none, and a null value counts as no values.
        /// </summary>
        public bool ValidateField(FieldProperties field, object[] value, List<FieldValidationError> errors, Dictionary<int, IReadOnlyList<string>> listValues = null)
        {
            int before = errors.Count;
            object[] values = value ?? new object[0];
            // A required field with no values, or only null and empty strings such as { null, ""
            // }, gets one error at index 0. A whitespace string counts as filled.
            if (field.IsRequired && (values.Length == 0 || values.TrueForAllEmpty()))
                errors.Add(new FieldValidationError(field.Name, 0, string.Format(Properties.Resources.FieldRequired, field.Name)));
            for (int i = 0; i < values.Length; i++)
            {
                // Non-string values and empty strings are not checked.
                string text = values[i] as string;
                if (string.IsNullOrEmpty(text))
                    continue;
                string message = Check(field, text, listValues);
                if (message != null)
                    errors.Add(new FieldValidationError(field.Name, i, message));
            }
            return errors.Count == before;
        }

        private static string Check(FieldProperties field, string text, Dictionary<int, IReadOnlyList<string>> listValues)
        {
            // A Size of 0 or less means no limit; with a Size of 5, "abcdef" (6 characters) is
            // refused.
            if (field.Size > 0 && text.Length > field.Size)
                return string.Format(Properties.Resources.FieldTooLong, field.Name, field.Size);
            bool valid = true;
            DateTime date;
            switch (field.Type)
            {
                case FieldType.Integer:
                    int i;
                    // NumberStyles.Integer allows a sign and surrounding spaces but no group
                    // separators, so "1,000" fails. The Numeric case uses NumberStyles.Number,
                    // which accepts "1,000.5" in a culture with those separators. Field types
                    // without a case pass this check.
                    valid = int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out i);
                    break;
                case FieldType.LongInteger:
                    long l;
                    valid = long.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out l);
                    break;
                case FieldType.Numeric:
                    decimal d;
                    valid = decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out d);
                    break;
                case FieldType.Date:
                case FieldType.Time:
                case FieldType.DateTime:
                    valid = DateTimeUtility.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date);
                    break;
                case FieldType.List:
                    IReadOnlyList<string> choices;
                    // When listValues has a list for field.Id, the value must match an entry,
                    // ignoring case. Otherwise field.ContainsValue decides.
                    valid = listValues != null && listValues.TryGetValue(field.Id, out choices)
                        ? new List<string>(choices).Exists(c => string.Equals(c, text, StringComparison.OrdinalIgnoreCase))
                        : field.ContainsValue(text);
                    break;
            }
            if (!valid)
                return string.Format(Properties.Resources.FieldWrongType, field.Name, text);
            // The pattern is wrapped as ^(?:...)$ so it must match the whole value. The group
            // keeps alternation inside the anchors: pattern "a|b" refuses "ax".
            if (!string.IsNullOrEmpty(field.Regex) && !Regex.IsMatch(text, "^(?:" + field.Regex + ")$"))
                return string.IsNullOrEmpty(field.RegexError) ? string.Format(Properties.Resources.FieldWrongType, field.Name, text) : field.RegexError;
            return null;
        }
    }

    internal static class ValueArray
    {
        public static bool TrueForAllEmpty(this object[] values)
        {
            // Returns true for an empty array too. Only null and zero-length strings count as
            // empty; any non-string value counts as filled.
            return Array.TrueForAll(values, v => v == null || (v is string && ((string)v).Length == 0));
        }
    }
}
