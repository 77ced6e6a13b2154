/*
 * Pairs two syntax editor documents for comparison and points each document's ComparedDocs back at
 * this pair; disposal is left to the base class.
 */
using Quest.Schema.Common.Interfaces.Infrastructure;
using Quest.Shared;

using ActiproSoftware.SyntaxEditor;
using Quest.Schema.Common.UI.TextViewer.CodeComparer.Languages;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer
{
  public class CompareSEDocs : CNSComparedDocs
  {
    public CompareSEDocs(SEDocumentAdv syneditorFirst, SEDocumentAdv syneditorSecond)
			: base(syneditorFirst, syneditorSecond, 1024)
    {
      syneditorFirst.ComparedDocs = this;
      syneditorSecond.ComparedDocs = this;
    }

    #region IDisposable Members

    public override void Dispose()
    {
      // Forwards to the disposing overload with true.
      this.Dispose(true);
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }
    #endregion
  }
}
