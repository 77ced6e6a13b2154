// Stand-in for ActiproSoftware.Drawing (Actipro WinForms): background fills of a renderer.
using System.Drawing;

namespace ActiproSoftware.Drawing
{
    public abstract class BackgroundFill
    {
    }

    /// <summary>
    /// Fills with one colour; the colour may change after the fill is handed to a renderer.
    /// </summary>
    public class SolidColorBackgroundFill : BackgroundFill
    {
        public SolidColorBackgroundFill(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }
}
