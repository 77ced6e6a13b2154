/*
 * Adds filter items to a bar links holder at a fixed place. The constructor finds an optional
 * anchor and stores the placement as a delegate. Each public add call runs through
 * InternalAddItem, which marks only the first item as a group start, and then through that
 * delegate. The delegate either appends via AddItem or inserts via InsertItem at a running index.
 * Both of those methods are virtual, so a holder that keeps its links elsewhere can redirect them.
 */
using System;
using System.Diagnostics;
using DevExpress.Utils;
using DevExpress.XtraBars;

namespace Quest.Schema.Common.UI.Filters.Legacy
{
  public class BarLinksHolderPlaceDescriptor<THolder> : FilterPlaceDescriptor where THolder : BarLinksHolder
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly THolder            m_holder;
    private readonly bool               m_beginGroup;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly Func<BarItem, bool, BarItemLink> m_addLinkFunc;

    public BarLinksHolderPlaceDescriptor(THolder holder)
      : this(holder, null, BarItemInsertTypes.After, false)
    {
    }

    public BarLinksHolderPlaceDescriptor(THolder holder, BarItemInsertTypes insertType)
      : this(holder, null, insertType, false)
    {
    }

    public BarLinksHolderPlaceDescriptor(THolder holder, BarItemInsertTypes insertType, bool beginGroup)
      : this(holder, null, insertType, beginGroup)
    {
    }

    private bool m_first = true;

    public BarLinksHolderPlaceDescriptor(THolder holder, BarItem anchor, BarItemInsertTypes insertType, bool beginGroup)
    {
      if (ReferenceEquals(holder, null))
        throw new ArgumentNullException("holder");
      m_holder = holder;
      m_beginGroup = beginGroup;
      int? _startIndex = null;
      // If there is no anchor, or the anchor is not found, the index stays null. Before then
      // inserts from the top, and After appends at the end.
      if (!ReferenceEquals(anchor, null))
        _startIndex = GetAnchorIndex(anchor);
      switch (insertType)
      {
        case BarItemInsertTypes.Before:
          if (!_startIndex.HasValue)
            _startIndex = 0;
          // The lambda captures _startIndex and post-increments it, so items keep their call
          // order. With the anchor at 3, the first item goes to 3 and the second to 4, and the
          // anchor ends up at 5.
          m_addLinkFunc = (item, itemBeginGroup) => InsertItem((_startIndex++).Value, item, itemBeginGroup);
          break;

        case BarItemInsertTypes.After:
          // Items go just past the anchor: an anchor at 3 gives positions 4, 5 and so on.
          if (_startIndex.HasValue)
            _startIndex++;
          m_addLinkFunc = !_startIndex.HasValue
                            ? ((item, itemBeginGroup) => AddItem(item, itemBeginGroup))
                            : (Func<BarItem, bool, BarItemLink>)((item, itemBeginGroup) => InsertItem((_startIndex++).Value, item, itemBeginGroup));
          break;

        default:
          throw new ApplicationException("Wrong logical branch.");
      }
    }

    public THolder Holder
    {
      [DebuggerStepThrough]
      get
      {
        return m_holder;
      }
    }

    public override void AddItem(BarItem item)
    {
      InternalAddItem(item);
    }

    public override void AddSelectAllItem(BarButtonItem item)
    {
      InternalAddItem(item);
    }

    public sealed override void BeginUpdate()
    {
      Holder.BeginUpdate();
    }

    public sealed override void EndUpdate()
    {
      Holder.EndUpdate();
    }

    protected virtual BarItemLink AddItem(BarItem item, bool beginGroup)
    {
      BarItemLink addedLink;
      Holder.BeginUpdate();
      addedLink = Holder.ItemLinks.Add(item, beginGroup);
      Holder.EndUpdate();
      return addedLink;
    }

    protected virtual BarItemLink InsertItem(Int32 index, BarItem item, bool beginGroup)
    {
      BarItemLink addedLink;
      Holder.BeginUpdate();
      // Insert takes no group flag, so BeginGroup is set on the returned link afterwards.
      addedLink = Holder.ItemLinks.Insert(index, item);
      addedLink.BeginGroup = beginGroup;
      Holder.EndUpdate();
      return addedLink;
    }

    protected virtual int? GetAnchorIndex(BarItem anchor)
    {
      // Matches links by the identity of their item and returns the first match, or null when the
      // anchor has no link in this holder.
      for (int i = 0; i < Holder.ItemLinks.Count; ++i)
        if (ReferenceEquals(Holder.ItemLinks[i].Item, anchor))
          return i;
      return null;
    }

    private void InternalAddItem(BarItem item)
    {
      bool beginGroup = false;
      // Only the first item starts a group, and only when beginGroup was passed as true.
      if (m_first && m_beginGroup)
      {
        m_first = false;
        beginGroup = true;
      }
      m_addLinkFunc(item, beginGroup);
    }
  }
}
