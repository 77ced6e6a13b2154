/*
 * Opens the script template editor on an in-memory store of two templates, with CreateTable shown
 * first. TemplateStore answers the editor's requests for template names and texts from a
 * dictionary. ExampleScripterService lists the object types, subtypes, properties, constants and
 * tree levels that the scripter can offer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quest.Schema.Common.Scripter;
using Quest.Schema.Common.Scripter.Engine.TemplateExtractors;
using Quest.Schema.Common.UI.TextViewer.Scripter;

namespace Quest.Schema.Common.UI.Example
{
    /// <summary>
    /// The "Template" page: the script template editor on a template kept in memory
    /// </summary>
    static class TemplatePage
    {
        public static Control Create()
        {
            var templates = new TemplateStore();
            // Each section starts with a ## line that names it, and CreateTable uses the TableName
            // and ColumnDefinition sections defined after it.
            templates.Add("CreateTable",
                "##CreateTable\r\n" +
                "CREATE TABLE <TableName>\r\n" +
                "(\r\n" +
                "#FOREACH Types::Column {    <ColumnDefinition>\r\n" +
                "}#)\r\n" +
                "##TableName\r\n" +
                "Properties::Schema.Properties::Name\r\n" +
                "##ColumnDefinition\r\n" +
                "Properties::Name Properties::DataType\r\n");
            templates.Add("DropTable", "##DropTable\r\nDROP TABLE <TableName>\r\n");

            var editor = new ScriptTemplateEditor();
            editor.SetTemplate(templates, "CreateTable");
            return editor;
        }

        /// <summary>
        /// Templates by name
        /// </summary>
        class TemplateStore : Dictionary<string, string>, ITemplateTextExtractor
        {
            public IEnumerable<string> GetAllTemplates()
            {
                // Returns the live key collection, so names added later also appear.
                return Keys;
            }

            public string LoadTemplateText(string templateName)
            {
                // The dictionary indexer throws KeyNotFoundException for a name that is not in the
                // store.
                return this[templateName];
            }
        }
    }

    /// <summary>
    /// The host's scripter service: the example model's object types, properties and constants
    /// </summary>
    class ExampleScripterService : ScripterService
    {
        /// <summary>
        /// Lookup ignores case, so 'table' finds the same subtypes as 'Table'.
        /// </summary>
        static readonly Dictionary<string, string[]> ms_types = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "Table", new[] { "UserTable", "SystemTable" } },
            { "View", new[] { "IndexedView" } },
            { "Column", new[] { "ComputedColumn", "IdentityColumn" } }
        };

        public override IEnumerable<string> GetAllObjTypeNames()
        {
            return ms_types.Keys;
        }

        public override IEnumerable<string> GetAllObjTypeSybtypesNames(string objectType)
        {
            string[] subtypes;
            // An unknown type yields an empty sequence rather than null, while 'Column' yields
            // ComputedColumn and IdentityColumn.
            return ms_types.TryGetValue(objectType, out subtypes) ? subtypes : Enumerable.Empty<string>();
        }

        public override IEnumerable<string> GetAllObjPropertyNames()
        {
            return new[] { "Name", "Schema", "DataType", "Nullable" };
        }

        public override IEnumerable<string> GetAllConstantsNames()
        {
            return new[] { "DefaultSchema", "NewLine" };
        }

        public override IEnumerable<string> GetAllTreeLevelNames()
        {
            return new[] { "Schemas", "Tables", "Columns" };
        }
    }
}
