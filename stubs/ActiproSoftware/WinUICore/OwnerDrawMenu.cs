// Stand-in for ActiproSoftware.WinUICore (Actipro WinForms): context menus, on the Windows Forms menus.
using System;
using System.Windows.Forms;

namespace ActiproSoftware.WinUICore
{
    public class OwnerDrawContextMenu : ContextMenu
    {
    }

    public class OwnerDrawMenuItem : MenuItem
    {
        /// <summary>
        /// A plain item; "-" makes a separator.
        /// </summary>
        public OwnerDrawMenuItem(string text) : base(text)
        {
        }

        public OwnerDrawMenuItem(string text, int imageIndex, EventHandler onClick, Shortcut shortcut, object tag) : base(text, onClick, shortcut)
        {
            Tag = tag;
        }
    }
}
