// Stand-in for DevExpress.Utils (DevExpress WinForms): the collections with AddRange and the
// three-state boolean.
using System.Collections.ObjectModel;

namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        Default,
        True,
        False
    }

    public class ItemCollection<T> : Collection<T>
    {
        public void AddRange(T[] items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }
    }
}
