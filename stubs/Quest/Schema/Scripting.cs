// Stand-in for Quest.Schema.Common.Interfaces (the product's interface library): script locations and texts.
using System;

namespace Quest.Schema.Common.Interfaces.Actions
{
    /// <summary>
    /// A span of a script: its offset and length.
    /// </summary>
    [Serializable]
    public struct ScriptLocation
    {
        public static readonly ScriptLocation Empty = new ScriptLocation();

        public ScriptLocation(int offset, int length) : this()
        {
            Offset = offset;
            Length = length;
        }

        public int Offset { get; private set; }

        public int Length { get; private set; }
    }
}

namespace Quest.Schema.Common.Interfaces.Scripting
{
    public class ScriptTextStorage
    {
        public ScriptTextStorage(string value)
        {
            Value = value;
        }

        public string Value { get; private set; }
    }
}
