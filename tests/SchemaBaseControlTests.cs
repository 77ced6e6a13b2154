/*
 * Checks that SchemaBaseControl.Activate walks a form's whole control tree, through plain panels
 * and both halves of a split container. It must call OnDIContainerActivated once on each
 * SchemaBaseControl and give each one the platform and that platform's shared service container.
 * ProbeControl counts its activations, so a second visit to any control would show.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Schema.Common.Interfaces;
using Xunit;

namespace Quest.Schema.Common.UI.Tests
{
    public class SchemaBaseControlTests
    {
        class ProbeControl : SchemaBaseControl
        {
            public int Activations;

            protected override void OnDIContainerActivated()
            {
                Activations++;
            }
        }

        [Fact]
        public void ActivateReachesNestedControlsAndSplitPanels()
        {
            using (var form = new Form())
            {
                var outer = new ProbeControl();
                var nested = new ProbeControl();
                var panel = new Panel();
                panel.Controls.Add(nested);
                outer.Controls.Add(panel);
                var left = new ProbeControl();
                var right = new ProbeControl();
                var split = new SplitContainerControl();
                split.Panel1.Controls.Add(left);
                split.Panel2.Controls.Add(right);
                form.Controls.Add(outer);
                form.Controls.Add(split);

                SchemaBaseControl.Activate(ProviderPlatforms.SqlServer, form);

                foreach (var probe in new[] { outer, nested, left, right })
                {
                    Assert.Equal(1, probe.Activations);
                    Assert.Equal(ProviderPlatforms.SqlServer, probe.Platform);
                    // The very same instance, not merely an equal container.
                    Assert.Same(GlobalServices.GetContainer(ProviderPlatforms.SqlServer), probe.DIContainer);
                }
            }
        }
    }
}
