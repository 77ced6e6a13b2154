// Stand-in for Quest.Schema.Common.Interfaces.Types (the product's interface library): the object types of
// a platform.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Quest.Schema.Common.Interfaces.Types
{
    public class TypeInfo
    {
        public TypeInfo(int index, string name)
        {
            Index = index;
            Name = name;
        }

        public int Index { get; private set; }

        public string Name { get; private set; }
    }

    public class TypeInfoCollection : KeyedCollection<int, TypeInfo>
    {
        public bool TryGetValue(int index, out TypeInfo typeInfo)
        {
            typeInfo = Contains(index) ? this[index] : null;
            return typeInfo != null;
        }

        public int[] GetAllIndexes()
        {
            return Items.Select(t => t.Index).ToArray();
        }

        protected override int GetKeyForItem(TypeInfo item)
        {
            return item.Index;
        }
    }
}
