// Stand-in for Quest.Common.Forms (the maker's forms library): whether the code runs in a designer.
using System.ComponentModel;

namespace Quest.Common.Forms
{
    public static class DesignModeUtils
    {
        public static bool InDesignMode
        {
            get { return LicenseManager.UsageMode == LicenseUsageMode.Designtime; }
        }
    }
}
