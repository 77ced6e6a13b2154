// Stand-in for Quest.Schema.Common.Interfaces.Viewer.Template.Filters and .NameResolver (the product's
// interface library): the filters a template carries, with the values they may take, and the ways of naming
// objects a template may choose.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quest.Schema.Common.Interfaces.Viewer.Template.Editor;

namespace Quest.Schema.Common.Interfaces.Viewer.Template.Filters
{
    /// <summary>
    /// A kind of filter: its name and the values it offers for an edit set.
    /// </summary>
    public abstract class TreeViewFilterInfo
    {
        protected TreeViewFilterInfo(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public abstract IList<object> GetValues(IViewEditTreeSet set);

        /// <summary>
        /// A filter of this kind that keeps the values.
        /// </summary>
        public TreeViewFilter Generate(IList<object> values)
        {
            return new TreeViewFilter(this, values);
        }

        internal abstract string ValueToText(object value);

        internal abstract object TextToValue(string text);
    }

    /// <summary>
    /// A kind of filter whose values are of one type, written to a template file as invariant text.
    /// </summary>
    public class TreeViewFilterInfo<T> : TreeViewFilterInfo
    {
        readonly Func<IViewEditTreeSet, IEnumerable<T>> m_values;

        public TreeViewFilterInfo(string name, Func<IViewEditTreeSet, IEnumerable<T>> values)
            : base(name)
        {
            m_values = values;
        }

        public override IList<object> GetValues(IViewEditTreeSet set)
        {
            return m_values(set).Cast<object>().ToList();
        }

        internal override string ValueToText(object value)
        {
            return TypeDescriptor.GetConverter(typeof(T)).ConvertToInvariantString(value);
        }

        internal override object TextToValue(string text)
        {
            return TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(text);
        }
    }

    /// <summary>
    /// The filters of a context by name.
    /// </summary>
    public sealed class TreeViewFilterInfoDictionary : Dictionary<string, TreeViewFilterInfo>
    {
        public void Add(TreeViewFilterInfo info)
        {
            Add(info.Name, info);
        }
    }

    /// <summary>
    /// A filter of a template: the values it keeps and whether its viewer offers a check-all button.
    /// </summary>
    public sealed class TreeViewFilter
    {
        readonly List<object> m_items;

        internal TreeViewFilter(TreeViewFilterInfo info, IEnumerable<object> items)
        {
            Info = info;
            m_items = items.ToList();
        }

        public TreeViewFilterInfo Info { get; private set; }

        public bool ShowCheckAllButton { get; set; }

        public IList<object> GetItems()
        {
            return m_items.AsReadOnly();
        }
    }
}

namespace Quest.Schema.Common.Interfaces.Viewer.Template.NameResolver
{
    /// <summary>
    /// The name resolvers of a context by name.
    /// </summary>
    public sealed class NameResolverInfoDictionary : Dictionary<string, NameResolverInfo>
    {
        public void Add(NameResolverInfo info)
        {
            Add(info.Name, info);
        }
    }
}
