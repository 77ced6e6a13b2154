// Stand-in for Quest.Schema.Common.Interfaces.Actions (the product's interface library): the actions of a
// synchronization script and what their overview shows.
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Viewer;

namespace Quest.Schema.Common.Interfaces.Actions.Records
{
    /// <summary>
    /// An action: its type, the object it acts on, the action it belongs to and the group it opens or closes.
    /// </summary>
    public class ActionRecord
    {
        public ActionRecord(int id, int parentId, int type, int? objectType, string objectName)
        {
            Id = id;
            ParentId = parentId;
            Type = type;
            ObjectType = objectType;
            ObjectName = objectName;
        }

        public int Id { get; private set; }

        public int ParentId { get; private set; }

        public int Type { get; private set; }

        public int? ObjectType { get; private set; }

        public string ObjectName { get; private set; }

        public bool BeginGroup { get; set; }

        public bool EndGroup { get; set; }
    }
}

namespace Quest.Schema.Common.Interfaces.Actions
{
    public abstract class ActionOverviewContent
    {
    }

    /// <summary>
    /// The properties that an action changes.
    /// </summary>
    public class PropActionOverviewContent : ActionOverviewContent
    {
        public PropActionOverviewContent(IEnumerable<PropertyViewRecord> properties)
        {
            Properties = properties;
        }

        public IEnumerable<PropertyViewRecord> Properties { get; private set; }
    }
}

namespace Quest.Schema.Common.Interfaces.Actions.Contents.Comment
{
    public enum CommentTypes
    {
        Information,
        Warning,
        Error
    }

    public class CommentActionOverviewContent : ActionOverviewContent
    {
        public CommentActionOverviewContent(CommentTypes type)
        {
            Type = type;
        }

        public CommentTypes Type { get; private set; }
    }
}
