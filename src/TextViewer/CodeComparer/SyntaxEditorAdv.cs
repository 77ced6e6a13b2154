using System;
using System.Reflection;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.Drawing;
using Quest.Schema.Common.UI.TextViewer.CodeComparer.Repository;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer
{
	public class SyntaxEditorAdv : ActiproSoftware.SyntaxEditor.SyntaxEditor, ISupportInitialize
	{
		#region Definition of Enums

		#region HighlightStyle
		/// <summary>
		/// Represents the notion of SyntaxEditorAdv highlighting style
		/// </summary>
		public enum HighlightStyle
		{
			Default,
			Difference,
			Search,
			CurrentBlock,
			Modification
		}
		#endregion
		#region Parameters
		/// <summary>
		/// Represents the notion of SyntaxEditorAdv parameters
		/// </summary>
		[Flags]
		public enum Parameters : uint
		{
			None = 0x0000,
			LineNumberMargin = 0x0001,
			AssemblyName = 0x0002
		}
		#endregion
		#region Settings
		/// <summary>
		/// Represents the notion of SyntaxEditorAdv settings and provides flags for setting them up
		/// </summary>
		[Flags]
		public enum Settings : uint
		{
			None = 0x0000,
			ReadOnly = 0x0001,
			AutoOutlining = 0x0002,
			WordWrapToken = 0x0004,
			WordWrapCharacter = 0x0008,
			SplitDualHorizontal = 0x0010,
			SplitDualVertical = 0x0020,
			SplitFourWay = 0x0040,
			IndicatorMarginOff = 0x0080
		}
		#endregion

		#endregion
		#region Constants
		/// <summary>
		/// Represents the notion of default SyntaxEditorAdv settings
		/// </summary>
		public const Settings SettingsDefault = Settings.None;
		/// <summary>
		/// THe value that will be used in the event argument of the <code>EnableSyntaxHighlightChanged</code>
		/// event when giving information about the processed assembly. It happens when the bound to the control 
		/// assembly is not set. This identifier is applied primarily in the WPF part of the application.
		/// </summary>
		public const string UndefinedAsseblyName = "Quest.Shared.UI.CodeComparer.Compare.General.UI.SyntaxEditorAdv.Undefined_Assembly";
		#endregion
		#region Fields
		/// <summary>
		/// Represents the notion of a collection of customizations in the default view
		/// </summary>
		private SyntaxEditorViewStyle m_viewStyle;
		/// <summary>
		/// Represents the notion of a singleton collection of control highlighting parameters 
		/// </summary>
		static private Hashtable s_hashtblSyntaxHighlight = null;
		/// <summary>
		/// Represents the notion of a singleton SyntaxLanguages object
		/// </summary>
		static private SyntaxLanguages s_synlanguages = null;
		/// <summary>
		/// Settings being set for the control for a specified moment
		/// </summary>
		private Settings m_nSettingsMask = SyntaxEditorAdv.Settings.None;
		/// <summary>
		/// Parameters being set for the control for a specified moment
		/// </summary>
		private Parameters m_nParameters = SyntaxEditorAdv.Parameters.None;
		/// <summary>
		/// Flag used while changing syntax highlights (interception opportunity)
		/// </summary>
		private bool m_syntaxHighlightChanging = false;
		/// <summary>
		/// The assembly which is being processed at the moment
		/// </summary>
		AssemblyName m_asmblname = null;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Color of the text being highlighted
		/// </summary>
		private Color m_colorHighlightForeground = SystemColors.Window;
		/// <summary>
		/// Background color of the text being highlighted
		/// </summary>
		private Color m_colorHighlightBackground = SystemColors.WindowText;
		/// <summary>
		/// Color of the text dealing with modification
		/// </summary>
		private Color m_colorHighlightModificationText = SystemColors.Window;
		/// <summary>
		/// Background color of the text dealing with modification
		/// </summary>
		private Color m_colorHighlightModificationBack = SystemColors.WindowText;
		/// <summary>
		/// Syntax language is Plain by default
		/// </summary>
		private SyntaxLanguage m_syntaxLanguage = GetSyntaxLanguages().GetLanguage(SyntaxLanguages.Language.Plain, true);
		#endregion
		#region Constructors & Finalizers
		public SyntaxEditorAdv()
			: base()
		{
			InitializeComponent();
			// Custom initialization follows

			// Set VisualStudio2005SyntaxEditorRenderer as a default renderer
			m_renderer = new VisualStudio2005SyntaxEditorRenderer();
			base.Renderer = m_renderer;
			m_textAreaBackgroundFill = new SolidColorBackgroundFill(Color.WhiteSmoke);
			m_renderer.TextAreaBackgroundFill = m_textAreaBackgroundFill;
			m_renderer.IndicatorMarginBackgroundFill = m_textAreaBackgroundFill;
			m_renderer.LineNumberMarginBackgroundFill = m_textAreaBackgroundFill;
			m_renderer.SelectionMarginBackgroundFill = m_textAreaBackgroundFill;
			m_renderer.SplitterBackgroundFill = m_textAreaBackgroundFill;
			m_renderer.ScrollBarBlockBackgroundFill = m_textAreaBackgroundFill;

			m_viewStyle = new SyntaxEditorViewStyle(this);
		}
		#endregion
		#region Overrides of ActiproSoftware.SyntaxEditor.SyntaxEditor

		#region Property Document
		
		/// <summary>
		/// This overrides the visibility of the property Document in the properties grid
		/// assigning a category, description and the ability to design-time edit.  
		/// </summary>
		[
		Category("Data"),
		Description("The Document being edited by the control.")
		]
		new public Document Document
		{
			get 
			{
				if (!(base.Document is SEDocumentAdv))
					base.Document = new SEDocumentAdv(base.Document);
				return base.Document;
			}
			set 
			{
				if (value is SEDocumentAdv)
					base.Document = value;
				else
					base.Document = new SEDocumentAdv(value);
			}
		}
		#endregion

		#endregion
		#region Public Properties of SyntaxEditorAdv

		#region Property m_viewStyle (based on a control SyntaxEditorViewStyle)
		/// <summary>
		/// Processing the basic representation parameters (view style) of the component
		/// </summary>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Browsable(true)
		]
		public SyntaxEditorViewStyle ViewStyle
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return m_viewStyle;
			}
		}
		#endregion
		#region Property LineNumberMarginVisible
		/// <summary>
		/// Returns/assigns a line number margin visibility
		/// </summary>
		public bool LineNumberMarginVisible
		{
			get
			{
				object oParamFirst = null, oParamSecond = null;
				return Parameters.LineNumberMargin == GetParameter(Parameters.LineNumberMargin, out oParamFirst, out oParamSecond);
			}
			set
			{
				if (value)
					AddParameter(Parameters.LineNumberMargin, false, null, null);
				else
					RemoveParameter(Parameters.LineNumberMargin, false, this.LineNumberMarginWidth, null);
			}
		}
		#endregion
		#region Property TextBackgroundColor
		/// <summary>
		/// Gets/sets a background color for the text area
		/// </summary>
		public Color TextBackgroundColor
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return m_textAreaBackgroundFill.Color;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				m_textAreaBackgroundFill.Color = value;
			}
		}
		#endregion
		#region Property HighlightForeColor
		/// <summary>
		/// Gets/sets color of text being highlighted.
		/// </summary>
		public Color HighlightForeColor
		{
			get { return m_colorHighlightForeground; }
			set { m_colorHighlightForeground = value; }
		}
		#endregion
		#region Property HighlightBackColor
		/// <summary>
		/// Gets/sets color of the text being highlighted background.
		/// </summary>
		public Color HighlightBackColor
		{
			get { return m_colorHighlightBackground; }
			set { m_colorHighlightBackground = value; }
		}
		#endregion
		#region Property HighlightModificationForeColor
		/// <summary>
		/// Gets/sets color of the text dealing with modification being highlighted.
		/// </summary>
		public Color HighlightModificationForeColor
		{
			get { return m_colorHighlightModificationText; }
			set { m_colorHighlightModificationText = value; }
		}
		#endregion
		#region Property HighlightModificationBackColor
		/// <summary>
		/// Gets/sets color of the text dealing with modification being highlighted background.
		/// </summary>
		public Color HighlightModificationBackColor
		{
			get { return m_colorHighlightModificationBack; }
			set { m_colorHighlightModificationBack = value; }
		}
		#endregion

		#endregion
		#region Public Methods of SyntaxEditorAdv

		static public readonly AssemblyParameter UndefinedAssemblyHighlight = new AssemblyParameter(1, (Assembly)null, null);

		#region Method GetEnableSyntaxHighlight (static)
		#region Event and collection of EnableSyntaxHighlightChanged highlighting parameters

		static event EventHandler EnableSyntaxHighlightChanged;

		static private Hashtable GetSyntaxHighlightCollection()
		{
			if (s_hashtblSyntaxHighlight == null)
				s_hashtblSyntaxHighlight = new Hashtable(16);
			return s_hashtblSyntaxHighlight;
		}
		#endregion

		/// <summary>
		/// Method returns Highlight parameter for specified assembly
		/// </summary>
		/// <returns>true - there is highlight, otherwise - <code>false</code></returns>
		static public bool GetEnableSyntaxHighlight(string sAssemblyFullName)
		{
			Hashtable hashtbl = GetSyntaxHighlightCollection();
			return !hashtbl.Contains(sAssemblyFullName) || 
				((AssemblyParameter)hashtbl[sAssemblyFullName]).Parameter > 0;
		}
		#endregion
		#region Method SetEnableSyntaxHighlight
		/// <summary>
		/// Method assigns to specified assembly Highlight parameter
		/// </summary>
		static public void SetEnableSyntaxHighlight(Assembly assembly, bool bHighlightFlag)
		{
			Hashtable hashtbl = GetSyntaxHighlightCollection();
			AssemblyName asmblname = null;
			if (assembly == null)
			{
				asmblname = new AssemblyName();
				asmblname.Name = UndefinedAsseblyName;
			}
			else
				asmblname = assembly.GetName();
			bool bIsChanged = false;
			int nHighlightParam = bHighlightFlag ? 1 : 0;
			AssemblyParameter asmbparam = null;
			if (hashtbl.Contains(asmblname.FullName))
				asmbparam = (AssemblyParameter)hashtbl[asmblname.FullName];
			if (asmbparam == null)
			{
				asmbparam = new AssemblyParameter(nHighlightParam, assembly, null);
				hashtbl.Add(asmblname.FullName, asmbparam);
				bIsChanged = true;
			}
			else if (asmbparam.Parameter != nHighlightParam)
			{
				asmbparam.Parameter = nHighlightParam;
				bIsChanged = true;
			}
			if (bIsChanged && EnableSyntaxHighlightChanged != null)
				EnableSyntaxHighlightChanged(null, new EventArgsAdv(asmbparam));
		}
		#endregion
		#region Method AddSettings, RemoveSettings, GetSettings, SetSettings
		/// <summary>
		/// This method returns (gets) control settings
		/// </summary>
		/// <returns>command control settings</returns>
		public Settings GetSettings()
		{
			return m_nSettingsMask;
		}
		/// <summary>
		/// This method sets (assigns) control settings
		/// </summary>
		/// <param name="settings">settings via flags for setting up</param>
		/// <returns>the control settings mask</returns>
		public Settings SetSettings(Settings settings)
		{
			RemoveSettings((Settings)0x7FFFFFFF ^ settings);
			AddSettings(settings);
			return m_nSettingsMask;
		}
		/// <summary>
		/// This method adds control settings. It means that settings being added and unselected settings will remain. 
		/// </summary>
		/// <param name="settings">settings that need to be added via flags</param>
		/// <returns>true - operation has been completed successfully, otherwise - <code>false</code></returns>
		public bool AddSettings(Settings settings)
		{
			bool bSuccess = true;
			if ((settings & Settings.ReadOnly) != 0)
				bSuccess &= SetReadOnly(true);
			if ((settings & Settings.AutoOutlining) != 0)
				bSuccess &= SetOutlining(OutliningMode.Automatic);
			if ((settings & Settings.WordWrapToken) != 0)
				bSuccess &= SetWordWrap(WordWrapType.WordToken);
			if ((settings & Settings.WordWrapCharacter) != 0)
				bSuccess &= SetWordWrap(WordWrapType.Character);
			if ((settings & Settings.SplitDualHorizontal) != 0)
				bSuccess &= SetSplitType(Settings.SplitDualHorizontal);
			if ((settings & Settings.SplitDualVertical) != 0)
				bSuccess &= SetSplitType(Settings.SplitDualVertical);
			if ((settings & Settings.SplitFourWay) != 0)
				bSuccess &= SetSplitType(Settings.SplitFourWay);
			if ((settings & Settings.IndicatorMarginOff) != 0)
				bSuccess &= SetIndicatorMargin(false);
			if (bSuccess)
				m_nSettingsMask |= settings;
			return bSuccess;
		}
		/// <summary>
		/// This method removes (cancels) control settings
		/// </summary>
		/// <param name="settings">settings that need to be cancelled via flags</param>
		/// <returns>true - operation has been completed successfully, otherwise - <code>false</code></returns>
		public bool RemoveSettings(Settings settings)
		{
			bool bSuccess = true;
			if ((settings & Settings.ReadOnly) != 0)
				bSuccess &= SetReadOnly(false);
			if ((settings & Settings.AutoOutlining) != 0)
				bSuccess &= SetOutlining(OutliningMode.None);
			if ((settings & (Settings.WordWrapToken | Settings.WordWrapCharacter)) != 0)
				bSuccess &= SetWordWrap(WordWrapType.None);
			if ((settings & (Settings.SplitDualHorizontal | Settings.SplitDualVertical | Settings.SplitFourWay)) != 0)
				bSuccess &= SetSplitType(Settings.None);
			if ((settings & Settings.IndicatorMarginOff) != 0)
				bSuccess &= SetIndicatorMargin(true);
			if (bSuccess)
				m_nSettingsMask &= ~settings;
			return bSuccess;
		}
		#endregion
		#region Method AddParameter, GetParameter, RemoveParameter
		/// <summary>
		/// This method adds control parameters. It means that parameter being added and unselected parameters will remain. 
		/// </summary>
		/// <param name="parameter">parameters via flags</param>
		/// <param name="bAssign">Define whether we must recalculate the value of parameter or not</param>
		/// <param name="oParamFirst">parameter value</param>
		/// <param name="oParamSecond">parameter repository's value</param>
		/// <returns>true - operation has been completed successfully, otherwise - <code>false</code></returns>
		public bool AddParameter(Parameters parameter, bool bAssign, object oParamFirst, object oParamSecond)
		{
			bool bSuccess = false;
			if ((parameter & Parameters.LineNumberMargin) != 0)
			{
				int nLineNumberMarginWidth = oParamFirst == null ? this.LineNumberMarginWidth : (int)oParamFirst;
				bSuccess = SetLineNumberMargin(parameter, bAssign, nLineNumberMarginWidth);
			}
			else if ((parameter & Parameters.AssemblyName) != 0)
			{
				AssemblyName asmblname = null;
				if (oParamFirst == null)
				{
					asmblname = new AssemblyName();
					asmblname.Name = UndefinedAsseblyName;
				}
				else
					asmblname = (AssemblyName)oParamFirst;
				bSuccess = SetAssemblyName(parameter, bAssign, asmblname);
			}
			if(bSuccess)
				m_nParameters |= parameter;
			return bSuccess;
		}
		/// <summary>
		/// This method returns (gets) control parameters and establishes whether this parameters are assigned to the control.
		/// </summary>
		/// <param name="parameter">parameters for checking if they have already been assigned</param>
		/// <param name="oParamFirst">parameter value</param>
		/// <param name="oParamSecond">parameter repository's value</param>
		/// <returns>Sign which shows that all parameters were set successfully</returns>
		public Parameters GetParameter(Parameters parameter, out object oParamFirst, out object oParamSecond)
		{
			oParamFirst = null;
			oParamSecond = null;
			Parameters nRetParam = Parameters.None;
			if ((parameter & Parameters.LineNumberMargin) != 0)
			{
				if ((m_nParameters & Parameters.LineNumberMargin) != 0)
					nRetParam = Parameters.LineNumberMargin;
				oParamFirst = this.LineNumberMarginWidth;
			}
			else if ((parameter & Parameters.AssemblyName) != 0)
			{
				if ((m_nParameters & Parameters.AssemblyName) != 0)
					nRetParam = Parameters.AssemblyName;
				oParamFirst = this.m_asmblname;
			}
			return nRetParam;
		}
		/// <summary>
		/// This method removes (cancels) control parameters. It means that settings being added and unselected parameters will remain. 
		/// </summary>
		/// <param name="parameter">parameters via flags</param>
		/// <param name="bAssign">Define whether we must recalculate the value of parameter or not</param>
		/// <param name="oParamFirst">parameter value</param>
		/// <param name="oParamSecond">parameter repository's value</param>
		/// <returns>true - operation has been completed successfully, otherwise - <code>false</code></returns>
		public bool RemoveParameter(Parameters parameter, bool bAssign, object oParamFirst, object oParamSecond)
		{
			bool bSuccess = false;
			if ((parameter & Parameters.LineNumberMargin) != 0)
			{
				bSuccess = SetLineNumberMargin(Parameters.None, bAssign, (int)oParamFirst);
				if (bSuccess)
					m_nParameters &= ~Parameters.LineNumberMargin;
			}
			else if ((parameter & Parameters.AssemblyName) != 0)
			{
				bSuccess = SetAssemblyName(Parameters.None, bAssign, (AssemblyName)oParamFirst);
				if (bSuccess)
					m_nParameters &= ~Parameters.AssemblyName;
			}
			return bSuccess;
		}

		#endregion
		#region Methods GetSyntaxLanguages, SetSyntaxLanguage, ResetSyntaxLanguage
		/// <summary>
		/// This method returns (receives) a control singleton collection of syntax highlighting languages.
		/// </summary>
		/// <returns>a collection of syntax highlighting languages.</returns>
		public static SyntaxLanguages GetSyntaxLanguages()
		{
			if (s_synlanguages == null)
				s_synlanguages = new SyntaxLanguages();
			return s_synlanguages;
		}
		/// <summary>
		/// This method establishes specified syntax highlighting language for the control.
		/// </summary>
		/// <param name="language">language to be set</param>
		public void SetSyntaxLanguage(SyntaxLanguages.Language language)
		{
			SetSyntaxLanguage(language, false);
		}
		/// <summary>
		/// This method returns setting up the specified syntax highlighting language for the control.
		/// </summary>
		/// <param name="language">language being set up</param>
		/// <param name="bSemanticParsing">flag of analyzing syntaxis semantics</param>
		public void SetSyntaxLanguage(SyntaxLanguages.Language language, bool bSemanticParsing)
		{
			SyntaxLanguage synlanguage = GetSyntaxLanguages().GetLanguage(language, bSemanticParsing);
			SetSyntaxLanguage(synlanguage);
		}
		/// <summary>
		/// This method establishes specified syntax highlighting language for the control.
		/// </summary>
		/// <param name="language">language being set up</param>
		/// <param name="toadLanguageStream">a stream containing the TOAD syntax language being set up</param>
		public void SetSyntaxLanguage(SyntaxLanguages.Language language, Stream toadLanguageStream)
		{
			SetSyntaxLanguage(language, false, toadLanguageStream);
		}
		/// <summary>
		/// This method returns setting up the specified syntax highlighting language for the control.
		/// </summary>
		/// <param name="language">language being set up</param>
		/// <param name="bSemanticParsing">flag of analyzing syntaxis semantics</param>
		/// <param name="toadLanguageStream">a stream containing the TOAD syntax language being set up</param>
		public void SetSyntaxLanguage(SyntaxLanguages.Language language, bool bSemanticParsing, Stream toadLanguageStream)
		{
			SyntaxLanguage synlanguage = GetSyntaxLanguages().GetLanguage(language, bSemanticParsing, toadLanguageStream);
			SetSyntaxLanguage(synlanguage);
		}
		new public void SetSyntaxLanguage(SyntaxLanguage language)
		{
			Hashtable hashtbl = GetSyntaxHighlightCollection();
			string sAssemblyFullName = m_asmblname == null ? UndefinedAsseblyName : m_asmblname.FullName;
			AssemblyParameter asmblparam = UndefinedAssemblyHighlight;
			if (hashtbl.Contains(sAssemblyFullName))
				asmblparam = (AssemblyParameter)hashtbl[sAssemblyFullName];
			if (m_syntaxHighlightChanging || asmblparam.Parameter > 0)
			{
				this.Document.Outlining.Mode = OutliningMode.Automatic;
				this.Document.Language = language;
			}
			if (!m_syntaxHighlightChanging)
				m_syntaxLanguage = language;
		}
		/// <summary>
		/// This method establishes the plain text language for the control.
		/// </summary>
		public void ResetSyntaxLanguage()
		{
			this.Document.Outlining.RootNode.CollapseDescendants();
			this.Document.Outlining.Mode = OutliningMode.None;
			SetSyntaxLanguage(SyntaxLanguages.Language.Plain, (Stream)null);
		}
		#endregion
		#region Highlighting
		/// <summary>
		/// Highlights specified characters positions.
		/// </summary>
		/// <param name="nStart">beginning offset of the fragment</param>
		/// <param name="nStop">cessation offset of the fragment</param>
		public void HighlightPositions(int nStart, int nStop)
		{
			HighlightPositions(nStart, nStop, HighlightStyle.Default);
		}
		/// <summary>
		/// Highlights specified characters positions using specified highlighting style.
		/// </summary>
		/// <param name="nStart">beginning offset of the fragment</param>
		/// <param name="nStop">cessation offset of the fragment</param>
		/// <param name="highlightstyle">highlighting style</param>
		public void HighlightPositions(int nStart, int nStop, HighlightStyle highlightstyle)
		{
			if (nStop >= this.Text.Length)
				nStop = this.Text.Length - 1;
			if (nStart < 0)
				nStart = 0;
			if (nStart > nStop)
				return;
			SpanIndicator synspi;
			if (highlightstyle == HighlightStyle.Search)
				synspi = new CompilerErrorSpanIndicator();
			else if (highlightstyle == HighlightStyle.CurrentBlock)
				synspi = new SpanIndicatorAdv("CurrentBlock", SpanIndicatorAdv.Settings.MarksAdornments, 
					Color.Black, Color.LightSkyBlue);
			else if (highlightstyle == HighlightStyle.Modification)
				synspi = new BreakpointSpanIndicator(nStart.ToString(), 
					HighlightModificationForeColor, HighlightModificationBackColor);
			else
				synspi = new BreakpointSpanIndicator(nStart.ToString(), 
					HighlightForeColor, HighlightBackColor);
			((SEDocumentAdv)this.Document).AddSpanIndicator(synspi, new TextRange(nStart, nStop));
		}
		/// <summary>
		/// Highlights all characters in the control
		/// </summary>
		public void HighlightAll()
		{
			HighlightPositions(0, this.Text.Length - 1);
		}
		/// <summary>
		/// Clears all characters highlights in the control
		/// </summary>
		public void ClearAllHighlights()
		{
			((SEDocumentAdv)this.Document).ClearAllSpanIdicators();
		}
		/// <summary>
		/// Highlights specified characters lines.
		/// </summary>
		/// <param name="nOffsetStart">beginning offset of the document (in chars)</param>
		/// <param name="nOffsetStop">cessation offset of the document (in chars)</param>
		/// <param name="bFullLinesOnly">this flag specifies whether we must highlight the full lines or not and underline all of them or not</param>
		public void HighlightLines(int nOffsetStart, int nOffsetStop, bool bFullLinesOnly)
		{
			HighlightLines(nOffsetStart, nOffsetStop, bFullLinesOnly, HighlightStyle.Default);
		}
		/// <summary>
		/// Highlights specified characters lines using specified highlighting style.
		/// </summary>
		/// <param name="nOffsetStart">beginning offset of the document (in chars)</param>
		/// <param name="nOffsetStop">cessation offset of the document (in chars)</param>
		/// <param name="bFullLinesOnly">this flag specifies whether we must highlight the full lines or not and underline all of them or not</param>
		/// <param name="highlightstyle">highlighting style</param>
		public void HighlightLines(int nOffsetStart, int nOffsetStop, bool bFullLinesOnly, HighlightStyle highlightstyle)
		{
			Color clrBackHighlight = highlightstyle == HighlightStyle.Modification ? HighlightModificationBackColor : HighlightBackColor;
			SEDocumentAdv.HighlightLines(this.Document, nOffsetStart, nOffsetStop, clrBackHighlight, bFullLinesOnly);
		}
		/// <summary>
		/// Highlights all characters lines in the control
		/// </summary>
		public void HighlightAllLines()
		{
			HighlightAllLines(HighlightStyle.Default);
		}
		/// <summary>
		/// Highlights all characters lines using specified highlighting style.
		/// </summary>
		/// <param name="highlightstyle">highlighting style</param>
		public void HighlightAllLines(HighlightStyle highlightstyle)
		{
			Color clrBackHighlight = highlightstyle == HighlightStyle.Modification ? HighlightModificationBackColor : HighlightBackColor;
			SEDocumentAdv.HighlightAllLines(this.Document, clrBackHighlight);
		}
		/// <summary>
		/// Clears all characters lines highlights in the control
		/// </summary>
		public void ClearAllHighlightLines()
		{
			SEDocumentAdv.ClearAllHighlightLines(this.Document);
		}
		#endregion
		#region Manipulations with Caret
		/// <summary>
		/// This method calculates a caret offset shifted by nLineShift lines. For wordwrap mode
		/// the shift follows the display lines and not the document lines.
		/// </summary>
		/// <param name="nLineShift">number of lines</param>
		/// <returns>nOffset of the shifted caret</returns>
		public int ScrollCaretLine(int nLineShift)
		{
			DisplayLineCollection displayLines = SelectedView.DisplayLines;
			int nDisplayLineStartIndex = displayLines.IndexOf(this.Caret.Offset) + nLineShift;
			if (nDisplayLineStartIndex < 0)
				nDisplayLineStartIndex = 0;
			else if (nDisplayLineStartIndex >= displayLines.Count)
				nDisplayLineStartIndex = displayLines.Count - 1;
			DisplayLine displayLine = displayLines[nDisplayLineStartIndex];
			return SEDocumentAdv.ShiftOffsetInLine(this.Document, displayLine.StartOffset, this.Caret.DocumentPosition.Character);
		}
		/// <summary>
		/// This method shifts a caret on nShift chars in the current display line
		/// </summary>
		/// <param name="nDisplayLineIndex">index of current display line</param>
		/// <param name="nShift">char number for shifting</param>
		/// <returns>an offset of the shifted caret</returns>
		public int ShiftOffsetInDisplayLine(int nDisplayLineIndex, int nShift)
		{
			DisplayLine displayLine = SelectedView.DisplayLines[nDisplayLineIndex];
			return ShiftOffsetInBlock(displayLine.StartOffset, displayLine.EndOffset - 1, nShift);
		}
		/// <summary>
		/// This method shifts a caret on nShift chars in the current document line
		/// </summary>
		/// <param name="edview">SyntaxEditors View object</param>
		/// <param name="nShift">chars number for shifting</param>
		/// <returns>offset of the shifted caret</returns>
		static public int ShiftOffsetInCurLine(EditorView edview, int nShift)
		{
			DocumentLine documentLine = edview.CurrentDocumentLine;
			int nCaretOffset = edview.SyntaxEditor.Caret.Offset;
			return ShiftOffsetInBlock(documentLine.StartOffset, documentLine.EndOffset - 1, nShift);
		}
		/// <summary>
		/// This method shifts a caret on nShift chars in the block from nOffsetStart to nOffsetEnd
		/// </summary>
		/// <param name="nOffsetStart">chars beginning offset of the block</param>
		/// <param name="nOffsetEnd">chars cessation offset of the block</param>
		/// <param name="nShift">chars number for shifting</param>
		/// <returns>offset of the shifted caret</returns>
		static public int ShiftOffsetInBlock(int nOffsetStart, int nOffsetEnd, int nShift)
		{
			if (nOffsetEnd < nOffsetStart + nShift)
				nShift = nOffsetEnd;
			else if (nOffsetStart > nOffsetStart + nShift)
				nShift = nOffsetStart;
			else
				nShift = nOffsetStart + nShift;
			return nShift;
		}
		/// <summary>
		/// This method receives a caret position
		/// </summary>
		/// <returns>caret position</returns>
		public virtual int GetCaret()
		{
			return this.Caret.Offset;
		}
		/// <summary>
		/// This method resets a caret position
		/// </summary>
		public virtual void ResetCaret()
		{
			this.SetCaret(0);
		}
		/// <summary>
		/// This method sets position of a caret
		/// </summary>
		/// <param name="nCaretOffset">position of a caret</param>
		/// <returns>coordinate of the a caret</returns>
		public virtual int SetCaret(int nCaretOffset)
		{
			if (nCaretOffset < 0)
				nCaretOffset = 0;
			else if (nCaretOffset >= this.Document.Length)
			{
				nCaretOffset = this.Document.Length - 1;
				if (nCaretOffset < 0)
					nCaretOffset = 0;
			}
			this.Caret.Offset = nCaretOffset;
			return GetCaret();
		}
		#endregion
		/// <summary>Processes a message either before it is sent to the control or before it is sent to a child control of this control.
		/// For processing messages by generating events.</summary>
		/// <returns>true if the message was processed by the control; otherwise, false.</returns>
		/// <remarks>
		/// All instances of Keys recognized by the Shortcut enumeration must be registered in the SyntaxEditors ActionsManager 
		/// collection in order for that shortcut to be recognized before it is passed to this method. This can be done by setting
		/// RegisterDefaultShortcuts to true (for default shortcuts) or manually registering shortcuts by using RegisterKeyAction.
		/// For more information, see the Shortcuts Overview help topic.
		/// </remarks>
		public override bool PreProcessMessage(ref Message msg)
		{
			try
			{
				return base.PreProcessMessage(ref msg);
			}
			catch (Exception ex)
			{
				MessageBox.Show("An error in Quest.Shared.UI.CodeComparer.Compare.General.UI.SyntaxEditorAdv.PreProcessMessage:\r\n" 
					+ ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return false;
		}
		#endregion

		#region System.ComponentModel.ISupportInitialize accessor methods

		public virtual void BeginInit()
		{
		}
		public virtual void EndInit()
		{
		}
		#endregion
		#region Private Methods of SyntaxEditorAdv

		/// <summary>
		/// Releases all resources used by this <code>SyntaxEditorAdv</code>.
		/// </summary>
		/// <param name="disposing"><code>true</code> if managed resources should be disposed; otherwise, <code>false</code>.</param>
		protected override void Dispose(bool disposing)
		{
			this.Visible = false;

			EnableSyntaxHighlightChanged -= new EventHandler(OnEnableSyntaxHighlightChanged);
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Raises the CreateControl event.
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			EnableSyntaxHighlightChanged += new EventHandler(OnEnableSyntaxHighlightChanged);
		}

		/// <summary>Raises the BufferChanged event. Any LineNumberMarginWidth parameters are changed.</summary>
		/// <param name="e">A DocumentModificationEventArgs that contains the event data. </param>
		protected override void OnDocumentTextChanged(DocumentModificationEventArgs e)
		{
			SetLineNumberMargin(m_nParameters, false, 0);
			base.OnDocumentTextChanged(e);
		}
		/// <summary>This method adds to and sets LineNumberMargin control options.
		/// It means that parameter being added and unselected parameters will remain. </summary>
		/// <param name="parameter">parameters via flags</param>
		/// <param name="bAssign">Define whether we must recalculate the value of parameter or not</param>
		/// <param name="nWidth">final control LineNumberMargin width</param>
		/// <returns>Sign which shows that parameter were set successfully</returns>
		protected virtual bool SetLineNumberMargin(Parameters parameter, bool bAssign, int nWidth)
		{
			bool bLineNumberMarginVisible = Document != null && Document.Length > 0
				&& 0 != (int)(parameter & Parameters.LineNumberMargin);
			base.LineNumberMarginVisible = bLineNumberMarginVisible;
			if (bAssign)
				this.LineNumberMarginWidth = nWidth;
			return base.LineNumberMarginVisible == bLineNumberMarginVisible && this.LineNumberMarginWidth == nWidth;
		}
		/// <summary>This method adds to and sets assembly option.
		/// It means that parameter being added and unselected parameters will remain. </summary>
		/// <param name="parameter">parameters via flags</param>
		/// <param name="bAssign">Define whether we must recalculate the value of parameter or not</param>
		/// <param name="asmblname">assembly name</param>
		/// <returns>Sign which shows that parameter were set successfully</returns>
		protected virtual bool SetAssemblyName(Parameters parameter, bool bAssign, AssemblyName asmblname)
		{
			if (bAssign)
				m_asmblname = asmblname;
			return true;
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		/// <summary>This method adds control Setting "Read only". It means that settings being added and 
		/// unselected settings will remain. </summary>
		/// <param name="bReadOnly">true - Read only, false - read-writing</param>
		/// <returns>Sign which shows that settings were set successfully</returns>
		private bool SetReadOnly(bool bReadOnly)
		{
			object RetVal = null;
			Document.ReadOnly = bReadOnly;
			RetVal = Document.ReadOnly;
			return RetVal != null && (bool)RetVal == bReadOnly;
		}
		/// <summary>This method adds control settings for Outlining. It means that settings being added and 
		/// unselected settings will remain. </summary>
		/// <param name="outliningmode">OutliningMode</param>
		/// <returns>Sign which shows that settings were set successfully</returns>
		private bool SetOutlining(OutliningMode outliningmode)
		{
			object RetVal = null;
			Document.Outlining.Mode = outliningmode;
			RetVal = Document.Outlining.Mode;
			return RetVal != null && (OutliningMode)RetVal == outliningmode;
		}
		/// <summary>This method adds control settings for WordWrap. It means that settings being added and 
		/// unselected settings will remain. </summary>
		/// <param name="wordwraptype">WordWrapType</param>
		/// <returns>Sign which shows that settings were set successfully</returns>
		private bool SetWordWrap(WordWrapType wordwraptype)
		{
			base.WordWrap = wordwraptype;
			return wordwraptype == base.WordWrap;
		}
		/// <summary>This method adds control settings for SplitType. It means that settings being added and 
		/// unselected settings will remain. </summary>
		/// <param name="settings">Settings</param>
		/// <returns>Sign which shows that settings were set successfully</returns>
		private bool SetSplitType(Settings settings)
		{
			SyntaxEditorSplitType syntaxEdSplitType = SyntaxEditorSplitType.None;
			if ((settings & Settings.SplitDualHorizontal) != 0)
				syntaxEdSplitType = SyntaxEditorSplitType.DualHorizontal;
			else if ((settings & Settings.SplitDualVertical) != 0)
				syntaxEdSplitType = SyntaxEditorSplitType.DualVertical;
			else if ((settings & Settings.SplitFourWay) != 0)
				syntaxEdSplitType = SyntaxEditorSplitType.FourWay;
			base.SplitType = syntaxEdSplitType;
			return base.SplitType == syntaxEdSplitType;
		}
		/// <summary>This method sets the indicator margin visibility.</summary>
		/// <param name="bIndicatorMarginVisible">true - the indicator margin is visible, otherwise - hidden</param>
		/// <returns>Sign which shows that settings were set successfully</returns>
		private bool SetIndicatorMargin(bool bIndicatorMarginVisible)
		{
			base.IndicatorMarginVisible = bIndicatorMarginVisible;
			return base.IndicatorMarginVisible == bIndicatorMarginVisible;
		}
		#endregion

		#region Private fields of SyntaxEditorAdv

		/// <summary>
		/// our renderer that assigns the attribute's foreground/background
		/// colors but to the item's Selection (fore/back) colors
		/// </summary>
		private readonly VisualStudio2005SyntaxEditorRenderer m_renderer;
		/// <summary>
		/// our background fill for the text area
		/// </summary>
		private readonly SolidColorBackgroundFill m_textAreaBackgroundFill;
		#endregion

		/// <summary>
		/// Syntax highlight changing event intercepting
		/// </summary>
		private void OnEnableSyntaxHighlightChanged(object sender, EventArgs e)
		{
			if (!IsDisposed)
			{
				AssemblyParameter specParam = (AssemblyParameter)((EventArgsAdv)e).Tag;
				string sAssemblyFullName = m_asmblname == null ? UndefinedAsseblyName : m_asmblname.FullName;
				string sAssemblyFullNameSpecParam = specParam.LinkedAssembly == null ? UndefinedAsseblyName : specParam.LinkedAssembly.FullName;
				if (sAssemblyFullName == sAssemblyFullNameSpecParam)
				{
					m_syntaxHighlightChanging = true;
					try
					{
						Hashtable hashtbl = GetSyntaxHighlightCollection();
						if (hashtbl.Contains(sAssemblyFullName))
							specParam = (AssemblyParameter)hashtbl[sAssemblyFullName];
						if (specParam.Parameter > 0)
							this.SetSyntaxLanguage(this.m_syntaxLanguage);
						else
							this.ResetSyntaxLanguage();
					}
					finally
					{
						m_syntaxHighlightChanging = false;
					}
				}
			}
		}
	}
	#region Class SyntaxEditorViewStyle
	/// <summary>
	/// Provides access to the syntax editor's view attributes at design time.
	/// </summary>
	public sealed class SyntaxEditorViewStyle
	{
		#region Constructors/Destructor

		/// <summary>Initializes a new instance of the SyntaxEditorViewStyle class</summary>
		/// <param name="editor">reference to the SyntaxEditorAdv class</param>
		/// <exception cref="System.ArgumentNullException">editor is Nothing/null.</exception>
		public SyntaxEditorViewStyle(SyntaxEditorAdv editor)
		{
			if (editor == null)
				throw new ArgumentNullException("editor");
			m_editor = editor;
		}
		#endregion

		#region Private Fields

		private readonly SyntaxEditorAdv m_editor;
		#endregion

		#region TextBackgroundColor

		/// <summary>
		/// Gets/sets the background color of the text area.
		/// </summary>
		public Color TextBackgroundColor
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return m_editor.TextBackgroundColor;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				m_editor.TextBackgroundColor = value;
			}
		}
		#endregion

		#region HighlightBackColor
		/// <summary>
		/// Gets/sets the background color of the highlighted text area.
		/// </summary>
		public Color HighlightBackColor
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_editor.HighlightBackColor; }
			[System.Diagnostics.DebuggerStepThrough]
			set { m_editor.HighlightBackColor = value; }
		}
		#endregion
		#region Property HighlightForeColor
		/// <summary>
		/// Gets/sets the fore color of the highlighted text area.
		/// </summary>
		public Color HighlightForeColor
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_editor.HighlightForeColor; }
			[System.Diagnostics.DebuggerStepThrough]
			set { m_editor.HighlightForeColor = value; }
		}
		#endregion
		#region Property HighlightModificationBackColor
		/// <summary>
		/// Gets/sets the background color of the highlighted text area that deals with modification.
		/// </summary>
		public Color HighlightModificationBackColor
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_editor.HighlightModificationBackColor; }
			[System.Diagnostics.DebuggerStepThrough]
			set { m_editor.HighlightModificationBackColor = value; }
		}
		#endregion
		#region Property HighlightModificationForeColor
		/// <summary>
		/// Gets/sets the fore color of the highlighted text area that deals with modification.
		/// </summary>
		public Color HighlightModificationForeColor
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_editor.HighlightModificationForeColor; }
			[System.Diagnostics.DebuggerStepThrough]
			set { m_editor.HighlightModificationForeColor = value; }
		}
		#endregion
	}

	#endregion
}
