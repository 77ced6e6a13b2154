using System.Collections.Generic;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraBars;
using Quest.Schema.Common.Interfaces.Model.Pair.Single.Mapping;

namespace Quest.Schema.Common.UI.Mapping.Property
{
    partial class MappingViewer
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private DevExpress.XtraBars.BarManager barManager;

        internal DevExpress.XtraBars.PopupMenu popupMenuMapping;
        internal DevExpress.XtraBars.BarButtonItem mnuMappingClearAll;
        internal DevExpress.XtraBars.BarButtonItem mnuMappingCheckSelected;
        internal DevExpress.XtraBars.BarButtonItem mnuMappingClearSelected;
        internal DevExpress.XtraBars.BarButtonItem mnuMappingModifySelected;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private ImageList imageList;
        private MappingDetails mappingDetails;
        private DevExpress.XtraBars.Bar mappingToolbar;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MappingViewer));
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.mappingToolbar = new DevExpress.XtraBars.Bar();
            this.mnuMappingClearAll = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMappingCheckSelected = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMappingClearSelected = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMappingModifySelected = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.popupMenuMapping = new DevExpress.XtraBars.PopupMenu(this.components);
            this.mappingDetails = new Quest.Schema.Common.UI.Mapping.Property.MappingDetails();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuMapping)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowMoveBarOnToolbar = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.AllowShowToolbarsPopup = false;
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.mappingToolbar});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Images = this.imageList;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.mnuMappingClearAll,
            this.mnuMappingCheckSelected,
            this.mnuMappingClearSelected,
            this.mnuMappingModifySelected});
            this.barManager.MaxItemId = 189;
            // 
            // mappingToolbar
            // 
            this.mappingToolbar.BarName = "Mapping";
            this.mappingToolbar.DockCol = 0;
            this.mappingToolbar.DockRow = 0;
            this.mappingToolbar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.mappingToolbar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMappingClearAll),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.mnuMappingCheckSelected, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.mnuMappingClearSelected, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMappingModifySelected, true)});
            this.mappingToolbar.OptionsBar.AllowQuickCustomization = false;
            this.mappingToolbar.OptionsBar.DisableClose = true;
            this.mappingToolbar.OptionsBar.DisableCustomization = true;
            this.mappingToolbar.OptionsBar.DrawDragBorder = false;
            this.mappingToolbar.OptionsBar.Hidden = true;
            this.mappingToolbar.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.mappingToolbar, "mappingToolbar");
            // 
            // mnuMappingClearAll
            // 
            resources.ApplyResources(this.mnuMappingClearAll, "mnuMappingClearAll");
            this.mnuMappingClearAll.Id = 175;
            this.mnuMappingClearAll.Name = "mnuMappingClearAll";
            // 
            // mnuMappingCheckSelected
            // 
            resources.ApplyResources(this.mnuMappingCheckSelected, "mnuMappingCheckSelected");
            this.mnuMappingCheckSelected.Id = 176;
            this.mnuMappingCheckSelected.ImageIndex = 0;
            this.mnuMappingCheckSelected.Name = "mnuMappingCheckSelected";
            // 
            // mnuMappingClearSelected
            // 
            resources.ApplyResources(this.mnuMappingClearSelected, "mnuMappingClearSelected");
            this.mnuMappingClearSelected.Id = 177;
            this.mnuMappingClearSelected.ImageIndex = 2;
            this.mnuMappingClearSelected.Name = "mnuMappingClearSelected";
            // 
            // mnuMappingModifySelected
            // 
            resources.ApplyResources(this.mnuMappingModifySelected, "mnuMappingModifySelected");
            this.mnuMappingModifySelected.Id = 178;
            this.mnuMappingModifySelected.ImageIndex = 1;
            this.mnuMappingModifySelected.Name = "mnuMappingModifySelected";
            this.mnuMappingModifySelected.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "mnuMapping_CheckSelected.ico");
            this.imageList.Images.SetKeyName(1, "mnuMapping_ModifySelected.ico");
            this.imageList.Images.SetKeyName(2, "mnuMapping_UnCheckSelected.ico");
            // 
            // popupMenuMapping
            // 
            this.popupMenuMapping.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMappingCheckSelected),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMappingClearSelected),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMappingModifySelected)});
            this.popupMenuMapping.Manager = this.barManager;
            this.popupMenuMapping.Name = "popupMenuMapping";
            // 
            // mappingDetails
            // 
            resources.ApplyResources(this.mappingDetails, "mappingDetails");
            this.mappingDetails.Name = "mappingDetails";
            // 
            // MappingViewer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mappingDetails);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "MappingViewer";
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuMapping)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
