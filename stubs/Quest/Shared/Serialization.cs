// Stand-in for Quest.Shared.Serialization (the maker's shared library): binary formatters of types, found
// through the formatter type a class names in its SerializableFormatter attribute.
using System;
using System.Collections.Generic;
using System.IO;

namespace Quest.Shared.Serialization
{
    /// <summary>
    /// Names the formatter that writes and reads the instances of the class
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class SerializableFormatterAttribute : Attribute
    {
        public SerializableFormatterAttribute(Type formatterType)
        {
            FormatterType = formatterType;
        }

        public Type FormatterType { get; private set; }
    }

    /// <summary>
    /// Writes values of a type to a binary stream and reads them back
    /// </summary>
    public abstract class Formatter<T>
    {
        public abstract void SerializeTo(T value, BinaryWriter writer);

        public abstract T DeserializeFrom(BinaryReader reader);

        public void SerializeTo(T value, Stream stream)
        {
            using (var writer = new BinaryWriter(stream, System.Text.Encoding.UTF8, true))
            {
                SerializeTo(value, writer);
            }
        }

        public T DeserializeFrom(Stream stream)
        {
            using (var reader = new BinaryReader(stream, System.Text.Encoding.UTF8, true))
            {
                return DeserializeFrom(reader);
            }
        }
    }

    /// <summary>
    /// A formatter of a class: writes whether the value is null, then a compatibility byte, then the value's
    /// own record; reading hands the byte to the record's reader
    /// </summary>
    public abstract class CompatibilityByteClassFormatter<T> : Formatter<T>
        where T : class
    {
        public sealed override void SerializeTo(T value, BinaryWriter writer)
        {
            writer.Write(!ReferenceEquals(value, null));
            if (ReferenceEquals(value, null))
            {
                return;
            }
            writer.Write(GetCompatibilityVersion(value));
            ProtectedSerializeTo(value, writer);
        }

        public sealed override T DeserializeFrom(BinaryReader reader)
        {
            if (!reader.ReadBoolean())
            {
                return null;
            }
            return ProtectedDeserializeFrom(reader.ReadByte(), reader);
        }

        protected abstract void ProtectedSerializeTo(T value, BinaryWriter writer);

        protected abstract T ProtectedDeserializeFrom(byte compatibility, BinaryReader reader);

        protected abstract byte GetCompatibilityVersion(T value);
    }

    /// <summary>
    /// Finds the formatter of a type: the one its SerializableFormatter attribute names (on the type or a base
    /// class), a list formatter over the formatter of the items, or a formatter of an enum's number
    /// </summary>
    public static class Formatters
    {
        public static Formatter<T> GetFormatter<T>()
        {
            var type = typeof(T);
            if (type.IsEnum)
            {
                return (Formatter<T>)Activator.CreateInstance(typeof(EnumFormatter<>).MakeGenericType(type));
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var listFormatter = typeof(ListFormatter<>).MakeGenericType(type.GetGenericArguments());
                return (Formatter<T>)Activator.CreateInstance(listFormatter);
            }
            for (var current = type; current != null; current = current.BaseType)
            {
                var attribute = (SerializableFormatterAttribute)Attribute.GetCustomAttribute(current, typeof(SerializableFormatterAttribute), false);
                if (attribute != null)
                {
                    return (Formatter<T>)Activator.CreateInstance(attribute.FormatterType, true);
                }
            }
            throw new InvalidOperationException("No formatter for " + type.FullName + ".");
        }

        /// <summary>
        /// Writes an enum value as its number.
        /// </summary>
        sealed class EnumFormatter<TEnum> : Formatter<TEnum>
        {
            public override void SerializeTo(TEnum value, BinaryWriter writer)
            {
                writer.Write(Convert.ToInt64(value));
            }

            public override TEnum DeserializeFrom(BinaryReader reader)
            {
                return (TEnum)Enum.ToObject(typeof(TEnum), reader.ReadInt64());
            }
        }

        sealed class ListFormatter<TItem> : CompatibilityByteClassFormatter<List<TItem>>
        {
            readonly Formatter<TItem> m_itemFormatter = GetFormatter<TItem>();

            protected override void ProtectedSerializeTo(List<TItem> value, BinaryWriter writer)
            {
                writer.Write(value.Count);
                foreach (var item in value)
                {
                    m_itemFormatter.SerializeTo(item, writer);
                }
            }

            protected override List<TItem> ProtectedDeserializeFrom(byte compatibility, BinaryReader reader)
            {
                var count = reader.ReadInt32();
                var list = new List<TItem>(count);
                for (var i = 0; i < count; i++)
                {
                    list.Add(m_itemFormatter.DeserializeFrom(reader));
                }
                return list;
            }

            protected override byte GetCompatibilityVersion(List<TItem> value)
            {
                return 0;
            }
        }
    }
}
