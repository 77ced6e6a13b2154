// Stand-in for ActiproSoftware.SyntaxEditor (Actipro SyntaxEditor): span indicators and their layers.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    public class HighlightingStyle
    {
        public HighlightingStyle(string key, string name, Color foreColor, Color backColor)
        {
            Key = key;
            Name = name;
            ForeColor = foreColor;
            BackColor = backColor;
        }

        public HighlightingStyle(string key, string name, Color foreColor, Color backColor, ActiproSoftware.ComponentModel.DefaultableBoolean bold, ActiproSoftware.ComponentModel.DefaultableBoolean italic, HighlightingStyleLineStyle underlineStyle)
            : this(key, name, foreColor, backColor)
        {
            Bold = bold;
            Italic = italic;
            UnderlineStyle = underlineStyle;
        }

        public ActiproSoftware.ComponentModel.DefaultableBoolean Bold { get; private set; }

        public ActiproSoftware.ComponentModel.DefaultableBoolean Italic { get; private set; }

        public HighlightingStyleLineStyle UnderlineStyle { get; private set; }

        public string Key { get; private set; }

        public string Name { get; private set; }

        public Color ForeColor { get; private set; }

        public Color BackColor { get; private set; }
    }

    public enum HighlightingStyleLineStyle
    {
        None,
        Solid
    }

    public abstract class SpanIndicator
    {
        protected SpanIndicator(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>
        /// The range the indicator covers, once it is added to a layer.
        /// </summary>
        public TextRange TextRange { get; internal set; }

        public SpanIndicatorLayer Layer { get; internal set; }

        protected virtual void DrawMarks(PaintEventArgs e, EditorView view, Rectangle bounds, int displayLineIndex, TextRange textRange)
        {
        }

        /// <summary>
        /// Draws the indicator's glyph in the indicator margin, where HasGlyph says it has one.
        /// </summary>
        public virtual void DrawGlyph(PaintEventArgs e, Rectangle bounds)
        {
        }

        public virtual bool HasGlyph
        {
            get { return false; }
        }
    }

    /// <summary>
    /// A breakpoint: its span in the given colours, a glyph in the indicator margin.
    /// </summary>
    public class BreakpointSpanIndicator : HighlightingStyleSpanIndicator
    {
        public BreakpointSpanIndicator(string name, Color foreColor, Color backColor)
            : base(name, new HighlightingStyle("BreakpointStyle", name, foreColor, backColor))
        {
        }

        /// <summary>
        /// HasGlyph is true, yet DrawGlyph keeps the base class's empty body, so this stub paints
        /// no glyph for a breakpoint; Actipro's breakpoint indicator draws its own breakpoint glyph
        /// in the indicator margin.
        /// </summary>
        public override bool HasGlyph
        {
            get { return true; }
        }
    }

    /// <summary>
    /// A compiler error: its span is underlined in red.
    /// </summary>
    public class CompilerErrorSpanIndicator : SpanIndicator
    {
        /// <summary>
        /// DrawMarks is not overridden and its base body is empty, so this stub's indicator paints
        /// no mark of its own; Actipro's compiler error indicator draws a red wavy underline
        /// beneath its span.
        /// </summary>
        public CompilerErrorSpanIndicator() : base("CompilerError")
        {
        }
    }

    /// <summary>
    /// Shows its span in the colours of a highlighting style.
    /// </summary>
    public class HighlightingStyleSpanIndicator : SpanIndicator
    {
        public HighlightingStyleSpanIndicator(string name, HighlightingStyle style) : base(name)
        {
            HighlightingStyle = style;
        }

        public HighlightingStyle HighlightingStyle { get; private set; }
    }

    /// <summary>
    /// The indicators of one key; layers of a higher priority are shown over those of a lower one.
    /// </summary>
    public class SpanIndicatorLayer : IEnumerable<SpanIndicator>
    {
        readonly List<SpanIndicator> m_indicators = new List<SpanIndicator>();

        public SpanIndicatorLayer(string key, int displayPriority)
        {
            Key = key;
            DisplayPriority = displayPriority;
        }

        public string Key { get; private set; }

        public int DisplayPriority { get; private set; }

        internal Document Document { get; set; }

        public int Count
        {
            get { return m_indicators.Count; }
        }

        public SpanIndicator this[int index]
        {
            get { return m_indicators[index]; }
        }

        public void Add(SpanIndicator indicator, int offset, int length)
        {
            Add(indicator, new TextRange(offset, offset + length));
        }

        public void Add(SpanIndicator indicator, TextRange textRange)
        {
            indicator.TextRange = textRange;
            indicator.Layer = this;
            m_indicators.Add(indicator);
            Changed();
        }

        public bool OverlapsWith(TextRange textRange)
        {
            return m_indicators.Any(i => i.TextRange.StartOffset < textRange.EndOffset && textRange.StartOffset < i.TextRange.EndOffset);
        }

        public void Clear()
        {
            m_indicators.Clear();
            Changed();
        }

        /// <summary>
        /// Removes the indicators of the name.
        /// </summary>
        public void Clear(string name)
        {
            m_indicators.RemoveAll(i => i.Name == name);
            Changed();
        }

        void Changed()
        {
            if (Document != null)
            {
                Document.OnViewChanged();
            }
        }

        public IEnumerator<SpanIndicator> GetEnumerator()
        {
            return m_indicators.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class SpanIndicatorLayerCollection : IEnumerable<SpanIndicatorLayer>
    {
        readonly Document m_document;
        readonly List<SpanIndicatorLayer> m_layers = new List<SpanIndicatorLayer>();

        internal SpanIndicatorLayerCollection(Document document)
        {
            m_document = document;
        }

        public int Count
        {
            get { return m_layers.Count; }
        }

        /// <summary>
        /// The layer of the key, or null where there is none.
        /// </summary>
        public SpanIndicatorLayer this[string key]
        {
            get { return m_layers.FirstOrDefault(l => l.Key == key); }
        }

        public void Add(SpanIndicatorLayer layer)
        {
            layer.Document = m_document;
            m_layers.Add(layer);
            m_document.OnViewChanged();
        }

        public void Clear()
        {
            m_layers.Clear();
            m_document.OnViewChanged();
        }

        public IEnumerator<SpanIndicatorLayer> GetEnumerator()
        {
            return m_layers.OrderBy(l => l.DisplayPriority).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
