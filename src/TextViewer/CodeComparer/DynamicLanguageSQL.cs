using System;
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons.Dynamic;
using Quest.Schema.Common.UI.TextViewer.CodeComparer.Repository;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer
{
    /// <summary>
    /// This language allows user to define own tokens that keyword in the language.
    /// Mainly there are
    /// <list type="number">
    /// <item>
    /// regions:
    /// <code>
    ///  --#region &lt;--- token
    ///  --#endregion
    /// </code>
    /// token all text in the region is counted as token. 
    /// </item>
    /// <item>
    /// comments:
    /// <code>
    /// /* &lt;--- token
    /// */
    /// </code>
    /// token all text in the comment is counted as token.
    /// </item>
    /// </list>
    /// 
    /// <strong>
    /// For full description of syntax language for dynamic outlining, look into SE help.
    /// </strong>
    /// </summary>
    /// <remarks>
    /// This class is inherited from <see href="DynamicOutliningSyntaxLanguageAdv">
    /// DynamicOutliningSyntaxLanguageAdv</see>.
    /// </remarks>
    public class DynamicLanguageSQL : DynamicOutliningSyntaxLanguageAdv
    {
        /// <summary>
        /// Documented by parent class
        /// </summary>
        public DynamicLanguageSQL()
            : base()
        { 
        }

        /// <summary>
        /// Documented by parent class
        /// </summary>
        /// <param name="key">Documented by parent class</param>
        /// <param name="secure">Documented by parent class</param>
        public DynamicLanguageSQL(string key, bool secure)
            : base(key, secure)
        { 
        }

        /// <summary>
        /// This language allows user to define own tokens that keyword in the language.
        /// Here is defined the next tokens:
        /// <list type="bullet">
        /// <item>
        /// regions <variable> Region: </variable>:
        /// <code>
        ///  --#region &lt;----token
        ///  --#endregion
        /// </code>
        /// token all text in the region is counted as token. 
        /// </item>
        /// <item>
        /// comments <variable> TextString: </variable>:
        /// <code>
        /// /* &lt;---- token
        /// */
        /// </code>
        /// token all text in the comment is counted as token.
        /// </item>
        /// </list>
        /// </summary>
        public override void GetTokenOutliningAction(TokenStream tokenStream, ref string outliningKey, ref OutliningNodeAction tokenAction)
        {
            outliningKey = null;
            tokenAction = OutliningNodeAction.None;

            base.GetTokenOutliningAction(tokenStream, ref outliningKey, ref tokenAction);

            if (tokenAction == OutliningNodeAction.None)
            {
                IToken token = tokenStream.Peek();
                switch (token.Key)
                {
                    case "MultiLineCommentStartToken":
                        outliningKey = "MultiLineComment";
                        tokenAction = OutliningNodeAction.Start;
                        break;
                    case "MultiLineCommentEndToken":
                        outliningKey = "MultiLineComment";
                        tokenAction = OutliningNodeAction.Stop;
                        break;
                    case "RegionStartToken":
                        outliningKey = "Region";
                        tokenAction = OutliningNodeAction.Start;
                        break;
                    case "EndRegionStartToken":
                        outliningKey = "Region";
                        tokenAction = OutliningNodeAction.Stop;
                        break;
                }
            }
        }

        /// <summary>
        /// Documented by parent class. Also the collapsed text for the next cases are explicitly set.
        /// <para>This method is used:</para>
        /// <list type="bullet">
        /// <item>
        /// for initially created nodes before intersecting tuning.
        /// </item>
        /// <item>
        /// for propagated nodes after intersecting tuning.
        /// </item>
        /// </list>
        /// </summary>
        public override void SetOutliningNodeCollapsedText(OutliningNode node)
        {
            base.SetOutliningNodeCollapsedText(node);

            if (string.IsNullOrEmpty(node.CollapsedText))
            {
                TokenCollection tokens = node.Document.Tokens;
                int nTokenIndex = tokens.IndexOf(node.StartOffset);
                string sText;
                switch (tokens[nTokenIndex].Key)
                {
                    case "MultiLineCommentStartToken":
                        node.CollapsedText = "/**/";
                        break;
                    case "RegionStartToken":
                        sText = string.Empty;
                        while (++nTokenIndex < tokens.Count)
                        {
                            if (tokens[nTokenIndex].Key == "CommentStringEndToken")
                                break;

                            sText += tokens.Document.GetTokenText(tokens[nTokenIndex]);
                        }
                        node.CollapsedText = sText.Trim();
                        break;
                }
            }
        }

        /// <summary>
        /// <strong>
        /// "Cheating" method (it needs to restore old line comment delimiter)
        /// </strong>
        /// Documented by parent class
        /// </summary>
        public override void ResetLineCommentDelimiter()
        {
            base.LineCommentDelimiter = "--";
        }
        /// <summary>
        /// <strong>
        /// "Cheating" method (if it doesn't restore initial comment delimiter, XmlSerialization
        /// doesn't process correct)
        /// </strong>
        /// Documented by parent class
        /// </summary>
        public override bool ShouldSerializeLineCommentDelimiter()
        {
            return base.LineCommentDelimiter != "--";
        }

        /// <summary>
        /// The parent class provides <see href="OnDocumentAutomaticOutliningComplete"> event
        /// notification</see> when all outling nodes are defined.
        /// </summary>
        protected override void OnDocumentAutomaticOutliningComplete(ActiproSoftware.SyntaxEditor.Document document, DocumentModificationEventArgs e)
        {
            // Needs for collapse expanded node
            if (e.IsProgrammaticTextReplacement) // collapse all nodes (inner classes -> regions)
                document.Outlining.RootNode.CollapseDescendants("Region");
        }
    }
}
