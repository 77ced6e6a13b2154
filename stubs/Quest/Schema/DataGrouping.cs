// Stand-in for Quest.Schema.Common.Interfaces.DataGrouping (the product's interface library): a way of
// grouping a viewer's rows, which the plain grid's controller turns into a grouping column, the common ones,
// and the platform's ways by their index.
using System.Collections.Generic;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.Interfaces.DataGrouping
{
    public class DataGroupInfo
    {
        public DataGroupInfo(short index, string name)
        {
            Index = index;
            Name = name;
        }

        public short Index { get; private set; }

        public string Name { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    public static class CommonDataGroups
    {
        public static class Infos
        {
            public static readonly DataGroupInfo Type = new DataGroupInfo(-1, "Type");

            public static readonly DataGroupInfo CompareStatus = new DataGroupInfo(-2, "Compare status");

            public static readonly DataGroupInfo SyncStatus = new DataGroupInfo(-3, "Sync status");
        }
    }

    /// <summary>
    /// The ways of grouping a platform knows, by index: the common ones and those the host adds.
    /// </summary>
    public class DataGroupCollection
    {
        readonly Dictionary<short, DataGroupInfo> m_infos = new Dictionary<short, DataGroupInfo>();

        public DataGroupCollection()
        {
            foreach (var info in new[] { CommonDataGroups.Infos.Type, CommonDataGroups.Infos.CompareStatus, CommonDataGroups.Infos.SyncStatus })
            {
                Add(info);
            }
        }

        public DataGroupInfo this[short index]
        {
            get { return m_infos[index]; }
        }

        public void Add(DataGroupInfo info)
        {
            m_infos[info.Index] = info;
        }
    }

    /// <summary>
    /// The name of a way of grouping.
    /// </summary>
    public class DataGroupLocalizer : Localizer<DataGroupInfo, string>
    {
        public override string Localize(DataGroupInfo info)
        {
            return info.Name;
        }
    }
}
