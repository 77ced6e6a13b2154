// Stand-in for Quest.Schema.Common.Interfaces (the product's interface library): the schema service of a
// platform, which the host implements and registers.
using System.Linq;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.Interfaces
{
    public abstract class SchemaService : GlobalService
    {
        readonly TypeInfoCollection m_types = new TypeInfoCollection();
        readonly NameGenerator m_nameGenerator = new NameGenerator();
        readonly Localizer<MessageInfo, GridMessageTypes> m_gridMessageTypeConverter = new GridMessageTypeConverter();

        /// <summary>
        /// The object types of the platform, which the host fills.
        /// </summary>
        public TypeInfoCollection Types
        {
            get { return m_types; }
        }

        public NameGenerator NameGenerator
        {
            get { return m_nameGenerator; }
        }

        readonly System.Collections.Generic.List<ObjectProperties.PropertyInfo> m_properties = new System.Collections.Generic.List<ObjectProperties.PropertyInfo>();

        /// <summary>
        /// The properties of the platform's objects by index, which the host fills.
        /// </summary>
        public System.Collections.Generic.List<ObjectProperties.PropertyInfo> Properties
        {
            get { return m_properties; }
        }

        /// <summary>
        /// Every kind of dependence (a flag each) the platform knows.
        /// </summary>
        public abstract uint DependTypeAllValues { get; }

        /// <summary>
        /// Describes a tree level (the root levels a viewer offers).
        /// </summary>
        public abstract ILocalizer<byte, string> TreeLevelsDescriptionLocalizer { get; }

        readonly DataGrouping.DataGroupCollection m_dataGroups = new DataGrouping.DataGroupCollection();

        /// <summary>
        /// The ways of grouping by index; the common ones are there from the start.
        /// </summary>
        public DataGrouping.DataGroupCollection DataGroups
        {
            get { return m_dataGroups; }
        }

        public virtual ILocalizer<DataGrouping.DataGroupInfo, string> DataGroupLocalizer
        {
            get { return new DataGrouping.DataGroupLocalizer(); }
        }

        public Localizer<MessageInfo, GridMessageTypes> MessageInfoToGridMessageTypeConverter
        {
            get { return m_gridMessageTypeConverter; }
        }

        /// <summary>
        /// Turns the names of an object's levels into those shown; the levels as they are unless a host overrides it.
        /// </summary>
        public virtual ILocalizer<SearchLevels<string>, SearchLevels<string>> SearchLevelsNameResolver
        {
            get { return new LevelsLocalizer<SearchLevels<string>>(levels => levels); }
        }

        /// <summary>
        /// The full name of an object: the names of all its levels, as the name generator joins them.
        /// </summary>
        public ILocalizer<SearchLevels<string>, string> LevelsFullNameLocalizer
        {
            get { return new LevelsLocalizer<string>(levels => m_nameGenerator.GetByCount(levels, levels.Count)); }
        }

        sealed class LevelsLocalizer<TOut> : Localizer<SearchLevels<string>, TOut>
        {
            readonly System.Func<SearchLevels<string>, TOut> m_localize;

            public LevelsLocalizer(System.Func<SearchLevels<string>, TOut> localize)
            {
                m_localize = localize;
            }

            public override TOut Localize(SearchLevels<string> levels)
            {
                return m_localize(levels);
            }
        }

        /// <summary>
        /// Returns the localizer that gives the text of a message.
        /// </summary>
        public abstract ILocalizer<MessageInfo, string> GetMessageLocalizer();

        sealed class GridMessageTypeConverter : Localizer<MessageInfo, GridMessageTypes>
        {
            public override GridMessageTypes Localize(MessageInfo info)
            {
                switch (info.Type)
                {
                    case MessageTypes.Error:
                        return GridMessageTypes.Error;
                    case MessageTypes.Warning:
                        return GridMessageTypes.Warning;
                    default:
                        return GridMessageTypes.Information;
                }
            }
        }
    }

    public class NameGenerator
    {
        /// <summary>
        /// The name of the object of the levels, made of the names of its first levels joined by dots.
        /// </summary>
        public string GetByCount(SearchLevels<string> levels, int count)
        {
            return string.Join(".", levels.Take(count).Select(l => l.Name));
        }
    }
}
