namespace Quest.Schema.Common.UI.Selection
{
    /// <summary>
    /// Represents record in TreeCheckGridViewEx
    /// </summary>
    public abstract class SelectGridViewRecord
    {
        /// <summary>
        /// Get or set whether item is checked or not
        /// </summary>
        public bool Checked
        {
            get;
            set;
        }
        /// <summary>
        /// Get whether item can be checked or not
        /// </summary>
        public bool CanCheck
        {
            get;
            protected set;
        }
    }

    /// <summary>
    /// Represents record in TreeCheckGridViewEx
    /// </summary>
    public class SelectGridViewRecord<T> : SelectGridViewRecord
    {
        /// <summary>
        /// Real value
        /// </summary>
        private readonly T m_value;
        /// <summary>
        /// Initialize object
        /// </summary>
        /// <param name="value">Value</param>
        /// <param name="canCheck">Whether item can be checked</param>
        public SelectGridViewRecord(T value, bool canCheck)
        {
            m_value = value;
            CanCheck = canCheck;
        }

        /// <summary>
        /// Get real value
        /// </summary>
        public T Value
        {
            get
            {
                return m_value;
            }
        }
    }
}
