using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.UI.Interfaces.DependencyInjection;
using Quest.Schema.Common.UI.ModelViewers.Pair.Panels;

namespace Quest.Schema.Common.UI
{
    /// <summary>
    /// Represents access to UI interface for <see cref="ScriptsCompareViewer"/>
    /// </summary>
    public class ScriptViewerService : GlobalService
    {
        /// <summary>
        /// Creates implementation for interface <see cref="ScriptsCompareViewer"/>
        /// </summary>
        /// <returns>Interface object</returns>
        public virtual ScriptsCompareViewer CreateScriptsCompareViewer()
        {
            return new CodeCompareViewer(Get<SchemaUIService>().SyntaxEditorLanguage);
        }
    }
}
