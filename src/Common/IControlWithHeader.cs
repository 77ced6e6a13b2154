/*
 * Contract for a control that exposes its header as a separate Windows Forms control.
 */
using System.Windows.Forms;

namespace Quest.Schema.Common.UI.Common
{
    public interface IControlWithHeader
    {
        Control Header { get; }
    }
}
