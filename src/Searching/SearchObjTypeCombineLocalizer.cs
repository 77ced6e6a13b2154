/*
 * Names SearchObjType values through an int-keyed localizer: a type on its own gets its plain
 * name, and a type with a parent gets both names combined through a resource format string. The
 * icon always comes from the child type. Images and the icon index shift are taken from the
 * wrapped localizer rather than held here.
 */
using System;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Searching;
using Quest.Schema.Common.UI.Properties;

namespace Quest.Schema.Common.UI.Searching
{
	public class SearchObjTypeCombineLocalizer : CachedLocalizerWithNameAndIcon<SearchObjType>
	{
		private readonly ILocalizerWithNameAndIcon<int> m_localizer;

		public SearchObjTypeCombineLocalizer(ILocalizerWithNameAndIcon<int> localizer)
		{
			if (ReferenceEquals(localizer, null))
				throw new ArgumentNullException("localizer");

			m_localizer = localizer;
		}

		//Overrides///////////////////////////////////////////////////////////////////
		public override int IcoIndexShift
		{
			// Takes the shift from whichever of the two known localizer base classes the wrapped
			// localizer derives from, and falls back to 0 for any other implementation.
			get
			{
				CachedLocalizerWithNameAndIcon<int> cachedLocalizer = m_localizer as CachedLocalizerWithNameAndIcon<int>;
				if (!ReferenceEquals(cachedLocalizer, null))
					return cachedLocalizer.IcoIndexShift;

				LocalizerWithNameAndIcon<int> nameLocalizer = m_localizer as LocalizerWithNameAndIcon<int>;
				if (!ReferenceEquals(nameLocalizer, null))
					return nameLocalizer.IcoIndexShift;

				return 0;
			}
		}

		protected override string GetName(SearchObjType value)
		{
			// Empty has no name, so callers get null rather than a localized string.
			if (value.Equals(SearchObjType.Empty))
				return null;

			if (!value.HasParentType)
			{
				NameAndIconPair pair = m_localizer.Localize(value.Type);
				return pair.Name;
			}
			// For example, if Type localizes to "Column" and ParentType to "Table", the format
			// receives "Column" as {0} and "Table" as {1}.
			return string.Format(Resources.SearchObjectType_TypeWithParent,
								 m_localizer.Localize(value.Type).Name,
								 m_localizer.Localize(value.ParentType).Name);
		}

		protected override NameAndIconPair GetLocalizedItem(SearchObjType value)
		{
			// Even when there is a parent type, the icon is the child type's icon, matching the
			// first name in the combined text.
			return new NameAndIconPair(GetName(value), m_localizer.Localize(value.Type).IcoIndex);
		}

		protected override void ProtectedFill(ImageHost list)
		{
			m_localizer.FillAppend(list);
		}
		//////////////////////////////////////////////////////////////////////////////
	}
}
