/*
 * Extension methods that convert sequences of values into DevExpress grid column filters. Each
 * ChangeFilterBy method treats a null value list as "no filter" and clears the column. Otherwise
 * it builds a criteria with CreateFilter and installs it as the column's FilterInfo. The status
 * variants first map each enum value to its integer form. The SafeCast helpers accept a null
 * source without throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.XtraGrid.Columns;
using Quest.Common.Forms.DE;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.SyncObjects;
using Quest.Shared.Collections;

namespace Quest.Schema.Common.UI.Filters
{
    /// <summary>Содержит методы-расширения для фильтров различного типа.</summary>
    public static class CommonFiltersHelper
    {
        #region Static Methods

        public static IEnumerable<T> SafeCast<T>(this IEnumerable source)
        {
            // A null source gives null rather than an empty sequence, so a caller's null "no
            // filter" marker survives the cast. The cast itself is lazy and throws only when an
            // element of the wrong type is enumerated.
            return source == null ? null : source.Cast<T>();
        }

        public static IEnumerable<T> SafeCast<T, TIn>(this IEnumerable<TIn> source, Func<TIn, T> convert)
        {
            // Unlike the other overload, this one is an iterator. A null source yields an empty
            // sequence, never null, and convert runs one element at a time as the result is
            // enumerated.
            if (source != null)
                foreach (var variable in source)
                    yield return convert(variable);
        }

        /// <summary>Обновить фильтр в колонке <paramref name="column" /> по объектному типу.</summary>
        public static void ChangeFilterByObjectType(this GridColumn column, IEnumerable<int> filterValues)
        {
            // Only null clears the column. An empty list still goes through CreateFilter, so a
            // filter is installed even though it has no values.
            if (filterValues == null)
                column.ClearFilter();
            else
                column.FilterInfo = new ColumnFilterInfo(column.CreateFilter(filterValues));
        }

        /// <summary>Обновить фильтр в колонке <paramref name="column" /> по статусу сравнения.</summary>
        public static void ChangeFilterByCompareStatus(this GridColumn column,
            IEnumerable<CompareStatuses> filterValues)
        {
            // Null clears the column, while any other list is reduced to the statuses' integer
            // values before the filter is built.
            if (filterValues == null)
                column.ClearFilter();
            else
                column.FilterInfo =
                    new ColumnFilterInfo(
                        column.CreateFilter(filterValues.Convert(status => Convert.ToInt32(status))));
        }

        /// <summary>Обновить фильтр в колонке <paramref name="column" /> по статусу синхронизации.</summary>
        public static void ChangeFilterBySyncStatus(this GridColumn column, IEnumerable<SyncStatuses> filterValues)
        {
            // Null clears the column. Otherwise sync statuses are mapped to integers the same way
            // as compare statuses.
            if (filterValues == null)
                column.ClearFilter();
            else
                column.FilterInfo =
                    new ColumnFilterInfo(
                        column.CreateFilter(filterValues.Convert(status => Convert.ToInt32(status))));
        }
        #endregion // Static Methods
    }
}
