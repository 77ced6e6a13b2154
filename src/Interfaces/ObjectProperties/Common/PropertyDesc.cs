using System;
using System.Globalization;
using DevExpress.XtraEditors.Repository;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.UI.Interfaces.ObjectProperties.Editors;

namespace Quest.Schema.Common.UI.Interfaces.ObjectProperties.Common
{
    /// <summary>
    /// Description of a property: its display name, where it is shown, its value text and its editor
    /// </summary>
    public abstract class PropertyDesc
    {
        public abstract string DisplayName { get; }

        public abstract VisibleTypes Visible { get; }

        public abstract bool HasEditor { get; }

        /// <summary>
        /// Text of a value: the context's null texts for a missing property and for an unset value
        /// </summary>
        public virtual string ConvertValue(IPropertyValue value, PropertyDisplayContext context)
        {
            if (ReferenceEquals(value, null))
            {
                return context.Context.NullText;
            }
            if (ReferenceEquals(value.Value, null))
            {
                return context.Context.NullValueText;
            }
            return FormatValue(value.Value, context);
        }

        /// <summary>
        /// Value given to the property's editor
        /// </summary>
        public virtual object PrepareEditValue(IPropertyValue value, PropertyDisplayContext context)
        {
            return ReferenceEquals(value, null) ? null : value.Value;
        }

        public abstract RepositoryItem GenerateEditor(EditorDisplayContext context);

        /// <summary>
        /// Text of a set value: dates by the context's formatter, objects by their names
        /// </summary>
        protected virtual string FormatValue(object value, PropertyDisplayContext context)
        {
            if (value is DateTime)
            {
                return context.Context.DateTimeFormatter((DateTime)value);
            }
            var levels = value as SearchLevels<string>;
            if (!ReferenceEquals(levels, null))
            {
                return context.Context.NameConverter.Localize(levels);
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }
    }

    /// <summary>
    /// Gives the descriptions of the properties of object types
    /// </summary>
    public abstract class PropertyDescControllerSet
    {
        public abstract PropertyDesc GetDescription(PropertyInfo info, TypeInfo typeInfo);

        /// <summary>
        /// The descriptions of one property; its main description is the one of no particular type
        /// </summary>
        public PropertyDescController GetController(PropertyInfo info)
        {
            return new PropertyDescController(GetDescription(info, null));
        }
    }

    /// <summary>
    /// The descriptions of one property
    /// </summary>
    public sealed class PropertyDescController
    {
        public PropertyDescController(PropertyDesc mainDescription)
        {
            MainDescription = mainDescription;
        }

        public PropertyDesc MainDescription { get; private set; }
    }
}
