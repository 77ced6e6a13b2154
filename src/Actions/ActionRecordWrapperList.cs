/*
 * Wraps each action record of a source list in an ActionRecordWrapper paired with its position,
 * filling a list presized to the source count.
 */
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Actions.Records;
using Quest.Schema.Common.UI.Properties;

namespace Quest.Schema.Common.UI.Actions
{
	sealed class ActionRecordWrapperList : List<ActionRecordWrapper>
	{
		public static ActionRecordWrapperList FromActionRecords(IList<ActionRecord> src)
		{
			var result = new ActionRecordWrapperList(src.Count);
			for (int i = 0; i < src.Count; i++)
			{
				// Positions are one-based: the record at index 0 gets 1.
				result.Add(new ActionRecordWrapper(src[i], i + 1));
			}
			return result;
		}



		private ActionRecordWrapperList(int capacity)
			: base(capacity)
		{
		}
	}
}
