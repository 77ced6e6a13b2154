/*
 * Converts between the editor's tri-state flag and a plain bool.
 */
namespace Quest.Schema.Common.UI.TextViewer.CodeComparer
{
    public static class DefaultableBooleanHelper
    {
        #region Public Methods

        /// <summary>
        /// Only True maps to true; every other value comes back as false, so the third state is
        /// read as false.
        /// </summary>
        public static bool ConvertToBoolean(ActiproSoftware.ComponentModel.DefaultableBoolean defaultableBoolean)
        {
            var result = false;
            if (defaultableBoolean == ActiproSoftware.ComponentModel.DefaultableBoolean.True)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Never produces the third state: true becomes True and false becomes False.
        /// </summary>
        public static ActiproSoftware.ComponentModel.DefaultableBoolean ConvertFromBoolean(bool bValue)
        {
            var def = ActiproSoftware.ComponentModel.DefaultableBoolean.False;
            if (bValue)
            {
                def = ActiproSoftware.ComponentModel.DefaultableBoolean.True;
            }

            return def;
        }

        #endregion Public Methods
    }
}
