// Stand-in for Quest.Schema.Common.Interfaces.Model.Pair.Single.Mapping (the product's interface library):
// the mapping of property values of source objects to the values their targets get.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Interfaces.Model.Pair.Single.Mapping
{
    public enum MappingRowStates
    {
        Unchanged,
        Modified
    }

    /// <summary>
    /// A property whose values are mapped.
    /// </summary>
    public class MappingPropertyInfo
    {
        public MappingPropertyInfo(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>
    /// The values a property can take, with the one it takes by default.
    /// </summary>
    public abstract class MappingValues
    {
        protected MappingValues(IPropertyValue defaultValue)
        {
            DefaultValue = defaultValue;
        }

        public IPropertyValue DefaultValue { get; private set; }
    }

    public class MappingValuesList : MappingValues, IEnumerable<IPropertyValue>
    {
        readonly List<IPropertyValue> m_values;

        public MappingValuesList(IPropertyValue defaultValue, params IPropertyValue[] values)
            : base(defaultValue)
        {
            m_values = values.ToList();
        }

        public IEnumerator<IPropertyValue> GetEnumerator()
        {
            return m_values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// The mapping of one property of one object: its source value and the value the target gets.
    /// </summary>
    public class MappingRow<T>
    {
        readonly IPropertyValue m_initialValue;

        public MappingRow(SearchLevels<T> levels, MappingPropertyInfo propertyInfo, bool required, bool active, IPropertyValue sourceValue, IPropertyValue mappingValue)
        {
            Levels = levels;
            PropertyInfo = propertyInfo;
            Required = required;
            Active = active;
            SourceValue = sourceValue;
            MappingValue = m_initialValue = mappingValue;
        }

        public SearchLevels<T> Levels { get; private set; }

        public MappingPropertyInfo PropertyInfo { get; private set; }

        public bool Required { get; private set; }

        /// <summary>
        /// Whether the mapping is applied.
        /// </summary>
        public bool Active { get; set; }

        public IPropertyValue SourceValue { get; private set; }

        public IPropertyValue MappingValue { get; set; }

        /// <summary>
        /// Modified once the mapping value differs from the one the row was made with.
        /// </summary>
        public MappingRowStates State
        {
            get { return Equals(MappingValue, m_initialValue) ? MappingRowStates.Unchanged : MappingRowStates.Modified; }
        }
    }

    /// <summary>
    /// The rows of a mapping and, per property, the values of the source and of the target.
    /// </summary>
    public class MappingTable<T>
    {
        public MappingTable()
        {
            Rows = new List<MappingRow<T>>();
            SourcePropertyValues = new Dictionary<MappingPropertyInfo, MappingValues>();
            TargetPropertyValues = new Dictionary<MappingPropertyInfo, MappingValues>();
        }

        public List<MappingRow<T>> Rows { get; private set; }

        public Dictionary<MappingPropertyInfo, MappingValues> SourcePropertyValues { get; private set; }

        public Dictionary<MappingPropertyInfo, MappingValues> TargetPropertyValues { get; private set; }

        public MappingValues GetTargetPropertyValues(MappingPropertyInfo info)
        {
            return TargetPropertyValues[info];
        }
    }
}
