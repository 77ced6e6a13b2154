// Stand-in for Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues (the product's interface
// library): the value of an object's property.
namespace Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues
{
    public interface IPropertyValue
    {
    }
}
