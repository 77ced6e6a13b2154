/*
 * A read-only text editor repository item that gets its display text from a caller-supplied
 * function. Both GetDisplayText overloads cast the edit value to SearchLevels<String> and pass it
 * to that function.
 */
using System;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.UI.DE
{
	public sealed class RepositoryItemSearchLevelsTextEdit : RepositoryItemTextEdit
	{
		private readonly Func<SearchLevels<String>, String> m_converter;

		public RepositoryItemSearchLevelsTextEdit(Func<SearchLevels<String>, String> converter)
		{
			if (ReferenceEquals(converter, null))
				throw new ArgumentNullException("converter");

			m_converter = converter;
		}

		public override Boolean ReadOnly
		{
			get { return true; }
			// Assignments are ignored, so the item stays read-only whatever callers set.
			set { }
		}

		public override String GetDisplayText(FormatInfo format, Object editValue)
		{
			return m_converter((SearchLevels<String>)editValue);
		}
		public override String GetDisplayText(Object editValue)
		{
			return m_converter((SearchLevels<String>)editValue);
		}
	}
}
