using System;
using System.Text;
using ActiproSoftware.SyntaxEditor;
using Quest.Schema.Common.UI.TextViewer.CodeComparer.Interfaces;
using Quest.Schema.Common.UI.TextViewer.CodeComparer.Repository;
using System.Drawing;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer
{
    /// <summary>
    /// This class is inherited from <see href="SEDocument">SEDocument</see>.
    /// It adds method for work with <see href="Document.TokenStream" > tokens </see> and
    /// <see href="Document.SpanIndicatorLayers" > spans </see>,
    /// also it inherited <see href="CodeComparer.Interfaces.ITextDocument">ITextDocument</see>.
    /// <para>SEDocumentAdv supports update lock for manual control of updating spans and text.
    /// See <see href="CodeComparer.Interfaces.ITextDocument.BeginUpdate"> BeginUpdate </see> and
    /// <see href="CodeComparer.Interfaces.ITextDocument.EndUpdate"> EndUpdate </see>.
    /// </para>
    /// </summary>
    public class SEDocumentAdv : BaseSEDocument, ITextDocument
    {
        /// <summary>
        /// Canonic name to use for span layer with <see href="ActiproSoftware.SyntaxEditor.SpanIndicatorLayer">SpanIndicatorLayer</see>
        /// for CNS compared regions (blocks).
        /// </summary>
        public const string SpanIndicatorDefaultLayerKey = "SEDocumentAdv SpanIndicators";

        private ICNSComparedDocs m_icnscompareddocs = null;

        private System.Text.StringBuilder m_sbuilderCashe = null;
        private int m_nInitCashLength = 0;

        private int m_nUpdateLockCount = 0;

        /// <summary>
        /// Creates new <see cref="CodeComparer.SEDocumentAdv">SEDocumentAdv</see>.
        /// </summary>
        public SEDocumentAdv()
            : this(null)
        { 
        }

        /// <summary>
        /// Creates new <see cref="CodeComparer.SEDocumentAdv">SEDocumentAdv</see> based
        /// on another SEDocument.
        /// </summary>
        /// <param name="doc">SEDocument from which will be created new SEDocumentAdv</param>
        public SEDocumentAdv(Document doc)
            : this(doc, 1024)
        {
        }

        /// <summary>
        /// Creates new <see cref="CodeComparer.SEDocumentAdv">SEDocumentAdv</see> based
        /// on another SEDocument
        /// </summary>
        /// <param name="doc">SEDocument from which will be created new SEDocumentAdv</param>
        /// <param name="nInitLength">Value set for
        /// <see href="CodeComparer.SEDocumentAdv.InitCashLength">InitCashLength</see></param>
        public SEDocumentAdv(Document doc, int nInitLength)
        {
            m_nInitCashLength = nInitLength;
            if (doc != null)
                Text = doc.Text;
        }

        /// <summary>
        /// Gets and sets <see href="ICNSComparedDocs">ICNSComparedDocs</see> that owner
        /// this SEDocumentAdv. Used by <see href="CodeComparer.SEOutliningNodeCollaspedImageManager">
        /// SEOutliningNodeCollaspedImageManager</see> to get compared blocks according to current
        /// SEDocumentAdv.
        /// </summary>
        public ICNSComparedDocs ComparedDocs
        {
            get
            {
                return m_icnscompareddocs;
            }
            set
            {
                m_icnscompareddocs = value;
            }
        }

        /// <summary>
        /// Calculate string length according the rules of SE (\r\n - two bytes).
        /// Reference parameter is passed to support big lengthes.
        /// </summary>
        /// <param name="sText">String to calculate</param>
        /// <returns>SE string length</returns>
        public static int GetStringLengthInSE(ref string sText)
        {
            int nCrLf = 0;
            int nLength = sText.Length;

            // Calculate true lenght
            for (int i = 0; i < nLength; i++)
                if (sText[i] == '\r')
                    nCrLf++;

            return nLength - nCrLf;
        }

        /// <summary>
        /// Calculate string length according the rules of SE (\r\n - two bytes)
        /// </summary>
        /// <param name="sText">String to calculate</param>
        /// <returns>SE string length</returns>
        public static int GetStringLengthInSE(string sText)
        {
            return GetStringLengthInSE(ref sText);
        }

        /// <summary>
        /// Calculates offset of "line" that is must be "nShift" bytes after the "nOffset"
        /// without go beyond the of a "line".
        /// </summary>
        /// <param name="doc">Source SEDocument</param>
        /// <param name="nOffset">Absolute position in SEDocument.Text from which started shifting</param>
        /// <param name="nShift">Number of shifted bytes</param>
        /// <returns>Offset value in current line</returns>
        public static int ShiftOffsetInLine(Document doc, int nOffset, int nShift)
        {
            DocumentLine docline = doc.Lines[doc.OffsetToPosition(nOffset).Line]; // Get active one
            if (docline.EndOffset <= nOffset + nShift)
                return docline.EndOffset - 1;
            else if (docline.StartOffset > nOffset + nShift)
                return docline.StartOffset;
            else
                return nOffset + nShift;
        }

        /// <summary>
        /// Calculates token offset in domain of the specific line. Begin and End Absolute offsets
        /// are returned as out parameters.
        /// </summary>
        /// <param name="doc">Source SEDocument</param>
        /// <param name="token">Calculated token</param>
        /// <param name="nLineIndex">Line index</param>
        /// <param name="nStart">Begin absolute offset</param>
        /// <param name="nEnd">End absolute offset</param>
        public static int GetTokenOffsetInLine(Document doc, IToken token, int nLineIndex, out int nStart, out int nEnd)
        {
            nStart = nEnd = -1;  // Initialised error state

            nStart = (nLineIndex == doc.OffsetToPosition(token.StartOffset).Line) ? token.StartOffset : doc.Lines[nLineIndex].StartOffset;
            if (token.IsDocumentEnd)
                nEnd = token.StartOffset;
            else
                nEnd = (nLineIndex == doc.OffsetToPosition(token.EndOffset - 1).Line) ? token.EndOffset - 1 : doc.Lines[nLineIndex].EndOffset - 1;
            
            if (nStart >= nEnd)
                return nEnd;
            else
                return nStart;
        }

        /// <summary>
        /// Gets index of non whitespace token in <see cref="Document.TokenStream">TokenStream</see>.
        /// </summary>
        /// <param name="doc">Source Document</param>
        /// <param name="nOffset">Offset of a current token</param>
        /// <returns>Index of non whitespace token. If current token is whitespace, returns -1</returns>
        public static int GetNonWhitespaceTokenIndex(Document doc, int nOffset)
        {
            return GetNonWhitespaceTokenIndex(doc, GetNonWhitespaceTokenAtOffset(doc, nOffset));
        }
        /// <summary>
        /// Gets index of non whitespace token in <see cref="Document.TokenStream">TokenStream</see>.
        /// See <see cref="CodeComparer.SEDocumentAdv.GetNonWhitespaceTokenIndex(Document, int)">
        /// SEDocumentAdv.GetNonWhitespaceTokenIndex(Document, int)</see> static version.
        /// </summary>
        /// <param name="nOffset">Offset of a current token</param>
        public int GetNonWhitespaceTokenIndex(int nOffset)
        {
            return GetNonWhitespaceTokenIndex(this, nOffset);
        }

        /// <summary>
        /// Gets index of non whitespace token in <see cref="Document.TokenStream">TokenStream</see>.
        /// </summary>
        /// <param name="doc">Source Document</param>
        /// <param name="nOffset">Offset of a current token</param>
        /// <param name="token">Output parameter. Non whitespace token. If token nOffset is
        /// whitespace than token is next to nOffset</param>
        /// <returns>Index of non whitespace token. If nOffset is whitespace, returns -1</returns>
        public static int GetNonWhitespaceTokenIndex(Document doc, int nOffset, out IToken token)
        {
            token = GetNonWhitespaceTokenAtOffset(doc, nOffset); // Get current token at current offset
            return GetNonWhitespaceTokenIndex(doc, token);
        }
        /// <summary>
        /// Gets index of non whitespace token in <see cref="Document.TokenStream">TokenStream</see>.
        /// See <see cref="CodeComparer.SEDocumentAdv.GetNonWhitespaceTokenIndex(Document, int, out IToken)">
        /// SEDocumentAdv.GetNonWhitespaceTokenIndex(Document, int, Out IToken)</see> static
        /// version
        /// </summary>
        /// <param name="nOffset">Offset of a current token</param>
        /// <param name="token">Output parameter. Non whitespace token. If token nOffset is
        /// whitespace than token is next to nOffset</param>
        /// <returns>Index of non whitespace token. If nOffset is whitespace, returns -1</returns>
        public int GetNonWhitespaceTokenIndex(int nOffset, out IToken token)
        {
            return GetNonWhitespaceTokenIndex(this, nOffset, out token);
        }

        /// <summary>
        /// Gets index of non whitespace token in <see href="Document.TokenStream">TokenStream</see>.
        /// </summary>
        /// <param name="doc">Source Document</param>
        /// <param name="token">Non whitespace token </param>
        /// <returns>Index of non whitespace token. If nOffset is whitespace, returns -1</returns>
        public static int GetNonWhitespaceTokenIndex(Document doc, IToken token)
        {
            if (token.IsWhitespace)  // Shift token to first non whitespace token
                return -1;

            TokenStream ts = doc.GetTokenStream(0);

            IToken tokenCurrent;
            int nCount = -1;

            while(!(tokenCurrent = ts.Read()).IsDocumentEnd)
            {
                if (!tokenCurrent.IsWhitespace)
                {
                    nCount++;
                    if (tokenCurrent.StartOffset == token.StartOffset &&
                        tokenCurrent.EndOffset   == token.EndOffset)
                    {
                        return nCount;
                    }
                    else if (tokenCurrent.StartOffset >= token.StartOffset ||
                             tokenCurrent.EndOffset >= token.EndOffset)
                    {
                        return (nCount = int.MinValue);
                    }
                    // else continue reading
                }
            }

            if (token.IsDocumentEnd) // This token
                return (nCount = nCount + 1);
            else
                return int.MinValue;
        }
        /// <summary>
        /// Gets index of non whitespace token in <see cref="Document.TokenStream">TokenStream</see>.
        /// See <see cref="GetNonWhitespaceTokenIndex(Document, IToken)"/> static version.
        /// </summary>
        /// <param name="token">Non whitespace token</param>
        /// <returns>Index of non whitespace token. If nOffset is whitespace, returns -1</returns>
        public int GetNonWhitespaceTokenIndex(IToken token)
        {
            return GetNonWhitespaceTokenIndex(this, token);
        }

        /// <summary>
        /// Gets non whitespace token in <see cref="Document.TokenStream">TokenStream</see>
        /// with the specified index.
        /// </summary>
        /// <param name="doc">Source Document</param>
        /// <param name="nTokenIndex">Token index</param>
        /// <returns>Non whitespace token with the specified index. If this token is not found,
        /// return null.</returns>
        public static IToken GetNonWhitespaceToken(Document doc, int nTokenIndex)
        {
            TokenStream ts = doc.GetTokenStream(0);

            IToken token;
            int nCount = -1;

            while(!(token = ts.Read()).IsDocumentEnd)
            {
                if (!token.IsWhitespace)
                {
                    if ((nCount = nCount + 1) == nTokenIndex)
                    {
                        return token;
                    }
                }
            }

            if ((nCount = nCount + 1) == nTokenIndex) // Document.IsDocumentEnd
                return token;
            
            return null;
        }
        /// <summary>
        /// Gets non whitespace token in <see href="Document.TokenStream">TokenStream</see>
        /// with the specified index. See <see href="GetNonWhitespaceToken(Document, int)">
        /// GetNonWhitespaceToken(Document, int)</see> static version.
        /// </summary>
        /// <param name="nTokenIndex">Token index</param>
        /// <returns>Non whitespace token with the specified index. If this token is not found,
        /// return null.</returns>
        public IToken GetNonWhitespaceToken(int nTokenIndex)
        {
            return GetNonWhitespaceToken(this, nTokenIndex);
        }

        /// <summary>
        /// Get non whitespace token at the specified offset in the
        /// <see href="ActiproSoftware.SyntaxEditor.Document">Document</see>.
        /// </summary>
        /// <param name="doc">Source Document</param>
        /// <param name="nOffset">Offset</param>
        public static IToken GetNonWhitespaceTokenAtOffset(Document doc, int nOffset)
        {
            int nIndex = doc.Tokens.IndexOf(nOffset);
            IToken token;
            while (!(token = doc.Tokens[nIndex++]).IsDocumentEnd)
            {
                if (!token.IsWhitespace)
                    break;
            }
            return token;
        }
        /// <summary>
        /// Get non whitespace token at the specified offset in the
        /// <see href="ActiproSoftware.SyntaxEditor.Document">Document</see>.
        /// <see href="GetNonWhitespaceTokenAtOffset(int)"/> static version.
        /// </summary>
        /// <param name="nOffset">Offset</param>
        public IToken GetNonWhitespaceTokenAtOffset(int nOffset)
        {
            return GetNonWhitespaceTokenAtOffset(this, nOffset);
        }

        /// <summary>
        /// Get non whitespace previous token at the specified offset in the
        /// <see href="ActiproSoftware.SyntaxEditor.Document">Document</see>
        /// </summary>
        /// <param name="doc">Source Document</param>
        /// <param name="nOffset">Offset</param>
        public static IToken GetNonWhitespaceTokenAtOffsetPrev(Document doc, int nOffset)
        {
            int nIndex = doc.Tokens.IndexOf(nOffset);
            IToken token = null;
            while ((nIndex = nIndex - 1) >= 0)
            {
                token = doc.Tokens[nIndex];

                if (!token.IsWhitespace)
                    break;
            }
            if (nIndex < 0)
                return null;

            return token;
        }
        /// <summary>
        /// Get non whitespace previous token at the specified offset in the
        /// <see href="ActiproSoftware.SyntaxEditor.Document">Document</see>.
        /// See <see href="GetNonWhitespaceTokenAtOffsetPrev"/> static version.
        /// </summary>
        /// <param name="nOffset">Offset</param>
        public IToken GetNonWhitespaceTokenAtOffsetPrev(int nOffset)
        {
            return GetNonWhitespaceTokenAtOffsetPrev(this, nOffset);
        }

        /// <summary>
        /// Calculate non whitespace tokens in <see cref="Document.TokenStream">TokenStream</see>  
        /// </summary>
        /// <param name="doc">Source Document</param>
        /// <returns>Count of tokens</returns>
        public static int GetNonWhitespaceTokensCount(Document doc)
        {
            TokenStream ts = doc.GetTokenStream(0);
            IToken tokenCurrent;
            int nCount = 0;

            while(!(tokenCurrent = ts.Read()).IsDocumentEnd)
                if (!tokenCurrent.IsWhitespace)
                    nCount++;
            
            return nCount + 1;
        }
        /// <summary>
        /// Calculate non whitespace tokens in <see cref="Document.TokenStream">TokenStream</see>.  
        /// <para>
        /// See <see cref="GetNonWhitespaceTokensCount(Document)"/> static version.
        /// </para>
        /// </summary>
        /// <returns>Count of tokens</returns>
        public int GetNonWhitespaceTokensCount()
        {
            return GetNonWhitespaceTokensCount(this);
        }

        /// <summary>
        /// Gets an block trimming all whitepaces from right. Trimmed block length can not be equal
        /// 0 if source block from nStart to nEnd contain non whitespace chars.
        /// <para>See <see cref="GetTokenOffsetInLine"/> method</para>
        /// </summary>
        /// <param name="doc">Source Document</param>
        /// <param name="nStart">Block begin absolute position</param>
        /// <param name="nEnd">Block end absolute position without last char</param>
        /// <param name="nTrimmedStart">Trimmed block begin absolute position</param>
        /// <param name="nTrimmedEnd">Trimmed block end absolute position without last char</param>
        /// <returns>Trimmed block length</returns>
        public static int GetTrimBlock(Document doc, int nStart, int nEnd, out int nTrimmedStart, out int nTrimmedEnd)
        {
                int i = doc.Tokens.IndexOf(nEnd);
                IToken ts = null;
                while (i >= 0)
                {
                    IToken t = doc.Tokens[i--];
                    ts = t;
                    if (t.EndOffset <= nStart)
                        break;  // Degenerated case
                    if (!ts.IsWhitespace)
                        break;
                }
                if (ts == null || ts.IsWhitespace || ts.EndOffset <= nStart)  // it's important suppose EndOffset is maximal
                {   // at all tokens (<= not <)
                    nTrimmedStart = nTrimmedEnd = nStart;
                    return 0; // empty block
                }
                else
                    nTrimmedEnd = ts.EndOffset <= nEnd ? ts.EndOffset - 1 : nEnd;

                i = doc.Tokens.IndexOf(nStart);

                while ((ts = doc.Tokens[i++]).StartOffset <= nTrimmedEnd)
                {
                    if (!ts.IsWhitespace)
                        break;
                }
                if (ts.StartOffset > nTrimmedEnd)
                {
                    nTrimmedStart = nTrimmedEnd; // Degenerated case
                    return 0;
                }
                else
                    nTrimmedStart = ts.StartOffset > nStart ? ts.StartOffset : nStart;

                int len = nTrimmedEnd - nTrimmedStart + 1;
                return len;
        }

        /// <summary>
        /// Sets the BackColor property of the specified lines in document.
        /// </summary>
        /// <param name="doc">Source Document</param>
        /// <param name="nLineStart">First line</param>
        /// <param name="nLineStop">Second line</param>
        /// <param name="colorBack">Highlighting back color</param>
        public static void HighlightLines(Document doc, int nLineStart, int nLineStop, Color colorBack)
        {
            DocumentLineCollection docLines = doc.Lines;
            if (nLineStart < 0)
                nLineStart = 0;
            if (nLineStop < 0 || nLineStop >= docLines.Count)
                nLineStop = docLines.Count - 1;

            for (int i = nLineStart; i <= nLineStop; i++)
            {
                HighlightLine(docLines[i], doc, colorBack);
            }
        }
        /// <summary>
        /// Sets the BackColor property of the specified lines in document.
        /// <para>
        /// See <see cref="HighlightLines(Document, int, int, Color)"/> static version.
        /// </para>
        /// </summary>
        /// <param name="nLineStart">First line</param>
        /// <param name="nLineStop">Second line</param>
        /// <param name="colorBack">Highlighting back color</param>
        public void HighlightLines(int nLineStart, int nLineStop, Color colorBack)
        {
            HighlightLines(this, nLineStart, nLineStop, colorBack);
        }

        /// <summary>
        /// Sets the BackColor property of lines in document that correspond to specified offsets.
        /// </summary>
        /// <param name="doc">Source Document</param>
        /// <param name="nOffsetStart">Absolute position in Document.Text from which highlighting starting</param>
        /// <param name="nOffsetStop">Absolute position in Document.Text from which highlighting ending</param>
        /// <param name="colorBack">Highlighting back color</param>
        /// <param name="bFullLinesOnly">Highlighting only entirely lines or not depend on this param</param>
        public static void HighlightLines(Document doc, int nOffsetStart, int nOffsetStop, Color colorBack, bool bFullLinesOnly)
        {
            DocumentLineCollection docLines = doc.Lines;
            int nLineStart = doc.OffsetToPosition(nOffsetStart).Line;
            int nLineStop = doc.OffsetToPosition(nOffsetStop).Line;

            HighlightLines(doc, nLineStart, nLineStop, colorBack);
        }
        /// <summary>
        /// Sets the BackColor property of lines in document that correspond to specified offsets.
        /// <para>
        /// See <see cref="HighlightLines(Document, int, int, Color, bool)"/> static version.
        /// </para>
        /// </summary>
        /// <param name="nOffsetStart">Absolute position in Document.Text from which highlighting starting</param>
        /// <param name="nOffsetStop">Absolute position in Document.Text from which highlighting ending</param>
        /// <param name="colorBack">Highlighting back color</param>
        /// <param name="bFullLinesOnly">Highlighting only entirely lines or not depend on this param</param>
        public void HighlightLines(int nOffsetStart, int nOffsetStop, Color colorBack, bool bFullLinesOnly)
        {
            HighlightLines(this, nOffsetStart, nOffsetStop, colorBack, bFullLinesOnly);
        }

        /// <summary>
        /// Sets the BackColor property of the all lines in document.
        /// </summary>
        /// <param name="doc">Source Document</param>
        /// <param name="colorBack">Highlighting back color</param>
        public static void HighlightAllLines(Document doc, Color colorBack)
        {
            foreach (DocumentLine docLine in doc.Lines)
            {
                HighlightLine(docLine, doc, colorBack);
            }
        }
        /// <summary>
        /// Sets the BackColor property of the all lines in document.
        /// <para>
        /// See <see cref="HighlightAllLines(Document, Color)"/> static version.
        /// </para>
        /// </summary>
        /// <param name="colorBack">Highlighting back color</param>
        public void HighlightAllLines(Color colorBack)
        {
            HighlightAllLines(this, colorBack);
        }

        /// <summary>
        /// Clears the BackColor property of the all lines in document 
        /// (origins are <see href="ActiproSoftware.SyntaxEditor.SyntaxEditor.BackColor">SyntaxEditor.BackColor</see>).
        /// </summary>
        /// <param name="doc">Source Document</param>
        public static void ClearAllHighlightLines(Document doc)
        {
            foreach (DocumentLine docLine in doc.Lines)
            {
                docLine.BackColor = SystemColors.Window;
            }
        }
        /// <summary>
        /// Clears the BackColor property of the all lines in document 
        /// (origins are <see href="ActiproSoftware.SyntaxEditor.SyntaxEditor.BackColor">SyntaxEditor.BackColor</see>).
        /// <para>
        /// See <see cref="ClearAllHighlightLines(Document)"/> static version.
        /// </para>
        /// </summary>
        public void ClearAllHighlightLines()
        {
            ClearAllHighlightLines(this);
        }

        /// <summary>
        /// Adds a new <see href="ActiproSoftware.SyntaxEditor.SpanIndicator">SpanIndicator</see> 
        /// in the specified layer.
        /// </summary>
        /// <param name="document">Source Document</param>
        /// <param name="layerKey">Layer key where you want to add a new
        /// <see href="ActiproSoftware.SyntaxEditor.SpanIndicator">SpanIndicator</see></param>
        /// <param name="layerDisplayPriority">If not exists new layer is created and set this
        /// priority</param>
        /// <param name="indicator"><see href="ActiproSoftware.SyntaxEditor.SpanIndicator">SpanIndicator</see>
        /// that is added to the layer.</param>
        /// <param name="textRange">Instance of the
        /// <see href="ActiproSoftware.SyntaxEditor.TextRange">TextRange</see> structure
        /// that identifies the range of text covered by the
        /// <see href="ActiproSoftware.SyntaxEditor.SpanIndicator">SpanIndicator</see>.</param>
        public static void AddSpanIndicator(Document document, string layerKey, int layerDisplayPriority, SpanIndicator indicator, TextRange textRange)
        {
            if (textRange.AbsoluteLength == 0)
                return;  // Empty string

            SpanIndicatorLayer li = document.SpanIndicatorLayers[layerKey];
            bool layerExists = !object.ReferenceEquals(li, null);

            if (!layerExists)
            {
                li = new SpanIndicatorLayer(layerKey, layerDisplayPriority);
                document.SpanIndicatorLayers.Add(li);
            }

            if (li.OverlapsWith(textRange)) // do not intersect with the existing spans
                return;

            // Tuning TextRange to document length
            if (textRange.StartOffset >= document.Length)
                textRange = new TextRange(document.Length - 1, textRange.EndOffset);
            if (textRange.EndOffset > document.Length)
            {
                textRange = new TextRange(textRange.StartOffset, document.Length);
            }

            li.Add(indicator, textRange); // Sets in the right position without overlapping
        }
        /// <summary>
        /// Adds a new <see href="ActiproSoftware.SyntaxEditor.SpanIndicator">SpanIndicator</see> 
        /// in the layer <see cref="SEDocumentAdv.SpanIndicatorDefaultLayerKey">
        /// SpanIndicatorDefaultLayerKey</see> (display priority = 1900)
        /// <para>
        /// See <see cref="AddSpanIndicator(Document, string, int, SpanIndicator, TextRange)">
        /// static version</see>.
        /// </para>
        /// </summary>
        /// <param name="indicator"><see href="ActiproSoftware.SyntaxEditor.SpanIndicator">SpanIndicator</see>
        /// that is added to the layer.</param>
        /// <param name="textRange">Instance of the
        /// <see href="ActiproSoftware.SyntaxEditor.TextRange">TextRange</see> structure
        /// that identifies the range of text covered by the
        /// <see href="ActiproSoftware.SyntaxEditor.SpanIndicator">SpanIndicator</see></param>
        public void AddSpanIndicator(SpanIndicator indicator, TextRange textRange)
        {
            AddSpanIndicator(this, SpanIndicatorDefaultLayerKey, 1900, indicator, textRange);
        }

        /// <summary>
        /// Clears all span indicators in the <see href="Document.SpanIndicatorLayers">
        /// SpanIndicatorLayers</see>.
        /// </summary>
        /// <param name="document">Source document</param>
        public static void ClearAllSpanIdicators(Document document)
        {
            document.SpanIndicatorLayers.Clear();
        }

        /// <summary>
        /// Clears a specific SpanIndicator in the layer. It's obsolete because you can access
        /// and remove spans in layers directly (See <see href="SpanIndicatorLayer">
        /// SpanIndicatorLayer</see>.
        /// </summary>
        /// <param name="document">Source document</param>
        /// <param name="layerKey">Layer key where SpanIndicator to clear is placed</param>
        /// <param name="sName">SpanIndicator name</param>
        public static void ClearSpanIdicators(Document document, string layerKey, string sName)
        {
            if (string.IsNullOrEmpty(layerKey))
                layerKey = SpanIndicatorDefaultLayerKey;
            SpanIndicatorLayer li = document.SpanIndicatorLayers[layerKey];

            if (!object.ReferenceEquals(li, null))
                li.Clear(sName); // Searching one or throw excpt from go beyond
        }
        /// <summary>
        /// Clears all span indicators in this document.
        /// See <see href="ClearAllSpanIdicators(Document)"> static version</see>.
        /// </summary>
        public void ClearAllSpanIdicators()
        {
            ClearAllSpanIdicators(this);
        }

        /// <summary>
        /// Clears a specific SpanIndicator in the the layer 
        /// <see cref="SEDocumentAdv.SpanIndicatorDefaultLayerKey"/>.
        /// See <see href="SpanIndicatorLayer"> SpanIndicatorLayer</see>.
        /// </summary>
        /// <param name="sName">SpanIndicator name</param>
        public void ClearSpanIdicators(string sName)
        {
            ClearSpanIdicators(this, SpanIndicatorDefaultLayerKey, sName);
        }

        /// <summary>
        /// Gets a pointer to this instance.
        /// </summary>
        public virtual ITextDocument Document
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Gets division size depth between obtain of lock and releasing it.
        /// <para>
        /// See <see href="CodeComparer.Interfaces.ITextDocument.UpdateLockCount">
        /// UpdateLockCount</see> description.
        /// </para>
        /// </summary>
        public virtual int UpdateLockCount
        {
            get { return m_nUpdateLockCount; }
        }

        /// <summary>
        /// Gets text length according to the lock state.
        /// <para>
        /// See <see href="ITextDocument.GetTextLength">GetTextLength</see> description.
        /// </para>
        /// </summary>
        /// <returns>Document text length</returns>
        public virtual int GetTextLength()
        {
            if (this.UpdateLockCount <= 0)
                return base.Length;
            else
            {
                string s = m_sbuilderCashe.ToString();
                return GetStringLengthInSE(ref s);
            }

        }

        /// <summary>
        /// Gets text according to the lock state.
        /// See <see href="ITextDocument.GetText">GetText</see> description.
        /// </summary>
        /// <returns>Document text</returns>
        public virtual string GetText()
        {
            if (this.UpdateLockCount <= 0)
                return base.Text;
            else
            {
                return m_sbuilderCashe.ToString();
            }
        }

        /// <summary>
        /// Sets text according to the lock state.
        /// See <see href="ITextDocument.SetText">SetText</see> description.
        /// </summary>
        /// <param name="sText">Document text as string</param>
        /// <returns>true if the string has been set successfully;false if the string cannot
        /// be complied or be in error state </returns>
        public virtual bool SetText(string sText)
        {
            return SetText(ref sText);
        }

        /// <summary>
        /// Sets text according to the lock state.
        /// See <see href="ITextDocument.SetText">SetText</see> description.
        /// </summary>
        /// <param name="sText">Reference to document text as string</param>
        /// <returns>true if the string has been set successfully;false if the string cannot
        /// be complied or be in error state </returns>
        public virtual bool SetText(ref string sText)
        {
            if (this.UpdateLockCount <= 0)
            {
                base.Text = sText;
            }
            else
            {
                int nLength = base.Length;
                int nNewCap = m_sbuilderCashe.Capacity > nLength ?
                              (m_sbuilderCashe.Capacity > m_nInitCashLength ? m_sbuilderCashe.Capacity : m_nInitCashLength) :
                              (nLength > m_nInitCashLength ? nLength : m_nInitCashLength);

                m_sbuilderCashe = new StringBuilder(sText, nNewCap);
            }
            return true;
        }

        /// <summary>
        /// Adds text according to the lock state.
        /// See <see href="ITextDocument.AddText">AddText</see> description.
        /// </summary>
        /// <param name="sText">Copied added text</param>
        /// <returns>true if the string has been added successfully;false if the string cannot
        /// be complied or be in error state </returns>
        public virtual bool AddText(string sText)
        {
            return AddText(ref sText);
        }

        /// <summary>
        /// Adds text according to the lock state.
        /// See <see href="ITextDocument.AddText">AddText</see> description.
        /// </summary>
        /// <param name="sText">Reference to added text</param>
        /// <returns>true if the string has been added successfully;false if the string cannot
        /// be complied or be in error state </returns>
        public virtual bool AddText(ref string sText)
        {
            if (this.UpdateLockCount <= 0)
            {
                SetText(GetText() + sText);
            }
            else
            {
                m_sbuilderCashe.Append(sText);
            }
            return true;
        }

        /// <summary>
        /// Clears document text.
        /// </summary>
        public virtual void ClearText()
        {
            SetText(string.Empty);
        }

        /// <summary>
        /// Starts changing text.
        /// <para>
        /// See <see href="CodeComparer.Interfaces.ITextDocument.BeginUpdate">BeginUpdate</see>
        /// description.
        /// </para>
        /// </summary>
        /// <returns> Division size depth between obtain of lock and releasing it.</returns>
        public virtual int BeginUpdate()
        {
            if (this.m_nUpdateLockCount == 0)
            {
                int nLength = GetTextLength();
                int nNewCap = nLength > m_nInitCashLength ? nLength : m_nInitCashLength;

                if (!object.ReferenceEquals(m_sbuilderCashe, null) && m_sbuilderCashe.Capacity > nNewCap)
                    nNewCap = m_sbuilderCashe.Capacity;

                m_sbuilderCashe = new StringBuilder(this.GetText(), nNewCap);
            }
            return ++m_nUpdateLockCount;
        }

        /// <summary>
        /// Ends changing text.
        /// <para>
        /// See <see href="CodeComparer.Interfaces.ITextDocument.EndUpdate">EndUpdate</see>
        /// description.
        /// </para>
        /// </summary>
        /// <returns> Division size depth between obtain of lock and releasing it.</returns>
        public virtual int EndUpdate()
        {
            this.m_nUpdateLockCount--;
            if (this.UpdateLockCount <= 0)
            {
                SetText(m_sbuilderCashe.ToString());
                m_sbuilderCashe = null;
            }
            return this.UpdateLockCount;
        }

        private static void HighlightLine(DocumentLine docline, Document doc, Color colorBack)
        {
            if (!SEDocumentLine.IsEmpty(docline, doc))
                docline.BackColor = colorBack;
        }
    }
}
