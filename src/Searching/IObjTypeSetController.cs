/*
 * Contract for a controller that holds the current object type filter set, lets it be customized
 * and signals when it changes.
 */
using System;
using Quest.Schema.Common.Interfaces.Searching;

namespace Quest.Schema.Common.UI.Searching
{
    public interface IObjTypeSetController
    {
        event EventHandler CurrentSetChanged;

        SearchObjTypeFilterSet CurrentSet { get; }

        void CustomizeSet(IObjTypeVisibilityController controller);
    }
}
