/*
 * Exposes an ActionRecord as flat read-only properties for the viewer's tree list binding, adding
 * an order number that comes from the caller rather than from the record.
 */
using Quest.Schema.Common.Interfaces.Actions.Records;

namespace Quest.Schema.Common.UI.Actions
{
    /// <summary>
    /// Wrapper class over ActionRecord for TreeList bindings
    /// </summary>
    internal sealed class ActionRecordWrapper
    {
        private readonly int m_orderNumber;

        /// <summary>
        /// The order number is stored as given and never checked against the record.
        /// </summary>
        public ActionRecordWrapper( ActionRecord ar, int orderNumber ) {
            ActionRecord = ar;
            m_orderNumber = orderNumber;
        }

        /// <summary>
        /// The viewer's tree uses Id as its key field and ParentId as its parent field, so these
        /// two values decide the tree's nesting.
        /// </summary>
        public int Id {
            get { return ActionRecord.Id; }
        }

        public int ParentId {
            get { return ActionRecord.ParentId; }
        }

        public int OrderNumber {
            get { return m_orderNumber; }
        }

        public int Type {
            get { return ActionRecord.Type; }
        }

        public int? ObjectType {
            get { return ActionRecord.ObjectType; }
        }

        public string ObjectName {
            get { return ActionRecord.ObjectName; }
        }

        public ActionRecord ActionRecord { get; private set; }
    }
}
