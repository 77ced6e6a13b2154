/*
 * Starts the example: registers the host's services for one platform, builds the main form with
 * one page per library control, activates the pages against those services and runs the message
 * loop. Services are registered first, and every page is added before Activate receives the form.
 */
using System;
using System.Windows.Forms;
using Quest.Schema.Common.Interfaces;

namespace Quest.Schema.Common.UI.Example
{
    /// <summary>
    /// The start: does the host's part for the library's controls
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The platform whose services the example registers; not the enum's default, so that activation runs
        /// </summary>
        internal const ProviderPlatforms Platform = ProviderPlatforms.SqlServer;

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread for dialogs, the
        /// clipboard and drag and drop.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // This must run before any window is created, or Windows Forms throws
            // InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);

            GlobalServices.Register(Platform, new ExampleScripterService());
            GlobalServices.Register(Platform, new ExampleSchemaService());
            GlobalServices.Register(Platform, new ExampleSchemaUIService());
            GlobalServices.Register(Platform, new ExampleMappingUIService());
            GlobalServices.Register(Platform, new ExampleFilterUIService());
            GlobalServices.Register(Platform, new ScriptViewerService());
            ModelPage.RegisterServices(Platform);

            var form = new MainForm();
            form.AddPage("Script", ScriptPage.Create());
            form.AddPage("Template", TemplatePage.Create());
            form.AddPage("Messages", new MessagesPage());
            form.AddPage("Properties", new PropertiesPage());
            form.AddPage("Actions", new ActionsPage());
            form.AddPage("Mapping", new MappingPage());
            form.AddPage("Selection", new SelectionPage());
            form.AddPage("Filters", new FiltersPage());
            form.AddPage("Objects", new ObjectsPage());
            form.AddPage("Tree", new TreePage());
            form.AddPage("Search", new SearchPage());
            form.AddPage("Model", new ModelPage());
            form.AddPage("Compare", new ComparePage());
            form.AddPage("Pair", new PairPage());
            form.AddPage("Multi", new MultiPage());
            // Activation comes after every page and service is in place, since the pages read
            // services such as SchemaService from DIContainer when they are activated.
            SchemaBaseControl.Activate(Platform, form);
            Application.Run(form);
        }
    }
}
