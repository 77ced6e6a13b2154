// Stand-in for ActiproSoftware.SyntaxEditor.Addons.Dynamic (Actipro SyntaxEditor): languages defined in
// XML. The definition gives the language's key, the token patterns of its default state
// (ExplicitPatternGroup, RegexPatternGroup) and its key-press triggers; a definition whose root names a
// SyntaxLanguageTypeName is created as that class. Outlining languages are asked, token by token,
// where their nodes start and end.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace ActiproSoftware.SyntaxEditor
{
    [Flags]
    public enum LanguageFeatures
    {
        None = 0
    }

    public class Trigger
    {
        internal Trigger(string key, string character)
        {
            Key = key;
            Character = character;
        }

        public string Key { get; private set; }

        /// <summary>The typed text that activates the trigger.</summary>
        public string Character { get; private set; }
    }

    public class TriggerEventArgs : EventArgs
    {
        internal TriggerEventArgs(Trigger trigger)
        {
            Trigger = trigger;
        }

        public Trigger Trigger { get; private set; }
    }

    public delegate void TriggerEventHandler(object sender, TriggerEventArgs e);
}

namespace ActiproSoftware.SyntaxEditor.Addons.Dynamic
{
    public class DynamicSyntaxLanguage : SyntaxLanguage
    {
        readonly List<KeyValuePair<string, string>> m_patterns = new List<KeyValuePair<string, string>>();
        readonly List<Trigger> m_triggers = new List<Trigger>();
        Regex m_tokenRegex;

        public DynamicSyntaxLanguage() : base(string.Empty)
        {
        }

        public DynamicSyntaxLanguage(string key, bool secure) : base(key)
        {
            Secure = secure;
        }

        public bool Secure { get; private set; }

        /// <summary>
        /// The text that opens a line comment.
        /// </summary>
        public string LineCommentDelimiter { get; set; }

        public virtual void ResetLineCommentDelimiter()
        {
            LineCommentDelimiter = null;
        }

        public virtual bool ShouldSerializeLineCommentDelimiter()
        {
            return LineCommentDelimiter != null;
        }

        internal IList<Trigger> Triggers
        {
            get { return m_triggers; }
        }

        public static DynamicSyntaxLanguage LoadFromXml(Stream stream, LanguageFeatures features)
        {
            var document = new XmlDocument();
            document.Load(stream);
            var root = document.DocumentElement;
            var key = root.GetAttribute("Key");
            var secure = string.Equals(root.GetAttribute("Secure"), "True", StringComparison.OrdinalIgnoreCase);
            var typeName = root.GetAttribute("SyntaxLanguageTypeName");
            var type = typeName.Length == 0 ? typeof(DynamicSyntaxLanguage) : Type.GetType(typeName, true);
            var language = type.GetConstructor(new[] { typeof(string), typeof(bool) }) != null
                ? (DynamicSyntaxLanguage)Activator.CreateInstance(type, key, secure)
                : (DynamicSyntaxLanguage)Activator.CreateInstance(type);
            language.Key = key;
            language.Secure = secure;
            language.Load(root);
            return language;
        }

        void Load(XmlElement root)
        {
            // Only the state keyed DefaultState is read here, so child states and the transitions
            // into them give no tokens in this stub. Actipro's dynamic languages lex those states
            // too.
            foreach (XmlElement state in root.GetElementsByTagName("State"))
            {
                if (state.GetAttribute("Key") != "DefaultState")
                {
                    continue;
                }
                foreach (XmlElement group in state.GetElementsByTagName("*"))
                {
                    var insensitive = group.GetAttribute("CaseSensitivity") == "Insensitive" ? "(?i)" : string.Empty;
                    if (group.LocalName == "RegexPatternGroup")
                    {
                        m_patterns.Add(new KeyValuePair<string, string>(group.GetAttribute("TokenKey"), insensitive + group.GetAttribute("PatternValue")));
                    }
                    else if (group.LocalName == "ExplicitPatternGroup" && group.GetAttribute("Type").Length == 0)
                    {
                        var words = (group.GetAttribute("PatternValue") + " " + group.InnerText).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                        m_patterns.Add(new KeyValuePair<string, string>(group.GetAttribute("TokenKey"), insensitive + @"\b(?:" + string.Join("|", words.Select(Regex.Escape)) + @")\b"));
                    }
                }
            }
            foreach (XmlElement trigger in root.GetElementsByTagName("KeyPressTrigger"))
            {
                m_triggers.Add(new Trigger(trigger.GetAttribute("Key"), trigger.GetAttribute("Character")));
            }
        }

