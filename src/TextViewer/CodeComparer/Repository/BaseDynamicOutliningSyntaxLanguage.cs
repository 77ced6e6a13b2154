using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons.Dynamic;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer.Repository
{
    /// <summary>
    /// This class has the common implementation of target class
    /// <href="ActiproSoftware.SyntaxEditor.Addons.Dynamic.DynamicOutliningSyntaxLanguage">
    /// DynamicOutliningSyntaxLanguage</href>
    /// </summary>
    public class BaseDynamicOutliningSyntaxLanguage : DynamicOutliningSyntaxLanguage
    {
        /// <summary>
        /// Documented by parent class
        /// </summary>
        public BaseDynamicOutliningSyntaxLanguage()
            : base()
        { 
        }

        /// <summary>
        /// Documented by parent class
        /// </summary>
        /// <param name="key">Documented by parent class</param>
        /// <param name="secure">Documented by parent class</param>
        public BaseDynamicOutliningSyntaxLanguage(string key, bool secure)
            : base(key, secure)
        {

        }

        /// <summary>
        /// Implement simplest version. This method called extremally!!!
        /// </summary>
        /// <param name="tokenStream">Documented by parent class</param>
        /// <param name="outliningKey">Documented by parent class</param>
        /// <param name="tokenAction">Documented by parent class</param>
        public override void GetTokenOutliningAction(TokenStream tokenStream, ref string outliningKey, ref OutliningNodeAction tokenAction)
        {
        }
    }
}
