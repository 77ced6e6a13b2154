// Stand-in for Quest.Schema.Common.Interfaces.Viewer.Template.NameResolver (the product's interface library):
// the way a template names objects, handed to the plain grid's controller and chosen in a template.
namespace Quest.Schema.Common.Interfaces.Viewer.Template.NameResolver
{
    /// <summary>
    /// A way of naming the objects of a tree, known by its name.
    /// </summary>
    public class NameResolverInfo
    {
        public NameResolverInfo(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
