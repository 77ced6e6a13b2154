// Stand-in for Quest.Schema.Common.Interfaces.Model (the product's interface library): the model a viewer
// shows, which the host implements.
namespace Quest.Schema.Common.Interfaces.Model
{
    public interface IModelViewManager
    {
    }
}
