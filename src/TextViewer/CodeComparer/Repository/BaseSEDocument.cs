using ActiproSoftware.SyntaxEditor;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer.Repository
{
    /// <summary>
    /// The common base of the compare documents: a syntax editor document.
    /// </summary>
    public class BaseSEDocument : Document
    {
    }
}
