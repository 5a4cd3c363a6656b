// Stand-in for the maker's CSV library, which can't be had here: marks a member as a CSV column.
using System;

namespace Calviria.Common.LINQtoCSV
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class CsvColumnAttribute : Attribute
    {
        /// <summary>The header text, or with ResourceType the name of the static string property
        /// on that type which gives it. Unset: the member's name.</summary>
        public string Name { get; set; }

        /// <summary>Columns are written in ascending FieldIndex order.</summary>
        public int FieldIndex { get; set; } = int.MaxValue;

        public Type ResourceType { get; set; }
    }
}
