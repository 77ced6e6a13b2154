/*
 * Bundles one property viewer's dependency injection container, image list and editor repository
 * items into a holder set only by its constructor. PropertyDisplayContext and EditorDisplayContext
 * both carry it, so value formatting and editor creation reach the same viewer resources.
 */
using System.Diagnostics;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using Quest.Shared.DependencyInjection;

namespace Quest.Schema.Common.UI.Interfaces.ObjectProperties.Common
{
    /// <summary>
    /// The services, images and editors of the viewer that shows the properties
    /// </summary>
    public sealed class ViewerContext
    {
        public ViewerContext(DependencyInjectionContainer container, ImageList images, RepositoryItemCollection repositoryItems)
        {
            Container = container;
            Images = images;
            RepositoryItems = repositoryItems;
        }

        public DependencyInjectionContainer Container { [DebuggerStepThrough] get; private set; }

        public ImageList Images { [DebuggerStepThrough] get; private set; }

        public RepositoryItemCollection RepositoryItems { [DebuggerStepThrough] get; private set; }
    }
}
