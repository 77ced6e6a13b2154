using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;

namespace Quest.Schema.Common.UI.Interfaces.ObjectProperties.Common
{
    /// <summary>
    /// Gives the values of an object's properties
    /// </summary>
    public interface IPropertyHolder
    {
        bool TryGetProperty<TValue>(PropertyInfo<TValue> info, out IPropertyValue<TValue> value);
    }
}
