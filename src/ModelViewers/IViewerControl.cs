/*
 * Defines what a model viewer offers its host: the focused object, optional filtering and
 * grouping, root levels, initialization with a view manager, clearing, selected rows, and a
 * DetailsStateChanged event. FakeViewerControl implements it as a shared singleton that reports
 * IsFake as true and supports neither filters nor grouping. It returns null from
 * FocusedObjectHolder and GetSelectedRows and ignores every other call, so code that holds it
 * receives nulls rather than empty results.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Quest.Schema.Common.Interfaces.DataGrouping;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Shared.Changing;

namespace Quest.Schema.Common.UI.ModelViewers
{
    public interface IViewerControl
    {
			//Events
			event EventHandler<DetailsStateChangedEventArgs> DetailsStateChanged;

			IChangeHolder<SearchLevels<string>> FocusedObjectHolder { get; }

			bool SupportFilters { get; }
			void ApplyFilters(Filters.FiltersCollection filterItems);

			bool SupportGrouping { get; }
			void ApplyGrouping(List<DataGroupInfo> grouping);

			void SetRootLevels(List<byte> rootLevels);

			void Initialize(IModelViewManager manager, params object[] args);
			void Clear();

			IEnumerable GetSelectedRows();
			void OpenSearchPanel();

			/// <summary>
			/// Lets callers recognise the do-nothing implementation without checking its type.
			/// </summary>
			bool IsFake { get; }
    }

	[SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
	internal sealed class FakeViewerControl : IViewerControl
	{
		// ReSharper disable once InconsistentNaming
		public static readonly IViewerControl Instance = new FakeViewerControl();

		public event EventHandler<DetailsStateChangedEventArgs> DetailsStateChanged;

		public IChangeHolder<SearchLevels<string>> FocusedObjectHolder
		{
			get { return null; }
		}

		public bool SupportFilters
		{
			get { return false; }
		}

		public void ApplyFilters(Filters.FiltersCollection filterItems)
		{
			;
		}

		public bool SupportGrouping
		{
			get { return false; }
		}

		public void ApplyGrouping(List<DataGroupInfo> grouping)
		{
			;
		}

		public void SetRootLevels(List<byte> rootLevels)
		{
			;
		}

		public void Initialize(IModelViewManager manager, params object[] args)
		{
		}

		public void Clear()
		{
		}

		public IEnumerable GetSelectedRows()
		{
			return null;
		}

		public bool IsFake
		{
			get { return true; }
		}

		public void OpenSearchPanel()
		{
		}
	}
}
