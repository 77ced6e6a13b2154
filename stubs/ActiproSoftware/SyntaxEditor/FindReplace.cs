// Stand-in for ActiproSoftware.SyntaxEditor (Actipro SyntaxEditor): find and replace in an editor view.
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace ActiproSoftware.SyntaxEditor
{
    public enum FindReplaceSearchType
    {
        Normal,
        RegularExpression,
        DosStyleWildcard
    }

    public class FindReplaceOptions
    {
        public FindReplaceOptions()
        {
            FindText = string.Empty;
            ReplaceText = string.Empty;
        }

        public string FindText { get; set; }

        public string ReplaceText { get; set; }

        public bool MatchCase { get; set; }

        public bool MatchWholeWord { get; set; }

        /// <summary>
        /// Nothing in this stub reads SearchHiddenText, so setting it changes no search; in Actipro
        /// it decides whether text hidden in collapsed outlining nodes is searched too.
        /// </summary>
        public bool SearchHiddenText { get; set; }

        public bool SearchInSelection { get; set; }

        public bool SearchUp { get; set; }

        public FindReplaceSearchType SearchType { get; set; }

        /// <summary>
        /// The pattern that the options describe.
        /// </summary>
        internal Regex CreateRegex()
        {
            string pattern;
            switch (SearchType)
            {
                case FindReplaceSearchType.RegularExpression:
                    pattern = FindText;
                    break;
                case FindReplaceSearchType.DosStyleWildcard:
                    pattern = WildcardToRegex(FindText);
                    break;
                default:
                    pattern = Regex.Escape(FindText);
                    break;
            }
            if (MatchWholeWord)
            {
                pattern = @"\b(?:" + pattern + @")\b";
            }
            var options = RegexOptions.Multiline | (MatchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
            return new Regex(pattern, options);
        }

        /// <summary>
        /// * any characters, ? any character, # any digit, [!set] a character outside the set.
        /// </summary>
        static string WildcardToRegex(string wildcard)
        {
            var result = new StringBuilder();
            bool inSet = false;
            for (int i = 0; i < wildcard.Length; i++)
            {
                char c = wildcard[i];
                if (inSet)
                {
                    inSet = c != ']';
                    result.Append(c == '!' && wildcard[i - 1] == '[' ? '^' : c);
                }
                else if (c == '[')
                {
                    inSet = true;
                    result.Append(c);
                }
                else
                {
                    result.Append(c == '*' ? ".*" : c == '?' ? "." : c == '#' ? @"\d" : Regex.Escape(c.ToString()));
                }
            }
            return result.ToString();
        }
    }

    public class FindReplaceResultSet
    {
        internal FindReplaceResultSet(int count, bool pastSearchStartOffset)
        {
            Count = count;
            PastSearchStartOffset = pastSearchStartOffset;
        }

        public int Count { get; private set; }

        /// <summary>
        /// Whether the search wrapped round and reached the offset where it began.
        /// </summary>
        public bool PastSearchStartOffset { get; private set; }
    }

    public class FindReplace
    {
        readonly EditorView m_view;
        TextRange m_lastFound = new TextRange(-1, -1);
        TextRange m_selectionRange;
        int m_searchStartOffset;
        bool m_wrapped;

        internal FindReplace(EditorView view)
        {
            m_view = view;
        }

        /// <summary>
        /// Selects the next match after the selection (or before it, searching up), wrapping round the
        /// document or the selection the search began in.
        /// </summary>
        public FindReplaceResultSet Find(FindReplaceOptions options)
        {
            var selection = m_view.Selection;
            if (selection.StartOffset != m_lastFound.StartOffset || selection.EndOffset != m_lastFound.EndOffset)
            {
                // a new search begins where the user left the selection
                m_searchStartOffset = options.SearchUp ? selection.StartOffset : selection.EndOffset;
                m_selectionRange = new TextRange(selection.StartOffset, selection.EndOffset);
                m_wrapped = false;
            }
            var text = m_view.Document.Text;
            var range = options.SearchInSelection ? m_selectionRange : new TextRange(0, text.Length);
            var matches = options.CreateRegex().Matches(text).Cast<Match>()
                .Where(m => m.Length > 0 && m.Index >= range.StartOffset && m.Index + m.Length <= range.EndOffset).ToList();
            if (matches.Count == 0)
            {
                return new FindReplaceResultSet(0, false);
            }

            var match = options.SearchUp
                ? matches.LastOrDefault(m => m.Index + m.Length <= selection.StartOffset)
                : matches.FirstOrDefault(m => m.Index >= selection.EndOffset);
            bool wrapped = match == null;
            if (wrapped)
            {
                match = options.SearchUp ? matches[matches.Count - 1] : matches[0];
            }
            bool beyondStart = options.SearchUp ? match.Index + match.Length <= m_searchStartOffset : match.Index >= m_searchStartOffset;
            bool past = (m_wrapped || wrapped) && (beyondStart || m_wrapped && wrapped);
            m_wrapped |= wrapped;

            m_view.Selection.SelectRange(match.Index, match.Length);
            m_lastFound = past ? new TextRange(-1, -1) : new TextRange(match.Index, match.Index + match.Length);
            return new FindReplaceResultSet(1, past);
        }

        /// <summary>
        /// Replaces the selection where it is a match, then finds the next match.
        /// </summary>
        public FindReplaceResultSet Replace(FindReplaceOptions options)
        {
            var selection = m_view.Selection;
            var selected = m_view.Document.Text.Substring(selection.StartOffset, selection.EndOffset - selection.StartOffset);
            var match = options.CreateRegex().Match(selected);
            if (selected.Length > 0 && match.Success && match.Length == selected.Length)
            {
                var replacement = match.Result(GetReplacePattern(options));
                int start = selection.StartOffset;
                m_view.Document.ReplaceText(start, selected.Length, replacement);
                m_selectionRange = new TextRange(m_selectionRange.StartOffset, m_selectionRange.EndOffset + replacement.Length - selected.Length);
                m_view.Selection.SelectRange(start + (options.SearchUp ? 0 : replacement.Length), 0);
                m_lastFound = new TextRange(m_view.Selection.StartOffset, m_view.Selection.EndOffset);
            }
            return Find(options);
        }

        /// <summary>
        /// Replaces every match, in the selection only where the options say so.
        /// </summary>
        public FindReplaceResultSet ReplaceAll(FindReplaceOptions options)
        {
            var text = m_view.Document.Text;
            int start = options.SearchInSelection ? m_view.Selection.StartOffset : 0;
            int end = options.SearchInSelection ? m_view.Selection.EndOffset : text.Length;
            int count = 0;
            var pattern = GetReplacePattern(options);
            var replaced = options.CreateRegex().Replace(text.Substring(start, end - start), m =>
            {
                count++;
                return m.Result(pattern);
            });
            if (count > 0)
            {
                m_view.Document.ReplaceText(start, end - start, replaced);
            }
            return new FindReplaceResultSet(count, false);
        }

        /// <summary>
        /// Substitutions such as $1 are read only in a regular-expression search.
        /// </summary>
        static string GetReplacePattern(FindReplaceOptions options)
        {
            return options.SearchType == FindReplaceSearchType.RegularExpression ? options.ReplaceText : options.ReplaceText.Replace("$", "$$");
        }
    }
}
