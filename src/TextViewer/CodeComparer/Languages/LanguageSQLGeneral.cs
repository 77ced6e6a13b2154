/*
 * Declares Oracle and DB2 SQL language types that add nothing to DynamicLanguageSQL. Each
 * constructor passes its arguments, including the key and secure flag, straight to the base class.
 */
namespace Quest.Schema.Common.UI.TextViewer.CodeComparer.Languages
{
    public class LanguageSQLOracleGeneral : DynamicLanguageSQL
    {
        public LanguageSQLOracleGeneral()
            : base()
        { }

        public LanguageSQLOracleGeneral( string key, bool secure )
            : base( key, secure )
        { }
    }

    public class LanguageSQLDB2General : DynamicLanguageSQL
    {
        public LanguageSQLDB2General()
            : base()
        { }

        public LanguageSQLDB2General( string key, bool secure )
            : base( key, secure )
        { }
    }
}
