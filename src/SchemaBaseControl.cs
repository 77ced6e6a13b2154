/*
 * Pushes a provider platform down through a tree of WinForms, DevExpress and WPF-hosting controls,
 * and gives each schema control a dependency-injection container chosen by that platform. The
 * static Activate overloads walk any collection. They set Platform on each ISchemaBaseControl they
 * meet and descend through dock holders, tab pages, split panels and child controls. Setting
 * Platform to a new value on a control re-runs that walk over its own children and then calls
 * OnDIContainerActivated. The container factory reads m_platform whenever the holder runs it, so
 * the platform set at that moment picks the container.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Quest.Common.Forms.Controls;
using Quest.Common.Forms.Controls.Docking;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.UI.Interfaces;
using Quest.Schema.Common.UI.WPF;
using Quest.Shared;
using Quest.Shared.DependencyInjection;
using Quest.Shared.Memorizing;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.XtraTabbedMdi;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using ImageHost = Quest.Common.Forms.Localization.ImageHost;

namespace Quest.Schema.Common.UI
{
    /// <summary>
    /// Base for schema controls: a platform value is propagated from parent to child, and the DI
    /// container is resolved from it.
    /// </summary>
    public class SchemaBaseControl : ThreadSafeUserControl, IDependencyInjectionHolder, ISchemaBaseControl, IProviderPlatformHolder
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly ThreadSafeObjectHolder<DependencyInjectionContainer> m_diContainer;
        
        ProviderPlatforms m_platform;

        #region Initialization

        public static void Activate(ProviderPlatforms platform, params Object[] collection)
        {
            Activate(platform, (IEnumerable)collection);
        }

        public static void Activate(ProviderPlatforms platform, Control.ControlCollection collection)
        {
            Activate(platform, (IEnumerable)collection);
        }

        /// <summary>
        /// An ISchemaBaseControl is not descended into here; its own Platform setter walks its
        /// children, and only when the value actually changes. An element host gets no continue, so
        /// after ActivateHost its Controls are also walked by the generic Control branch.
        /// </summary>
        static void Activate(ProviderPlatforms platform, IEnumerable collection)
        {
            foreach (var item in collection)
            {
                var isbc = item as ISchemaBaseControl;
                if (isbc != null)
                {
                    isbc.Platform = platform;
                    continue;
                }

                var container = item as IDockContainerControl;
                if (container != null)
                {
                    // For each dock holder, the holder's user control is itself tried first, then
                    // its children are visited, so a schema control docked there gets the platform
                    // directly.
                    foreach (PanelControlHolder holder in container.Controller.Holders)
                    {
                        Activate(platform, holder.UserControl);
                        Activate(platform, holder.UserControl.Controls);
                    }
                    continue;
                }

                var controller = item as IDockContainerController;
                if (controller != null)
                {
                    foreach (PanelControlHolder holder in controller.Holders)
                    {
                        Activate(platform, holder.UserControl);
                        Activate(platform, holder.UserControl.Controls);
                    }
                    continue;
                }

                var tabControl = item as XtraTabControl;
                if (tabControl != null)
                {
                    foreach (XtraTabPage page in tabControl.TabPages)
                    {
                        Activate(platform, page.Controls);
                    }
                    continue;
                }

                var split = item as SplitContainerControl;
                if (split != null)
                {
                    Activate(platform, split.Panel1.Controls);
                    Activate(platform, split.Panel2.Controls);
                    continue;
                }

                if (SchemaBaseWPFControl.IsElementHost(item))
                {
                    SchemaBaseWPFControl.ActivateHost(platform, item);
                }

                var control = item as Control;
                if (control != null)
                {
                    Activate(platform, control.Controls);            
                }
            }
        }

        #endregion

        /// <summary>
        /// The lambda captures this rather than the current m_platform, so a container created
        /// after Platform is set uses the new platform.
        /// </summary>
        public SchemaBaseControl()
        {
            m_diContainer = new ThreadSafeObjectHolder<DependencyInjectionContainer>(() => GlobalServices.GetContainer(m_platform));
        }

        public DependencyInjectionContainer DIContainer
        {
            [DebuggerStepThrough]
            get { return m_diContainer.Value; }
        }

        public bool DIContainerInitialized
        {
            get { return m_diContainer.IsInitialized; }
        }

        [Browsable(false)]
        public ProviderPlatforms Platform
        {
            [DebuggerStepThrough]
            get { return m_platform; }

            // The setter is internal; code outside the assembly reaches it through the explicit
            // ISchemaBaseControl property, which is how Activate sets it.
            internal set
            {
                // Assigning the same platform again does nothing: children are not revisited and
                // OnDIContainerActivated is not raised.
                if (m_platform != value)
                {
                    m_platform = value;
                    PlatformActivate();
                }
            }
        }

        ProviderPlatforms ISchemaBaseControl.Platform
        {
            [DebuggerStepThrough]
            get { return Platform; }
            [DebuggerStepThrough]
            set { Platform = value; }
        }



        /// <summary>
        /// Override point that runs after every child control has received the new platform.
        /// </summary>
        protected virtual void OnDIContainerActivated()
        {

        }

        private void PlatformActivate()
        {
            Activate(Platform, Controls);
            OnDIContainerActivated();
        }
    }
}
