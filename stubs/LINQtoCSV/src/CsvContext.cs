// Stand-in for the maker's CSV library, which can't be had here: writes objects as CSV rows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Calviria.Common.LINQtoCSV
{
    public class CsvContext
    {
        /// <summary>Writes one line per value (after a header line when asked), the columns in
        /// FieldIndex order, each value formatted with FileCultureInfo.</summary>
        public void Write<T>(IEnumerable<T> values, string fileName, CsvFileDescription fileDescription)
        {
            var columns = Columns(typeof(T), fileDescription.EnforceCsvColumnAttribute);
            using (var writer = new StreamWriter(fileName, false, fileDescription.TextEncoding))
            {
                if (fileDescription.FirstLineHasColumnNames)
                    WriteLine(writer, columns.Select(c => c.Header), fileDescription);
                foreach (T value in values)
                    WriteLine(writer, columns.Select(c => Format(c.GetValue(value), fileDescription)), fileDescription);
            }
        }

        private sealed class Column
        {
            public string Header;
            public Func<object, object> GetValue;
        }

        private static List<Column> Columns(Type type, bool enforceAttribute)
        {
            var members = type.GetMembers(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m is FieldInfo || (m is PropertyInfo p && p.CanRead && p.GetIndexParameters().Length == 0))
                .OrderBy(m => m.MetadataToken)
                .Select(m => new { Member = m, Attribute = m.GetCustomAttribute<CsvColumnAttribute>() })
                .Where(x => x.Attribute != null || !enforceAttribute)
                .OrderBy(x => x.Attribute?.FieldIndex ?? int.MaxValue);
            return members.Select(x => new Column
            {
                Header = Header(x.Member, x.Attribute),
                GetValue = x.Member is PropertyInfo p ? (Func<object, object>)p.GetValue : ((FieldInfo)x.Member).GetValue
            }).ToList();
        }

        // The header: the static string property Name of ResourceType when that is set (Name itself
        // when the type has no such property), else Name, else the member's name.
        private static string Header(MemberInfo member, CsvColumnAttribute attribute)
        {
            string name = attribute?.Name ?? member.Name;
            PropertyInfo resource = attribute?.ResourceType?.GetProperty(name,
                BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
            return resource != null ? Convert.ToString(resource.GetValue(null)) : name;
        }

        private static string Format(object value, CsvFileDescription fileDescription)
        {
            if (value is IFormattable formattable)
                return formattable.ToString(null, fileDescription.FileCultureInfo);
            return value?.ToString() ?? string.Empty;
        }

        // Quotes a field when asked to, or when it holds the separator, a quote or a line break;
        // quotes inside are doubled. Lines end with CR LF.
        private static void WriteLine(TextWriter writer, IEnumerable<string> fields, CsvFileDescription fileDescription)
        {
            char separator = fileDescription.SeparatorChar;
            writer.Write(string.Join(separator.ToString(), fields.Select(field =>
                fileDescription.QuoteAllFields || field.IndexOfAny(new[] { separator, '"', '\r', '\n' }) >= 0
                    ? "\"" + field.Replace("\"", "\"\"") + "\""
                    : field)));
            writer.Write("\r\n");
        }
    }
}
