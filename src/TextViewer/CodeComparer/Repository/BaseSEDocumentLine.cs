/*
 * Empty base for SEDocumentLine; the protected constructor prevents direct instantiation.
 */
namespace Quest.Schema.Common.UI.TextViewer.CodeComparer.Repository
{
   public class BaseSEDocumentLine
   {
      protected BaseSEDocumentLine()
      { }
   }
}
