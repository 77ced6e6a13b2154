/*
 * Completes DependenceTreeViewControl setup once its dependency container is active, by fetching
 * the modifier localizer.
 */
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.UI.Interfaces;
using Quest.Schema.Common.UI.Interfaces.Dependence;
using Quest.Schema.Common.UI.Interfaces.DependencyInjection;
using Quest.Schema.Common.UI.Interfaces.SchemaModel;
using Quest.Schema.Common.UI.ModelViewers.Controls;

namespace Quest.Schema.Common.UI.ModelViewers.Dependencies
{
   public partial class DependenceTreeViewControl
   {
      protected override void OnDIContainerActivated()
      {
         // Localize image and description
         m_modifierLocalizer =
            DIContainer.Get<SchemaUIService>().GetDependModifierLocalizer();
         // Fills the image list built in the constructor; description cell editors receive this
         // localizer, which stays null until this runs.
         m_modifierLocalizer.Fill(m_dependenceImageList);
      }
   }
}
