/*
 * Extends the header contract with a border color and a border width that can be read and set.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Quest.Schema.Common.UI.Common
{
    public interface IControlWithHeaderAndBorder : IControlWithHeader
    {
        Color BorderColor { get; set; }
        int BorderWidth { get; set; }
    }
}
