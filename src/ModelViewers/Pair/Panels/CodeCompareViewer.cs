/*
 * Shows source and target scripts side by side in a read-only, syntax-highlighting compare control
 * and marks the differences between them. The constructor sets matching highlight colors, enables
 * auto outlining and line-based highlighting, turns off line-number scrolling and then applies the
 * given syntax language. SetTexts loads both texts and runs the comparison. If the comparison
 * fails, only the highlights are cleared and the texts stay shown.
 */
namespace Quest.Schema.Common.UI.ModelViewers.Pair.Panels
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    using ActiproSoftware.SyntaxEditor;

    using Quest.Schema.Common.Interfaces;
    using Quest.Schema.Common.UI.ModelViewers.Pair.Single;
    using Quest.Schema.Common.UI.TextViewer.CodeComparer;
    using static Quest.Schema.Common.UI.TextViewer.CodeComparer.SyntaxEditorAdv;

    public sealed class CodeCompareViewer : ScriptsCompareViewer
    {
        #region Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CodeCompareControl m_control;

        #endregion

        #region Properties

        public override Control Control
        {
            [DebuggerStepThrough]
            get { return m_control; }
        }

        #endregion

        #region .ctor

        public CodeCompareViewer(SyntaxLanguage language)
        {
            m_control = new CodeCompareControl();

            // The same light purple back color with black text is used for both editors and for
            // modifications, so highlighting looks alike on every side.
            m_control.LeftEditor.HighlightBackColor = Color.FromArgb(230, 218, 241);
            m_control.LeftEditor.HighlightForeColor = Color.Black;

            m_control.RightEditor.HighlightBackColor = Color.FromArgb(230, 218, 241);
            m_control.RightEditor.HighlightForeColor = Color.Black;

            m_control.HighlightModificationBackColor = Color.FromArgb(230, 218, 241);
            m_control.HighlightModificationForeColor = Color.Black;

			// Makes both editors read-only, with auto outlining on and the indicator margin off.
			m_control.SetSettingsSE(Settings.AutoOutlining | Settings.ReadOnly | Settings.IndicatorMarginOff);
			m_control.AddSettings(CodeCompareControl.Settings.HighlightByLines);
            m_control.AddParameter(CodeCompareControl.Parameters.LineNumberScrolling, false);

            m_control.SetSyntaxLanguage(language);
        }

        #endregion

        #region Overriden members

        public override void Clear()
        {
            m_control.ClearEditors();
        }

        /// <summary>
        /// The true flag marks the left header as the source side, while ApplyTargetStyle passes
        /// false for the right header.
        /// </summary>
        public override void ApplySourceStyle(FriendlyName friendlyName)
        {
            SinglePairModelViewerContext.ApplyStyle(m_control.LeftControl.Header, true, friendlyName);
        }

        public override void ApplyTargetStyle(FriendlyName friendlyName)
        {
            SinglePairModelViewerContext.ApplyStyle(m_control.RightControl.Header, false, friendlyName);
        }

        public override void SetTexts(string sourceText, string targetText)
        {
            m_control.SetTexts(sourceText, targetText);
            
            // Any exception from Compare is swallowed, and ClearAllHighlights then drops whatever
            // highlighting Compare left. An OutOfMemoryException during that clear is also
            // ignored, while other exceptions from it propagate.
            try
            {
                m_control.Compare();
            }
            catch (Exception)
            {
                try
                {
                    m_control.ClearAllHighlights();
                }
                catch (OutOfMemoryException)
                {
                }
            }
        }
        #endregion
    }
}
