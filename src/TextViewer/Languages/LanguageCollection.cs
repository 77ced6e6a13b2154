/*
 * Loads SyntaxEditor language definitions and code snippets from XML files embedded under the
 * ".TextViewer.Languages." resource path. Each of three holders gets a factory that calls the
 * private GetLanguage with a fixed file name. The public properties read the holder's Value, and
 * GetLanguage(Languages) maps an enum member onto one of those properties.
 */
using System;
using System.IO;

using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons.Dynamic;

using Quest.Shared.Memorizing;
using Quest.Shared.Resources;

namespace Quest.Schema.Common.UI.TextViewer.Languages
{
   public static class LanguageCollection
   {
      /// <summary>
      /// Each member maps onto one property in GetLanguage(Languages); a new member needs its own
      /// holder, property and case there, or that method throws.
      /// </summary>
      public enum Languages 
      {
         SQL_SqlServer = 0,
         SQL_General,
         ScriptTemplate
      };

      static private readonly ThreadSafeObjectHolder<SyntaxLanguage> m_sql_SqlServer =
         new ThreadSafeObjectHolder<SyntaxLanguage>(() => 
         {
            return GetLanguage(".TextViewer.Languages.", "Language.SQL.SqlServer.xml");
         });

      static private readonly ThreadSafeObjectHolder<SyntaxLanguage> m_sql_General =
         new ThreadSafeObjectHolder<SyntaxLanguage>(() =>
         {
            return GetLanguage(".TextViewer.Languages.", "Language.SQL.xml");
         });

      static private readonly ThreadSafeObjectHolder<SyntaxLanguage> m_scriptTemplate =
         new ThreadSafeObjectHolder<SyntaxLanguage>(() =>
         {
            return GetLanguage(".TextViewer.Languages.", "Language.ScriptTemplate.xml");
         });

      /// <summary>
      /// Opens the named embedded file as a stream and parses it into a dynamic language; the using
      /// block closes the stream once loading returns.
      /// </summary>
      static private SyntaxLanguage GetLanguage(string resourcePath, string fileName)
      {
         var resourceFileExtractor = new ResourceFileExtractor(resourcePath);

         using (Stream stream = resourceFileExtractor.ReadFileFromResToStream(fileName))
            return DynamicSyntaxLanguage.LoadFromXml(stream, 0);
      }

      /// <summary>
      /// Unlike the languages, snippets are read from the resource again on every call: the file is
      /// loaded into an XmlDocument and turned into a snippet array.
      /// </summary>
      static public CodeSnippet[] GetCodeSnippets(string fileName)
      {
         var resourceFileExtractor = new ResourceFileExtractor(".TextViewer.Languages.");

         using(Stream stream = resourceFileExtractor.ReadFileFromResToStream(fileName))
         {
            var document = new System.Xml.XmlDocument();
            document.Load(stream);

            return CodeSnippet.LoadFromXml(document, false);
         }
      }

      static public SyntaxLanguage GetLanguage(Languages language)
      {
         switch(language)
         {
            case Languages.SQL_SqlServer:
               return SQL_SqlServer;
            case Languages.SQL_General:
               return SQL_General;
            case Languages.ScriptTemplate:
               return ScriptTemplate;
            // Reached only for values outside the three members, such as (Languages)3.
            default:
               throw new Exception("Unknown syntax language");
         }
      }

      static public SyntaxLanguage SQL_SqlServer
      {
         get
         {
            return m_sql_SqlServer.Value;
         }
      }

      static public SyntaxLanguage SQL_General
      {
         get
         {
            return m_sql_General.Value;
         }
      }

      static public SyntaxLanguage ScriptTemplate
      {
         get
         {
            return m_scriptTemplate.Value;
         }
      }
   }
}
