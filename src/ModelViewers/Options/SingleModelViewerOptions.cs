using System.Windows.Forms;
using Quest.Shared.Options.Base;

namespace Quest.Schema.Common.UI.ModelViewers.Options
{
    /// <summary>
    /// Represents options for single model viewer
    /// </summary>
    public sealed class SingleModelViewerOptions : BaseOptions
    {
        /// <summary>
        /// Name of the options
        /// </summary>
        public const string OptionsName = "SingleModelViewerOptions";
        #region Constructors

        /// <summary>
        /// Initialize object
        /// </summary>
        public SingleModelViewerOptions()
        {
            ViewerOptions = new ModelViewerOptions();
        }

        /// <summary>
        /// Initialize object
        /// </summary>
        /// <param name="original">Original options</param>
        private SingleModelViewerOptions(SingleModelViewerOptions original)
            : base(original)
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Options of the model viewer
        /// </summary>
        public ModelViewerOptions ViewerOptions
        {
            get
            {
                return (ModelViewerOptions)ChildOptions[ModelViewerOptions.OptionsName];
            }
            set
            {
                ChangeChildOptions(ModelViewerOptions.OptionsName, value, true);
            }
        }
        #endregion

        #region Implementation of IOptions
        /// <summary>
        /// Name of a options
        /// </summary>
        public override string Name
        {
            get
            {
                return OptionsName;
            }
        }
        /// <summary>
        /// Create clone
        /// </summary>
        /// <returns>Clone</returns>
        public override object Clone()
        {
            return new SingleModelViewerOptions(this);
        }
        #endregion
    }
}
