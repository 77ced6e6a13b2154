/*
 * Wraps a set of property-viewer records in the IPropertyHolder lookup, keyed by each record's
 * Info, so display code can fetch typed values by property.
 */
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.UI.Interfaces.ObjectProperties.Common;

namespace Quest.Schema.Common.UI.ObjectProperties.Viewers.Common
{
    /// <summary>
    /// Gives the values of an object's properties from the records of a property viewer
    /// </summary>
    sealed class PropertyViewRecordHolder : IPropertyHolder
    {
        private readonly Dictionary<PropertyInfo, PropertyViewRecord> m_records = new Dictionary<PropertyInfo, PropertyViewRecord>();

        public PropertyViewRecordHolder(IEnumerable<PropertyViewRecord> records)
        {
            foreach (PropertyViewRecord record in records)
            {
                // Dictionary.Add throws ArgumentException if two records share the same Info.
                m_records.Add(record.Info, record);
            }
        }

        public bool TryGetProperty<TValue>(PropertyInfo<TValue> info, out IPropertyValue<TValue> value)
        {
            PropertyViewRecord record;
            if (m_records.TryGetValue(info, out record))
            {
                // The stored value is cast to the requested type; a record whose value has a
                // different type throws InvalidCastException here.
                value = (IPropertyValue<TValue>)record.Value;
                return true;
            }
            value = null;
            return false;
        }
    }
}
