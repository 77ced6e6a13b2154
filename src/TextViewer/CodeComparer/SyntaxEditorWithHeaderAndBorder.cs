/*
 * Hosts a syntax editor that has an optional header, placed as an inset inside a user control, so
 * the strip of the control left uncovered around it acts as a coloured border. This control keeps
 * the inset width and the border colour itself. Header settings, script text and difference
 * colours go straight to the inner editor and its Viewer. From outside, all of these settings are
 * reached through ViewStyle, whose object holds no values of its own and passes every read and
 * write back to the owning control's private properties.
 */
namespace Quest.Schema.Common.UI.TextViewer.CodeComparer
{
    using System.Drawing;
    using System.Windows.Forms;

    public class SyntaxEditorWithHeaderAndBorder : DevExpress.XtraEditors.XtraUserControl
    {
        #region Public Classes

        /// <summary>
        /// Passes each style property through to the owning control, so designers and callers have
        /// one object for setting the control's private appearance settings. Its constructor is
        /// internal, and the control creates exactly one in its own constructor.
        /// </summary>
        public sealed class ViewStyleStorage
        {
            #region Private Fields

            private readonly SyntaxEditorWithHeaderAndBorder m_control;

            #endregion Private Fields

            #region Public Constructors

            internal ViewStyleStorage(SyntaxEditorWithHeaderAndBorder control)
            {
                if (ReferenceEquals(control, null))
                {
                    throw new System.ArgumentNullException("control");
                }

                this.m_control = control;
            }

            #endregion Public Constructors

            #region Public Properties

            public bool HeaderVisible
            {
                get { return this.m_control.HeaderVisible; }
                set { this.m_control.HeaderVisible = value; }
            }

            public string HeaderText
            {
                get { return this.m_control.HeaderText; }
                set { this.m_control.HeaderText = value; }
            }

            public Image HeaderImage
            {
                get { return this.m_control.HeaderImage; }
                set { this.m_control.HeaderImage = value; }
            }

            public Color BorderColor
            {
                get { return this.m_control.BorderColor; }
                set { this.m_control.BorderColor = value; }
            }

            public int BorderWidth
            {
                get { return this.m_control.BorderWidth; }
                set { this.m_control.BorderWidth = value; }
            }

            public Color DifferenceForeColor
            {
                get { return this.m_control.Viewer.HighlightModificationForeColor; }
                // Writes both the modification fore colour and the plain highlight fore colour, so
                // the two stay equal; the getter reads only the modification colour.
                set
                {
                    this.m_control.Viewer.HighlightModificationForeColor = value;
                    this.m_control.Viewer.HighlightForeColor = value;
                }
            }

            public Color DifferenceBackColor
            {
                get { return this.m_control.Viewer.HighlightModificationBackColor; }
                // Uses the same pairing as DifferenceForeColor, here for the background highlight.
                set
                {
                    this.m_control.Viewer.HighlightModificationBackColor = value;
                    this.m_control.Viewer.HighlightBackColor = value;
                }
            }

            public Color BackColor
            {
                get { return m_control.Viewer.TextBackgroundColor; }
                set { m_control.Viewer.TextBackgroundColor = value; }
            }

            #endregion Public Properties
        }

        #endregion Public Classes

        #region Private Fields

        /// <summary>
        /// Created once in the constructor and never replaced, so callers may hold on to it.
        /// </summary>
        private readonly ViewStyleStorage m_viewStyle;

        private System.Drawing.Color m_borderColor;

        private System.ComponentModel.IContainer components;

        private SyntaxEditorWithHeader syntaxEditor;

        #endregion Private Fields

        #region Public Constructors

