// Stand-in for ActiproSoftware.Drawing (Actipro WinForms): borders.
namespace ActiproSoftware.Drawing
{
    public enum SimpleBorderStyle
    {
        None,
        FlatSingle,
        Fixed3D
    }

    public class SimpleBorder
    {
        public SimpleBorderStyle Style { get; set; }
    }
}
