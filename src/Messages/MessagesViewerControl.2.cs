using System.Windows.Forms;

namespace Quest.Schema.Common.UI.Messages
{
  sealed class MessagesViewerControl
  {
    public MessagesViewerControl()
    {
    }
  }
}
