/*
 * Abstract global service that supplies the UI parts schema viewers need: viewer contexts, plain
 * grid and selection controllers, default root levels, and image and state controllers for tree
 * nodes. Derived services must implement the abstract members. The virtual members supply
 * defaults: they build property viewer contexts from the SchemaService and SchemaUIService in the
 * container and create the standard node image controllers.
 */
using System.Collections.Generic;
using Quest.Common.Forms.DE;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Model.Pair;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.UI.Interfaces;
using Quest.Schema.Common.UI.Interfaces.DependencyInjection;
using Quest.Schema.Common.UI.Interfaces.ObjectProperties;
using Quest.Schema.Common.UI.ModelViewers;
using Quest.Schema.Common.UI.ModelViewers.Interfaces;
using Quest.Schema.Common.UI.ObjectProperties;
using Quest.Schema.Common.UI.Tree.TemplateEditor;
using Quest.Schema.Common.UI.Tree.TreeView.Controller.Base;
using Quest.Schema.Common.UI.Tree.TreeView.Controller.Image;
using Quest.Schema.Common.UI.Tree.TreeView.Controller.State;
using Quest.Shared.DependencyInjection;

namespace Quest.Schema.Common.UI
{
	public abstract class SchemaViewerUIService : GlobalService
	{
		public abstract ModelViewerContext GetViewerContext(ModelViewerType viewer);
		public abstract TreeViewFilterLocalizerDictionary GetFilterLocalizerDictionary(DependencyInjectionContainer container);
		public abstract IPlainGridViewerController GetPairModelPlainGridController();
		public abstract IPlainGridViewerController GetMultiPairModelPlainGridController();
		public abstract IPlainGridViewerController GetSingleModelPlainGridController();
		public abstract List<byte> PairModelViewDefaultRootLevels { get; }
		public abstract List<byte> SingleModelViewDefaultRootLevels { get; }
		public abstract GridViewController<SelectedObject> GetPairModelSelectedViewer();
		public abstract GridViewController<SelectedObject> GetSingleModelSelectedViewer();

		public virtual PropertyViewerContext GetPropertyViewerContext(ModelViewerType viewer)
		{
			// SystemView gets the system context, and Source and Target both get the same user
			// pair context. Any other viewer type throws ApplicationException, so a new
			// ModelViewerType value needs an override or a case here.
			switch (viewer)
			{
				case ModelViewerType.SystemView: return PropertyDisplayHelper.GetSystemPropertyViewerContext(Get<SchemaService>(), Get<SchemaUIService>());
				case ModelViewerType.Source: return PropertyDisplayHelper.GetUserPairPropertyViewerContext(Get<SchemaService>(), Get<SchemaUIService>());
				case ModelViewerType.Target: return PropertyDisplayHelper.GetUserPairPropertyViewerContext(Get<SchemaService>(), Get<SchemaUIService>());
				default: throw new System.ApplicationException("Wrong logical branch.");
			}
		}

		public virtual NodeImageController<string, ModelTreeViewNodeContent> GetModelViewerNodeImageController(ILocalizerWithNameAndIcon<int> localizer)
		{
			return new ModelNodeImageController(localizer);
		}
        public virtual NodeStateImageController<string, ModelTreeViewNodeContent> GetModelViewerNodeStateController(ILocalizerWithNameAndIcon<int> localizer)
		{
			// Returns null, so the model viewer has no state image controller unless a derived
			// service overrides this, and callers must handle null.
			return null;
		}

        /// <summary>
        /// The dependence image controller takes a uint-keyed localizer, while the dependence state
        /// controller below takes an int-keyed one.
        /// </summary>
        public virtual NodeImageController<string, ModelTreeViewNodeContent> GetDependenceViewerNodeImageController(ILocalizerWithNameAndIcon<uint> localizer)
        {
            return new DependenceNodeImageController(localizer);
        }
        public virtual NodeStateImageController<string, ModelTreeViewNodeContent> GetDependenceViewerNodeStateController(ILocalizerWithNameAndIcon<int> localizer)
        {
            return new ModelNodeTypeStateImageController(localizer);
        }

        /// <summary>
        /// Pair model trees get three controllers: an int-keyed type image controller, a status
        /// image controller keyed by CompareStatuses, and a state controller also keyed by
        /// CompareStatuses.
        /// </summary>
        public virtual NodeImageController<string, PairModelTreeViewNodeContent> GetPairModelViewerTypeNodeImageController(ILocalizerWithNameAndIcon<int> localizer)
		{
			return new PairModelTypeNodeImageController(localizer);
		}
		public virtual NodeImageController<string, PairModelTreeViewNodeContent> GetPairModelViewerStatusNodeImageController(ILocalizerWithNameAndIcon<CompareStatuses> localizer)
		{
			return new PairModelStatusNodeImageController(localizer);
		}
		public virtual NodeStateImageController<string, PairModelTreeViewNodeContent> GetPairModelViewerNodeStateController(ILocalizerWithNameAndIcon<CompareStatuses> localizer)
		{
			return new PairModelNodeStateImageController(localizer);
		}
	}
}
