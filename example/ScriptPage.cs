/*
 * Builds a horizontal split of two viewers. The top viewer shows a two-batch script with one span
 * marked as an error. The bottom viewer is given a generated 200-line insert script under a size
 * limit.
 */
using System.Text;
using System.Windows.Forms;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.UI.TextViewer;

namespace Quest.Schema.Common.UI.Example
{
    /// <summary>
    /// The "Script" page: a script viewer with an error line, and a viewer that hides a large script
    /// </summary>
    static class ScriptPage
    {
        const string Script =
            "CREATE TABLE dbo.Customer\r\n" +
            "(\r\n" +
            "    Id INT NOT NULL,\r\n" +
            "    Name NVARCHAR(100) NULL\r\n" +
            ")\r\n" +
            "GO\r\n" +
            "SELECT Id, Name FROM dbo.Customer WHERE Nmae = 'x'\r\n" +
            "GO\r\n";

        public static Control Create()
        {
            var split = new SplitContainer { Orientation = Orientation.Horizontal, SplitterDistance = 300 };

            var viewer = new Viewer { Dock = DockStyle.Fill };
            split.Panel1.Controls.Add(viewer);
            viewer.Text = Script;
            // The marked span starts at the first occurrence of 'Nmae' and runs four characters,
            // that text's length.
            int errorOffset = Script.IndexOf("Nmae");
            viewer.HighLightError(new ScriptLocation(errorOffset, 4));

            var large = new StringBuilder();
            for (int i = 0; i < 200; i++)
            {
                // {0} appears twice in the format, so i = 7 yields VALUES (7, 'Customer 7').
                large.AppendFormat("INSERT INTO dbo.Customer (Id, Name) VALUES ({0}, 'Customer {0}')\r\n", i);
            }
            // The limit is set in the initializer, before Initialize receives the text.
            var limited = new ViewerWithTextSizeLimit { Dock = DockStyle.Fill, MaxScriptSize = 4 };
            split.Panel2.Controls.Add(limited);
            limited.Initialize(large.ToString());
            return split;
        }
    }
}