        /// <summary>
        /// Tokens of the default state's patterns, the first pattern that matches winning; the rest as plain tokens.
        /// </summary>
        internal override IList<IToken> Tokenize(string text)
        {
            if (m_tokenRegex == null)
            {
                var pattern = new StringBuilder();
                for (int i = 0; i < m_patterns.Count; i++)
                {
                    pattern.AppendFormat("(?<p{0}>{1})|", i, m_patterns[i].Value);
                }
                pattern.Append(@"(?<ws>\s+)|\w+|.");
                m_tokenRegex = new Regex(pattern.ToString(), RegexOptions.Multiline | RegexOptions.Singleline);
            }
            var tokens = new List<IToken>();
            foreach (Match match in m_tokenRegex.Matches(text))
            {
                int index = m_patterns.Count - 1;
                while (index >= 0 && !match.Groups["p" + index].Success)
                {
                    index--;
                }
                bool whitespace = index < 0 && match.Groups["ws"].Success;
                var key = index >= 0 ? m_patterns[index].Key : whitespace ? "WhitespaceToken" : "DefaultToken";
                tokens.Add(new Token(key, match.Index, match.Index + match.Length, whitespace, false));
            }
            return tokens;
        }
    }

    public class DynamicOutliningSyntaxLanguage : DynamicSyntaxLanguage
    {
        public DynamicOutliningSyntaxLanguage()
        {
        }

        public DynamicOutliningSyntaxLanguage(string key, bool secure) : base(key, secure)
        {
        }

        /// <summary>
        /// Says whether the token at the stream's position starts or ends an outlining node, and of which key.
        /// </summary>
        public virtual void GetTokenOutliningAction(TokenStream tokenStream, ref string outliningKey, ref OutliningNodeAction tokenAction)
        {
        }

        public virtual void SetOutliningNodeCollapsedText(OutliningNode node)
        {
        }

        /// <summary>
        /// Called when the document's nodes are built again after a change of its text.
        /// </summary>
        protected virtual void OnDocumentAutomaticOutliningComplete(Document document, DocumentModificationEventArgs e)
        {
        }

        internal void AutomaticOutliningComplete(Document document, DocumentModificationEventArgs e)
        {
            OnDocumentAutomaticOutliningComplete(document, e);
        }

        /// <summary>
        /// Builds the document's outlining nodes from its tokens.
        /// </summary>
        public virtual TextRange PerformAutomaticOutlining(Document document, TextRange range)
        {
            var stream = document.GetTokenStream(0);
            var node = document.Outlining.RootNode;
            var nodes = new List<OutliningNode>();
            while (!stream.IsDocumentEnd)
            {
                int position = stream.Position;
                var token = stream.Peek();
                string key = null;
                var action = OutliningNodeAction.None;
                GetTokenOutliningAction(stream, ref key, ref action);
                if (action == OutliningNodeAction.Start)
                {
                    node = node.Add(new OutliningNode(document, key, token.StartOffset));
                    nodes.Add(node);
                }
                else if (action != OutliningNodeAction.None && node.Parent != null && node.Key == key)
                {
                    node.EndOffset = token.EndOffset;
                    node = node.Parent;
                }
                stream.Position = position + 1;
            }
            foreach (var outliningNode in nodes)
            {
                SetOutliningNodeCollapsedText(outliningNode);
            }
            return range;
        }
    }
}
