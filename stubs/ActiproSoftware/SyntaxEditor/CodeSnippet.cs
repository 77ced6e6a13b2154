// Stand-in for ActiproSoftware.SyntaxEditor (Actipro SyntaxEditor): code snippets read from a
// snippet file (CodeSnippets/CodeSnippet with Header/Title, Header/Shortcut and Snippet/Code).
using System.Collections.Generic;
using System.Xml;

namespace ActiproSoftware.SyntaxEditor
{
    public class CodeSnippet
    {
        public string Title { get; private set; }

        public string Shortcut { get; private set; }

        public string CodeText { get; private set; }

        public static CodeSnippet[] LoadFromXml(XmlDocument document, bool throwOnError)
        {
            var snippets = new List<CodeSnippet>();
            foreach (XmlElement element in document.GetElementsByTagName("CodeSnippet"))
            {
                // Only the title, shortcut and code text are read here; Actipro's class also keeps
                // the snippet's declarations and other header fields.
                snippets.Add(new CodeSnippet
                {
                    Title = Read(element, "Title"),
                    Shortcut = Read(element, "Shortcut"),
                    CodeText = Read(element, "Code")
                });
            }
            return snippets.ToArray();
        }

        static string Read(XmlElement element, string name)
        {
            var nodes = element.GetElementsByTagName(name);
            return nodes.Count > 0 ? nodes[0].InnerText : string.Empty;
        }
    }
}
