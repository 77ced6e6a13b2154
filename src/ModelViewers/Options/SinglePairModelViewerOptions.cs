/*
 * Holds the colours for a source/target comparison display: border colours for each side, back
 * colours for each side's script, and back and fore colours for the difference script. It also
 * holds a child ModelViewerOptions kept in the base class's ChildOptions. Each colour is exposed
 * twice. The Color property is XmlIgnore and its setter goes through ChangeOption along with the
 * matching Defaults value. An int twin writes the colour as ARGB under the same XML element name,
 * and its setter converts back through the Color setter. Clone copies through the private
 * constructor, and RestoreDefaultOptions resets the base first and then every colour field.
 */
using System.Drawing;
using System.Xml.Serialization;
using Quest.Shared.Options.Base;

namespace Quest.Schema.Common.UI.ModelViewers.Options {
   public sealed class SinglePairModelViewerOptions : BaseOptions {      
      /// <summary>
      /// Returned by the Name override below.
      /// </summary>
      public const string OptionsName = "SinglePairModelViewerOptions";

      #region Fields
      #region SourceBorderColor

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      private Color m_sourceBorderColor;
      #endregion

      #region TargetBorderColor

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      private Color m_targetBorderColor; 
      #endregion

      #region DifferenceScriptBackColor

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      private Color m_differenceScriptBackColor; 
      #endregion

      #region DifferenceScriptForeColor

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      private Color m_differenceScriptForeColor; 
      #endregion

      #region SourceScriptBackColor

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      private Color m_sourceScriptBackColor; 
      #endregion

      #region TargetScriptBackColor

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      private Color m_targetScriptBackColor; 
      #endregion


      #endregion

      #region Defaults

      /// <summary>
      /// The colours are static readonly rather than const because C# allows const only for
      /// built-in types, strings and enums, not for a struct such as Color.
      /// </summary>
      public static class Defaults {

         public const bool PairPanelsViewBorder = true;
         public const byte BorderWidth = 1;
         public static readonly Color SourceBorderColor = Color.LimeGreen;
         public static readonly Color TargetBorderColor = Color.Crimson;
         public static readonly Color DifferenceScriptForeColor = Color.DarkGray;
         public static readonly Color DifferenceScriptBackColor = Color.PeachPuff;
         public static readonly Color SourceScriptBackColor = Color.WhiteSmoke;
         public static readonly Color TargetScriptBackColor = Color.WhiteSmoke;

      } 
      #endregion

      #region Constructors

      /// <summary>
      /// The child options are created here so the ViewerOptions getter finds its entry. The colour
      /// fields are not assigned here, so they hold default(Color), which is Color.Empty, unless
      /// something else sets them.
      /// </summary>
      public SinglePairModelViewerOptions() {
         ViewerOptions = new ModelViewerOptions();
      }

      /// <summary>
      /// The base constructor copies the base-held state. The six colours are read from the
      /// original's properties and written straight into the fields, so ChangeOption is not run for
      /// the copy.
      /// </summary>
      private SinglePairModelViewerOptions(SinglePairModelViewerOptions original)
         : base(original) {
         m_sourceBorderColor = original.SourceBorderColor;
         m_targetBorderColor = original.TargetBorderColor;
         m_differenceScriptForeColor = original.DifferenceScriptForeColor;
         m_differenceScriptBackColor = original.DifferenceScriptBackColor;
         m_sourceScriptBackColor = original.SourceScriptBackColor;
         m_targetScriptBackColor = original.TargetScriptBackColor;
      } 
      #endregion

      /// <summary>
      /// Not stored in a field of this class: the value lives in the base ChildOptions under
      /// ModelViewerOptions.OptionsName, and the getter casts it back to ModelViewerOptions.
      /// </summary>
      public ModelViewerOptions ViewerOptions {
         get {
            return (ModelViewerOptions)base.ChildOptions[ModelViewerOptions.OptionsName];
         }
         set {
            base.ChangeChildOptions<ModelViewerOptions>(ModelViewerOptions.OptionsName, value, true);
         }
      }

      #region Overrides

      public override string Name
      {
         get { return OptionsName; }
      }

      #region SourceBorderColor

      /// <summary>
      /// Excluded from XML because Color has no direct XML form; SourceBorderColorArgb carries it
      /// instead.
      /// </summary>
      [XmlIgnore]
      public Color SourceBorderColor
      {
         get { return m_sourceBorderColor; }
         set { ChangeOption("SourceBorderColor", ref m_sourceBorderColor, value, false, Defaults.SourceBorderColor); }
      }

