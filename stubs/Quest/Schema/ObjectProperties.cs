// Stand-in for Quest.Schema.Common.Interfaces (the product's interface library): object properties, their
// values, the records that viewers show and the compare statuses.
using System;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;

namespace Quest.Schema.Common.Interfaces.ObjectProperties
{
    /// <summary>
    /// A property of the model's objects; properties of the same name are the same property.
    /// </summary>
    public class PropertyInfo
    {
        public PropertyInfo(string name, Type valueType)
        {
            Name = name;
            ValueType = valueType;
        }

        public string Name { get; private set; }

        public Type ValueType { get; private set; }

        public override bool Equals(object obj)
        {
            var other = obj as PropertyInfo;
            return other != null && other.Name == Name;
        }

        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public class PropertyInfo<T> : PropertyInfo
    {
        public PropertyInfo(string name) : base(name, typeof(T))
        {
        }
    }

    [Flags]
    public enum PropertyContextStates
    {
        None = 0,
        AllAdded = 1,
        AllDiscarded = 2
    }
}

namespace Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues
{
    public interface IPropertyValue
    {
        object Value { get; }
    }

    public interface IPropertyValue<T> : IPropertyValue
    {
        new T Value { get; }
    }
}

namespace Quest.Schema.Common.Interfaces.Compare
{
    public enum CompareStatuses
    {
        NotCompared,
        Common,
        CommonIgnoreCase,
        Modified,
        LeftLonely,
        RightLonely
    }
}

namespace Quest.Schema.Common.Interfaces.Viewer
{
    using Quest.Schema.Common.Interfaces.Compare;

    /// <summary>
    /// A property of one object, as a viewer shows it.
    /// </summary>
    public class PropertyViewRecord
    {
        public PropertyViewRecord(PropertyInfo info, IPropertyValue value, PropertyContextStates state)
        {
            Info = info;
            Value = value;
            State = state;
        }

        public PropertyInfo Info { get; private set; }

        public IPropertyValue Value { get; private set; }

        public PropertyContextStates State { get; private set; }
    }

    /// <summary>
    /// A property of a pair of objects; its status compares the source value with the target value.
    /// </summary>
    public class SinglePairPropertyViewRecord
    {
        public SinglePairPropertyViewRecord(PropertyInfo info, IPropertyValue sourceValue, IPropertyValue targetValue, IPropertyValue mappingValue)
        {
            Info = info;
            SourceValue = sourceValue;
            TargetValue = targetValue;
            MappingValue = mappingValue;
        }

        public PropertyInfo Info { get; private set; }

        public IPropertyValue SourceValue { get; private set; }

        public IPropertyValue TargetValue { get; private set; }

        public IPropertyValue MappingValue { get; private set; }

        /// <summary>
        /// LeftLonely or RightLonely where only one object has the property; Common where the values are
        /// equal, CommonIgnoreCase where they differ in case only, else Modified.
        /// </summary>
        public CompareStatuses Status
        {
            get
            {
                if (SourceValue == null || TargetValue == null)
                {
                    return SourceValue == null ? (TargetValue == null ? CompareStatuses.NotCompared : CompareStatuses.RightLonely) : CompareStatuses.LeftLonely;
                }
                if (Equals(SourceValue.Value, TargetValue.Value))
                {
                    return CompareStatuses.Common;
                }
                var source = SourceValue.Value as string;
                var target = TargetValue.Value as string;
                return source != null && target != null && string.Equals(source, target, StringComparison.OrdinalIgnoreCase)
                    ? CompareStatuses.CommonIgnoreCase
                    : CompareStatuses.Modified;
            }
        }
    }
}
