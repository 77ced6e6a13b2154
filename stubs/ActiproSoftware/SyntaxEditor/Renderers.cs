// Stand-in for ActiproSoftware.SyntaxEditor (Actipro SyntaxEditor): the editor's renderer settings. The
// editor paints its text area in the colour of the renderer's TextAreaBackgroundFill.
using ActiproSoftware.Drawing;

namespace ActiproSoftware.SyntaxEditor
{
    public interface ISyntaxEditorRenderer
    {
    }

    public class VisualStudio2005SyntaxEditorRenderer : ISyntaxEditorRenderer
    {
        public SimpleBorder Border { get; set; }

        public BackgroundFill TextAreaBackgroundFill { get; set; }

        public BackgroundFill IndicatorMarginBackgroundFill { get; set; }

        public BackgroundFill LineNumberMarginBackgroundFill { get; set; }

        public BackgroundFill SelectionMarginBackgroundFill { get; set; }

        public BackgroundFill SplitterBackgroundFill { get; set; }

        public BackgroundFill ScrollBarBlockBackgroundFill { get; set; }

        public bool ResetAllPropertiesOnSystemColorChange { get; set; }
    }
}
