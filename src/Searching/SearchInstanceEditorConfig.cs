/*
 * Bit flags for the search instance editor. The values are 1, 2 and 4, each shifted from the one
 * before, so any of them can be combined.
 */
using System;

namespace Quest.Schema.Common.UI.Searching
{
    [Flags]
    public enum SearchInstanceEditorConfig
    {
        None = 0,
        HideIncludeSystem = 1,
        ShowOptionsInSimpleSearch = HideIncludeSystem << 1,
        ShowEscapeCharacters = ShowOptionsInSimpleSearch << 1
    }
}
