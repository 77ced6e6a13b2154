using Quest.Schema.Common.UI.TextViewer.CodeComparer.Repository;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer
{
    /// <summary>
    /// The C# language of the compare editors, with the outlining of the compared regions.
    /// </summary>
    public class DynamicLanguageCSharp : DynamicOutliningSyntaxLanguageAdv
    {
        /// <summary>
        /// Documented by parent class
        /// </summary>
        public DynamicLanguageCSharp()
            : base()
        {
        }

        /// <summary>
        /// Documented by parent class
        /// </summary>
        /// <param name="key">Documented by parent class</param>
        /// <param name="secure">Documented by parent class</param>
        public DynamicLanguageCSharp(string key, bool secure)
            : base(key, secure)
        {
        }
    }
}
