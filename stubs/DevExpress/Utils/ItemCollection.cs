// Stand-in for DevExpress.Utils (DevExpress WinForms): the collections with AddRange, the three-state
// boolean and the format settings.
using System.Collections.ObjectModel;

namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        Default,
        True,
        False
    }

    /// <summary>
    /// How an editor formats its values.
    /// </summary>
    public class FormatInfo
    {
        public string FormatString { get; set; }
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
