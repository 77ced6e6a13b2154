using Quest.Common.Forms.Controls.Docking;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.UI.Interfaces.ObjectProperties.Common;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.UI.Interfaces.DependencyInjection
{
    /// <summary>
    /// The user-interface services of a platform, which the host implements and registers
    /// </summary>
    public abstract class SchemaUIService : GlobalService
    {
        /// <summary>
        /// Returns a localizer of object type indexes to their names and icons
        /// </summary>
        public abstract ILocalizerWithNameAndIcon<int> GetTypeLocalizer();

        /// <summary>
        /// Returns a localizer of object type indexes to their names in the plural and icons
        /// </summary>
        public abstract ILocalizerWithNameAndIcon<int> GetPluralTypeLocalizer();

        /// <summary>
        /// Returns a localizer of compare statuses to their names and icons
        /// </summary>
        public abstract ILocalizerWithNameAndIcon<CompareStatuses> GetCompareStatusLocalizer();

        /// <summary>
        /// Returns a localizer of compare statuses to the names and icons an overview counts objects under
        /// </summary>
        public abstract ILocalizerWithNameAndIcon<CompareStatuses> GetOverviewCompareStatusLocalizer();

        /// <summary>
        /// Returns a localizer of synchronization statuses to their names and icons
        /// </summary>
        public abstract ILocalizerWithNameAndIcon<Quest.Schema.Common.Interfaces.SyncObjects.SyncStatuses> GetSyncStatusLocalizer();

        /// <summary>
        /// Returns a localizer of object type indexes to their raw (not localized) names and icons
        /// </summary>
        public abstract ILocalizerWithNameAndIcon<int> GetRawTypeLocalizer();

        /// <summary>
        /// Returns a localizer of the groups of an object's children to their names and icons
        /// </summary>
        public abstract ILocalizerWithNameAndIcon<short> GetGroupInfoLocalizer();

        /// <summary>
        /// Returns a localizer of tree levels to their names and icons
        /// </summary>
        public abstract ILocalizerWithNameAndIcon<byte> GetTreeLevelsLocalizer();

        /// <summary>
        /// Returns a localizer of the kinds of dependence (flags) to their names and icons
        /// </summary>
        public abstract ILocalizerWithNameAndIcon<uint> GetDependTypeLocalizer();

        /// <summary>
        /// Returns a localizer of the modifiers of a dependence (flags) to their names and icons
        /// </summary>
        public abstract ILocalizerWithNameAndIcon<uint> GetDependModifierLocalizer();

        /// <summary>
        /// Gets the syntax language the platform's scripts are shown in
        /// </summary>
        public abstract ActiproSoftware.SyntaxEditor.SyntaxLanguage SyntaxEditorLanguage { get; }

        /// <summary>
        /// Returns a localizer of the dock panels to their captions
        /// </summary>
        public abstract ILocalizer<PanelInfo, string> GetPanelInfoLocalizer();

        /// <summary>
        /// Gets the descriptions of the properties that property viewers show
        /// </summary>
        public abstract PropertyDescControllerSet PropertiesControllerSet { get; }

        /// <summary>
        /// Gets the descriptions of the properties that display contexts are made with
        /// </summary>
        public abstract PropertyDescControllerSet PropertiesContextDefaultControllerSet { get; }
    }
}
