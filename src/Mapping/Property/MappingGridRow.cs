/*
 * Adapts one mapping row for grid binding by passing its flags, state, property info and values
 * through to the row. It also computes a localized full object name once, at construction, from
 * the row's search levels.
 */
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Model.Pair.Single.Mapping;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.UI.Mapping.Property
{
	public sealed class MappingGridRow
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly MappingRow<string> m_row;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly string m_name;

		public MappingGridRow(MappingRow<string> row, Quest.Schema.Common.Interfaces.SchemaService service)
		{
			m_row = row;

            // m_row must be assigned before this line, because MappingRow reads it. The name goes
            // through the levels-name resolver and then the full-name localizer, and is computed
            // only here, so ObjectName does not follow later changes to the row's levels.
            SearchLevels<string> name = MappingRow.Levels;
            name = service.SearchLevelsNameResolver.Localize(name);
            m_name = service.LevelsFullNameLocalizer.Localize(name);
		}

		public bool Required { [DebuggerStepThrough] get { return m_row.Required; } }

        public bool Active
        {
            [DebuggerStepThrough]
            get { return MappingRow.Active; }

            [DebuggerStepThrough]
            set { MappingRow.Active = value; }
        }
        public MappingRowStates State
        {
			[DebuggerStepThrough]
			get { return MappingRow.State; }
		}

		public string ObjectName { get { return m_name; } }
		/// <summary>
		/// Masks the last level's TypeIndex with 0x7FFFC000, which keeps bits 14 to 30 and clears
		/// the low 14 bits and the sign bit; for example 0x00014005 becomes 0x00014000.
		/// </summary>
		public int ObjectStrongType { [DebuggerStepThrough] get { return MappingRow.Levels.LastLevel.TypeIndex & 0x7FFFC000; } }
		public MappingPropertyInfo Info { [DebuggerStepThrough] get { return MappingRow.PropertyInfo; } }
		public IPropertyValue SourceValue { [DebuggerStepThrough] get { return MappingRow.SourceValue; } }
		public IPropertyValue MappingValue { [DebuggerStepThrough] get { return MappingRow.MappingValue; } [DebuggerStepThrough] set { MappingRow.MappingValue = value; } }



		public MappingRow<string> MappingRow { [DebuggerStepThrough] get { return m_row; } }
	}
}
