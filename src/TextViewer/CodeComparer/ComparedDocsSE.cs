/*
 * Wraps a pair of text documents, held as plain objects, so the comparer base class can read,
 * write and lock them through ITextDocument. Each per-document call casts its argument and
 * forwards it, while BeginUpdate and EndUpdate act on both documents together and require their
 * update levels to stay equal.
 */
using System;
using Quest.Schema.Common.UI.TextViewer.CodeComparer.Interfaces;


namespace Quest.Schema.Common.UI.TextViewer.CodeComparer
{
    public class ComparedDocsSE : ComparedDocs, IComparedDocsSE
    {
        /// <summary>
        /// Leaves both documents null, so they must be assigned before any call that uses them; a
        /// null document fails as soon as one of its members is invoked.
        /// </summary>
        public ComparedDocsSE()
            : this(null, null, 0)
        { }

        public ComparedDocsSE(object docFirst, object docSecond)
            : this(docFirst, docSecond, 0)
        { }

        public ComparedDocsSE(object docFirst, object docSecond, int nInitLength)
        {
            this.DocFirst = docFirst;
            this.DocSecond = docSecond;
        }



        /// <summary>
        /// Every forwarding override casts to ITextDocument, so a document of any other type throws
        /// InvalidCastException.
        /// </summary>
        public override int GetTextLength(object oDocument)
        {
            return ((ITextDocument)oDocument).GetTextLength();
        }

        public override string GetText(object oDocument)
        {
            return ((ITextDocument)oDocument).GetText();
        }

        public override bool SetText(object oDocument, string sText)
        {
            return ((ITextDocument)oDocument).SetText(sText);
        }

        /// <summary>
        /// The text is passed on as it is; this override never reassigns the ref argument.
        /// </summary>
        public override bool AddText(object oDocument, ref string sText)
        {
            return ((ITextDocument)oDocument).AddText(sText);
        }

        public override int BeginUpdate()
        {
            int beginLevelFirst = ((ITextDocument)DocFirst).BeginUpdate();
            int beginLevelSecond = ((ITextDocument)DocSecond).BeginUpdate();
            // Both documents have already entered update mode here, so a mismatch such as levels 2
            // and 1 throws with both levels raised.
            if (beginLevelFirst != beginLevelSecond)
            {
                throw new ApplicationException("Quest.Shared.UI.CodeComparer.LogReader.SqlServer.UI.Components.SyntaxEditor.ComparedDocsSE.BeginUpdate: Documents locks counts error.");
            }

            return beginLevelFirst;
        }

        public override int EndUpdate()
        {
            int endLevelFirst = ((ITextDocument)DocFirst).EndUpdate();
            int endLevelSecond = ((ITextDocument)DocSecond).EndUpdate();

            if (endLevelFirst != endLevelSecond)
            {
                throw new ApplicationException("Quest.Shared.UI.CodeComparer.LogReader.SqlServer.UI.Components.SyntaxEditor.ComparedDocsSE.EndUpdate: Documents locks counts error.");
            }

            return endLevelFirst;
        }
    }
}
