// Stand-in for Quest.Schema.Common.Interfaces.Searching (the product's interface library): what a search
// looks for (object types, text and options), the set of types offered, their visibility, and the search
// engine with its session, which gives the results in parts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Shared.Processing;

namespace Quest.Schema.Common.Interfaces.Searching
{
    /// <summary>
    /// Where the search text is looked for.
    /// </summary>
    [Flags]
    public enum SearchingOption
    {
        Name = 1,
        Body = 2,
        Ddl = 4
    }

    /// <summary>
    /// How a name is matched against the search text; None searches no text.
    /// </summary>
    public enum SearchingTextNameModifier
    {
        None,
        Contains,
        StartsWith,
        EndsWith,
        Exactly
    }

    /// <summary>
    /// Which parts of a saved search are used when it is restored. The second set of names folds the
    /// first into the parts the save dialog offers.
    /// </summary>
    [Flags]
    public enum SearchInstanceUseOption
    {
        None = 0,
        UseSearchText = 1,
        UseAdvancedOptions = 2,
        UseOptions = 4,
        UseObjectsFilter = 8,
        UseDateOptions = 16,
        All = UseSearchText | UseAdvancedOptions | UseOptions | UseObjectsFilter | UseDateOptions,

        Nothing = None,
        UseSearchStringOptions = UseSearchText | UseAdvancedOptions,
        UseObjectTreeIncludeExclude = UseObjectsFilter | UseOptions,
        UseDatesConditionOptions = UseDateOptions
    }

    /// <summary>
    /// A range of dates; an open end is null.
    /// </summary>
    public class SearchDateCriteria
    {
        public DateTime? Start { get; set; }

        public DateTime? End { get; set; }

        public bool Contains(DateTime value)
        {
            return (!Start.HasValue || value >= Start.Value) && (!End.HasValue || value <= End.Value);
        }

        public override bool Equals(object obj)
        {
            var other = obj as SearchDateCriteria;
            return other != null && Start == other.Start && End == other.End;
        }

        public override int GetHashCode()
        {
            return Start.GetHashCode() ^ End.GetHashCode();
        }
    }

    public class SearchingOptions
    {
        public SearchDateCriteria CreationDateCriteria { get; set; }

        public SearchDateCriteria LastModifiedDateCriteria { get; set; }

        public SearchingTextNameModifier TextNameModifier { get; set; }

        public bool MatchCase { get; set; }

        public SearchingOption SearchTextOption { get; set; }

        public bool IncludeParent { get; set; }

        public bool IncludeSystem { get; set; }

        public SearchingOptions Clone()
        {
            return (SearchingOptions)MemberwiseClone();
        }

        public override bool Equals(object obj)
        {
            var other = obj as SearchingOptions;
            return other != null && Equals(CreationDateCriteria, other.CreationDateCriteria)
                && Equals(LastModifiedDateCriteria, other.LastModifiedDateCriteria) && TextNameModifier == other.TextNameModifier
                && MatchCase == other.MatchCase && SearchTextOption == other.SearchTextOption
                && IncludeParent == other.IncludeParent && IncludeSystem == other.IncludeSystem;
        }

        public override int GetHashCode()
        {
            return TextNameModifier.GetHashCode() ^ SearchTextOption.GetHashCode();
        }
    }

    /// <summary>
    /// One search: the object types, the text and the options.
    /// </summary>
    public class SearchInstance
    {
        public SearchInstance()
        {
            ObjectsFilter = new List<SearchObjType>();
            Options = new SearchingOptions();
        }

        public List<SearchObjType> ObjectsFilter { get; set; }

        public SearchingOptions Options { get; set; }

        public string SearchText { get; set; }

        public SearchInstance Clone()
        {
            return new SearchInstance
            {
                ObjectsFilter = new List<SearchObjType>(ObjectsFilter),
                Options = Options.Clone(),
                SearchText = SearchText
            };
        }

        public override bool Equals(object obj)
        {
            var other = obj as SearchInstance;
            return other != null && SearchText == other.SearchText && Equals(Options, other.Options)
                && ObjectsFilter.SequenceEqual(other.ObjectsFilter);
        }

        public override int GetHashCode()
        {
            return (SearchText ?? string.Empty).GetHashCode() ^ ObjectsFilter.Count;
        }
    }

    /// <summary>
    /// An object type searched for, or a part type within its parent type (a column in a table).
    /// </summary>
    public class SearchObjType
    {
        const int NoParent = -1;

        public static readonly SearchObjType Empty = new SearchObjType(NoParent);

        public SearchObjType()
        {
            Type = NoParent;
            ParentType = NoParent;
        }

