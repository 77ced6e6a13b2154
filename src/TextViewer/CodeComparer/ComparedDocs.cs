/*
 * Holds a pair of documents as untyped objects and gives a base text API over them that subclasses
 * are meant to override. Each First/Second method only forwards DocFirst or DocSecond to the
 * generic method that takes the document. Here GetText returns an empty string, GetTextLength
 * returns 0 and SetText stores nothing, so AddText and ClearText, which are built on GetText and
 * SetText, take effect only once those are overridden. The update lock is a bare counter with no
 * other effect.
 */
using System;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer
{
    public class ComparedDocs : Quest.Schema.Common.UI.TextViewer.CodeComparer.Interfaces.IComparedDocs, IDisposable
    {
        /// <summary>
        /// Any object may be stored in the two document fields; no type is checked when they are
        /// set or passed on.
        /// </summary>
        private object m_docDocFirst;
        private object m_docDocSecond;
        private int m_nUpdateLockCount;

        public ComparedDocs()
        {
        }

        /// <summary>
        /// Forwards to Dispose(bool) with true; the base version holds nothing to release, so
        /// subclasses put cleanup in that override.
        /// </summary>
        public virtual void Dispose()
        { 
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public virtual object DocFirst
        {
            get
            {
                return m_docDocFirst;
            }
            set
            {
                m_docDocFirst = value;
            }
        }

        public virtual object DocSecond
        {
            get
            {
                return m_docDocSecond;
            }
            set
            {
                m_docDocSecond = value;
            }
        }

        public virtual int UpdateLockCount
        {
            get { return m_nUpdateLockCount; }
        }

        public virtual int GetTextLengthFirst()
        {
            return GetTextLength(DocFirst);
        }

        public virtual int GetTextLengthSecond()
        {
            return GetTextLength(DocSecond);
        }

        /// <summary>
        /// Always 0 here, because it is the length of the empty string and the document argument is
        /// ignored.
        /// </summary>
        public virtual int GetTextLength(object oDocument)
        {
            return string.Empty.Length;
        }

        public virtual string GetTextFirst()
        {
            return GetText(DocFirst);
        }

        public virtual string GetTextSecond()
        {
            return GetText(DocSecond);
        }

        public virtual string GetText(object oDocument)
        {
            return string.Empty;
        }

        public virtual bool SetTextFirst(string sText)
        {
            return SetText(DocFirst, sText);
        }

        public virtual bool SetTextSecond(string sText)
        {
            return SetText(DocSecond, sText);
        }

        /// <summary>
        /// Ignores both arguments and reports success, which is why AddText and ClearText change
        /// nothing unless this is overridden.
        /// </summary>
        public virtual bool SetText(object oDocument, string sText)
        {
            return true;
        }

        public virtual bool AddTextFirst(ref string sText)
        {
            return AddText(DocFirst, ref sText);
        }

        public virtual bool AddTextSecond(ref string sText)
        {
            return AddText(DocSecond, ref sText);
        }

        /// <summary>
        /// Rebuilds the whole text: with GetText returning "ab" and sText "c", SetText receives
        /// "abc"; the ref argument is read but not changed here.
        /// </summary>
        public virtual bool AddText(object oDocument, ref string sText)
        {
            return SetText(oDocument, GetText(oDocument) + sText);
        }

        public virtual void ClearTextFirst()
        {
            ClearText(DocFirst);
        }

        public virtual void ClearTextSecond()
        {
            ClearText(DocSecond);
        }

        public virtual void ClearText(object oDocument)
        {
            SetText(oDocument, string.Empty);
        }

        /// <summary>
        /// Clears the first document before the second, each through ClearText and so through
        /// SetText with an empty string.
        /// </summary>
        public virtual void ClearTexts()
        {
            ClearTextFirst();
            ClearTextSecond();
        }

        public virtual int BeginUpdate()
        {
            // Pre-increment, so the first call from depth 0 returns 1, the new depth.
            return ++m_nUpdateLockCount;
        }

        public virtual int EndUpdate()
        {
            // Returns the depth after the decrement, so a matching EndUpdate after one BeginUpdate
            // returns 0.
            m_nUpdateLockCount--;
            return m_nUpdateLockCount;
        }
    }
}
