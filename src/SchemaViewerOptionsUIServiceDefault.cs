/*
 * Maps each of the three model viewer types (Simple, ObjectPair, ObjectsPair) to a folder under a
 * base path given by the subclass. It builds a file-backed extractor there for tree templates,
 * filter layouts, filter profiles or panel layouts, each kind with its own extension. Viewer
 * options are prepared once in the constructor and then handed out by GetOptions. Any other viewer
 * type makes every lookup throw ApplicationException.
 */
using System;
using System.IO;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Shared.Options;
using Quest.Shared.Resources;
using Quest.Schema.Common.UI.ModelViewers.Options;


namespace Quest.Schema.Common.UI
{
	public abstract class SchemaViewerOptionsUIServiceDefault : SchemaViewerOptionsUIService
	{
		/// <summary>
		/// These folders are relative to the base path, one per viewer type for each kind of stored
		/// item. GetExtractor joins them to m_beginPath with Path.Combine.
		/// </summary>
		protected const string SingleModelTemplates = @"TreeViewTemplates\Single\";
		protected const string SinglePairModelTemplates = @"TreeViewTemplates\Pair\";
		protected const string MultiPairModelTemplates = @"TreeViewTemplates\MultiPair\";
		
		/// <summary>
		/// Filter layouts live in a Layout folder inside each filter profile folder, and they use
		/// .tvfl where profiles use .tvf.
		/// </summary>
		protected const string SingleModelFilterLayouts = @"Filters\Single\Layout";
		protected const string SinglePairModelFilterLayouts = @"Filters\Pair\Layout";
		protected const string MultiPairModelFilterLayouts = @"Filters\MultiPair\Layout";

		protected const string SingleModelFilterProfiles = @"Filters\Single\";
		protected const string SinglePairModelFilterProfiles = @"Filters\Pair\";
		protected const string MultiPairModelFilterProfiles = @"Filters\MultiPair\";

		protected const string SingleModelPanelLayouts = @"Panels\Single\";
		protected const string SinglePairModelPanelLayouts = @"Panels\Pair\";
		protected const string MultiPairModelPanelLayouts = @"Panels\MultiPair\";
		
		private readonly string m_beginPath;
		/// <summary>
		/// Only two option sets exist, because ObjectsPair viewers share the pair set with
		/// ObjectPair (see GetOptions).
		/// </summary>
		private readonly OptionsWorker<ModelViewerOptions> m_singleModelViewerOptions;
		private readonly OptionsWorker<ModelViewerOptions> m_singlePairModelViewerOptions;

		protected SchemaViewerOptionsUIServiceDefault(string beginPath)
		{
			m_beginPath = beginPath;
			
			// When the global single-model options are already initialized, the worker subscribes
			// to their section named by ModelViewerOptions.OptionsName, so it takes its options
			// from that shared source. Otherwise it holds a fresh default ModelViewerOptions with
			// no subscriber.
			if(OptionsWorker<SingleModelViewerOptions>.Instance.IsInitialized)
			{
				m_singleModelViewerOptions = new OptionsWorker<ModelViewerOptions>
				{
					Subscriber = OptionsWorker<SingleModelViewerOptions>.Instance.GetOptionsSubscriber(ModelViewerOptions.OptionsName)
				};
			}
			else
			{
				m_singleModelViewerOptions = new OptionsWorker<ModelViewerOptions>
				{
					Options = new ModelViewerOptions()
				};
			}
			
			// The same choice as above, made for the pair viewer options.
			if(OptionsWorker<SinglePairModelViewerOptions>.Instance.IsInitialized)
			{
				m_singlePairModelViewerOptions = new OptionsWorker<ModelViewerOptions>
				{
					Subscriber = OptionsWorker<SinglePairModelViewerOptions>.Instance.GetOptionsSubscriber(ModelViewerOptions.OptionsName)
				};
			}
			else
			{
				m_singlePairModelViewerOptions = new OptionsWorker<ModelViewerOptions>
				{
					Options = new ModelViewerOptions()
				};
			}
		}

		public override INamedStreamExtractor GetTreeTemplatePrivateExtractor(ModelViewerType viewType)
		{
			switch (viewType)
			{
				case ModelViewerType.Simple: return GetExtractor(SingleModelTemplates, ".tvtx");
				case ModelViewerType.ObjectPair: return GetExtractor(SinglePairModelTemplates, ".tvtx");
				case ModelViewerType.ObjectsPair: return GetExtractor(MultiPairModelTemplates, ".tvtx");
				default: throw new ApplicationException("Wrong logical branch.");
			}
		}

		public override INamedStreamExtractor GetFilterLayoutPrivateExtractor(ModelViewerType viewType)
		{
			switch (viewType)
			{
				case ModelViewerType.Simple: return GetExtractor(SingleModelFilterLayouts, ".tvfl");
				case ModelViewerType.ObjectPair: return GetExtractor(SinglePairModelFilterLayouts, ".tvfl");
				case ModelViewerType.ObjectsPair: return GetExtractor(MultiPairModelFilterLayouts, ".tvfl");
				default: throw new ApplicationException("Wrong logical branch.");
			}
		}

		public override INamedStreamExtractor GetFilterProfilePrivateExtractor(ModelViewerType viewType)
		{
			switch (viewType)
			{
				case ModelViewerType.Simple: return GetExtractor(SingleModelFilterProfiles, ".tvf");
				case ModelViewerType.ObjectPair: return GetExtractor(SinglePairModelFilterProfiles, ".tvf");
				case ModelViewerType.ObjectsPair: return GetExtractor(MultiPairModelFilterProfiles, ".tvf");
				default: throw new ApplicationException("Wrong logical branch.");
			}
		}

		public override INamedStreamExtractor GetPanelsPrivateExtractor(ModelViewerType viewType)
		{
			switch (viewType)
			{
				case ModelViewerType.Simple: return GetExtractor(SingleModelPanelLayouts, ".tvplx");
				case ModelViewerType.ObjectPair: return GetExtractor(SinglePairModelPanelLayouts, ".tvplx");
				case ModelViewerType.ObjectsPair: return GetExtractor(MultiPairModelPanelLayouts, ".tvplx");
				default: throw new ApplicationException("Wrong logical branch.");
			}
		}

		/// <summary>
		/// ObjectPair and ObjectsPair return the same worker instance, so a change to pair options
		/// applies to both kinds of viewer.
		/// </summary>
		public override OptionsWorker<ModelViewerOptions> GetOptions(ModelViewerType viewType)
		{
			switch (viewType)
			{
				case ModelViewerType.Simple:
					return m_singleModelViewerOptions;
				case ModelViewerType.ObjectPair:
				case ModelViewerType.ObjectsPair:
					return m_singlePairModelViewerOptions;
				default:
					throw new ApplicationException("Wrong logical branch.");
			}
		}

		/// <summary>
		/// Example: with a base path of "Settings", GetExtractor(SingleModelTemplates, ".tvtx")
		/// builds an extractor over Settings\TreeViewTemplates\Single\ for .tvtx files. A new
		/// extractor is created on every call, and nothing is cached.
		/// </summary>
		protected INamedStreamExtractor GetExtractor(String finalPathPart, String extension)
		{
			return new FileStreamExtractor(Path.Combine(m_beginPath, finalPathPart), extension, true);
		}
	}
}
