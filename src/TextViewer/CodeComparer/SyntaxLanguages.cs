/*
 * Keeps one collection of SyntaxEditor languages, seeded with plain text, and fills it lazily from
 * XML definitions embedded in this assembly. LanguageToKey turns a Language value into a
 * collection key. The first GetLanguage call for that key loads and adds the definition, and later
 * calls read it back from the collection. TOAD_LANG works differently: its definition comes from a
 * caller-supplied stream that is remembered and parsed again on every request, and it is never
 * added to the collection. KeyToLanguage maps key strings back to enum values.
 */
using System;
using System.IO;

using System.Reflection;

using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons.Dynamic;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer
{
    /// <summary>
    /// Loads and caches syntax languages.
    /// </summary>
    public class SyntaxLanguages
    {
        /// <summary>
        /// Each member is a single bit, but every switch below matches single values only. A
        /// combination such as SQL | XML (0x0006) reaches the default branch of LanguageToKey and
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        [Flags]
        public enum Language : uint
        {
            Plain = 0x0001,
            SQL = 0x0002,
            XML = 0x0004,
            VBScript = 0x0008,
            JScript = 0x0010,
            CSharp = 0x0020,
            SQL_MS = 0x0040,
            SQL_My = 0x0080,
            SQL_DB2 = 0x0100,
            SQL_ORACLE = 0x0200,
            CSharp_General = 0x0400,
            SQL_MS_General = 0x0800,
            SQL_My_General = 0x1000,
            SQL_DB2_General = 0x2000,
            SQL_ORACLE_General = 0x4000,
            TOAD_LANG = 0x8000
        };

        /// <summary>
        /// Cache of loaded languages, exposed through Languages; GetLanguage checks it by key
        /// before loading anything.
        /// </summary>
        private readonly SyntaxLanguageCollectionAdv m_synlangcol;

        /// <summary>
        /// Last non-null user language stream passed to the TOAD_LANG overload, kept so that later
        /// calls with a null stream can parse it again.
        /// </summary>
        private Stream m_ToadLangStream;

        public SyntaxLanguages()
        {
            m_synlangcol = new SyntaxLanguageCollectionAdv();
            // Plain text is added up front because GetLanguage never loads a resource for
            // Language.Plain and expects to find it here by its key.
            m_synlangcol.Add(SyntaxLanguage.PlainText);
        }

        public SyntaxLanguageCollectionAdv Languages
        {
            get { return m_synlangcol; }
        }

        /// <summary>
        /// Returns the cached language for the key, loading it from embedded XML on first use.
        /// TOAD_LANG has no resource here, so unless a language with that key was already added, it
        /// reaches the default branch and throws.
        /// </summary>
        public SyntaxLanguage GetLanguage(SyntaxLanguages.Language language, bool semanticParsing)
        {
            SyntaxLanguage synlanguage = null;

            // Throws ArgumentOutOfRangeException at this point for values LanguageToKey does not
            // know, such as combined flags.
            string strKey = LanguageToKey(language);

            // Lazy-load languages
            if (!Languages.Contains(strKey))
            {
                // Load the language
                string strLanguageResourceName = string.Empty;
                // Maps each language to its manifest resource name; SQL and SQL_MS name the same
                // SQL Server file.
                switch (language)
                {
                    case Language.SQL:
                        strLanguageResourceName = @"Quest.Schema.Common.UI.TextViewer.Languages.Language.SQL.SqlServer.xml";
                        break;
                    case Language.XML:
                        strLanguageResourceName = @"Quest.Schema.Common.UI.TextViewer.Languages.Language.XML.xml";
                        break;
                    case Language.VBScript:
                        strLanguageResourceName = @"Quest.Schema.Common.UI.TextViewer.Languages.Language.VBScript.xml";
                        break;
                    case Language.JScript:
                        strLanguageResourceName = @"Quest.Schema.Common.UI.TextViewer.Languages.Language.JScript.xml";
                        break;
                    case Language.CSharp_General:
                        strLanguageResourceName = @"Quest.Schema.Common.UI.TextViewer.Languages.Language.CSharp.General.xml";
                        break;
                    case Language.CSharp:
                        strLanguageResourceName = @"Quest.Schema.Common.UI.TextViewer.Languages.Language.CSharp.xml";
                        break;
                    case Language.SQL_MS_General:
                        strLanguageResourceName = @"Quest.Schema.Common.UI.TextViewer.Languages.Language.SQL.SqlServer.General.xml";
                        break;
                    case Language.SQL_MS:
                        strLanguageResourceName = @"Quest.Schema.Common.UI.TextViewer.Languages.Language.SQL.SqlServer.xml";
                        break;
                    case Language.SQL_My_General:
                        strLanguageResourceName = @"Quest.Schema.Common.UI.TextViewer.Languages.Language.SQL.MySQL.General.xml";
                        break;
                    case Language.SQL_My:
                        strLanguageResourceName = @"Quest.Schema.Common.UI.TextViewer.Languages.Language.SQL.MySQL.xml";
                        break;
                    case Language.SQL_DB2_General:
                        strLanguageResourceName = @"Quest.Schema.Common.UI.TextViewer.Languages.Language.SQL.DB2.General.xml";
                        break;
                    case Language.SQL_DB2:
                        strLanguageResourceName = @"Quest.Schema.Common.UI.TextViewer.Languages.Language.SQL.DB2.xml";
                        break;
                    case Language.SQL_ORACLE_General:
                        strLanguageResourceName = @"Quest.Schema.Common.UI.TextViewer.Languages.Language.SQL.Oracle.General.xml";
                        break;
                    case Language.SQL_ORACLE:
                        strLanguageResourceName = @"Quest.Schema.Common.UI.TextViewer.Languages.Language.SQL.Oracle.xml";
                        break;
                    // No resource is loaded for plain text, because the constructor already added
                    // it.
                    case Language.Plain:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("language", "TestSyntaxEditor.SyntaxLanguages.GetLanguage() Unknown syntax language key string.");
                }

                // Plain skips loading, so synlanguage stays null and the key lookup below returns
                // the plain text entry added by the constructor.
                if (language != Language.Plain)
                {
                    // GetManifestResourceStream returns null when no embedded resource has that
                    // name.
                    Stream languageStream = Assembly.GetExecutingAssembly().
                        GetManifestResourceStream(strLanguageResourceName);
                    synlanguage = DynamicSyntaxLanguage.LoadFromXml(languageStream, LanguageFeatures.None);
                    // The new language is returned directly. Later calls find it in the collection
                    // only if its key equals the string from LanguageToKey.
                    Languages.Add(synlanguage);
                }
            }

            // Reached when the key was already cached, or for Plain; the indexer looks the
            // language up by key.
            if (synlanguage == null)
                synlanguage = Languages[strKey];

            return synlanguage;
        }

        /// <summary>
        /// Handles TOAD_LANG from a user stream and passes every other value to the caching
        /// overload, which ignores the stream argument.
        /// </summary>
        public SyntaxLanguage GetLanguage(SyntaxLanguages.Language language, bool bSemanticParsing, Stream ToadLanguageStream)
        {
            SyntaxLanguage synlanguage;
            switch (language)
            {
                case Language.TOAD_LANG:    // Dynamic user language case
                    synlanguage = null;

                    // A null argument keeps the previously stored stream, so a caller can pass the
                    // stream once and null afterwards.
                    if (ToadLanguageStream != null)
                    {
                        m_ToadLangStream = ToadLanguageStream;
                    }

                    // If no stream has ever been supplied, falls back to the cached plain text
                    // language.
                    if (m_ToadLangStream != null)
                    {
                        // Rewinds before each parse because an earlier load may have moved the
                        // position; the stream must support seeking.
                        m_ToadLangStream.Seek(0, SeekOrigin.Begin);
                        // The stream is parsed again on every TOAD_LANG request, and the result is
                        // not added to Languages.
                        synlanguage = DynamicSyntaxLanguage.LoadFromXml(m_ToadLangStream, LanguageFeatures.None);
                    }
                    else
                        return GetLanguage(Language.Plain, bSemanticParsing);
                    return synlanguage;
                default:
                    return GetLanguage(language, bSemanticParsing);
            }
        }

        /// <summary>
        /// Convenience overload with semantic parsing off; TOAD_LANG uses the supplied or
        /// remembered stream.
        /// </summary>
        public SyntaxLanguage GetLanguage(SyntaxLanguages.Language language, Stream ToadLanguageStream)
        {
            return GetLanguage(language, false, ToadLanguageStream);
        }

        /// <summary>
        /// Convenience overload with semantic parsing off; it goes through the caching path, so
        /// TOAD_LANG is not handled.
        /// </summary>
        public SyntaxLanguage GetLanguage(SyntaxLanguages.Language language)
        {
            return GetLanguage(language, false);
        }

        /// <summary>
        /// Gives the collection key for a language. These strings must match the keys of the loaded
        /// languages, or GetLanguage will not find them in the cache, and they must stay in step
        /// with KeyToLanguage.
        /// </summary>
        public string LanguageToKey(SyntaxLanguages.Language language)
        {
            string strKey;
            switch (language)
            {
                case Language.Plain:
                    strKey = "Plain Text";
                    break;
                case Language.SQL:
                    strKey = "SQL (General)";
                    break;
                case Language.XML:
                    strKey = "XML (General)";
                    break;
                case Language.VBScript:
                    strKey = "VBScript (General)";
                    break;
                case Language.JScript:
                    strKey = "JScript (General)";
                    break;
                case Language.CSharp_General:
                    strKey = "C# Common";
                    break;
                case Language.CSharp:
                    strKey = "C# (General)";
                    break;
                case Language.SQL_MS_General:
                    strKey = "SQL Common (SQLServer)";
                    break;
                case Language.SQL_MS:
                    strKey = "SQL (SQLServer)";
                    break;
                case Language.SQL_My_General:
                    strKey = "SQL Common (MySQL)";
                    break;
                case Language.SQL_My:
                    strKey = "SQL (MySQL)";
                    break;
                case Language.SQL_DB2_General:
                    strKey = "SQL Common (DB2)";
                    break;
                case Language.SQL_DB2:
                    strKey = "SQL (DB2)";
                    break;
                case Language.SQL_ORACLE_General:
                    strKey = "SQL Common (Oracle)";
                    break;
                case Language.SQL_ORACLE:
                    strKey = "SQL (ORACLE)";
                    break;
                case Language.TOAD_LANG:
                    strKey = "TOAD_LANG";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("language", "Quest.Shared.UI.CodeComparer.LogReader.SqlServer.UI.Components.SyntaxLanguages.LanguageToKey() Unknown syntax language identificator.");
            }
            return strKey;
        }

        /// <summary>
        /// Reverse of LanguageToKey: for every named value x, LanguageToKey(x) passed back here
        /// returns x. Matching is exact and case-sensitive; a null or unknown key reaches the
        /// default branch and throws ArgumentOutOfRangeException.
        /// </summary>
        public static Language KeyToLanguage(string key)
        {
            Language language;
            switch (key)
            {
                case "Plain Text":
                    language = Language.Plain;
                    break;
                // The bare "SQL" is also accepted as Language.SQL, although LanguageToKey always
                // produces "SQL (General)".
                case "SQL":
                case "SQL (General)":
                    language = Language.SQL;
                    break;
                case "XML (General)":
                    language = Language.XML;
                    break;
                case "VBScript (General)":
                    language = Language.VBScript;
                    break;
                case "JScript (General)":
                    language = Language.JScript;
                    break;
                case "C# Common":
                    language = Language.CSharp_General;
                    break;
                case "C# (General)":
                    language = Language.CSharp;
                    break;
                case "SQL Common (SQLServer)":
                    language = Language.SQL_MS_General;
                    break;
                case "SQL (SQLServer)":
                    language = Language.SQL_MS;
                    break;
                case "SQL Common (MySQL)":
                    language = Language.SQL_My_General;
                    break;
                case "SQL (MySQL)":
                    language = Language.SQL_My;
                    break;
                case "SQL Common (DB2)":
                    language = Language.SQL_DB2_General;
                    break;
                case "SQL (DB2)":
                    language = Language.SQL_DB2;
                    break;
                case "SQL Common (Oracle)":
                    language = Language.SQL_ORACLE_General;
                    break;
                case "SQL (ORACLE)":
                    language = Language.SQL_ORACLE;
                    break;
                case "TOAD_LANG":
                    language = Language.TOAD_LANG;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("key", "Quest.Shared.UI.CodeComparer.LogReader.SqlServer.UI.Components.SyntaxLanguages.KeyToLanguage() Unknown syntax key identificator.");
            }
            return language;
        }
    };
}
