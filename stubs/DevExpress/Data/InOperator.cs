// Stand-in for DevExpress.Data.Filtering (DevExpress WinForms): filter criteria; "field in a list of values".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Data.Filtering
{
    public abstract class CriteriaOperator
    {
        /// <summary>
        /// Tells whether a row, whose fields are read by name, meets the criteria.
        /// </summary>
        internal abstract bool Fit(Func<string, object> field);
    }

    public class InOperator : CriteriaOperator
    {
        readonly string m_propertyName;
        readonly List<object> m_values;

        public InOperator(string propertyName, IEnumerable values)
        {
            m_propertyName = propertyName;
            m_values = values.Cast<object>().ToList();
        }

        internal override bool Fit(Func<string, object> field)
        {
            var value = Plain(field(m_propertyName));
            return m_values.Any(v => Equals(Plain(v), value));
        }

        /// <summary>
        /// An enum value or an integer as a long, so that a value and its enum compare equal.
        /// </summary>
        static object Plain(object value)
        {
            return value is Enum || value is int || value is short || value is byte || value is long ? (object)Convert.ToInt64(value) : value;
        }
    }
}
