// Stand-in for ActiproSoftware.SyntaxEditor (Actipro SyntaxEditor): the editor's renderer settings.
using ActiproSoftware.Drawing;

namespace ActiproSoftware.SyntaxEditor
{
    public class VisualStudio2005SyntaxEditorRenderer
    {
        public SimpleBorder Border { get; set; }
    }
}