      /// <summary>
      /// Stores the colour as a signed ARGB int, so Color.LimeGreen (A=255, R=50, G=205, B=50, hex
      /// FF32CD32) is written as -13447886. Reading it back gives Color.FromArgb(-13447886), which
      /// has the same ARGB value but is not a named colour, so it is not == to Color.LimeGreen.
      /// </summary>
      [XmlElement("SourceBorderColor")]
      public int SourceBorderColorArgb
      {
         get { return m_sourceBorderColor.ToArgb(); }
         set { SourceBorderColor = Color.FromArgb(value); }
      }

      #endregion

      #region TargetBorderColor

      [XmlIgnore]
      public Color TargetBorderColor
      {
         get { return m_targetBorderColor; }
         set { ChangeOption("TargetBorderColor", ref m_targetBorderColor, value, false, Defaults.TargetBorderColor); }
      }

      [XmlElement("TargetBorderColor")]
      public int TargetBorderColorArgb
      {
         get { return m_targetBorderColor.ToArgb(); }
         set { TargetBorderColor = Color.FromArgb(value); }
      }

      #endregion

      #region DifferenceScriptBackColor

      [XmlIgnore]
      public Color DifferenceScriptBackColor
      {
         get { return m_differenceScriptBackColor; }
         set { ChangeOption("DifferenceScriptBackColor", ref m_differenceScriptBackColor, value, false, Defaults.DifferenceScriptBackColor); }
      }

      /// <summary>
      /// The property name differs from the element name. XML files depend only on the
      /// "DifferenceScriptBackColor" string, so renaming the property is harmless, but changing
      /// that string is not.
      /// </summary>
      [XmlElement("DifferenceScriptBackColor")]
      public int DifferentScriptColorArgb
      {
         get { return m_differenceScriptBackColor.ToArgb(); }
         set { DifferenceScriptBackColor = Color.FromArgb(value); }
      }

      #endregion

      #region DifferenceScriptForeColor

      [XmlIgnore]
      public Color DifferenceScriptForeColor
      {
         get { return m_differenceScriptForeColor; }
         set { ChangeOption("DifferenceScriptForeColor", ref m_differenceScriptForeColor, value, false, Defaults.DifferenceScriptForeColor); }
      }

      [XmlElement("DifferenceScriptForeColor")]
      public int DifferenceScriptForeColorArgb
      {
         get { return m_differenceScriptForeColor.ToArgb(); }
         set { DifferenceScriptForeColor = Color.FromArgb(value); }
      }

      #endregion

      #region SourceScriptBackColor

      [XmlIgnore]
      public Color SourceScriptBackColor
      {
         get { return m_sourceScriptBackColor; }
         set { ChangeOption("SourceScriptBackColor", ref m_sourceScriptBackColor, value, false, Defaults.SourceScriptBackColor); }
      }

      /// <summary>
      /// Same case as above: the element name, not the property name, decides what is read and
      /// written.
      /// </summary>
      [XmlElement("SourceScriptBackColor")]
      public int SourceScriptBackgroundColorArgb
      {
         get { return m_sourceScriptBackColor.ToArgb(); }
         set { SourceScriptBackColor = Color.FromArgb(value); }
      }

      #endregion

      #region TargetScriptBackColor

      [XmlIgnore]
      public Color TargetScriptBackColor
      {
         get { return m_targetScriptBackColor; }
         set { ChangeOption("TargetScriptBackColor", ref m_targetScriptBackColor, value, false, Defaults.TargetScriptBackColor); }
      }

      [XmlElement("TargetScriptBackColor")]
      public int TargetScriptBackgroundColorArgb
      {
         get { return m_targetScriptBackColor.ToArgb(); }
         set { TargetScriptBackColor = Color.FromArgb(value); }
      }

      #endregion


      /// <summary>
      /// Builds the copy through the private copy constructor, which also runs the base copy
      /// constructor.
      /// </summary>
      public override object Clone() {
         return new SinglePairModelViewerOptions(this);
      }

      /// <summary>
      /// The base is reset first and then the fields are assigned directly, so ChangeOption is not
      /// called for these six resets.
      /// </summary>
      public override void RestoreDefaultOptions() {
         base.RestoreDefaultOptions();
         m_sourceBorderColor = Defaults.SourceBorderColor;
         m_targetBorderColor = Defaults.TargetBorderColor;
         m_differenceScriptForeColor = Defaults.DifferenceScriptForeColor;
         m_differenceScriptBackColor = Defaults.DifferenceScriptBackColor;
         m_sourceScriptBackColor = Defaults.SourceScriptBackColor;
         m_targetScriptBackColor = Defaults.TargetScriptBackColor;
      }
      #endregion
   }



}
