/*
 * Shows a read-only summary of a comment action: a combo box listing every CommentTypes value with
 * its localized text, and a memo box for the comment text. The constructor fills the combo's items
 * once. The host then calls Initialize with an action record and its overview content, and reads
 * Control to place the viewer on a form.
 */
namespace Quest.Schema.Common.UI.Actions
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraEditors.Controls;
    using Quest.Common.Forms.DE.Editors;
    using Quest.Common.Forms.Localization;
    using Quest.Schema.Common.Interfaces.Actions;
    using Quest.Schema.Common.Interfaces.Actions.Contents.Comment;
    using Quest.Schema.Common.Interfaces.Actions.Records;
    using Quest.Schema.Common.UI.Interfaces.Localization.Localizers.CommentType;
    using Quest.Shared.Utils;

    public sealed class CommentContentViewer : DevExpress.XtraEditors.XtraUserControl, IActionRecordOverviewControl
    {
        #region Fields
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.ImageComboBoxEdit typeEdit;
        private DevExpress.XtraEditors.LabelControl labelType;
        private DevExpress.XtraEditors.MemoEdit textEdit;
        private ImageList imageList;

        #endregion Fields

        #region Introducing methods

        /// <summary>
        /// Disposes the designer container, which owns imageList, before the base control disposes
        /// its child controls.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && !ReferenceEquals( components, null ) )
            {
                components.Dispose();
            }

            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.typeEdit = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.labelType = new DevExpress.XtraEditors.LabelControl();
            this.textEdit = new DevExpress.XtraEditors.MemoEdit();
            this.imageList = new System.Windows.Forms.ImageList( this.components );
            ( (System.ComponentModel.ISupportInitialize)( this.typeEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.textEdit.Properties ) ).BeginInit();
            this.SuspendLayout();
            // 
            // typeEdit
            // 
            this.typeEdit.Location = new System.Drawing.Point( 41, 5 );
            this.typeEdit.Name = "typeEdit";
            this.typeEdit.Properties.ReadOnly = true;
            this.typeEdit.Size = new System.Drawing.Size( 178, 20 );
            this.typeEdit.TabIndex = 0;
            // 
            // labelType
            // 
            this.labelType.Location = new System.Drawing.Point( 7, 8 );
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size( 28, 13 );
            this.labelType.TabIndex = 1;
            this.labelType.Text = "Type:";
            // 
            // textEdit
            // 
            this.textEdit.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.textEdit.Location = new System.Drawing.Point( 7, 31 );
            this.textEdit.Name = "textEdit";
            this.textEdit.Properties.AppearanceReadOnly.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
            this.textEdit.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.Green;
            this.textEdit.Properties.AppearanceReadOnly.Options.UseFont = true;
            this.textEdit.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.textEdit.Properties.ReadOnly = true;
            this.textEdit.Properties.WordWrap = false;
            this.textEdit.Size = new System.Drawing.Size( 603, 110 );
            this.textEdit.TabIndex = 2;
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new System.Drawing.Size( 16, 16 );
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // CommentContentViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.textEdit );
            this.Controls.Add( this.labelType );
            this.Controls.Add( this.typeEdit );
            this.Name = "CommentContentViewer";
            this.Size = new System.Drawing.Size( 616, 150 );
            ( (System.ComponentModel.ISupportInitialize)( this.typeEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.textEdit.Properties ) ).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        #endregion Introducing methods
        #region .ctor

        public CommentContentViewer()
        {
            InitializeComponent();

            // The filler pairs each CommentTypes value with its localized name from
            // CommentTypeLocalizer.
            RepositoryItemsLocalizeFiller<CommentTypes> typeFiller = new RepositoryItemsLocalizeFiller<CommentTypes>( new CommentTypeLocalizer(), EnumHelper.GetValues<CommentTypes>() );
            typeFiller.FillImages( imageList );

            // Items are added unsorted, in the order EnumHelper returns the values, after the
            // images have been loaded into imageList.
            typeFiller.FillItems( typeEdit.Properties.Items, DEColumnEditorConfig.UnsortedNoConfig );
        }

        #endregion .ctor

        //****************************************************************************
        #region Introducing property

        public void Initialize( ActionRecord action, ActionOverviewContent content )
        {
            // A null content leaves both editors showing whatever they showed before.
            if ( !ReferenceEquals( content, null ) )
            {
                // Any content that is not a CommentActionOverviewContent makes this cast throw
                // InvalidCastException.
                CommentActionOverviewContent commentContent = (CommentActionOverviewContent)content;

                // The text comes from the action record's ObjectName, not from the content, with
                // its line endings normalized; action is read only on this path.
                textEdit.EditValue = action.ObjectName.NormalizeEndLinesToCRCFFormat();

                typeEdit.EditValue = commentContent.Type;
            }
        }

        #endregion Introducing property

        #region Implementation of IActionRecordOverviewControl

        public Control Control
        {
            get
            {
                return this;
            }
        }

        #endregion Implementation of IActionRecordOverviewControl
    }
}
