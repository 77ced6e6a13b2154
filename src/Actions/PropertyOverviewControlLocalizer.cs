/*
 * Maps an action record's numeric type to the viewer control type that shows its details, and
 * returns null where an action has no such viewer.
 */
using System;
using Quest.Schema.Common.Interfaces.Actions.Records;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.UI.Actions
{
    /// <summary>
    /// Represents a localizer for <see cref="PropertyOverviewControl"/>.
    /// </summary>
    public class PropertyOverviewControlLocalizer : Localizer<ActionRecord, Type>
    {
        #region Methods (1)

        // Public Methods (1) 

        /// <summary>
        /// Localizes the specified action.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <returns>The type of <see cref="PropertyOverviewControl"/>.</returns>
        public override Type Localize(ActionRecord action)
        {
            // A null action yields no viewer rather than an exception.
            if (ReferenceEquals(action, null))
            {
                return null;
            }

            // Codes -8, -7, -1, 0, -9, -10 and -11 give null, -6 gives CommentContentViewer, and
            // -2, -3 and -4 all give PropertyContentViewer; for example, -4 returns
            // typeof(PropertyContentViewer).
            switch (action.Type)
            {
                case -8:
                case -7:
                case -1:

                case 0:
                    return null;

                case -6:
                    return typeof(CommentContentViewer);

                case -3:
                    return typeof(PropertyContentViewer);

                case -4:
                case -2:
                    return typeof(PropertyContentViewer);

                case -9:
                    return null;

                case -10:
                    return null;

                case -11:
                    return null;

                // Any code outside the listed values throws ApplicationException, so a new action
                // type has to be added to this switch.
                default:
                    throw new ApplicationException("Wrong logical branch.");
            }
        }

        #endregion Methods
    }
}
