// Stand-in for Quest.Schema.Common.Interfaces.Viewer.Template.NameResolver (the product's interface library):
// the way a template names objects, handed to the plain grid's controller.
namespace Quest.Schema.Common.Interfaces.Viewer.Template.NameResolver
{
    public class NameResolverInfo
    {
    }
}
