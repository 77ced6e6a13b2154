/*
 * Abstract base for a place that shows filter bar items. Subclasses must add items and a
 * select-all button, while the update bracketing, visibility and selection-state hooks do nothing
 * unless overridden.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using Quest.Common.Forms.Localization;

namespace Quest.Schema.Common.UI.Filters.Legacy
{
	public abstract class FilterPlaceDescriptor
	{
		public abstract void AddItem(BarItem item);
		public abstract void AddSelectAllItem(BarButtonItem item);

		public virtual void BeginUpdate()
		{
		}
		public virtual void EndUpdate()
		{
		}
		public virtual void SetVisible(bool visible)
		{
		}
		public virtual void SetAllSelected(ToolTipType toolTipType)
		{
		}
		public virtual void SetNoneSelected(ToolTipType toolTipType)
		{
		}
		public virtual void SetIndeterminateState<T>(ToolTipType toolTipType, System.Collections.Generic.List<T> filter, ILocalizerWithNameAndIcon<T> localizer, System.Windows.Forms.ImageList images)
		{
		}
	}
}
