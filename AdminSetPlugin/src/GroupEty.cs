/*
 * Holds one group row for CSV export as three text columns, whose FieldIndex values 1 to 3 fix
 * their order in the file. Each attribute name matches a property of LanguageName, which is given
 * as the resource type.
 */
using System.Resources;

using Calviria.Common.LINQtoCSV;
using ClientConfig;

namespace AdminSetPlugin
{
    public class GroupEty
    {
        [CsvColumnAttribute(FieldIndex = 1, Name = "importColGroupID", ResourceType = typeof(LanguageName))]
        public string importColGroupID
        {
            get;
            set;
        }

        [CsvColumnAttribute(FieldIndex = 2, Name = "colGroupName", ResourceType = typeof(LanguageName))]
        public string colGroupName
        {
            get;
            set;
        }

        [CsvColumnAttribute(FieldIndex = 3, Name = "colDescription", ResourceType = typeof(LanguageName))]
        public string colDescription
        {
            get;
            set;
        }
    }
}
