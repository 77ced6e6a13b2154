/*
 * A base user control that subscribes to the global StyleChanged event when it is constructed and
 * unsubscribes when it is disposed. Each style change is forwarded to the virtual DoStyleChanged
 * for subclasses. On load, the control passes itself to ControlStyles.Instance.PrepareControls.
 */
using System;
using System.ComponentModel;
using DevExpress.Skins;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Quest.Schema.Common.Interfaces.Infrastructure;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer.Repository
{
  public class UserControlStyled : DevExpress.XtraEditors.XtraUserControl
  {
    private System.ComponentModel.Container components;

    public UserControlStyled()
    {
      InitializeComponent();
      MyInitializeComponent();
    }
		
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && !object.ReferenceEquals(components, null))
      {
        components.Dispose();
      }
      if (disposing)
      {
        // The singleton's event would otherwise keep a reference to the control and keep calling
        // it after disposal. Removing a new delegate with the same target and method detaches the
        // one that was added.
        LookAndFeelEx.Instance.StyleChanged -= new EventHandler(Instance_StyleChanged);
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
    }
    #endregion

    void MyInitializeComponent()
    {
      LookAndFeelEx.Instance.StyleChanged += new EventHandler(Instance_StyleChanged);
    }

    void Instance_StyleChanged(object sender, EventArgs e)
    {
      DoStyleChanged();
    }

    void PrepareEditors()
    {
      ControlStyles.Instance.PrepareControls(this);
    }

    /// <summary>
    /// Hook for subclasses; the base does nothing, and it runs on every global style change.
    /// </summary>
    protected virtual void DoStyleChanged()
    {
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      // Runs after base.OnLoad, so Load event handlers have already run when the controls are
      // prepared.
      this.PrepareEditors();
    }
  }
}
