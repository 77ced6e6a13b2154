using Quest.Schema.Common.Interfaces.Actions;

namespace Quest.Schema.Common.UI.Interfaces.Actions
{
    /// <summary>
    /// The host's viewer of a list of actions: gives what the overview of an action shows
    /// </summary>
    public interface IActionContainerViewer
    {
        ActionOverviewContent GetOverviewContent(int actionId);
    }
}
