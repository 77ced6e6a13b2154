/*
 * Puts a scripts compare viewer, made by the registered ScriptViewerService, on the page and loads
 * two fixed CREATE TABLE scripts for dbo.Orders into it. Compared with Version1, Version2 adds a
 * Total column and widens Comment from 50 to 200 characters.
 */
using System.Drawing;
using System.Windows.Forms;
using Quest.Schema.Common.Interfaces;

namespace Quest.Schema.Common.UI.Example
{
    /// <summary>
    /// The page "Compare": two versions of a table's script side by side, from the scripts compare viewer the
    /// registered ScriptViewerService makes
    /// </summary>
    class ComparePage : SchemaBaseControl
    {
        internal const string Version1 =
            "CREATE TABLE dbo.Orders\r\n" +
            "(\r\n" +
            "    Id INT NOT NULL,\r\n" +
            "    CustomerId INT NOT NULL,\r\n" +
            "    Comment NVARCHAR(50) NULL,\r\n" +
            "    OrderDate DATETIME NOT NULL\r\n" +
            ")\r\n";

        internal const string Version2 =
            "CREATE TABLE dbo.Orders\r\n" +
            "(\r\n" +
            "    Id INT NOT NULL,\r\n" +
            "    CustomerId INT NOT NULL,\r\n" +
            "    Total MONEY NULL,\r\n" +
            "    Comment NVARCHAR(200) NULL,\r\n" +
            "    OrderDate DATETIME NOT NULL\r\n" +
            ")\r\n";

        protected override void OnDIContainerActivated()
        {
            // The base handler runs first, and only then is the viewer created from the container.
            base.OnDIContainerActivated();
            var viewer = DIContainer.Get<ScriptViewerService>().CreateScriptsCompareViewer();
            viewer.Control.Dock = DockStyle.Fill;
            Controls.Add(viewer.Control);
            viewer.ApplySourceStyle(new FriendlyName("Version 1"));
            // Only the target side is given its own color, sea green.
            viewer.ApplyTargetStyle(new FriendlyName("Version 2") { Color = { Value = Color.SeaGreen } });
            viewer.SetTexts(Version1, Version2);
        }
    }
}
