/*
 * A dialog that wraps one TreeViewTemplateEditor and passes the mode, template loading and
 * template reading straight to it. GetEditor builds the form, sets its caption and initialises the
 * editor's view from the localize settings. It can do so only after the constructor's
 * InitializeComponent has created the editor.
 */
using System.Drawing;
using System.Windows.Forms;
using Quest.Common.Forms.Dialogs;
using Quest.Schema.Common.Interfaces.Viewer.Template;

namespace Quest.Schema.Common.UI.Tree.TemplateEditor
{
    /// <summary>
    /// The dialog that edits a tree view template; OK keeps the edited template for <see cref="GetTemplate"/>.
    /// </summary>
    public class TreeViewTemplateEditorForm : BaseDialogForm
    {
        private TreeViewTemplateEditor editor;

        public TreeViewTemplateEditorForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A dialog with the caption whose editor is set up with the settings.
        /// </summary>
        public static TreeViewTemplateEditorForm GetEditor(string caption, TreeViewTemplateEditorLocalizeSettings settings)
        {
            var form = new TreeViewTemplateEditorForm();
            form.Text = caption;
            form.editor.InitializeView(settings);
            return form;
        }

        public TreeViewTemplateEditorModes Mode
        {
            get { return editor.Mode; }
            set { editor.Mode = value; }
        }

        public void LoadTemplate(TreeViewTemplate template)
        {
            editor.LoadTemplate(template);
        }

        public TreeViewTemplate GetTemplate()
        {
            return editor.GetTemplate();
        }

        /// <summary>
        /// The editor is brought to front after it is added because WinForms docks the front-most
        /// control last. The Fill-docked editor then takes only the space that the base dialog's
        /// other docked controls leave.
        /// </summary>
        private void InitializeComponent()
        {
            this.editor = new TreeViewTemplateEditor();
            this.SuspendLayout();
            this.editor.Dock = DockStyle.Fill;
            this.editor.Name = "editor";
            this.ClientSize = new Size(760, 560);
            this.Controls.Add(this.editor);
            this.editor.BringToFront();
            this.DialogButtonContent = DialogFormButtonContent.OkCancel;
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.Name = "TreeViewTemplateEditorForm";
            this.ResumeLayout(false);
        }
    }
}
