/*
 * Bit flags for the caption parts to show; All is Caption, CheckAll and ClearAll combined (1 | 2 |
 * 4 = 7).
 */
using System;

namespace Quest.Schema.Common.UI.Common
{
    [Flags]
    public enum ShowCaptionMode : byte
    {
        None = 0,
        Caption = 1,
        CheckAll = 1 << 1,
        ClearAll = 1 << 2,
        All = Caption | ClearAll | CheckAll
    }
}
