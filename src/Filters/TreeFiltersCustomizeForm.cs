/*
 * Dialog with OK and Cancel buttons hosting a TreeFiltersControl, exposed to the assembly through
 * Editor.
 */
using Quest.Common.Forms.Dialogs;

namespace Quest.Schema.Common.UI.Filters
{
   public partial class TreeFiltersCustomizeForm : BaseDialogForm
   {
      public TreeFiltersCustomizeForm()
      {
         InitializeComponent();
      }

      internal TreeFiltersControl Editor
      {
         get { return editor; }
      }
   }
}
