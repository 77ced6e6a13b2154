/*
 * Contract for a style format whose background color can be read and set.
 */
using System.Drawing;

namespace Quest.Schema.Common.UI.ModelViewers
{
    public interface IByDependStyleFormat
    {
        Color BackColor { get; set; }
    }
}
