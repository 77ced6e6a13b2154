/*
 * Places filter items in a BarSubItem menu and shows the filter state on that sub item. Each
 * Set...Selected method builds the same content twice: once as plain hint lines and once as a
 * SuperToolTip with the caption as its title. SetToolTip then keeps only one of them, according to
 * the requested tooltip type.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using Quest.Common.Forms;
using Quest.Common.Forms.DE;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.UI.Properties;

namespace Quest.Schema.Common.UI.Filters.Legacy
{
  public sealed class BarSubItemPlaceDescriptor : BarLinksHolderPlaceDescriptor<BarSubItem>
  {
    public BarSubItemPlaceDescriptor(BarSubItem holder)
      : base(holder)
    {
    }

    public BarSubItemPlaceDescriptor(BarSubItem holder, BarItemInsertTypes insertType)
      : base(holder, insertType)
    {
    }

    public BarSubItemPlaceDescriptor(BarSubItem holder, BarItemInsertTypes insertType, bool beginGroup)
      : base(holder, insertType, beginGroup)
    {
    }

    public BarSubItemPlaceDescriptor(BarSubItem holder, BarItem anchor, BarItemInsertTypes insertType, bool beginGroup)
      : base(holder, anchor, insertType, beginGroup)
    {
    }

    public override void SetVisible(bool visible)
    {
      Holder.Visibility = visible ? BarItemVisibility.Always : BarItemVisibility.Never;
    }

    /// <summary>
    /// The tooltip reads the caption followed by the show-all text.
    /// </summary>
    public override void SetAllSelected(ToolTipType toolTipType)
    {
      StringBuilder hint = new StringBuilder();
      SuperToolTip superToolTip = new SuperToolTip();

      hint.AppendLine(Holder.Caption);
      superToolTip.Items.AddTitle(Holder.Caption);
      hint.AppendLine(Resources.Filter_ShowAll);
      superToolTip.Items.Add(Resources.Filter_ShowAll);
      SetToolTip(toolTipType, superToolTip, hint);
    }

    /// <summary>
    /// Same layout as SetAllSelected, with the show-none text.
    /// </summary>
    public override void SetNoneSelected(ToolTipType toolTipType)
    {
      StringBuilder hint = new StringBuilder();
      SuperToolTip superToolTip = new SuperToolTip();

      hint.AppendLine(Holder.Caption);
      superToolTip.Items.AddTitle(Holder.Caption);
      hint.AppendLine(Resources.Filter_ShowNone);
      superToolTip.Items.Add(Resources.Filter_ShowNone);
      SetToolTip(toolTipType, superToolTip, hint);
    }

    /// <summary>
    /// With no values in filter, the tooltip holds only the caption and the selected heading.
    /// </summary>
    public override void SetIndeterminateState<T>(ToolTipType toolTipType, List<T> filter, ILocalizerWithNameAndIcon<T> localizer, ImageList images)
    {
      StringBuilder hint = new StringBuilder();
      SuperToolTip superToolTip = new SuperToolTip();

      hint.AppendLine(Holder.Caption);
      superToolTip.Items.AddTitle(Holder.Caption);
      hint.AppendLine(Resources.Filter_Selected);
      superToolTip.Items.Add(Resources.Filter_Selected);

      // Each selected filter value adds one line: its localized name in the hint, and a tooltip
      // item with that name and the icon at pair.IcoIndex in images.
      foreach (T item in filter)
      {
        NameAndIconPair pair = localizer.Localize(item);
        hint.AppendLine(pair.Name);
        ToolTipItem toolTipItem = superToolTip.Items.Add(pair.Name);
        toolTipItem.Images = images;
        toolTipItem.ImageIndex = pair.IcoIndex;
      }
      SetToolTip(toolTipType, superToolTip, hint);
    }

    private void SetToolTip(ToolTipType toolTipType, SuperToolTip superToolTip, StringBuilder hint)
    {
      // The type is resolved first. For SuperTip the plain hint is cleared, and for Standard the
      // SuperTip is cleared, so the sub item never carries both; any other resolved value throws.
      switch (toolTipType.Resolve())
      {
        case ToolTipType.SuperTip:
          Holder.Hint = null;
          Holder.SuperTip = superToolTip;
          break;

        case ToolTipType.Standard:
          Holder.SuperTip = null;
          Holder.Hint = hint.ToString();
          break;

        default:
          throw new ApplicationException("Wrong logical branch.");
      }
    }
  }
}
