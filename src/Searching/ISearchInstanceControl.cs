/*
 * Contract for a search editor control. It returns its search instances, toggles its buttons,
 * takes an object type visibility controller and raises SearchClicked.
 */
using Quest.Schema.Common.Interfaces.Searching;
using System;
using System.Collections.Generic;

namespace Quest.Schema.Common.UI.Searching
{
    public interface ISearchInstanceControl
    {
        bool ButtonsEnabled { get; set; }
        List<SearchInstance> GetInstances();
        void InitializeObjTypeVisibilityController(IObjTypeVisibilityController controller);

        event EventHandler<SearchClickedEventArgs> SearchClicked;
    }
}
