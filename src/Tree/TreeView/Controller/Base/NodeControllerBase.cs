using System;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.UI.Tree.TreeView.Controller.Interface;

namespace Quest.Schema.Common.UI.Tree.TreeView.Controller.Base
{
    /// <summary>
    /// Maps the nodes of a view to their names and images.
    /// </summary>
    public abstract class NodeController<TIndex> : INodeImageController
        where TIndex : IEquatable<TIndex>
    {
        public abstract bool HasStateImage { get; }

        public abstract void Initialize(IView<TIndex> view);

        public abstract void FillImages(ImageHost host);
    }
}
