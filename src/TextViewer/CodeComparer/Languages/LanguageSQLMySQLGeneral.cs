/*
 * Gives the code viewer a named dynamic SQL language type built on DynamicLanguageSQL, adding no
 * behaviour of its own.
 */
namespace Quest.Schema.Common.UI.TextViewer.CodeComparer.Languages
{
    /// <summary>
    /// Both constructors hand everything to the base, so parsing and highlighting come entirely
    /// from DynamicLanguageSQL.
    /// </summary>
    public class LanguageSQLMySQLGeneral : DynamicLanguageSQL
    {
        /// <summary>
        /// This constructor should be used if you create a dynamic language from 
        /// code and not be loading it from a language definition persistence container.
        /// </summary>
        public LanguageSQLMySQLGeneral()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LanguageSQLMySQLGeneral"/> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="secure">if set to <c>true</c> [secure].</param>
        public LanguageSQLMySQLGeneral(string key, bool secure)
            : base(key, secure)
        {
        }
    }
}