        public SearchObjType(int type)
            : this(type, NoParent)
        {
        }

        public SearchObjType(int type, int parentType)
        {
            Type = type;
            ParentType = parentType;
        }

        public int Type { get; set; }

        public int ParentType { get; set; }

        public bool HasParentType
        {
            get { return ParentType != NoParent; }
        }

        public override bool Equals(object obj)
        {
            var other = obj as SearchObjType;
            return other != null && Type == other.Type && ParentType == other.ParentType;
        }

        public override int GetHashCode()
        {
            return Type * 397 ^ ParentType;
        }
    }

    /// <summary>
    /// A type in the set offered: whether it is shown and whether it starts checked.
    /// </summary>
    public class SearchObjTypeFilter
    {
        public SearchObjTypeFilter()
        {
            Visible = true;
        }

        public SearchObjTypeFilter(SearchObjType type)
            : this()
        {
            Type = type;
        }

        public SearchObjType Type { get; set; }

        public bool Visible { get; set; }

        public bool Checked { get; set; }

        public SearchObjTypeFilter Clone()
        {
            return (SearchObjTypeFilter)MemberwiseClone();
        }
    }

    /// <summary>
    /// The types offered, in their order.
    /// </summary>
    public class SearchObjTypeFilterSet : IEnumerable<SearchObjTypeFilter>
    {
        public SearchObjTypeFilterSet(IEnumerable<SearchObjType> types)
            : this(types.Select(type => new SearchObjTypeFilter(type)).ToList())
        {
        }

        public SearchObjTypeFilterSet(List<SearchObjTypeFilter> types)
        {
            Types = types ?? new List<SearchObjTypeFilter>();
        }

        public List<SearchObjTypeFilter> Types { get; private set; }

        public SearchObjTypeFilterSet Clone()
        {
            return new SearchObjTypeFilterSet(Types.Select(filter => filter.Clone()).ToList());
        }

        public IEnumerator<SearchObjTypeFilter> GetEnumerator()
        {
            return Types.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public enum SearchObjTypeVisibility
    {
        Visible,
        Hidden,
        Disabled
    }

    /// <summary>
    /// Says which types can be searched for where the search runs.
    /// </summary>
    public interface IObjTypeVisibilityController
    {
        event EventHandler VisibilityChanged;

        SearchObjTypeVisibility GetTypeVisibility(SearchObjType type);
    }

    /// <summary>
    /// The models a search runs on; it also says which types they hold.
    /// </summary>
    public interface ITargetsController : IObjTypeVisibilityController
    {
    }

    /// <summary>
    /// An object found: its path, level by level.
    /// </summary>
    public class SearchResult : ISearchLevelsDecorator<string>
    {
        public SearchResult(SearchLevels<string> levels)
        {
            Levels = levels;
        }

        public SearchLevels<string> Levels { get; private set; }
    }

    public class PartCompletedEventArgs : EventArgs
    {
        public PartCompletedEventArgs(IEnumerable<SearchResult> searchedPart)
        {
            SearchedPart = searchedPart;
        }

        public IEnumerable<SearchResult> SearchedPart { get; private set; }
    }

    /// <summary>
    /// The search engine; the host finds the objects of one search.
    /// </summary>
    public abstract class SearchControllerBase
    {
        public SearchSession CreateSession(ITargetsController targets, IEnumerable<SearchInstance> instances)
        {
            return new SearchSession(this, targets, instances);
        }

        /// <summary>
        /// Finds the objects of one search on the targets.
        /// </summary>
        public abstract IEnumerable<SearchResult> Search(ITargetsController targets, SearchInstance instance, ICallBack callBack);
    }

    /// <summary>
    /// Runs the searches one after another and gives each one's results as a part.
    /// </summary>
    public class SearchSession
    {
        readonly SearchControllerBase m_controller;
        readonly ITargetsController m_targets;
        readonly List<SearchInstance> m_instances;

        public SearchSession(SearchControllerBase controller, ITargetsController targets, IEnumerable<SearchInstance> instances)
        {
            m_controller = controller;
            m_targets = targets;
            m_instances = new List<SearchInstance>(instances);
        }

        public event EventHandler<PartCompletedEventArgs> PartCompleted;

        public void Run(ICallBack callBack)
        {
            CallBack.InitCallBack(ref callBack);
            for (int i = 0; i < m_instances.Count && !callBack.IsAborted; i++)
            {
                var part = m_controller.Search(m_targets, m_instances[i], callBack);
                PartCompleted?.Invoke(this, new PartCompletedEventArgs(part));
                callBack.SendPercentCallBack((i + 1) * 100 / m_instances.Count);
            }
            callBack.EndProcess();
        }
    }
}
