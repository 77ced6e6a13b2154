/*
 * Supplies a single shared IObjTypeVisibilityController that reports every search object type as
 * visible and never signals a change.
 */
using System;
using Quest.Schema.Common.Interfaces.Searching;

namespace Quest.Schema.Common.UI.Searching
{
    /// <summary>
    /// Shows every object type; used where no visibility controller is given.
    /// </summary>
    public sealed class EmptyObjTypeVisibilityController : IObjTypeVisibilityController
    {
        public static readonly EmptyObjTypeVisibilityController Instance = new EmptyObjTypeVisibilityController();

        private EmptyObjTypeVisibilityController()
        {
        }

        public event EventHandler VisibilityChanged
        {
            // Handlers are thrown away, because visibility never changes and the event is never
            // raised.
            add { }
            remove { }
        }

        public SearchObjTypeVisibility GetTypeVisibility(SearchObjType type)
        {
            return SearchObjTypeVisibility.Visible;
        }
    }
}
