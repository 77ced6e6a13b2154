/*
 * Extension helpers that walk up a control's parent chain to the first control that can supply a
 * dependency injection container or a provider platform, throwing when none is found.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using Quest.Shared;
using Quest.Shared.DependencyInjection;
using Quest.Schema.Common.Interfaces;

namespace Quest.Schema.Common.UI
{
    public static class SchemaCompareDependencyInjectionHelper
    {
        /// <summary>
        /// Checks the control and then each parent: an initialized IDependencyInjectionHolder gives
        /// its own container, and an IProviderPlatformHolder gives the global container for its
        /// platform. A parentless DockPanel continues from the form of its DockManager, and any
        /// other root throws.
        /// </summary>
        private static DependencyInjectionContainer GetDIContainer(this Control control)
        {
            if (ReferenceEquals(control, null))
            {
                throw new ArgumentNullException("control");
            }
            IDependencyInjectionHolder dependencyInjectionHolder = control as IDependencyInjectionHolder;
            if (!ReferenceEquals(dependencyInjectionHolder, null) && dependencyInjectionHolder.DIContainerInitialized)
            {
                return dependencyInjectionHolder.DIContainer;
            }
            IProviderPlatformHolder providerPlatformHolder = control as IProviderPlatformHolder;
            if (!ReferenceEquals(providerPlatformHolder, null))
            {
                return GlobalServices.GetContainer(providerPlatformHolder.Platform);
            }
            if (ReferenceEquals(control.Parent, null))
            {
                DevExpress.XtraBars.Docking.DockPanel dockPanel = control as DevExpress.XtraBars.Docking.DockPanel;
                if (!ReferenceEquals(dockPanel, null))
                {
                    return GetDIContainer(dockPanel.DockManager.Form);
                }
                throw new Exception("Getting DIContainer failed. Can't find implementation of ISchemaCompareDependencyInjectionHolder");
            }
            return control.Parent.GetDIContainer();
        }

        /// <summary>
        /// Returns the Platform of the nearest IProviderPlatformHolder among the control and its
        /// parents; unlike GetDIContainer it does not follow a DockPanel to its form, so any
        /// parentless root throws.
        /// </summary>
        private static ProviderPlatforms GetPlatform(this Control control)
        {
            if (ReferenceEquals(control, null))
            {
                throw new ArgumentNullException("control");
            }
            IProviderPlatformHolder providerPlatformHolder = control as IProviderPlatformHolder;
            if (!ReferenceEquals(providerPlatformHolder, null))
            {
                return providerPlatformHolder.Platform;
            }
            if (ReferenceEquals(control.Parent, null))
            {
                throw new Exception("Getting DIContainer failed. Can't find implementation of ISchemaCompareDependencyInjectionHolder");
            }
            return control.Parent.GetPlatform();
        }
    }
}
