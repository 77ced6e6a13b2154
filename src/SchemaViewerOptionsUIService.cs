/*
 * An abstract global service that hands out, per model viewer type, the stream extractors for
 * stored filter layouts, tree templates, filter profiles and panel layouts, plus the options
 * worker for that viewer type. Subclasses supply the private and public extractors. By default the
 * public tree template source comes from SchemaViewerService's DefaultTemplates.
 */
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.UI.ModelViewers.Options;
using Quest.Shared.Options;
using Quest.Shared.Resources;
using Quest.Shared.Settings;


namespace Quest.Schema.Common.UI
{
	public abstract class SchemaViewerOptionsUIService : GlobalService
	{
		public abstract INamedStreamExtractor GetFilterLayoutPrivateExtractor(ModelViewerType viewType);

		public abstract INamedStreamExtractor GetTreeTemplatePrivateExtractor(ModelViewerType viewType);

		public abstract INamedStreamExtractor GetFilterProfilePublicExtractor(ModelViewerType viewType);

		public abstract INamedStreamExtractor GetFilterProfilePrivateExtractor(ModelViewerType viewType);

		public abstract INamedStreamExtractor GetPublicPanelsExtractor(ModelViewerType viewType);

		public abstract INamedStreamExtractor GetPanelsPrivateExtractor(ModelViewerType viewType);

		public abstract OptionsWorker<ModelViewerOptions> GetOptions(ModelViewerType viewType);

		/// <summary>
		/// The filter profile defaults to one named "Default" for every viewer type, and subclasses
		/// may override this per type.
		/// </summary>
		public virtual LayoutSettingsInfo GetFilterProfileInfo(ModelViewerType modelViewerType)
		{
			return new LayoutSettingsInfo("Default", true);
		}

		public virtual LayoutSettingsInfo GetTreeDefaultTemplateInfo(ModelViewerType viewType)
		{
			return new LayoutSettingsInfo("default", true);
		}

		public virtual INamedStreamExtractor GetTreeTemplatePublicExtractor(ModelViewerType viewType)
		{
			return Get<SchemaViewerService>().DefaultTemplates.GetPublicExtractor(viewType);
		}
	}
}
