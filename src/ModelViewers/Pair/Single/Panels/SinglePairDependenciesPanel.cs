/*
 * Fills the panel with a CompareDependenceViewer and feeds it the source and target dependency
 * views that the manager returns for Platform. Initialize must run the base first, because that is
 * what sets Manager before the two views are fetched. Header styling for each side goes through
 * SinglePairModelViewerContext.ApplyStyle, with true for the left (source) header and false for
 * the right (target) header. A change of focused object is passed to the viewer as its new root.
 * The viewer's orientation can be switched through an advanced action.
 */
#region Using

using System;
using System.Drawing;
using System.Windows.Forms;
using Quest.Common.Forms;
using Quest.Common.Forms.Forms;
using Quest.Common.Forms.Forms.Splash;
using Quest.Common.Forms.Helpers;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Dependencies;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Model.Pair.Single;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.UI.ModelViewers.Dependencies;
using Quest.Schema.Common.UI.ModelViewers.Script;
using Quest.Schema.Common.UI.Properties;

#endregion

namespace Quest.Schema.Common.UI.ModelViewers.Pair.Single.Panels {
   using Quest.Common.Forms.Controls.Docking;

   public class SinglePairDependenciesPanel : SinglePairModelPanel, IPairPanelsView
   {
      private System.ComponentModel.IContainer components;
      private CompareDependenceViewer dependenceViewer;

      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         this.dependenceViewer = new Quest.Schema.Common.UI.ModelViewers.Dependencies.CompareDependenceViewer();
         this.SuspendLayout();
         // 
         // dependenceViewer
         // 
         this.dependenceViewer.Dock = System.Windows.Forms.DockStyle.Fill;
         this.dependenceViewer.Location = new System.Drawing.Point(0, 0);
         this.dependenceViewer.Name = "dependenceViewer";
         this.dependenceViewer.Orientation = System.Windows.Forms.Orientation.Vertical;
         this.dependenceViewer.Size = new System.Drawing.Size(413, 236);
         this.dependenceViewer.TabIndex = 0;
         // 
         // SinglePairDependenciesPanel
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.dependenceViewer);
         this.Name = "SinglePairDependenciesPanel";
         this.Size = new System.Drawing.Size(413, 236);
         this.ResumeLayout(false);
      } 
      #region Constructors

      public SinglePairDependenciesPanel() {
         InitializeComponent();
      } 
      #endregion

      #region Overrides

      /// <summary>
      /// The order matters: base.Initialize stores the manager into Manager, and the next line
      /// reads Manager.
      /// </summary>
      public override void Initialize(IModelViewManager manager, params object[] args)
      {
         base.Initialize(manager, args);
         dependenceViewer.Initialize(Manager.GetSourceDependenciesView(Platform), Manager.GetTargetDependenciesView(Platform));
      }

      public void ApplySourceStyle(FriendlyName friendlyName) {
         // The left control is treated as the source side, and true tells ApplyStyle this is the
         // source.
         SinglePairModelViewerContext.ApplyStyle(dependenceViewer.LeftControl.Header, true, friendlyName);
      }

      public void ApplyTargetStyle(FriendlyName friendlyName) {
         SinglePairModelViewerContext.ApplyStyle(dependenceViewer.RightControl.Header, false, friendlyName);
      }

      /// <summary>
      /// Rebuilds the dependency trees from the newly focused object's search levels.
      /// </summary>
      protected override void OnFocusedObjectChanged(SearchLevels<string> obj) {
         dependenceViewer.SetRootNode(obj);
      } 
      #endregion

      #region Context advanced actions
      /// <summary>
      /// Returns one check-group action under a fixed Guid. Picking either item calls
      /// dependenceViewer.ChangeOrientation with that item's Value. Vertical matches the
      /// orientation set in InitializeComponent.
      /// </summary>
      public AdvancedActionController[] GetAdvancedActions()
      {
         return new AdvancedActionController[] 
				{
					new CheckGroupAdvancedActionController<Orientation>(

						new Guid("537D8C5E-824E-4947-83D8-3E54D9B42F97"),

						this.dependenceViewer.ChangeOrientation,

						new CheckGroupItem<Orientation>()
						{ Value = Orientation.Vertical, Name = Resources.OrientationDependencies_VerticalCaption, Icon = Resources.OrientationDependencies_Vertical.ToBitmap()},
						new CheckGroupItem<Orientation>()
						{ Value = Orientation.Horizontal, Name = Resources.OrientationDependencies_HorizontalCaption, Icon = Resources.OrientationDependencies_Horizontal.ToBitmap()}
					)
				};
      } 
      #endregion
   }   
}
