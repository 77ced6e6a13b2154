using System;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.UI.Interfaces.ObjectProperties.Common;
using DevExpress.XtraEditors.Repository;
using Quest.Schema.Common.UI.Interfaces.ObjectProperties.Editors;

namespace Quest.Schema.Common.UI.ObjectProperties.Viewers.Pair
{
    /// <summary>
    /// Represents decorator for property with pair objects
    /// </summary>
    public sealed class PairPropertyDisplayRecord
    {
        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get
            {
                return m_desc.DisplayName;
            }
        }
        /// <summary>
        /// Value from first object
        /// </summary>
        public object SourceValue
        {
            get
            {
                return m_sourceValue.Value;
            }
        }
        /// <summary>
        /// Value from second object
        /// </summary>
        public object TargetValue
        {
            get
            {
                return m_targetValue.Value;
            }
        }

        /// <summary>
        /// Value from mapping object
        /// </summary>
        public object MappingValue
        {
            get { return m_mappingValue.Value; }
        }

        /// <summary>
        /// Compare status
        /// </summary>
        public CompareStatuses Status
        {
            get
            {
                return m_record.Status;
            }
        }
        /// <summary>
        /// Type of visible for property
        /// </summary>
        public VisibleTypes Visible
        {
            get
            {
                return m_desc.Visible;
            }
        }
        /// <summary>
        /// Info about property
        /// </summary>
        public PropertyInfo PropertyInfo
        {
            get
            {
                return m_record.Info;
            }
        }
        /// <summary>
        /// Whether property has editor (edit mode property) or not (view mode property)
        /// </summary>
        public bool HasEditor
        {
            get
            {
                return m_desc.HasEditor;
            }
        }
        /// <summary>
        /// Generate editor for the <see cref="SinglePairPropertyViewRecord.SourceValue"/> value
        /// </summary>
        public RepositoryItem GenerateSourceEditor(RepositoryItemCollection items)
        {
            return m_sourceValue.GenerateEditor(m_desc, items);
        }
        /// <summary>
        /// Generate editor for the <see cref="SinglePairPropertyViewRecord.TargetValue"/> value
        /// </summary>
        public RepositoryItem GenerateTargetEditor(RepositoryItemCollection items)
        {
            return m_targetValue.GenerateEditor(m_desc, items);
        }

        /// <summary>
        /// Generate editor for the <see cref="SinglePairPropertyViewRecord.MappingValue"/> value
        /// </summary>
        public RepositoryItem GenerateMappingEditor(RepositoryItemCollection items)
        {
            return m_mappingValue.GenerateEditor(m_desc, items);
        }

        /// <summary>
        /// Internal record
        /// </summary>
        private readonly SinglePairPropertyViewRecord m_record;

        /// <summary>
        /// Initialize object
        /// </summary>
        /// <param name="record">Raw record</param>
        /// <param name="description">Description of a property</param>
        /// <param name="manager">Pair property manager</param>
        internal PairPropertyDisplayRecord(SinglePairPropertyViewRecord record, PropertyDesc description, PairPropertyManager manager)
        {
            if (ReferenceEquals(record, null))
                throw new ArgumentNullException("record");
            if (ReferenceEquals(description, null))
                throw new ArgumentNullException("description");
            m_record = record;
            m_desc = description;

            m_sourceValue = new ValueDecorator(record.SourceValue, description, manager.SourcePropertyDisplayContext, manager.SourceEditorContext);
            m_targetValue = new ValueDecorator(record.TargetValue, description, manager.TargetPropertyDisplayContext, manager.TargetEditorContext);
            m_mappingValue = new ValueDecorator(record.MappingValue, description, manager.MappingPropertyDisplayContext, manager.MappingEditorContext);
        }

        /// <summary>
        /// Description of a property
        /// </summary>
        private readonly PropertyDesc m_desc;
        /// <summary>
        /// Value from the <see cref="SinglePairPropertyViewRecord.SourceValue"/>
        /// </summary>
        private readonly ValueDecorator m_sourceValue;
        /// <summary>
        /// Value from the <see cref="SinglePairPropertyViewRecord.TargetValue"/>
        /// </summary>
        private readonly ValueDecorator m_targetValue;
        /// <summary>
        /// Value from the <see cref="SinglePairPropertyViewRecord.MappingValue"/>
        /// </summary>
        private readonly ValueDecorator m_mappingValue;

        /// <summary>
        /// Decorator for value and editor
        /// </summary>
        private sealed class ValueDecorator
        {
            /// <summary>
            /// Raw value
            /// </summary>
            private readonly object m_value;
            /// <summary>
            /// Cache for editor
            /// </summary>
            private RepositoryItem m_editor;

            private readonly EditorDisplayContext m_editorContext;
            /// <summary>
            /// Initialize object
            /// </summary>
            /// <param name="value">Raw value</param>
            /// <param name="description">Description of a property</param>
            /// <param name="context">Display context</param>
            /// <param name="editorContext">Editor context</param>
            public ValueDecorator(IPropertyValue value, PropertyDesc description, PropertyDisplayContext context, EditorDisplayContext editorContext)
            {
                if (ReferenceEquals(value, null))
                    m_value = null;
                else
                {
                    m_value = description.HasEditor ? description.PrepareEditValue(value, context) : description.ConvertValue(value, context);
                }
                m_editorContext = editorContext;
            }
            /// <summary>
            /// Prepared value
            /// </summary>
            public object Value
            {
                get
                {
                    return m_value;
                }
            }

            /// <summary>
            /// Generate editor for value
            /// </summary>
            /// <param name="description">Property desc</param>
            /// <param name="items">Collection of the repository items</param>
            /// <returns>Value</returns>
            public RepositoryItem GenerateEditor(PropertyDesc description, RepositoryItemCollection items)
            {
                if (ReferenceEquals(m_editor, null))
                {
                    m_editor = description.GenerateEditor(m_editorContext);
                    items.Add(m_editor);
                }
                return m_editor;
            }
        }
    }
}
