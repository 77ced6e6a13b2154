/*
 * Reports whether a SyntaxEditor document line holds only whitespace tokens.
 */
using ActiproSoftware.SyntaxEditor;
using Quest.Schema.Common.UI.TextViewer.CodeComparer.Repository;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer
{
   public class SEDocumentLine : BaseSEDocumentLine
   {
      protected SEDocumentLine()
      { }

      static public bool IsEmpty(DocumentLine docline, Document doc)
      {
         bool result = true;
         // Reads tokens until one starts at or past the line's end or the document ends; "  x"
         // gives false, an all-space line true.
         TokenStream tokenStream = doc.GetTokenStream(doc.Tokens.IndexOf(docline.StartOffset));
         IToken token;
         while((token = tokenStream.Read()).StartOffset < docline.EndOffset && !token.IsDocumentEnd)
         {
            if(!token.IsWhitespace)
            {
               result = false;
               break;
            }
         }
         return result;
      }
   }
}
