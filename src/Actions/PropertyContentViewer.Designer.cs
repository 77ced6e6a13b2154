using System.ComponentModel;

namespace Quest.Schema.Common.UI.Actions
{
    partial class PropertyContentViewer
    {
        private IContainer components = null;

        protected override void Dispose( bool disposing ) {
            if ( disposing && (!ReferenceEquals( components, null )) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        private void InitializeComponent() {
            this.propertiesViewer = new global::Quest.Schema.Common.UI.ObjectProperties.Viewers.Single.PropertiesViewer();
            this.SuspendLayout();
            // 
            // propertiesViewer
            // 
            this.propertiesViewer.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.propertiesViewer.Location = new global::System.Drawing.Point( 0, 0 );
            this.propertiesViewer.Name = "propertiesViewer";
            this.propertiesViewer.Size = new global::System.Drawing.Size( 616, 150 );
            this.propertiesViewer.TabIndex = 0;
            // 
            // PropertyContentViewer
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.propertiesViewer );
            this.Name = "PropertyContentViewer";
            this.Size = new global::System.Drawing.Size( 616, 150 );
            this.ResumeLayout( false );
        }

        private global::Quest.Schema.Common.UI.ObjectProperties.Viewers.Single.PropertiesViewer propertiesViewer;

        #endregion
    }
}
