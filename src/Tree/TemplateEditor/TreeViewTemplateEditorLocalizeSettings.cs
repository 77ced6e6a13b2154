/*
 * An immutable bundle of the tree set, template context and localizers that a template editor
 * needs, handed over as one object. The constructor rejects null for the set, the context and the
 * group, tree-type and filters-type localizers, and it rejects one object serving as both type
 * localizers. The name resolver localizer and the filter localizer dictionary are stored without
 * checks. The properties only return what the constructor stored.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Schema.Common.Interfaces.Viewer.Template.Editor;
using Quest.Schema.Common.Interfaces.Viewer.Template.NameResolver;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.UI.Tree.TemplateEditor
{
	/// <summary>
	/// Represents a localization settings
	/// </summary>
	public sealed class TreeViewTemplateEditorLocalizeSettings
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IViewEditTreeSet m_set;
		private readonly TreeViewTemplateContext m_context;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly ILocalizerWithNameAndIcon<Int16> m_groupLocalizer;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly ILocalizerWithNameAndIcon<Int32> m_treeTypeCachedLocalizer;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly ILocalizerWithNameAndIcon<Int32> m_filtersTypeCachedLocalizer;
		private readonly ILocalizer<NameResolverInfo, String> m_nameResolverLocalizer;
		/// <summary>
		/// May hold null, since the constructor does not check it.
		/// </summary>
		private readonly TreeViewFilterLocalizerDictionary m_filtersLocalizers;


		#region Ctor

		/// <summary>
		/// Создает экземпляр класса <see cref="TreeViewTemplateEditorLocalizeSettings"/>
		/// </summary>
		/// <param name="set"></param>
		/// <param name="context">Значение свойства <see cref="Context"/></param>
		/// <param name="groupLocalizer"></param>
		/// <param name="treeTypeCachedLocalizer"></param>
		/// <param name="filtersTypeCachedLocalizer"></param>
		/// <param name="nameResolverLocalizer"></param>
		/// <param name="filtersLocalizers"></param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "ILocalizer не реализуется его наследниками для null")]
		public TreeViewTemplateEditorLocalizeSettings(IViewEditTreeSet set, TreeViewTemplateContext context,
		                                              ILocalizerWithNameAndIcon<Int16> groupLocalizer, ILocalizerWithNameAndIcon<Int32> treeTypeCachedLocalizer,
		                                              ILocalizerWithNameAndIcon<Int32> filtersTypeCachedLocalizer, ILocalizer<NameResolverInfo, String> nameResolverLocalizer,
															TreeViewFilterLocalizerDictionary filtersLocalizers)
		{
			if (ReferenceEquals(set, null))
				throw new ArgumentNullException("set");

			if (ReferenceEquals(context, null))
				throw new ArgumentNullException("context");

			if (ReferenceEquals(groupLocalizer, null))
				throw new ArgumentNullException("groupLocalizer");
			if (ReferenceEquals(treeTypeCachedLocalizer, null))
				throw new ArgumentNullException("treeTypeCachedLocalizer");
			if (ReferenceEquals(filtersTypeCachedLocalizer, null))
				throw new ArgumentNullException("filtersTypeCachedLocalizer");
			// Compares by reference, because the two type localizers serve different image lists.
			// Sharing one instance is rejected, while two distinct objects with equal content
			// pass.
			if (ReferenceEquals(filtersTypeCachedLocalizer, treeTypeCachedLocalizer))
				throw new ArgumentException("Value can't be same as value in parameter treeTypeCachedLocalizer, becouse it used for different imageLists", "filtersTypeLocalizer");

			// Fields are set only after every check passes, so a rejected call assigns none of
			// them.
			m_set = set;
			m_context = context;

			m_groupLocalizer = groupLocalizer;
			m_treeTypeCachedLocalizer = treeTypeCachedLocalizer;
			m_filtersTypeCachedLocalizer = filtersTypeCachedLocalizer;
			m_nameResolverLocalizer = nameResolverLocalizer;
			m_filtersLocalizers = filtersLocalizers;
		}

		#endregion

		#region Props

		/// <summary>
		/// Gets a current <see cref="IViewEditTreeSet"/>
		/// </summary>
		public IViewEditTreeSet Set
		{
			[DebuggerStepThrough]
			get { return m_set; }
		}
		/// <summary>
		/// Gets a context
		/// </summary>
		public TreeViewTemplateContext Context
		{
			[DebuggerStepThrough]
			get { return m_context; }
		}

		/// <summary>
		/// Gets a <see cref="ILocalizerWithNameAndIcon{T}"/> for <see cref="TreeViewSettings.GroupCode"/>
		/// </summary>
		public ILocalizerWithNameAndIcon<Int16> GroupLocalizer
		{
			[DebuggerStepThrough]
			get { return m_groupLocalizer; }
		}
		/// <summary>
		/// Gets a <see cref="ILocalizerWithNameAndIcon{T}"/> for <see cref="TreeViewSettings.TreeTypeCode"/>
		/// </summary>
		public ILocalizerWithNameAndIcon<Int32> TreeTypeCachedLocalizer
		{
			[DebuggerStepThrough]
			get { return m_treeTypeCachedLocalizer; }
		}
		/// <summary>
		/// Gets a <see cref="ILocalizerWithNameAndIcon{T}"/> for <see cref="TreeViewSettings.FiltersTypeCode"/>
		/// </summary>
		public ILocalizerWithNameAndIcon<Int32> FiltersTypeCachedLocalizer
		{
			// Always a different instance from TreeTypeCachedLocalizer, which the constructor
			// enforces.
			[DebuggerStepThrough]
			get { return m_filtersTypeCachedLocalizer; }
		}
		/// <summary>
		/// Gets a <see cref="ILocalizer{T,TResult}"/> for <see cref="TreeViewSettings.NameResolverInfo"/>
		/// </summary>
		public ILocalizer<NameResolverInfo, String> NameResolverLocalizer
		{
			// May be null, because the constructor does not check this argument.
			[DebuggerStepThrough]
			get { return m_nameResolverLocalizer; }
		}
		/// <summary>
		/// Gets a <see cref="ILocalizer{T,TResult}"/> for <see cref="Filters.TreeFilters"/>
		/// </summary>
		public TreeViewFilterLocalizerDictionary FiltersLocalizers
		{
			[DebuggerStepThrough]
			get { return m_filtersLocalizers; }
		}
		#endregion

	}
}
