/*
 * Abstract base for span indicators that passes a name and a highlighting style straight to the
 * SyntaxEditor HighlightingStyleSpanIndicator.
 */
using ActiproSoftware.SyntaxEditor;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer.Repository
{
    public abstract class BaseSpanIndicator : HighlightingStyleSpanIndicator
    {
        protected BaseSpanIndicator(string name, HighlightingStyle highlightingStyle)
            : base(name, highlightingStyle)
        { }
    }
}
