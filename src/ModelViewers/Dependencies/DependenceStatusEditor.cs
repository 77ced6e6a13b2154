/*
 * Shows a tree node's dependence flags as a row of glyph buttons in a DevExpress button editor.
 * The constructor keeps the localizer and image list, applies the editor settings, then splits the
 * node's DependenceType into flag values and adds one button per value. Each button's tooltip is
 * the localized name, and its image is picked by the localized icon index. When bit 0x10 is set
 * and a property index is present, that button also shows the property's display name as its
 * caption.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.ExtendedValues;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Shared.Dictionary;
using Quest.Shared.DependencyInjection;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.UI.ModelViewers.Dependencies
{
  public sealed class DependenceStatusEditor : RepositoryItemButtonEdit
	{
    /// <summary>
    /// One appearance is built by the factory and shared by every button of every instance. The Use
    /// flags are set so that the transparent back and border colors override the skin defaults.
    /// </summary>
    static readonly Shared.Memorizing.ThreadSafeObjectHolder<SerializableAppearanceObject>
      ms_apperanceObj = new Quest.Shared.Memorizing.ThreadSafeObjectHolder<SerializableAppearanceObject>(
        () =>
        {
          SerializableAppearanceObject res = new SerializableAppearanceObject();
          res.BackColor = Color.Transparent;
          res.BackColor2 = Color.Transparent;
          res.BorderColor = Color.Transparent;
          res.Options.UseBackColor = true;
          res.Options.UseBorderColor = true;
          return res;
        });

    readonly ILocalizer<uint, NameAndIconPair>	m_localizer;
    readonly ImageList m_imageList;

    private void InitializeComponent()
    {
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.AllowNullInput = DefaultBoolean.True;
      this.ButtonsStyle = BorderStyles.HotFlat;
      this.UseParentBackground = true;
      this.CustomDisplayText += new CustomDisplayTextEventHandler(RefFieldEditor_Properties_CustomDisplayText);
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
    }
    
    public DependenceStatusEditor(
        DependencyInjectionContainer diContainer, ILocalizer<uint, NameAndIconPair>	localizer,
				ImageList list, ModelTreeViewNodeContent	value)
		{
			// Both fields are assigned before InitializeButtons, because it reads the localizer
			// and the image list.
			m_localizer = localizer;
			m_imageList = list;
			InitializeComponent();
			InitializeButtons(diContainer, value);
		}

    private void RefFieldEditor_Properties_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
    {
    }

    void InitializeButtons(DependencyInjectionContainer diContainer, ModelTreeViewNodeContent	value)
    {
      // A missing node or dependence type leaves the editor with no buttons, and the return comes
      // before BeginInit, so no init pair is left open.
      if (object.ReferenceEquals(value, null) || object.ReferenceEquals(value.DependenceType, null))
        return;

      this.BeginInit();

			SchemaService	schema = diContainer.Get<SchemaService>();
			
      uint[] aDependenceTypes = value.DependenceType.FlagsToArray(schema.DependTypeAllValues);

      // Walks the flags from last to first, so buttons appear in reverse array order: flags [1, 4]
      // add the button for 4 first.
      for (int i = aDependenceTypes.Length - 1; i >= 0; i--)
      {
	      uint typeCurrent = aDependenceTypes[i];
        NameAndIconPair item = m_localizer.Localize(typeCurrent);

        EditorButton	button = AddButton(m_imageList.Images[item.IcoIndex], item.Name);

        // With a zero property index the caption stays empty and only the icon shows.
        if ((typeCurrent & 0x10u) == 0x10u && value.DependenceType.PropertyIndex != 0)
        {
          PropertyInfo	prop = schema.Properties[value.DependenceType.PropertyIndex];
          button.Caption = diContainer.Get<global::Quest.Schema.Common.UI.Interfaces.DependencyInjection.SchemaUIService>().PropertiesControllerSet.GetController(prop).MainDescription.DisplayName;
          button.ImageLocation = ImageLocation.MiddleLeft;
        }
      }

      this.EndInit();			
    }

    private EditorButton AddButton(Image image, string toolTipText)
    {
      var button = new EditorButton(
        ButtonPredefines.Glyph,
        string.Empty,
        -1,
        true,
        true,
        true,
        HorzAlignment.Center,
        image,
        new DevExpress.Utils.KeyShortcut(Keys.None),
        ms_apperanceObj.Value);

      button.ToolTip = toolTipText;
      this.Buttons.Add(button);

      return button;
    }
	}
}
