/*
 * Describes one comparison target as a list entry: its storage descriptor, its 0-based position,
 * and the colour, image and description the grid controller gives it. Subclasses decide what
 * Checked and CanCheck mean.
 */
namespace Quest.Schema.Common.UI.ModelViewers.Pair.Multi
{
    using System.Drawing;
    using Quest.Schema.Common.Interfaces.Model.Pair.Multi;

    /// <summary>
    /// Represents target record
    /// </summary>
    public abstract class TargetRecord
    {
        #region Fields

        /// <summary>
        /// Index of record
        /// </summary>
        private readonly int m_index;
        /// <summary>
        /// Supplies Name and Descriptor; Name reads FriendlyName from it each time, so it must not
        /// be null when Name is read.
        /// </summary>
        private readonly StorageDescriptor m_descriptor;

        #endregion

        #region Constructors And Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TargetRecord"/> class.
        /// </summary>
        protected TargetRecord(StorageDescriptor descriptor, int index)
        {
            m_descriptor = descriptor;
            m_index = index;
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets a value indicating whether is checked
        /// </summary>
        public abstract bool Checked { get; set; }
        /// <summary>
        /// Gets a value indicating whether can check
        /// </summary>
        public abstract bool CanCheck { get; }
        /// <summary>
        /// Gets or sets color of target record
        /// </summary>
        public Color? Color
        {
            // Null means the controller gave no colour for this target.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets image
        /// </summary>
        public Image Image
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets description
        /// </summary>
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// Gets index
        /// </summary>
        public int Index
        {
            get
            {
                return m_index;
            }
        }

        /// <summary>
        /// Gets view index
        /// </summary>
        public int ViewIndex
        {
            // Is the 1-based form of Index, so Index 0 gives 1, the same number the grid shows as
            // the column caption.
            get
            {
                return m_index + 1;
            }
        }

        /// <summary>
        /// Gets name
        /// </summary>
        public string Name
        {
            get
            {
                // Read on each call, so it follows any change made to the descriptor's friendly
                // name.
                return m_descriptor.FriendlyName.Name;
            }
        }

        /// <summary>
        /// Gets descriptor of this target
        /// </summary>
        public StorageDescriptor Descriptor
        {
            get
            {
                return m_descriptor;
            }
        }
        #endregion
    }
}
