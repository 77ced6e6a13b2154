/*
 * Base context for single-model viewers that pairs a plain viewer with a tree viewer preset to the
 * Tree view, and groups data only by the common Type group.
 */
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.DataGrouping;

namespace Quest.Schema.Common.UI.ModelViewers.Single
{
    public abstract class SingleModelViewerContext : ModelViewerContext
    {
        protected SingleModelViewerContext()
            : base(new ModelPlainViewer(), new ModelTreeViewer{ View = TreeViewerViews.Tree })
        { }

        protected override IEnumerable<DataGroupInfo> DataGroups
        {
            get
            {
                // A new one-element array is built on every read.
                return new[] { CommonDataGroups.Infos.Type };
            }
        }
    }
}
