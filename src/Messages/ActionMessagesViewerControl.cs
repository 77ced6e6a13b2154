/*
 * Specializes the generic messages viewer for action messages, with ActionMessageRecordsViewer as
 * the records viewer and int as the second type argument; all behaviour comes from the base class.
 * It adds only component plumbing: the constructor builds an empty component container and sets
 * font-based scaling.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quest.Schema.Common.UI.Messages.Viewer;
using Quest.Shared;
using Quest.Schema.Common.Interfaces;

namespace Quest.Schema.Common.UI.Messages
{
    /// <summary>
    /// Represents a messages viewer for actions.
    /// </summary>
    /// <remarks>The column IndexColumn contains index in data source for
    /// umessage to allow editor fetching source message (internally).</remarks>
    public sealed class ActionMessagesViewerControl
        : MessagesViewerControl<ActionMessageRecordsViewer, int>
    {
        #region Components

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes this class's own container, then lets the base class release what it owns.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ActionMessagesViewerControl"/> class.
        /// </summary>
        public ActionMessagesViewerControl()
        {
            this.InitializeComponent();
        }
    }
}
