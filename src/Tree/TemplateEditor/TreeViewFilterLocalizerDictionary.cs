/*
 * Maps filter descriptors to localizers. Each typed localizer is wrapped as an object-typed one,
 * so filters whose values have different types can share one dictionary and be enumerated
 * together.
 */
using System.Collections;
using System.Collections.Generic;

using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Viewer.Template.Filters;

namespace Quest.Schema.Common.UI.Tree.TemplateEditor
{
	public sealed class TreeViewFilterLocalizerDictionary : IEnumerable<KeyValuePair<TreeViewFilterInfo, ILocalizerWithNameAndIcon<object>>>
	{
		public TreeViewFilterLocalizerDictionary()
			: base()
		{
			m_localizers = new Dictionary<TreeViewFilterInfo, ILocalizerWithNameAndIcon<object>>();
		}
		private readonly Dictionary<TreeViewFilterInfo, ILocalizerWithNameAndIcon<object>> m_localizers;

		/// <summary>
		/// Throws KeyNotFoundException for a filter that was never added.
		/// </summary>
		public ILocalizerWithNameAndIcon<object> this[TreeViewFilterInfo info]
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return m_localizers[info]; }
		}

		/// <summary>
		/// Adding an info that is already present throws ArgumentException from Dictionary.Add. Key
		/// equality follows TreeViewFilterInfo's own Equals.
		/// </summary>
		public void Add<T>(TreeViewFilterInfo<T> info, ILocalizerWithNameAndIcon<T> localizer)
		{
			m_localizers.Add(info, new ConvertedLocalizerWithNameAndIcon<T, object>(localizer));
		}

		#region IEnumerable Members

		/// <summary>
		/// Yields the wrapped object-typed localizers, in the dictionary's order, which is not
		/// guaranteed to match the order of adding.
		/// </summary>
		public IEnumerator<KeyValuePair<TreeViewFilterInfo, ILocalizerWithNameAndIcon<object>>> GetEnumerator()
		{
			return m_localizers.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion
	}
}
