/*
 * Fixes the generic tree view to ModelTreeViewNodeContent and adds only an empty designer
 * container.
 */
using System.ComponentModel;
using Quest.Schema.Common.Interfaces.Model;

namespace Quest.Schema.Common.UI.Tree.TreeView.View
{
    public class ModelTreeViewControl : TreeViewControl<ModelTreeViewNodeContent>
    {
        #region Designer generated code

        private IContainer components = null;

        /// <summary>
        /// Disposes this class's own container, then lets the base dispose its tree list
        /// components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && !ReferenceEquals(components, null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }

        #endregion

        public ModelTreeViewControl()
        {
            InitializeComponent();
        }
    }
}
