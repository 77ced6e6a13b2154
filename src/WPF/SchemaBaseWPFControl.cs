using System;
using System.Windows;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.UI.Interfaces;
using WPFElementHost = System.Windows.Forms.Integration.ElementHost;

namespace Quest.Schema.Common.UI.WPF
{
    /// <summary>
    /// Activates the WPF elements that the library's controls host in an ElementHost
    /// </summary>
    public static class SchemaBaseWPFControl
    {
        /// <summary>
        /// Found by name, so that a runtime without WPF never loads the host's assembly
        /// </summary>
        static readonly Type s_elementHostType = Type.GetType("System.Windows.Forms.Integration.ElementHost, WindowsFormsIntegration, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35", false);

        public static bool IsElementHost(object item)
        {
            return s_elementHostType != null && s_elementHostType.IsInstanceOfType(item);
        }

        public static void ActivateHost(ProviderPlatforms platform, object item)
        {
            var host = item as WPFElementHost;
            if (host != null)
            {
                SchemaBaseWPFControl.Activate(platform, host.Child);
            }
        }

        /// <summary>
        /// Sets the platform on every <see cref="ISchemaBaseControl"/> in the element's logical tree
        /// </summary>
        public static void Activate(ProviderPlatforms platform, UIElement element)
        {
            Activate(platform, (DependencyObject)element);
        }

        static void Activate(ProviderPlatforms platform, DependencyObject element)
        {
            var isbc = element as ISchemaBaseControl;
            if (isbc != null)
            {
                isbc.Platform = platform;
            }
            if (element != null)
            {
                foreach (var child in LogicalTreeHelper.GetChildren(element))
                {
                    Activate(platform, child as DependencyObject);
                }
            }
        }
    }
}
