/*
 * Syntax editor renderer with the Visual Studio 2005 look, changed only to draw a flat single-line
 * border.
 */
using ActiproSoftware.Drawing;
using ActiproSoftware.SyntaxEditor;

namespace Quest.Schema.Common.UI.SyntaxEditor
{
    public class CustomSyntaxEditorRenderer : VisualStudio2005SyntaxEditorRenderer
    {
        public CustomSyntaxEditorRenderer()
        {
            Border = new SimpleBorder { Style = SimpleBorderStyle.FlatSingle };
        }
    }
}
