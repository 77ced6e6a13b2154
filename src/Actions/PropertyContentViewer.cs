/*
 * Shows the properties from a property-type action overview in an embedded properties viewer. The
 * schema service and the viewer context come from the DI container on activation, so Initialize
 * works only after that.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.Actions.Records;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.UI.Interfaces.DependencyInjection;
using Quest.Schema.Common.UI.ObjectProperties;
using Quest.Schema.Common.Interfaces.Viewer;

namespace Quest.Schema.Common.UI.Actions
{
    public sealed partial class PropertyContentViewer : SchemaBaseControl, IActionRecordOverviewControl
    {
        #region private

        // Services
        private SchemaService m_schemaService;

        #endregion

        public PropertyContentViewer()
        {
            InitializeComponent();
        }

        #region Inherited

        protected override void OnDIContainerActivated() {
            base.OnDIContainerActivated();
            // Initialize depends on this field, which is set only here.
            m_schemaService = DIContainer.Get<SchemaService>();
            propertiesViewer.Initialize(PropertyDisplayHelper.GetActionPropertyViewerContext(m_schemaService, DIContainer.Get<SchemaUIService>()));
        }

        #endregion

        #region IActionRecordOverviewControl impl

        public void Initialize( ActionRecord action, ActionOverviewContent content ) {
            // ObjectType must have a value, because reading Value on an empty nullable throws,
            // even when content is null.
            var objType = action.ObjectType.Value;
            if( !ReferenceEquals( content, null ) ) {
                // Content that is not null must be a PropActionOverviewContent, or the cast
                // throws.
                var overview = (PropActionOverviewContent)content;
                TypeInfo typeInfo;
                // The object type is masked with a fixed constant before the lookup, and the
                // lookup's result is not checked.
                m_schemaService.Types.TryGetValue( objType & 0x7FFFC000, out typeInfo );
                propertiesViewer.SetContent( new List<PropertyViewRecord>(overview.Properties), typeInfo );
            }
        }

    	public Control Control {
    		get { return this; }
    	}

    	#endregion
    }
}
