// Stand-in for Quest.Schema.Common.Scripter (the product's script-template engine): the service that
// names the model's types, the template source, and the vocabulary of the template language (its
// macros, value namespaces and value extractors).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quest.Schema.Common.Scripter
{
    /// <summary>
    /// Names of the model's object types, their properties and the constants that templates use; the host registers it.
    /// </summary>
    public abstract class ScripterService
    {
        public abstract IEnumerable<string> GetAllObjTypeNames();

        public abstract IEnumerable<string> GetAllObjTypeSybtypesNames(string objectType);

        public abstract IEnumerable<string> GetAllObjPropertyNames();

        public abstract IEnumerable<string> GetAllConstantsNames();

        public abstract IEnumerable<string> GetAllTreeLevelNames();
    }
}

namespace Quest.Schema.Common.Scripter.Engine
{
    /// <summary>
    /// The namespaces of values in a template, as in Types::Table.
    /// </summary>
    public enum ValueNamespaces
    {
        Unknown,
        Constants,
        CustomAttrs,
        Macroses,
        Options,
        Paths,
        Properties,
        TreeLevels,
        Types
    }
}

namespace Quest.Schema.Common.Scripter.Engine.TemplateExtractors
{
    /// <summary>
    /// The source of a set of named templates.
    /// </summary>
    public interface ITemplateTextExtractor
    {
        IEnumerable<string> GetAllTemplates();

        string LoadTemplateText(string templateName);
    }
}

namespace Quest.Schema.Common.Scripter.Engine.Parsers
{
    using Quest.Schema.Common.Scripter.Engine;

    public static class TemplateParser
    {
        static readonly string[] ms_macros = { "#ACTION", "#IF", "#FOREACH", "#INCLUDE" };

        /// <summary>
        /// The macros of the template language, such as #IF condition {body}#.
        /// </summary>
        public static IEnumerable<string> GetAllMacro()
        {
            return ms_macros;
        }
    }

    public static class ValueParser
    {
        /// <summary>
        /// Every value namespace, written as it opens a value (Types::).
        /// </summary>
        public static IEnumerable<string> GetAllNamespaces()
        {
            return Enum.GetNames(typeof(ValueNamespaces)).Skip(1).Select(name => name + "::");
        }

        /// <summary>
        /// The namespace of a name, in any case; Unknown where it names none.
        /// </summary>
        public static ValueNamespaces ParseNamespace(string name)
        {
            ValueNamespaces result;
            if (string.IsNullOrEmpty(name) || !Enum.TryParse(name, true, out result) || !Enum.IsDefined(typeof(ValueNamespaces), result))
            {
                return ValueNamespaces.Unknown;
            }
            return result;
        }
    }
}

namespace Quest.Schema.Common.Scripter.Engine.ValueExtractors
{
    /// <summary>
    /// The names that the engine's value extractors answer to.
    /// </summary>
    public static class ExtractorHelper
    {
        public static IEnumerable<string> GetAllMacros()
        {
            return new[] { "Date", "Time", "User", "Server", "Database" };
        }

        public static IEnumerable<string> GetAllOptions()
        {
            return new[] { "Delimiter", "Indent", "QuoteNames", "Terminator" };
        }

        public static IEnumerable<string> GetAllPathNames()
        {
            return new[] { "Parent", "Owner", "Root" };
        }

        public static IEnumerable<string> GetAllObjectNames()
        {
            return new[] { "Current", "Source", "Target" };
        }
    }
}
