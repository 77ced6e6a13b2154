// Stand-in for Quest.Shared.WPF.Dependencies (the maker's WPF library): a graph of objects and their
// dependencies, drawn as boxes in columns (an object left of those it depends on) joined by lines.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Quest.Shared.WPF.Dependencies
{
    /// <summary>
    /// The Windows Forms control hosting the graph, which takes the focus for it.
    /// </summary>
    public interface IElementHost
    {
        void Focus();
    }

    /// <summary>
    /// The nodes and links of a graph; the control redraws when they change.
    /// </summary>
    public abstract class DependencyControlController
    {
        readonly Dictionary<object, string> m_nodes = new Dictionary<object, string>();
        readonly List<KeyValuePair<object, object>> m_links = new List<KeyValuePair<object, object>>();

        public event EventHandler Changed;

        internal IDictionary<object, string> Nodes
        {
            get { return m_nodes; }
        }

        internal IList<KeyValuePair<object, object>> Links
        {
            get { return m_links; }
        }

        /// <summary>
        /// Adds a node once, by its key.
        /// </summary>
        protected void AddNode(object key, string caption)
        {
            if (!m_nodes.ContainsKey(key))
            {
                m_nodes.Add(key, caption);
                OnChanged();
            }
        }

        /// <summary>
        /// Adds a link from an object to one it depends on.
        /// </summary>
        protected void AddLink(object from, object to)
        {
            var link = new KeyValuePair<object, object>(from, to);
            if (!m_links.Contains(link))
            {
                m_links.Add(link);
                OnChanged();
            }
        }

        public void Clear()
        {
            m_nodes.Clear();
            m_links.Clear();
            OnChanged();
        }

        void OnChanged()
        {
            var handler = Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    public class DependencyControl : UserControl
    {
        const double BoxWidth = 150, BoxHeight = 26, ColumnGap = 60, RowGap = 14;

        readonly Canvas m_canvas = new Canvas();
        DependencyControlController m_controller;

        public DependencyControl()
        {
            Content = new ScrollViewer
            {
                Content = m_canvas,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto
            };
        }

        public DependencyControlController Controller
        {
            get { return m_controller; }
            set
            {
                if (m_controller != null)
                {
                    m_controller.Changed -= controller_Changed;
                }
                m_controller = value;
                if (m_controller != null)
                {
                    m_controller.Changed += controller_Changed;
                }
                Redraw();
            }
        }

        public IElementHost WinFormsHost { get; set; }

        public bool ItemFocusEnabled { get; set; }

        public bool MultiSelectionEnabled { get; set; }

        void controller_Changed(object sender, EventArgs e)
        {
            Redraw();
        }

        /// <summary>
        /// Puts each node one column right of the nodes depending on it, and draws the links.
        /// </summary>
        void Redraw()
        {
            m_canvas.Children.Clear();
            if (m_controller == null)
            {
                return;
            }
            var nodes = m_controller.Nodes.Keys.ToList();
            var column = nodes.ToDictionary(n => n, n => 0);
            for (var pass = 0; pass < nodes.Count; pass++)
            {
                var moved = false;
                foreach (var link in m_controller.Links.Where(l => column.ContainsKey(l.Key) && column.ContainsKey(l.Value)))
                {
                    if (column[link.Value] <= column[link.Key])
                    {
                        column[link.Value] = column[link.Key] + 1;
                        moved = true;
                    }
                }
                if (!moved)
                {
                    break;
                }
            }
            var positions = new Dictionary<object, Point>();
            foreach (var group in nodes.GroupBy(n => column[n]))
            {
                var row = 0;
                foreach (var node in group)
                {
                    positions[node] = new Point(10 + group.Key * (BoxWidth + ColumnGap), 10 + row++ * (BoxHeight + RowGap));
                }
            }
            foreach (var link in m_controller.Links.Where(l => positions.ContainsKey(l.Key) && positions.ContainsKey(l.Value)))
            {
                var from = positions[link.Key];
                var to = positions[link.Value];
                m_canvas.Children.Add(new Line
                {
                    X1 = from.X + BoxWidth, Y1 = from.Y + BoxHeight / 2, X2 = to.X, Y2 = to.Y + BoxHeight / 2,
                    Stroke = Brushes.Gray, StrokeThickness = 1
                });
            }
            foreach (var node in nodes)
            {
                var box = new Border
                {
                    Width = BoxWidth, Height = BoxHeight, BorderBrush = Brushes.SteelBlue, BorderThickness = new Thickness(1),
                    Background = Brushes.AliceBlue, Child = new TextBlock { Text = m_controller.Nodes[node], Margin = new Thickness(4), TextTrimming = TextTrimming.CharacterEllipsis }
                };
                Canvas.SetLeft(box, positions[node].X);
                Canvas.SetTop(box, positions[node].Y);
                m_canvas.Children.Add(box);
            }
            m_canvas.Width = positions.Count == 0 ? 0 : positions.Values.Max(p => p.X) + BoxWidth + 10;
            m_canvas.Height = positions.Count == 0 ? 0 : positions.Values.Max(p => p.Y) + BoxHeight + 10;
        }
    }
}
