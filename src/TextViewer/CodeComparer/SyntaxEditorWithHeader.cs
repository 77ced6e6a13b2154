/*
 * Puts a caption label docked at the top over a script viewer and exposes the label's visibility,
 * text and image and the viewer's text as properties. Clicks on the control's own surface or on
 * its caption move focus into the viewer below.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer {
    public partial class SyntaxEditorWithHeader : XtraUserControl {
        /// <summary>
        /// Copies the normal highlight colours onto the modification highlight colours, so modified
        /// text that is highlighted looks the same as any other highlighted text.
        /// </summary>
        public SyntaxEditorWithHeader() {
            InitializeComponent();

            this.Click += new EventHandler(control_Click);
            labelCaption.Click += new EventHandler(control_Click);

            Viewer.HighlightModificationForeColor = Viewer.HighlightForeColor;
            Viewer.HighlightModificationBackColor = Viewer.HighlightBackColor;
        }

        public SyntaxEditorAdv Viewer {
            get { return m_viewer.Viewer; }
        }

        /// <summary>
        /// These header properties are hidden from the designer and the property grid, so they are
        /// set only from code and never written into designer files.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HeaderVisible {
            get { return labelCaption.Visible; }
            set { labelCaption.Visible = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string HeaderText {
            get { return labelCaption.Text; }
            set { labelCaption.Text = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Image HeaderImage {
            get { return labelCaption.Appearance.Image; }
            set { labelCaption.Appearance.Image = value; }
        }

        /// <summary>
        /// Reads and writes Text on the wrapper control m_viewer, not on the SyntaxEditorAdv
        /// returned by Viewer.
        /// </summary>
        public string ScriptText {
            get { return m_viewer.Text; }
            set { m_viewer.Text = value; }
        }

        private void control_Click(object sender, EventArgs e) {
            m_viewer.Focus();
        }

        protected override void OnLayout(LayoutEventArgs e) {
            base.OnLayout(e);
        }

        private void ActualLayout(Object sender, LayoutEventArgs args) {
            base.OnLayout(args);
        }

        protected override void OnSizeChanged(EventArgs e) {
            base.OnSizeChanged(e);
        }

        private void ActualChangeSize() {
            base.OnSizeChanged(EventArgs.Empty);
        }

    }
}
