/*
 * Outlining for script templates: a TemplateHeaderToken opens a "Template" node, and the token
 * just before the next header closes it, so a template section folds to its first line.
 */
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons.Dynamic;

namespace Quest.Schema.Common.UI.TextViewer.Languages
{
    internal class ScriptTemplateLanguage : DynamicOutliningSyntaxLanguage
    {
        public override void GetTokenOutliningAction(TokenStream tokenStream, ref string outliningKey, ref OutliningNodeAction tokenAction)
        {
            var token = tokenStream.Peek();
            if (token.Key == "TemplateHeaderToken")
            {
                outliningKey = "Template";
                tokenAction = OutliningNodeAction.Start;

                return;
            }

            // Looks one token ahead so the node closes on the last token before a new header; the
            // saved position is restored below so the lookahead consumes no input.
            int position = tokenStream.Position;
            tokenStream.Read();

            if (!tokenStream.IsDocumentEnd)
            {
                var nextToken = tokenStream.Peek();
                if (nextToken.Key == "TemplateHeaderToken")
                {
                    outliningKey = "Template";
                    tokenAction = OutliningNodeAction.End;
                }
            }

            tokenStream.Position = position;
        }

        public override void SetOutliningNodeCollapsedText(OutliningNode node)
        {
            // When collapsed, only the first line is shown, trimmed: for "  Header\r\nbody" the
            // text is "Header".
            node.CollapsedText = node.Text.Split('\r', '\n')[0].Trim();
        }
    }
}
