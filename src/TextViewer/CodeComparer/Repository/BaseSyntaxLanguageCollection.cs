/*
 * Subclass of the SyntaxEditor language collection that adds no members of its own.
 */
using ActiproSoftware.SyntaxEditor;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer.Repository
{
    public class BaseSyntaxLanguageCollection : SyntaxLanguageCollection
    {
    }
}
