/*
 * A TreeViewControl closed over PairModelTreeViewNodeContent, adding only the designer setup its
 * constructor runs.
 */
using Quest.Schema.Common.Interfaces.Model.Pair;

namespace Quest.Schema.Common.UI.Tree.TreeView.View
{
    public partial class PairModelTreeViewControl : TreeViewControl<PairModelTreeViewNodeContent>
    {
        public PairModelTreeViewControl()
        {
            this.InitializeComponent();
        }
    }
}
