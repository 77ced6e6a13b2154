/*
 * Shared host setup for the UI tests. A static constructor registers a schema service and a UI
 * service under one platform. It runs before the first call to Start, All or Rows, so every test
 * that uses these helpers finds the services in place. The services answer localization requests
 * with plain text built from message codes, type numbers or ToString, always paired with icon
 * index -1 and never adding images. Descriptions and Description supply property metadata named
 * after the reflected property. All and Rows are helpers for walking a control tree and reading a
 * grid's rows.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Common.Forms.Controls.Docking;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.UI.Interfaces.DependencyInjection;
using Quest.Schema.Common.UI.Interfaces.ObjectProperties.Common;
using Quest.Schema.Common.UI.Interfaces.ObjectProperties.Editors;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.UI.Tests
{
    /// <summary>
    /// The host's part for the tests: the services of one platform, and the activation of a control
    /// </summary>
    static class TestHost
    {
        /// <summary>
        /// The single platform used both to register the services and to activate controls in
        /// Start.
        /// </summary>
        internal const ProviderPlatforms Platform = ProviderPlatforms.SqlServer;

        static TestHost()
        {
            // Type initialization runs this at most once, so repeated tests do not register the
            // services again through this path.
            RegisterHostServices(Platform);
        }

        /// <summary>
        /// Registers the host's schema and user-interface services for the platform
        /// </summary>
        internal static void RegisterHostServices(ProviderPlatforms platform)
        {
            // Both services go under the same platform key that Start passes to Activate.
            GlobalServices.Register(platform, new HostSchemaService());
            GlobalServices.Register(platform, new HostUIService());
        }

        internal static T Start<T>(T control) where T : Control
        {
            SchemaBaseControl.Activate(Platform, control);
            // Returns the control it was given, so creating and activating a control fits in one
            // expression, as TreeTests.Tree does.
            return control;
        }

        internal static IEnumerable<Control> All(Control control)
        {
            // Pre-order walk: each child comes before its own descendants, and those come before
            // the child's next sibling. The control passed in is not itself included. The
            // recursion is lazy LINQ, so controls are visited only as the result is enumerated.
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        internal static List<T> Rows<T>(GridView view)
        {
            // Reads row handles 0 through RowCount - 1 and casts each row object. The cast throws
            // if a row is not a T.
            return Enumerable.Range(0, view.RowCount).Select(h => (T)view.GetRow(h)).ToList();
        }

        class Texts : Localizer<MessageInfo, string>
        {
            public override string Localize(MessageInfo info)
            {
                // Every message becomes "Message <code> on {0}", keeping the literal {0}
                // placeholder in the returned text.
                return "Message " + info.Code + " on {0}";
            }
        }

        class HostSchemaService : SchemaService
        {
            public override ILocalizer<MessageInfo, string> GetMessageLocalizer()
            {
                return new Texts();
            }

            public override uint DependTypeAllValues
            {
                get { return 0xFFu; }
            }

            public override ILocalizer<byte, string> TreeLevelsDescriptionLocalizer
            {
                // Each get returns a new Names<byte>.
                get { return new Names<byte>(); }
            }
        }

        /// <summary>
        /// Names values by their text, without icons
        /// </summary>
        internal class Names<T> : Localizer<T, string>, ILocalizerWithNameAndIcon<T>
        {
            public bool CloneSupported
            {
                get { return true; }
            }

            public ILocalizerWithNameAndIcon<T> Clone()
            {
                // Returning the same instance is enough because Names holds no state.
                return this;
            }

            public override string Localize(T value)
            {
                return value.ToString();
            }

            NameAndIconPair ILocalizer<T, NameAndIconPair>.Localize(T value)
            {
                // Pairs the same ToString text with icon index -1. FillAppend adds nothing to the
                // image list.
                return new NameAndIconPair(value.ToString(), -1);
            }

            public void FillAppend(ImageList list)
            {
            }
        }

        /// <summary>
        /// Names types and statuses by their numbers; describes properties by their names, hiding "Hidden"
        /// </summary>
        class HostUIService : SchemaUIService, ILocalizerWithNameAndIcon<int>, ILocalizerWithNameAndIcon<CompareStatuses>
        {
            /// <summary>
            /// A single instance serves both PropertiesControllerSet and
            /// PropertiesContextDefaultControllerSet.
            /// </summary>
            readonly Descriptions m_descriptions = new Descriptions();

            public override ILocalizerWithNameAndIcon<int> GetTypeLocalizer()
            {
                // The type, plural type and both compare-status localizers all return this
                // service. Singular and plural names are therefore identical: type 3 reads "Type
                // 3" either way.
                return this;
            }

            public override ILocalizerWithNameAndIcon<int> GetPluralTypeLocalizer()
            {
                return this;
            }

            public override ILocalizerWithNameAndIcon<CompareStatuses> GetCompareStatusLocalizer()
            {
                return this;
            }

            public override ILocalizerWithNameAndIcon<CompareStatuses> GetOverviewCompareStatusLocalizer()
            {
                return this;
            }

            public override ILocalizerWithNameAndIcon<Quest.Schema.Common.Interfaces.SyncObjects.SyncStatuses> GetSyncStatusLocalizer()
            {
                // The remaining localizers are new Names instances per call. Here the raw type
                // localizer gives the bare number, e.g. "3", unlike GetTypeLocalizer's "Type 3".
                return new Names<Quest.Schema.Common.Interfaces.SyncObjects.SyncStatuses>();
            }

            public override ILocalizerWithNameAndIcon<int> GetRawTypeLocalizer()
            {
                return new Names<int>();
            }

            public override ILocalizerWithNameAndIcon<short> GetGroupInfoLocalizer()
            {
                return new Names<short>();
            }

            public override ILocalizerWithNameAndIcon<byte> GetTreeLevelsLocalizer()
            {
                return new Names<byte>();
            }

            public override ILocalizerWithNameAndIcon<uint> GetDependTypeLocalizer()
            {
                return new Names<uint>();
            }

            public override ILocalizerWithNameAndIcon<uint> GetDependModifierLocalizer()
            {
                return new Names<uint>();
            }

            public override ActiproSoftware.SyntaxEditor.SyntaxLanguage SyntaxEditorLanguage
            {
                // Fixed to the SQL Server language, matching Platform.
                get { return Quest.Schema.Common.UI.TextViewer.Languages.LanguageCollection.SQL_SqlServer; }
            }

            public override ILocalizer<PanelInfo, string> GetPanelInfoLocalizer()
            {
                return new Names<PanelInfo>();
            }

            public override PropertyDescControllerSet PropertiesControllerSet
            {
                get { return m_descriptions; }
            }

            public override PropertyDescControllerSet PropertiesContextDefaultControllerSet
            {
                get { return m_descriptions; }
            }

            public bool CloneSupported
            {
                get { return true; }
            }

            ILocalizerWithNameAndIcon<int> ILocalizerWithNameAndIcon<int>.Clone()
            {
                // The class implements ILocalizerWithNameAndIcon for two type arguments, so each
                // Clone has its own explicit implementation. Both return the same instance.
                return this;
            }

            ILocalizerWithNameAndIcon<CompareStatuses> ILocalizerWithNameAndIcon<CompareStatuses>.Clone()
            {
                return this;
            }

            public NameAndIconPair Localize(int type)
            {
                return new NameAndIconPair("Type " + type, -1);
            }

            public NameAndIconPair Localize(CompareStatuses status)
            {
                // Compare statuses are named by their enum member name.
                return new NameAndIconPair(status.ToString(), -1);
            }

            public void FillAppend(ImageList list)
            {
            }
        }

        class Descriptions : PropertyDescControllerSet
        {
            public override PropertyDesc GetDescription(PropertyInfo info, TypeInfo typeInfo)
            {
                // Every property gets a fresh Description carrying the reflected property's name.
                return new Description(info.Name);
            }
        }

        class Description : PropertyDesc
        {
            readonly string m_name;

            public Description(string name)
            {
                m_name = name;
            }

            public override string DisplayName
            {
                get { return m_name; }
            }

            public override VisibleTypes Visible
            {
                // Only a property named exactly "Hidden" gets None. Every other property is named
                // and visible.
                get { return m_name == "Hidden" ? VisibleTypes.None : VisibleTypes.Name | VisibleTypes.Visible; }
            }

            public override bool HasEditor
            {
                get { return false; }
            }

            public override RepositoryItem GenerateEditor(EditorDisplayContext context)
            {
                // Returns null, which matches HasEditor being false.
                return null;
            }
        }
    }
}
