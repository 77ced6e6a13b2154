// Stand-in for ActiproSoftware.SyntaxEditor (Actipro SyntaxEditor): tokens of a document, read with a
// token stream, and the outlining nodes that a language builds from them.
using System.Collections.Generic;

namespace ActiproSoftware.SyntaxEditor
{
    public interface IToken
    {
        string Key { get; }

        int StartOffset { get; }

        int EndOffset { get; }

        bool IsWhitespace { get; }

        bool IsDocumentEnd { get; }
    }

    internal class Token : IToken
    {
        public Token(string key, int startOffset, int endOffset, bool isWhitespace, bool isDocumentEnd)
        {
            Key = key;
            StartOffset = startOffset;
            EndOffset = endOffset;
            IsWhitespace = isWhitespace;
            IsDocumentEnd = isDocumentEnd;
        }

        public string Key { get; private set; }

        public int StartOffset { get; private set; }

        public int EndOffset { get; private set; }

        public bool IsWhitespace { get; private set; }

        public bool IsDocumentEnd { get; private set; }
    }

    /// <summary>
    /// Reads the tokens of a document one after another; Position is the index of the next token.
    /// </summary>
    public class TokenStream
    {
        readonly IList<IToken> m_tokens;
        readonly IToken m_documentEnd;

        internal TokenStream(IList<IToken> tokens, int documentLength, int position)
        {
            m_tokens = tokens;
            m_documentEnd = new Token("DocumentEndToken", documentLength, documentLength, false, true);
            Position = position;
        }

        public int Position { get; set; }

        public bool IsDocumentEnd
        {
            get { return Position >= m_tokens.Count; }
        }

        public IToken Peek()
        {
            return IsDocumentEnd ? m_documentEnd : m_tokens[Position];
        }

        public IToken Read()
        {
            var token = Peek();
            if (!IsDocumentEnd)
            {
                Position++;
            }
            return token;
        }
    }

    /// <summary>
    /// The tokens of a document, in order.
    /// </summary>
    public class TokenCollection
    {
        readonly IList<IToken> m_tokens;
        readonly IToken m_documentEnd;

        internal TokenCollection(Document document, IList<IToken> tokens)
        {
            Document = document;
            m_tokens = tokens;
            m_documentEnd = new Token("DocumentEndToken", document.Length, document.Length, false, true);
        }

        internal IList<IToken> List
        {
            get { return m_tokens; }
        }

        public Document Document { get; private set; }

        public int Count
        {
            get { return m_tokens.Count; }
        }

        /// <summary>
        /// The token at the index; past the last one, the document end.
        /// </summary>
        public IToken this[int index]
        {
            get { return index < m_tokens.Count ? m_tokens[index] : m_documentEnd; }
        }

        /// <summary>
        /// The index of the token that holds the offset; past the last token, Count.
        /// </summary>
        public int IndexOf(int offset)
        {
            int index = 0;
            while (index < m_tokens.Count && m_tokens[index].EndOffset <= offset)
            {
                index++;
            }
            return index;
        }
    }

    public enum OutliningNodeAction
    {
        None,
        Start,
        End,
        Stop
    }

    /// <summary>
    /// A region of a document that can be collapsed to its collapsed text.
    /// </summary>
    public class OutliningNode
    {
        readonly List<OutliningNode> m_nodes = new List<OutliningNode>();

        internal OutliningNode(Document document, string key, int startOffset)
        {
            Document = document;
            Key = key;
            StartOffset = startOffset;
            EndOffset = document.Length;
        }

        public Document Document { get; private set; }

        public string Key { get; private set; }

        public int StartOffset { get; private set; }

        public int EndOffset { get; internal set; }

        public string CollapsedText { get; set; }

        public bool Expanded { get; set; } = true;

        /// <summary>
        /// Collapses every node below this one.
        /// </summary>
        public void CollapseDescendants()
        {
            CollapseDescendants(null);
        }

        /// <summary>
        /// Collapses the nodes below this one that have the key; null collapses all.
        /// </summary>
        public void CollapseDescendants(string key)
        {
            foreach (var node in m_nodes)
            {
                if (key == null || node.Key == key)
                {
                    node.Expanded = false;
                }
                node.CollapseDescendants(key);
            }
        }

        public string Text
        {
            get { return Document.GetSubstring(StartOffset, EndOffset - StartOffset); }
        }

        public int Count
        {
            get { return m_nodes.Count; }
        }

        public OutliningNode this[int index]
        {
            get { return m_nodes[index]; }
        }

        internal OutliningNode Parent { get; private set; }

        internal OutliningNode Add(OutliningNode node)
        {
            node.Parent = this;
            m_nodes.Add(node);
            return node;
        }

        internal void Clear()
        {
            m_nodes.Clear();
        }
    }
}
