// Stand-in for Quest.Schema.Common.Interfaces.Viewer (the product's interface library): the viewers' service
// of a platform, which the host implements and registers: the edit sets of the tree templates and the
// default templates of each kind of viewer, the templates' context and the names of the name resolvers.
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Schema.Common.Interfaces.Viewer.Template.Editor;
using Quest.Schema.Common.Interfaces.Viewer.Template.NameResolver;
using Quest.Shared.Localization;
using Quest.Shared.Resources;

namespace Quest.Schema.Common.Interfaces.Viewer
{
    public abstract class SchemaViewerService : GlobalService
    {
        readonly TreeViewEditSetCollection m_editSets = new TreeViewEditSetCollection();
        readonly DefaultTemplateCollection m_defaultTemplates = new DefaultTemplateCollection();

        /// <summary>
        /// The edit set of each kind of viewer, which the host fills.
        /// </summary>
        public TreeViewEditSetCollection TreeViewEditSets
        {
            get { return m_editSets; }
        }

        /// <summary>
        /// The store of the shared (default) templates of each kind of viewer, which the host fills.
        /// </summary>
        public DefaultTemplateCollection DefaultTemplates
        {
            get { return m_defaultTemplates; }
        }

        public abstract TreeViewTemplateContext TemplateContext { get; }

        public abstract ILocalizer<NameResolverInfo, string> NameResolverRawNameLocalizer { get; }
    }

    public class TreeViewEditSetCollection
    {
        readonly Dictionary<ModelViewerType, IViewEditTreeSet> m_sets = new Dictionary<ModelViewerType, IViewEditTreeSet>();

        public void Add(ModelViewerType type, IViewEditTreeSet set)
        {
            m_sets[type] = set;
        }

        public IViewEditTreeSet Get(ModelViewerType type)
        {
            IViewEditTreeSet set;
            return m_sets.TryGetValue(type, out set) ? set : null;
        }
    }

    public class DefaultTemplateCollection
    {
        readonly Dictionary<ModelViewerType, INamedStreamExtractor> m_extractors = new Dictionary<ModelViewerType, INamedStreamExtractor>();

        public void Add(ModelViewerType type, INamedStreamExtractor extractor)
        {
            m_extractors[type] = extractor;
        }

        /// <summary>
        /// The store of the kind's shared templates; null when it has none.
        /// </summary>
        public INamedStreamExtractor GetPublicExtractor(ModelViewerType type)
        {
            INamedStreamExtractor extractor;
            return m_extractors.TryGetValue(type, out extractor) ? extractor : null;
        }
    }
}
