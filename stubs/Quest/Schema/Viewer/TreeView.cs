// Stand-in for Quest.Schema.Common.Interfaces.Viewer and .Model (the product's interface library): the
// tree view of a model that the host implements and the contents it gives for its nodes.
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Schema.Common.Interfaces.SyncObjects;

namespace Quest.Schema.Common.Interfaces.Viewer
{
    public interface IView<TIndex>
    {
    }

    public interface IViewWithNodeContent<TIndex, TContent> : IView<TIndex>
        where TContent : ViewNodeContent
    {
        /// <summary>
        /// The content of the node, a child of the parent (null for the root).
        /// </summary>
        TContent GetContent(TreeViewNode<TIndex> node, TreeViewNode<TIndex> parent);
    }

    /// <summary>
    /// A model shown as a tree built by a template.
    /// </summary>
    public interface ITreeView<TIndex> : IView<TIndex>
    {
        /// <summary>
        /// Whether a template is set.
        /// </summary>
        bool IsInitialized { get; }

        void Initialize(TreeViewTemplate template);

        /// <summary>
        /// The node of the object at the levels; throws when there is none.
        /// </summary>
        TreeViewNode<TIndex> GetNode(SearchLevels<TIndex> levels);

        /// <summary>
        /// The root node of the tree level.
        /// </summary>
        TreeViewNode<TIndex> GetNode(byte level);

        bool TryGetNode(SearchLevels<TIndex> levels, out TreeViewNode<TIndex> node);

        /// <summary>
        /// The children of the node as the template orders them; with all, the children of every level below.
        /// </summary>
        IEnumerable<TreeViewNode<TIndex>> GetItems(TreeViewNode<TIndex> node, bool all);
    }

    /// <summary>
    /// A tree view that gives what the properties panel shows of a node.
    /// </summary>
    public interface IViewWithNodeOverviewContent<TIndex, TOverviewContent> : ITreeView<TIndex>
    {
        TOverviewContent GetOverviewContent(TreeViewNode<TIndex> node);
    }

    /// <summary>
    /// A tree view that gives its nodes' contents and overview contents.
    /// </summary>
    public interface ITreeView<TIndex, TContent, TOverviewContent> : IViewWithNodeContent<TIndex, TContent>,
        IViewWithNodeOverviewContent<TIndex, TOverviewContent>
        where TContent : ViewNodeContent
    {
    }
}

namespace Quest.Schema.Common.Interfaces.Viewer.Validators
{
    static class NamespaceMarker
    {
    }
}

namespace Quest.Schema.Common.Interfaces.Model
{
    using Quest.Schema.Common.Interfaces.Viewer;

    /// <summary>
    /// The content of a node of a model's tree; a node shown among dependencies has the kinds of its dependence.
    /// </summary>
    public class ModelTreeViewNodeContent : ViewNodeContent
    {
        public ModelTreeViewNodeContent(string nodeName, int typeIndex, bool canCheck)
            : base(nodeName, typeIndex, canCheck)
        {
        }

        public DependenceType DependenceType { get; set; }
    }

    /// <summary>
    /// The kinds of a dependence, as flags.
    /// </summary>
    public class DependenceType
    {
        public DependenceType(uint flags)
        {
            Flags = flags;
        }

        public uint Flags { get; private set; }

        /// <summary>
        /// The property the dependence goes through (for a dependence by a property), else 0.
        /// </summary>
        public int PropertyIndex { get; set; }

        /// <summary>
        /// The flags set, of those in <paramref name="allValues"/>, lowest first.
        /// </summary>
        public uint[] FlagsToArray(uint allValues)
        {
            var result = new List<uint>();
            for (var bit = 0; bit < 32; bit++)
            {
                var flag = 1u << bit;
                if ((allValues & flag) != 0 && (Flags & flag) != 0)
                {
                    result.Add(flag);
                }
            }
            return result.ToArray();
        }
    }

    /// <summary>
    /// What the properties panel shows of an object: its properties and its type.
    /// </summary>
    public class ModelTreeViewNodeOverviewContent
    {
        public ModelTreeViewNodeOverviewContent(IEnumerable<Viewer.PropertyViewRecord> properties, Types.TypeInfo typeInfo)
        {
            Properties = properties;
            TypeInfo = typeInfo;
        }

        public IEnumerable<Viewer.PropertyViewRecord> Properties { get; private set; }

        public Types.TypeInfo TypeInfo { get; private set; }
    }
}

namespace Quest.Schema.Common.Interfaces.Model.Viewers
{
    public static class DependTypes
    {
        /// <summary>
        /// The dependence kinds of the node, none for a node that is not a dependence.
        /// </summary>
        public static uint Convert(ModelTreeViewNodeContent content)
        {
            return content.DependenceType == null ? 0u : content.DependenceType.Flags;
        }
    }
}

namespace Quest.Schema.Common.Interfaces.Model.Pair
{
    using Quest.Schema.Common.Interfaces.Viewer;

    /// <summary>
    /// The content of a node of a pair's tree, with the compare status of the pair.
    /// </summary>
    public class PairModelTreeViewNodeContent : ViewNodeContent
    {
        public PairModelTreeViewNodeContent(string nodeName, int typeIndex, bool canCheck, CompareStatuses status)
            : base(nodeName, typeIndex, canCheck)
        {
            Status = status;
        }

        public PairModelTreeViewNodeContent(string nodeName, int typeIndex, bool canCheck, CompareStatuses status, SyncStatuses syncStatus)
            : this(nodeName, typeIndex, canCheck, status)
        {
            SyncStatus = syncStatus;
        }

        public CompareStatuses Status { get; private set; }

        public SyncStatuses SyncStatus { get; private set; }
    }
}

namespace Quest.Schema.Common.Interfaces.Model.Pair
{
    using Quest.Schema.Common.Interfaces.Viewer;

    /// <summary>
    /// What the properties panel shows of an object of a pair: its properties in both and its type.
    /// </summary>
    public class PairModelTreeViewNodeOverviewContent
    {
        public PairModelTreeViewNodeOverviewContent(List<SinglePairPropertyViewRecord> properties, Types.TypeInfo typeInfo)
        {
            Properties = properties;
            TypeInfo = typeInfo;
        }

        public List<SinglePairPropertyViewRecord> Properties { get; private set; }

        public Types.TypeInfo TypeInfo { get; private set; }
    }
}
