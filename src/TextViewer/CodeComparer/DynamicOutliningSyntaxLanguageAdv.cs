/*
 * Decides outlining node starts and stops and collapsed labels from region blocks that are stored
 * in the compared-documents object of the document being outlined, not from token keys.
 * PerformAutomaticOutlining keeps the current document in a field while the base outlining pass
 * runs, and that pass calls GetTokenOutliningAction. That method finds its block through the
 * token-based GetRegion, which reads the field, so outside that window it finds nothing. The
 * offset-based GetRegion works from the node's own document instead. Both pick RegionsSecond when
 * the document is the pair's DocSecond and RegionsFirst otherwise.
 */
using System;
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons.Dynamic;
using Quest.Schema.Common.UI.TextViewer.CodeComparer.Interfaces;
using Quest.Schema.Common.UI.TextViewer.CodeComparer.Repository;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer
{
    /// <summary>
    /// <para>
    /// Manages the dynamic collapsing and expanding of nodes in a specified
    /// <see href="ActiproSoftware.SyntaxEditor.Document"> Document </see> (expansion, regiones)
    /// as well as big blocks of text like big c# comments in embedded tabs (CodeComparer.dll).
    /// <strong>Note that parent class imposes some restriction on source code (honestly you can
    /// edit this class). For details look into description of parent class.</strong>
    /// </para>
    /// </summary>
    /// <remarks>
    /// <para>This class is inherited from
    /// <see href="Quest.Schema.Common.UI.TextViewer.CodeComparer.Repository.BaseDynamicOutliningSyntaxLanguage">
    /// BaseDynamicOutliningSyntaxLanguage</see>.
    /// </para> 
    /// </remarks>
    public class DynamicOutliningSyntaxLanguageAdv : BaseDynamicOutliningSyntaxLanguage
    {
        /// <summary>
        /// Set only for the duration of PerformAutomaticOutlining and null the rest of the time; it
        /// stays null while outlining a document that is not an SEDocumentAdv.
        /// </summary>
        private SEDocumentAdv m_sedocadvCurDoc = null;

        /// <summary>
        /// Documented by parent class
        /// </summary>
        public DynamicOutliningSyntaxLanguageAdv()
            : base()
        { 
        }

        /// <summary>
        /// Documented by parent class
        /// </summary>
        /// <param name="key">Documented by parent class</param>
        /// <param name="secure">Documented by parent class</param>
        public DynamicOutliningSyntaxLanguageAdv(string key, bool secure)
            : base(key, secure)
        { 
        }

        /// <summary>
        /// Documented by parent class
        /// </summary>
        public override void GetTokenOutliningAction(TokenStream tokenStream, ref string outliningKey, ref OutliningNodeAction tokenAction)
        {
            // The ref values are reset before the base call, so the None test below reflects only
            // what the base decided; the base override shown is empty, so control always reaches
            // the region lookup.
            outliningKey = null;
            tokenAction = OutliningNodeAction.None;

            base.GetTokenOutliningAction(tokenStream, ref outliningKey, ref tokenAction);

            if (tokenAction == OutliningNodeAction.None)
            {
                IToken token = tokenStream.Peek();
                ICNSOffsetBlock offsetBlock = GetRegion(token);

                if (!object.ReferenceEquals(offsetBlock, null))
                {
                    // Start is tested before Stop, so a block flagged with both opens a node.
                    if ((offsetBlock.States & ICNSOffsetBlock_States.StartOffset) != 0)
                    {
                        outliningKey = offsetBlock.Name;
                        tokenAction = OutliningNodeAction.Start;
                    }
                    else
                        if ((offsetBlock.States & ICNSOffsetBlock_States.StopOffset) != 0)
                        {
                            outliningKey = offsetBlock.Name;
                            tokenAction = OutliningNodeAction.Stop;
                        }
                }
            }
        }

        /// <summary>
        /// Documented by parent class
        /// </summary>
        public override void SetOutliningNodeCollapsedText(OutliningNode node)
        {
            base.SetOutliningNodeCollapsedText(node);

            if (string.IsNullOrEmpty(node.CollapsedText))
            {
                // Looks the block up by the node's exact start offset only, without the next-block
                // search used for tokens.
                ICNSOffsetBlock offsetBlock = GetRegion(node.Document, node.StartOffset);

                if (!object.ReferenceEquals(offsetBlock, null))
                {
                    node.CollapsedText = offsetBlock.Label;
                }
            }
        }

        /// <summary>
        /// Documented by parent class
        /// </summary>
        public override TextRange PerformAutomaticOutlining(Document document, TextRange parseTextRange)
        {
            m_sedocadvCurDoc = document as SEDocumentAdv;
            try
            {
                base.PerformAutomaticOutlining(document, parseTextRange);
            }
            catch
            {
                // Rethrows unchanged; the finally still clears the field so a failed pass leaves
                // no stale document behind.
                throw;
            }
            finally
            {
                m_sedocadvCurDoc = null;
            }

            // Turns the exclusive end into an inclusive one clamped to the document: for range
            // 10..50 with length 40 the end is 39, with length 60 it is 49.
            int nEndOffset = parseTextRange.EndOffset > document.Length ?
                             document.Length - 1 : parseTextRange.EndOffset - 1;
            // For range 10..10 the computed end is 9, so it is raised to 10 and the returned range
            // never runs backwards.
            if (nEndOffset < parseTextRange.StartOffset)
                nEndOffset = parseTextRange.StartOffset; // degenerated case

            return new TextRange(parseTextRange.StartOffset, nEndOffset);
        }

        private ICNSOffsetBlock GetRegion(IToken token)
        {
            ICNSOffsetBlock offsetBlock = null;

            if (!object.ReferenceEquals(m_sedocadvCurDoc, null) &&
                !object.ReferenceEquals(m_sedocadvCurDoc.ComparedDocs, null))
            {
                ICNSOffsetBlocks offsetBlocks = m_sedocadvCurDoc.ComparedDocs.DocSecond == m_sedocadvCurDoc ?
                                                m_sedocadvCurDoc.ComparedDocs.RegionsSecond : m_sedocadvCurDoc.ComparedDocs.RegionsFirst;
                // An empty block list leaves the result null, with no search.
                if (offsetBlocks.Count > 0)
                {
                    // Blocks are keyed by start offset, so a token that starts exactly on a block
                    // takes that block.
                    if (offsetBlocks.Contains(token.StartOffset))
                    {
                        offsetBlock = (ICNSOffsetBlock)offsetBlocks[token.StartOffset];
                    }
                    else // finding next
                    {
                        int nBinarySearchIndex = offsetBlocks.Search(-1, -1, token.StartOffset);
                        // Maps the search result r to -(r+1): r = -3 gives index 2, which is then
                        // checked against Count.
                        nBinarySearchIndex = -++nBinarySearchIndex;
                        if (nBinarySearchIndex < offsetBlocks.Count)
                        {
                            offsetBlock = (ICNSOffsetBlock)offsetBlocks.GetByIndex(nBinarySearchIndex);
                            // The block found at that index is dropped when the token ends at or
                            // before the block's end offset, so it is kept only when the token
                            // reaches past the block's end.
                            if (token.EndOffset <= offsetBlock.GetEndOffset())
                                offsetBlock = null;
                        }
                    }
                }
            }
            return offsetBlock;
        }

        /// <summary>
        /// Does not read the field, so it works outside PerformAutomaticOutlining; it returns null
        /// for a document that is not an SEDocumentAdv or has no compared-documents object.
        /// </summary>
        private ICNSOffsetBlock GetRegion(Document doc, int nStartOffset)
        {
            ICNSOffsetBlock offsetBlock = null;

            SEDocumentAdv sedoc = doc as SEDocumentAdv;

            if (!object.ReferenceEquals(sedoc, null))
            {
                ICNSComparedDocs comdoc = sedoc.ComparedDocs;

                if (!object.ReferenceEquals(comdoc, null))
                {
                    ICNSOffsetBlocks offsetBlocks = comdoc.DocSecond == sedoc ? comdoc.RegionsSecond : comdoc.RegionsFirst;
                    if (offsetBlocks.Count > 0 && offsetBlocks.Contains(nStartOffset))
                        offsetBlock = (ICNSOffsetBlock)offsetBlocks[nStartOffset];
                }
            }
            return offsetBlock;
        }
    }
}