        public SyntaxEditorWithHeaderAndBorder()
        {
            this.InitializeComponent();

            // Must run after InitializeComponent, because the storage and the Viewer lines below
            // reach the inner editor that it creates.
            this.m_viewStyle = new ViewStyleStorage(this);
            // Starts the modification highlight colours equal to the plain ones, which is the
            // pairing that the ViewStyle difference setters keep from then on.
            Viewer.HighlightModificationForeColor = Viewer.HighlightForeColor;
            Viewer.HighlightModificationBackColor = Viewer.HighlightBackColor;

            // The border colour starts as the control's own back colour; it is painted only once
            // BorderWidth is above zero, see setBackColor.
            this.m_borderColor = BackColor;
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Content serialization makes the designer write out the style properties of this object
        /// one by one, since the read-only property cannot take a new object.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [System.ComponentModel.Browsable(true)]
        public SyntaxEditorWithHeaderAndBorder.ViewStyleStorage ViewStyle
        {
            get { return this.m_viewStyle; }
        }

        public SyntaxEditorAdv Viewer
        {
            get { return this.syntaxEditor.Viewer; }
        }

        #endregion Public Properties

        #region Private Properties

        private bool HeaderVisible
        {
            get { return this.syntaxEditor.HeaderVisible; }
            set { this.syntaxEditor.HeaderVisible = value; }
        }

        private string HeaderText
        {
            get { return this.syntaxEditor.HeaderText; }
            set { this.syntaxEditor.HeaderText = value; }
        }

        private System.Drawing.Image HeaderImage
        {
            get { return this.syntaxEditor.HeaderImage; }
            set { this.syntaxEditor.HeaderImage = value; }
        }

        private System.Drawing.Color BorderColor
        {
            get
            {
                return this.m_borderColor;
            }
            set
            {
                this.m_borderColor = value;
                this.setBackColor();
            }
        }

        /// <summary>
        /// The border width is not stored anywhere: it is read back as the inner editor's left
        /// offset, so the editor's position is the only record of it.
        /// </summary>
        private int BorderWidth
        {
            get { return this.syntaxEditor.Left; }
            set
            {
                // With the default 216 by 219 control, setting 3 places the editor at (3, 3) with
                // a size of 210 by 213, leaving a 3-pixel frame on every side; the anchors then
                // keep that frame as the control resizes. A value equal to the current Left
                // changes nothing.
                if (this.syntaxEditor.Left != value)
                {
                    this.syntaxEditor.Top = value;
                    this.syntaxEditor.Left = value;
                    this.syntaxEditor.Height = this.Height - value * 2;
                    this.syntaxEditor.Width = this.Width - value * 2;
                    // Whether a background is painted depends on the new width, so it is evaluated
                    // again after the move.
                    this.setBackColor();
                }
            }
        }

        #endregion Private Properties

        #region Public Properties

        public string ScriptText
        {
            get { return this.syntaxEditor.ScriptText; }
            set { this.syntaxEditor.ScriptText = value; }
        }

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// A click that lands on this control itself, such as on the visible border strip, moves
        /// focus into the editor before the usual click handling.
        /// </summary>
        protected override void OnClick(System.EventArgs e)
        {
            this.Viewer.Focus();
            base.OnClick(e);
        }

        /// <summary>
        /// Releases the designer-created components only on explicit disposal, then lets the base
        /// class dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && !ReferenceEquals(this.components, null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// A zero width means no border is visible, so the control drops its background override;
        /// otherwise the stored border colour fills the strip around the inset editor.
        /// </summary>
        private void setBackColor()
        {
            if (BorderWidth == 0)
            {
                this.Appearance.BackColor = Color.Empty;
                this.Appearance.Options.UseBackColor = false;
            }
            else
            {
                this.Appearance.BackColor = this.m_borderColor;
                this.Appearance.Options.UseBackColor = true;
            }
        }

        private void InitializeComponent()
        {
            this.syntaxEditor = new SyntaxEditorWithHeader();
            this.SuspendLayout();
            // 
            // syntaxEditor
            // 
            this.syntaxEditor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.syntaxEditor.Location = new Point(3, 3);
            this.syntaxEditor.Name = "syntaxEditor";
            this.syntaxEditor.ScriptText = "";
            this.syntaxEditor.Size = new Size(210, 213);
            this.syntaxEditor.TabIndex = 0;
            // 
            // SyntaxEditorWithHeaderAndBorder
            // 
            this.Controls.Add(this.syntaxEditor);
            this.Name = "SyntaxEditorWithHeaderAndBorder";
            this.Size = new Size(216, 219);
            this.ResumeLayout(false);
        }

        #endregion Private Methods
    }
}
