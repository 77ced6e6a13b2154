/*
 * Shows an action record list above an overview panel whose content changes with the selected
 * action. The public events attach straight to the inner records viewer. This control also handles
 * selection itself: the overview controller maps the selected action to a control type, a control
 * of that type is created by reflection only when it differs from the one already shown, and the
 * controller then fills it with the action. Initialize must supply a controller first; until then,
 * selecting an action leaves the lower panel unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quest.Common.Forms.DE.SplitPanel;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Actions.Records;

namespace Quest.Schema.Common.UI.Actions
{
    public class ActionViewerWithOverview : SchemaBaseControl
    {
        private IActionOverviewController m_overviewController;
		private IActionRecordOverviewControl m_overviewControl;

        [Browsable(true)]
        public event EventHandler<ActionSelectedEventArgs> ActionSelected
        {
            add { actionRecordsViewer.ActionSelected += value; }
            remove { actionRecordsViewer.ActionSelected -= value; }
        }
		[Browsable(true)]
		public event EventHandler FocusedActionChanged
		{
			add { actionRecordsViewer.FocusedActionChanged += value; }
			remove { actionRecordsViewer.FocusedActionChanged -= value; }
		}

        public ActionViewerWithOverview()
        {
            this.InitializeComponent();
            // The designer code sets ShowGroupLines to false, so group lines are turned on by this
            // line, which runs after InitializeComponent.
            this.actionRecordsViewer.ShowGroupLines = true;
        }

		#region Public API methods
        public ActionRecord FocusedRecord
        {
            get { return actionRecordsViewer.FocusedRecord; }
        }
        

		public void InitializeLocalizers(RepositoryItemsLocalizeFiller<int> actionItemsFiller,
                                          RepositoryItemsLocalizeFiller<int> objectTypeItemsFiller)
		{
            this.actionRecordsViewer.InitializeLocalizers(actionItemsFiller, objectTypeItemsFiller);
		}
        
        public void Initialize(IList<ActionRecord> actions, IActionOverviewController actionOverviewController)
		{
			// The controller is only stored here and is used later on selection; the actions go
			// straight to the inner viewer.
			m_overviewController = actionOverviewController;
			actionRecordsViewer.Initialize(actions);
		}

        public void FocusAction(int actionId)
        {
            actionRecordsViewer.FocusAction(actionId);
        }
		#endregion
        #region Private helper methods

        private void actionRecordsViewer_ActionSelected(object sender, ActionSelectedEventArgs e)
		{
			// With no controller, selection does nothing to the overview panel.
			if (!ReferenceEquals(m_overviewController, null))
			{
				Type controlType = m_overviewController.GetOverviewControl(e.Action);
				if (!ReferenceEquals(controlType, null))
				{
					// A control is built only if none exists yet or the controller asks for a
					// different type; a control of the same type is reused and only reinitialized
					// below.
					if (ReferenceEquals(m_overviewControl, null) || m_overviewControl.GetType() != controlType)
					{
						// Activator needs a public parameterless constructor, and the cast throws
						// if the returned type does not implement IActionRecordOverviewControl.
						IActionRecordOverviewControl control = (IActionRecordOverviewControl)Activator.CreateInstance(controlType);
						control.Control.Dock = DockStyle.Fill;
						// The new control is added before the old one is removed and disposed.
						splitContainer.Panel2.Controls.Add(control.Control);
						if (!ReferenceEquals(m_overviewControl, null))
						{
							splitContainer.Panel2.Controls.Remove(m_overviewControl.Control);
							m_overviewControl.Control.Dispose();
						}
						m_overviewControl = control;

						// Schema controls receive the platform through their own property; other
						// controls have their child controls passed to Activate instead.
						var schemaBaseControl = m_overviewControl.Control as SchemaBaseControl;
						if (schemaBaseControl != null)
							schemaBaseControl.Platform = this.Platform;
						else
							Activate(Platform, m_overviewControl.Control.Controls);
					}

					// This runs on every selection, including when the existing control was
					// reused, so the controller must fully reset the control's contents.
					m_overviewController.InitializeControl(m_overviewControl, e.Action);
				}
			}
		}
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
       
        private System.ComponentModel.IContainer components;
        private SplitContainerAdv splitContainer;
        private ActionRecordsViewer actionRecordsViewer;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer = new Quest.Common.Forms.DE.SplitPanel.SplitContainerAdv();
            this.actionRecordsViewer = new Quest.Schema.Common.UI.Actions.ActionRecordsViewer();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel2;
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Horizontal = false;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.actionRecordsViewer);
            this.splitContainer.SplitterPosition = 203;
            this.splitContainer.SaveLayoutMode = Quest.Common.Forms.Layouts.SaveModes.DoNotSave;
            this.splitContainer.SaveLayoutVersion = 0;
            this.splitContainer.Size = new System.Drawing.Size(349, 283);
            this.splitContainer.TabIndex = 0;
            // 
            // actionRecordsViewer
            // 
            this.actionRecordsViewer.ActionGroupColor = System.Drawing.Color.DimGray;
            this.actionRecordsViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.actionRecordsViewer.Location = new System.Drawing.Point(0, 0);
            this.actionRecordsViewer.Name = "actionRecordsViewer";
            this.actionRecordsViewer.ShowGroupLines = false;
            this.actionRecordsViewer.Size = new System.Drawing.Size(349, 203);
            this.actionRecordsViewer.TabIndex = 0;
            this.actionRecordsViewer.ActionSelected += new System.EventHandler<ActionSelectedEventArgs>(actionRecordsViewer_ActionSelected);
            // 
            // ActionViewerWithOverview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Name = "ActionViewerWithOverview";
            this.Size = new System.Drawing.Size(349, 283);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
