using System;
using ActiproSoftware.ComponentModel;
using ActiproSoftware.SyntaxEditor;
using Quest.Schema.Common.UI.TextViewer.CodeComparer.Repository;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer
{
    #region SyntaxLanguageCollectionAdv

    /// <summary>
    /// Represents a collection of syntax languages functionality.
    /// </summary>
    public class SyntaxLanguageCollectionAdv : BaseSyntaxLanguageCollection
    {
        #region SyntaxLanguageCollectionAdv

        /// <summary>
        /// Initializes a new instance of the <see cref="SyntaxLanguageCollectionAdv"/> class.
        /// </summary>
        public SyntaxLanguageCollectionAdv()
            : base()
        {
        }

        #endregion
        #region Add

        /// <summary>
        /// Adds a value to the object's collection.
        /// </summary>
        /// <param name="synlanguage">A <see cref="SyntaxLanguage"/> instance.</param>
        /// <returns>The 0-based index of the <see cref="SyntaxLanguageCollection"/>.</returns>
        /// <exception cref="ArgumentException"><c>synlanguage</c> already has a name, is contained in a <see cref="SyntaxLanguageCollection"/>, or is <see langword="null"/> (<c>Nothing</c> in Visual Basic).</exception>
        /// <remarks>
        /// The input <see cref="SyntaxLanguage"/> instance should not already have a name and should not exist in a <see cref="SyntaxLanguageCollection"/> already.
        /// Failure to meet these conditions will throw an exception.
        /// </remarks>
        public int Add(SyntaxLanguage synlanguage)
        {
            return base.AddCore(synlanguage);
        }

        #endregion


    }

    #endregion
}
