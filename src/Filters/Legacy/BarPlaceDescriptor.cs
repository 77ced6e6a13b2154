/*
 * Places filter items on a Bar. While the bar is still loading, it works on the bar's
 * LinksPersistInfo list instead of its live ItemLinks, and anchor lookup follows the same switch.
 */
using DevExpress.XtraBars;

namespace Quest.Schema.Common.UI.Filters.Legacy
{
  public sealed class BarPlaceDescriptor : BarLinksHolderPlaceDescriptor<Bar>
  {
    public BarPlaceDescriptor(Bar holder)
      : base(holder)
    {
    }

    public BarPlaceDescriptor(Bar holder, BarItemInsertTypes insertType)
      : base(holder, insertType)
    {
    }

    public BarPlaceDescriptor(Bar holder, BarItemInsertTypes insertType, bool beginGroup)
      : base(holder, insertType, beginGroup)
    {
    }

    public BarPlaceDescriptor(Bar holder, BarItem anchor, BarItemInsertTypes insertType, bool beginGroup)
      : base(holder, anchor, insertType, beginGroup)
    {
    }

    protected override BarItemLink AddItem(BarItem item, bool beginGroup)
    {
      // During loading, a LinkPersistInfo carrying the group flag is added in place of a link, and
      // its Link is returned.
      if (Holder.IsLoading)
      {
        LinkPersistInfo persistInfo = new LinkPersistInfo(item, beginGroup);
        Holder.LinksPersistInfo.Add(persistInfo);
        return persistInfo.Link;
      }

      return base.AddItem(item, beginGroup);
    }

    protected override BarItemLink InsertItem(int index, BarItem item, bool beginGroup)
    {
      if (Holder.IsLoading)
      {
        LinkPersistInfo persistInfo = new LinkPersistInfo(item, beginGroup);
        Holder.LinksPersistInfo.Insert(index, persistInfo);
        return persistInfo.Link;
      }

      return base.InsertItem(index, item, beginGroup);
    }

    protected override int? GetAnchorIndex(BarItem anchor)
    {
      if (!Holder.IsLoading)
        return base.GetAnchorIndex(anchor);

      // Searches the same list that loading-time inserts write to, so the anchor index matches the
      // positions InsertItem receives.
      for (int i = 0; i < Holder.LinksPersistInfo.Count; ++i)
        if (ReferenceEquals(Holder.LinksPersistInfo[i].Item, anchor))
          return i;
      return null;
    }
  }
}
