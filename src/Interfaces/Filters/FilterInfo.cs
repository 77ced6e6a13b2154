using System;
using System.IO;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.UI.Interfaces.Filters
{
    /// <summary>
    /// A filter of a filter panel; the host's filters derive from it. A filter is known by its type: two
    /// instances of one type are the same filter, so that the instances read back from saved profiles and
    /// layouts find the live ones as dictionary keys
    /// </summary>
    [SerializableFormatter(typeof(Formatter))]
    public abstract class FilterInfo
    {
        /// <summary>
        /// Writes a value of the filter
        /// </summary>
        public abstract void Serialize(object value, BinaryWriter writer);

        /// <summary>
        /// Reads a value of the filter back
        /// </summary>
        public abstract object Deserialize(BinaryReader reader);

        public override bool Equals(object obj)
        {
            return !ReferenceEquals(obj, null) && obj.GetType() == GetType();
        }

        public override int GetHashCode()
        {
            return GetType().GetHashCode();
        }

        public static bool operator ==(FilterInfo left, FilterInfo right)
        {
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }

        public static bool operator !=(FilterInfo left, FilterInfo right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Writes the filter's type and reads back a new instance of it
        /// </summary>
        private sealed class Formatter : CompatibilityByteClassFormatter<FilterInfo>
        {
            protected override void ProtectedSerializeTo(FilterInfo value, BinaryWriter writer)
            {
                writer.Write(value.GetType().AssemblyQualifiedName);
            }

            protected override FilterInfo ProtectedDeserializeFrom(byte compatibility, BinaryReader reader)
            {
                return (FilterInfo)Activator.CreateInstance(Type.GetType(reader.ReadString(), true), true);
            }

            protected override byte GetCompatibilityVersion(FilterInfo value)
            {
                return 0;
            }
        }
    }
}
