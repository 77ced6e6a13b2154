// Stand-in for Quest.Common.Forms.DE (the maker's forms library): the tool tip style a control shows.
using DevExpress.Utils;

namespace Quest.Common.Forms.DE
{
    public static class ToolTipTypeExtensions
    {
        /// <summary>
        /// The style shown for a setting: Default is the standard hint
        /// </summary>
        public static ToolTipType Resolve(this ToolTipType type)
        {
            return type == ToolTipType.Default ? ToolTipType.Standard : type;
        }
    }
}
