/*
 * Defines the three shared filters as static instances. Each one writes a value as a 32-bit
 * integer and reads it back: the two status filters cast through their enum type, and the type
 * filter keeps a plain int. Because FilterInfo compares by type, these instances match any other
 * instance of the same private class, such as one read back from a saved profile.
 */
using System.IO;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.SyncObjects;

namespace Quest.Schema.Common.UI.Interfaces.Filters
{
    /// <summary>
    /// The filters of the pair model viewers: by synchronization status, by compare status and by object type
    /// </summary>
    public static class CommonFilters
    {
        public static readonly FilterInfo SyncStatus = new SyncStatusFilter();
        public static readonly FilterInfo CompareStatus = new CompareStatusFilter();
        public static readonly FilterInfo PairModelTypes = new PairModelTypesFilter();

        private sealed class SyncStatusFilter : FilterInfo
        {
            public override void Serialize(object value, BinaryWriter writer)
            {
                writer.Write((int)(SyncStatuses)value);
            }

            public override object Deserialize(BinaryReader reader)
            {
                // There is no range check, so any integer read comes back as a SyncStatuses value,
                // whether the enum defines it or not.
                return (SyncStatuses)reader.ReadInt32();
            }
        }

        private sealed class CompareStatusFilter : FilterInfo
        {
            public override void Serialize(object value, BinaryWriter writer)
            {
                writer.Write((int)(CompareStatuses)value);
            }

            public override object Deserialize(BinaryReader reader)
            {
                return (CompareStatuses)reader.ReadInt32();
            }
        }

        /// <summary>
        /// Values are object type indexes
        /// </summary>
        private sealed class PairModelTypesFilter : FilterInfo
        {
            public override void Serialize(object value, BinaryWriter writer)
            {
                // The value must be a boxed int; unboxing any other boxed type, such as a long or
                // short, throws InvalidCastException.
                writer.Write((int)value);
            }

            public override object Deserialize(BinaryReader reader)
            {
                return reader.ReadInt32();
            }
        }
    }
}
