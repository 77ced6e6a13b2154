/*
 * Draws a rectangle outline with rounded corners of one fixed size, and falls back to a
 * square-cornered outline when the area is too small for them.
 */
using System.Drawing;
using System.Drawing.Drawing2D;


namespace Quest.Schema.Common.UI.TextViewer.CodeComparer
{
    public static class FigureDrawer
    {
        public static void DrawRectangleRounded(Graphics g, Rectangle bounds, Pen pen)
        {
            // Rectangle is a value type, so this shrinks only the local copy, not the caller's
            // bounds.
            bounds.Height -= 1;

            int iRadius = 8;

            // The corner size is clamped to the smaller side, so corners are rounded only when the
            // width and reduced height are both at least 8; bounds of 20 by 6 give height 5,
            // radius 5 and a plain rectangle.
            if (bounds.Width < iRadius) iRadius = bounds.Width;
            if (bounds.Height < iRadius) iRadius = bounds.Height;

            if (iRadius >= 8)
            {
                GraphicsPath graphicsPath = null;
                try
                {
                    graphicsPath = new GraphicsPath();

                    graphicsPath.AddArc(bounds.X, bounds.Y, iRadius - 1, iRadius - 1, -180, 90);
                    graphicsPath.AddArc(bounds.X + bounds.Width + 1 - iRadius, bounds.Y, iRadius - 1, iRadius - 1, -90, 90);
                    graphicsPath.AddArc(bounds.X + bounds.Width + 1 - iRadius, bounds.Y + bounds.Height + 1 - iRadius, iRadius - 1, iRadius - 1, 0, 90);
                    graphicsPath.AddArc(bounds.X, bounds.Y + bounds.Height + 1 - iRadius, iRadius - 1, iRadius - 1, 90, 90);
                    graphicsPath.CloseFigure();

                    g.DrawPath(pen, graphicsPath);
                }
                finally
                {
                    if (!object.ReferenceEquals(graphicsPath, null)) graphicsPath.Dispose();
                }
            }
            else
            {
                g.DrawRectangle(pen, bounds);
            }
        }

    }


}
