// Stand-in for Quest.Schema.Common.Interfaces.Searching.History (the product's interface library): saved
// searches and their folders, and their XML form.
using System.Collections.Generic;
using System.Linq;

namespace Quest.Schema.Common.Interfaces.Searching.History
{
    public abstract class HistorySearchItem
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public abstract bool IsFolder { get; }
    }

    public class HistorySearchFolder : HistorySearchItem
    {
        public HistorySearchFolder()
        {
            Children = new List<HistorySearchItem>();
        }

        public List<HistorySearchItem> Children { get; set; }

        public override bool IsFolder
        {
            get { return true; }
        }
    }

    /// <summary>
    /// A saved search, with the parts of it that are used when it is restored.
    /// </summary>
    public class HistorySearchInstance : HistorySearchItem
    {
        public HistorySearchInstance()
        {
            UseOptions = SearchInstanceUseOption.All;
        }

        public SearchInstance Instance { get; set; }

        public SearchInstanceUseOption UseOptions { get; set; }

        public override bool IsFolder
        {
            get { return false; }
        }

        /// <summary>
        /// The search to run: the saved parts over the current search's others.
        /// </summary>
        public SearchInstance GetRealInstance(SearchInstance baseInstance)
        {
            var options = UseOptions == SearchInstanceUseOption.None ? SearchInstanceUseOption.All : UseOptions;
            var real = ReferenceEquals(baseInstance, null) ? new SearchInstance() : baseInstance.Clone();
            if ((options & SearchInstanceUseOption.UseSearchText) != 0)
            {
                real.SearchText = Instance.SearchText;
            }
            if ((options & SearchInstanceUseOption.UseAdvancedOptions) != 0)
            {
                real.Options.TextNameModifier = Instance.Options.TextNameModifier;
                real.Options.MatchCase = Instance.Options.MatchCase;
                real.Options.SearchTextOption = Instance.Options.SearchTextOption;
            }
            if ((options & SearchInstanceUseOption.UseOptions) != 0)
            {
                real.Options.IncludeParent = Instance.Options.IncludeParent;
                real.Options.IncludeSystem = Instance.Options.IncludeSystem;
            }
            if ((options & SearchInstanceUseOption.UseObjectsFilter) != 0)
            {
                real.ObjectsFilter = new List<SearchObjType>(Instance.ObjectsFilter);
            }
            if ((options & SearchInstanceUseOption.UseDateOptions) != 0)
            {
                real.Options.CreationDateCriteria = Instance.Options.CreationDateCriteria;
                real.Options.LastModifiedDateCriteria = Instance.Options.LastModifiedDateCriteria;
            }
            return real;
        }
    }

    /// <summary>
    /// A saved search or folder as it is written to XML.
    /// </summary>
    public class SerializationHistoryItem
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public bool IsFolder { get; set; }

        public SearchInstance Instance { get; set; }

        public SearchInstanceUseOption UseOptions { get; set; }

        public List<SerializationHistoryItem> Children { get; set; }
    }

    /// <summary>
    /// The saved searches and folders at the top level, and the same as XML items.
    /// </summary>
    public class SearchHistory
    {
        public SearchHistory()
        {
            Roots = new List<HistorySearchItem>();
        }

        public List<HistorySearchItem> Roots { get; set; }

        public List<SerializationHistoryItem> SerializationItems
        {
            get { return Roots.Select(toSerialization).ToList(); }
            set { Roots = (value ?? new List<SerializationHistoryItem>()).Select(fromSerialization).ToList(); }
        }

        static SerializationHistoryItem toSerialization(HistorySearchItem item)
        {
            var result = new SerializationHistoryItem { Name = item.Name, Description = item.Description, IsFolder = item.IsFolder };
            var folder = item as HistorySearchFolder;
            if (folder != null)
            {
                result.Children = folder.Children.Select(toSerialization).ToList();
            }
            else
            {
                var instance = (HistorySearchInstance)item;
                result.Instance = instance.Instance;
                result.UseOptions = instance.UseOptions;
            }
            return result;
        }

        static HistorySearchItem fromSerialization(SerializationHistoryItem item)
        {
            HistorySearchItem result;
            if (item.IsFolder)
            {
                result = new HistorySearchFolder
                {
                    Children = (item.Children ?? new List<SerializationHistoryItem>()).Select(fromSerialization).ToList()
                };
            }
            else
            {
                result = new HistorySearchInstance { Instance = item.Instance, UseOptions = item.UseOptions };
            }
            result.Name = item.Name;
            result.Description = item.Description;
            return result;
        }
    }
}
