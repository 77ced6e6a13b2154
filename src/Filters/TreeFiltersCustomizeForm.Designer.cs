namespace Quest.Schema.Common.UI.Filters
{
   partial class TreeFiltersCustomizeForm
   {
      private System.ComponentModel.IContainer components = null;

      protected override void Dispose(bool disposing)
      {
         if(disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TreeFiltersCustomizeForm));
         this.editor = new TreeFiltersControl();
         this.labelCaption = new DevExpress.XtraEditors.LabelControl();
         this.SuspendLayout();
         // 
         // editor
         // 
         resources.ApplyResources(this.editor, "editor");
         this.editor.Name = "editor";
         // 
         // labelCaption
         // 
         resources.ApplyResources(this.labelCaption, "labelCaption");
         this.labelCaption.Name = "labelCaption";
         // 
         // TreeFiltersCustomizeForm
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.labelCaption);
         this.Controls.Add(this.editor);
         this.DialogButtonContent = Quest.Common.Forms.Dialogs.DialogFormButtonContent.OkCancel;
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
         this.Name = "TreeFiltersCustomizeForm";
         this.Controls.SetChildIndex(this.editor, 0);
         this.Controls.SetChildIndex(this.labelCaption, 0);
         this.ResumeLayout(false);
      }

      private TreeFiltersControl editor;
      private DevExpress.XtraEditors.LabelControl labelCaption;
   }
}
