/*
 * Holds four colour pairs for script highlighting as a serializable, named, cloneable options set.
 * Each setter passes its field, the new value and the matching Defaults entry to the base
 * ChangeOption. Clone copies all four through the private copy constructor. RestoreDefaultOptions
 * sets them to the Defaults entries and then runs the base reset.
 */
using System;
using System.Drawing;

using Quest.Shared.Options.Base;

namespace Quest.Schema.Common.UI.TextViewer
{
   /// <summary>Options of script highlighters.</summary>
   [Serializable]
   public sealed class ScriptHighlightOptions : BaseOptions
   {
      private HighlightColor m_child;
      private HighlightColor m_main;
      private HighlightColor m_error;
      private HighlightColor m_warning;

      public ScriptHighlightOptions()
      {
      }

      /// <summary>
      /// Used only by Clone; the original also goes to the base constructor, so the base class can
      /// copy its own part.
      /// </summary>
      private ScriptHighlightOptions(ScriptHighlightOptions original) : base(original)
      {
         m_child = original.m_child;
         m_main = original.m_main;
         m_error = original.m_error;
         m_warning = original.m_warning;
      }

      public HighlightColor Child
      {
         get { return m_child; }
         set 
         {
            // Sends the property name and this property's Defaults entry along with the new value;
            // Main, Error and Warning follow the same pattern.
            ChangeOption("Child", ref m_child, value,
               defaultValue: Defaults.Child);
         }
      }

      public HighlightColor Main
      {
         get { return m_main; }
         set 
         { 
            ChangeOption("Main", ref m_main, value,
               defaultValue: Defaults.Main);
         }
      }

      public HighlightColor Error
      {
         get { return m_error; }
         set 
         { 
            ChangeOption("Error", ref m_error, value,
               defaultValue: Defaults.Error);
         }
      }

      public HighlightColor Warning
      {
         get { return m_warning; }
         set 
         { 
            ChangeOption("Warning", ref m_warning, value,
               defaultValue: Defaults.Warning);
         }
      }

      /// <summary>
      /// Single source of default colours, used by the setters and by RestoreDefaultOptions. Child
      /// and Main use the same two colours in swapped order.
      /// </summary>
      public static class Defaults
      {
         private static readonly HighlightColor ms_child = 
            new HighlightColor(Color.LightYellow, Color.DodgerBlue);
         private static readonly HighlightColor ms_main = 
            new HighlightColor(Color.DodgerBlue, Color.LightYellow);
         private static readonly HighlightColor ms_error = 
            new HighlightColor(Color.LightCoral, Color.Yellow);
         private static readonly HighlightColor ms_warning = 
            new HighlightColor(Color.LightCoral, Color.Black);

         public static HighlightColor Child
         {
            get { return ms_child; }
         }
      
         public static HighlightColor Main
         {
            get { return ms_main; }
         }

         public static HighlightColor Error
         {
            get { return ms_error; }
         }

         public static HighlightColor Warning
         {
            get { return ms_warning; }
         }
      }

      #region <<-- Overrides -->>
      /// <summary>
      /// Name returns this field, so every instance reports the same name.
      /// </summary>
      public static string OptionsName = "ScriptHighlightOptions";

      public override string Name
      {
         get { return OptionsName; }
      }

      public override object Clone()
      {
         return new ScriptHighlightOptions(this);
      }

      public override void RestoreDefaultOptions()
      {
         // Fields are assigned directly rather than through the setters, so ChangeOption is not
         // called for these resets.
         m_child = Defaults.Child;
         m_main = Defaults.Main;
         m_error = Defaults.Error;
         m_warning = Defaults.Warning;
         
         base.RestoreDefaultOptions();
      }

      #endregion <<-- Overrides -->>
   }
}
