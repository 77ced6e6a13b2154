/*
 * Feeds fixed property records into the single-object and pair property viewers and reads back the
 * display rows their grid holds. Both viewers are initialized with the system viewer contexts
 * built from the platform's service container. Value wraps a string as both the generic and the
 * untyped property value, so its text may be null. The tests check which properties are shown, how
 * absent values are written, and which compare status a pair of values gets.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.UI.Interfaces.DependencyInjection;
using Quest.Schema.Common.UI.ObjectProperties;
using Quest.Schema.Common.UI.ObjectProperties.Viewers.Pair;
using Quest.Schema.Common.UI.ObjectProperties.Viewers.Single;
using Xunit;

namespace Quest.Schema.Common.UI.Tests
{
    public class PropertyViewersTests
    {
        class Value : IPropertyValue<string>
        {
            public Value(string value)
            {
                Text = value;
            }

            public string Text { get; private set; }

            /// <summary>
            /// Both interface views return the same Text, including null.
            /// </summary>
            string IPropertyValue<string>.Value
            {
                get { return Text; }
            }

            object IPropertyValue.Value
            {
                get { return Text; }
            }
        }

        static readonly TypeInfo s_table = new TypeInfo(1, "Table");

        static PropertyInfo<string> Property(string name)
        {
            return new PropertyInfo<string>(name);
        }

        static GridView View(SchemaBaseControl viewer)
        {
            // Single throws unless the viewer holds exactly one GridControl, and the cast requires
            // its main view to be a GridView.
            return (GridView)TestHost.All(viewer).OfType<GridControl>().Single().MainView;
        }

        [Fact]
        public void PropertiesViewerListsTheVisiblePropertiesWithTheirTextsAndTheNullTexts()
        {
            var viewer = TestHost.Start(new PropertiesViewer());
            var services = GlobalServices.GetContainer(TestHost.Platform);
            viewer.Initialize(PropertyDisplayHelper.GetSystemPropertyViewerContext(services.Get<SchemaService>(), services.Get<SchemaUIService>()));

            // The four records cover a plain value, a property the context hides, a value wrapper
            // holding null, and no value wrapper at all.
            viewer.SetContent(new List<PropertyViewRecord>
            {
                new PropertyViewRecord(Property("Name"), new Value("Orders"), PropertyContextStates.None),
                new PropertyViewRecord(Property("Hidden"), new Value("x"), PropertyContextStates.None),
                new PropertyViewRecord(Property("Comment"), new Value(null), PropertyContextStates.None),
                new PropertyViewRecord(Property("Owner"), null, PropertyContextStates.None)
            }, s_table);

            var rows = TestHost.Rows<PropertyDisplayRecord>(View(viewer));
            Assert.Equal(new[] { "Name", "Comment", "Owner" }, rows.Select(r => r.Name));
            // A wrapper with null text shows "<not set>" and a missing wrapper shows "<missing>";
            // the hidden property leaves no row.
            Assert.Equal(new object[] { "Orders", "<not set>", "<missing>" }, rows.Select(r => r.Value));
        }

        [Fact]
        public void PairPropertiesViewerGivesEachRowTheStatusOfItsValues()
        {
            var viewer = TestHost.Start(new PairPropertiesViewer());
            var services = GlobalServices.GetContainer(TestHost.Platform);
            viewer.Initialize(PropertyDisplayHelper.GetSystemPairPropertyViewerContext(services.Get<SchemaService>(), services.Get<SchemaUIService>()));

            // Values run source then target. Comment has only a source value.
            viewer.SetContent(new List<SinglePairPropertyViewRecord>
            {
                new SinglePairPropertyViewRecord(Property("Name"), new Value("Orders"), new Value("Orders"), null),
                new SinglePairPropertyViewRecord(Property("Schema"), new Value("dbo"), new Value("sales"), null),
                new SinglePairPropertyViewRecord(Property("Comment"), new Value("new"), null, null)
            }, s_table);

            // Sorted by name, the rows run Comment, Name, Schema.
            var rows = TestHost.Rows<PairPropertyDisplayRecord>(View(viewer)).OrderBy(r => r.Name).ToList();
            // A source value alone gives LeftLonely, equal texts give Common, and "dbo" against
            // "sales" gives Modified.
            Assert.Equal(new[] { CompareStatuses.LeftLonely, CompareStatuses.Common, CompareStatuses.Modified }, rows.Select(r => r.Status).ToArray());
            Assert.Equal(new object[] { "new", "Orders", "dbo" }, rows.Select(r => r.SourceValue));
        }
    }
}
