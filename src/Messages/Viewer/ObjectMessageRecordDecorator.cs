/*
 * Pairs a search-levels message record with the display name of the object it concerns, so a grid
 * can bind Obj and ObjectType as columns next to the base class's message fields.
 */
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.UI.Messages.Viewer
{
	public sealed class ObjectMessageRecordDecorator : MessageRecordDecorator<SearchLevels<string>>
	{
		#region Fields

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string m_obj;
		/// <summary>
		/// Placeholder row with no object name and no message; ObjectType reports 0 for it because
		/// Message is null.
		/// </summary>
		public static readonly ObjectMessageRecordDecorator Empty = new ObjectMessageRecordDecorator();

		#endregion

		#region Properties
		public string Obj
		{
			[DebuggerStepThrough]
			get { return m_obj; }
		}

		public int ObjectType
		{
			[DebuggerStepThrough]
			get
			{
				if (ReferenceEquals(Message, null))
					return 0;
				return Message.Key.LastLevelTypeIndex;
			}
		}
		#endregion

		#region Ctor
		private ObjectMessageRecordDecorator() { }

		public ObjectMessageRecordDecorator(string obj, MessageRecord<SearchLevels<string>> message, GridMessageTypes gridMessageType)
			: base(message, gridMessageType)
		{
			if (string.IsNullOrEmpty(obj))
				throw new System.ArgumentNullException("obj");
			m_obj = obj;
		}
		#endregion
	}
}
