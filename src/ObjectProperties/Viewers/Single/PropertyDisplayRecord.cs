/*
 * Wraps one property of a viewed object for display in a row, joining the record's value, state
 * and info with the description's display name, visibility and editor. The constructor converts
 * the value once through the description, either into an edit value or into a display value, and
 * it stays fixed after that. An editor is built on first request and then cached, so the row
 * reuses the same repository item.
 */
namespace Quest.Schema.Common.UI.ObjectProperties.Viewers.Single
{
    using System.Diagnostics;

    using Quest.Schema.Common.UI.Interfaces.ObjectProperties.Common;
    using Quest.Schema.Common.UI.Interfaces.ObjectProperties.Editors;

    using DevExpress.XtraEditors.Repository;

    using Quest.Schema.Common.Interfaces.Viewer;
    using Quest.Schema.Common.Interfaces.ObjectProperties;

    public sealed class PropertyDisplayRecord
    {
        #region Private Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly PropertyViewRecord m_record;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly PropertyDesc m_desc;
        /// <summary>
        /// Kept so that the editor can be generated later, on the first GenerateEditor call, rather
        /// than at construction.
        /// </summary>
        private readonly EditorDisplayContext m_editorContext;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly object m_value;
        /// <summary>
        /// Always the converted form of the raw value, even when Value holds an edit value, so this
        /// form is available whether or not the property has an editor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_conditionValue;
        /// <summary>
        /// Null until GenerateEditor first runs; after that it holds the created item.
        /// </summary>
        private RepositoryItem m_editor;

        #endregion Private Fields

        #region Public Constructors

        public PropertyDisplayRecord(PropertyViewRecord record, PropertyDesc description, PropertyDisplayContext context,
            EditorDisplayContext editorContext)
        {
            if (ReferenceEquals(record, null))
            {
                throw new System.ArgumentNullException("record");
            }

            if (ReferenceEquals(description, null))
            {
                throw new System.ArgumentNullException("description");
            }

            if (ReferenceEquals(editorContext, null))
            {
                throw new System.ArgumentNullException("editorContext");
            }

            this.m_record = record;
            this.m_desc = description;
            this.m_editorContext = editorContext;

            // A property with an editor gets a value shaped for that editor, and the rest get
            // their display conversion, so the type of Value depends on HasEditor.
            if (this.m_desc.HasEditor)
            {
                this.m_value = this.m_desc.PrepareEditValue(record.Value, context);
            }
            else
            {
                this.m_value = this.m_desc.ConvertValue(record.Value, context);
            }

            this.m_conditionValue = this.m_desc.ConvertValue(record.Value, context);
        }

        #endregion Public Constructors

        #region Public Properties

        public string Name { get { return this.m_desc.DisplayName; } }

        public object Value { get { return this.m_value; } }

        public string ConditionValue { get { return this.m_conditionValue; } }

        public PropertyContextStates Status { get { return this.m_record.State; } }

        public VisibleTypes Visible { get { return this.m_desc.Visible; } }

        public PropertyInfo PropertyInfo { get { return this.m_record.Info; } }

        public bool HasEditor { get { return this.m_desc.HasEditor; } }

        /// <summary>
        /// Creates the editor once and adds it to the given collection only on that first call;
        /// later calls return the cached item and ignore the collection passed to them.
        /// </summary>
        public RepositoryItem GenerateEditor(RepositoryItemCollection items)
        {
            if (ReferenceEquals(this.m_editor, null))
            {
                this.m_editor = this.m_desc.GenerateEditor(this.m_editorContext);
                items.Add(this.m_editor);
            }

            return this.m_editor;
        }

        #endregion Public Properties
    }
}
