/*
 * Defines a SQL Server language type that adds nothing of its own and passes its constructor
 * arguments straight to DynamicLanguageSQL.
 */
using Quest.Schema.Common.UI.TextViewer.CodeComparer.Languages;


namespace Quest.Schema.Common.UI.TextViewer.CodeComparer.Languages
{
    public class LanguageSQLSqlServerGeneral : DynamicLanguageSQL
	{
        public LanguageSQLSqlServerGeneral()
            : base()
        { }

        public LanguageSQLSqlServerGeneral(string key, bool secure)
            : base(key,secure)
        { }
    }
}
