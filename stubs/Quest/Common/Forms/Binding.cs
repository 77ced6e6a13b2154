// Stand-in for Quest.Common.Forms.Binding (the maker's forms library): a user control whose controls are bound
// to the properties of an object it is given.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Quest.Common.Forms.Binding
{
    /// <summary>
    /// The controls a user control binds.
    /// </summary>
    public class BindControls : List<Control>
    {
        public BindControls(int capacity)
            : base(capacity)
        {
        }
    }

    public class UserControlWithBinding : UserControl
    {
        BindControls m_controls = new BindControls(0);
        object m_dataSource;

        protected void InitializeBindControls(BindControls controls)
        {
            m_controls = controls;
        }

        /// <summary>
        /// Drops the bindings of the controls and, for an object, binds them to it anew.
        /// </summary>
        protected void InitializeBinding(object dataSource)
        {
            m_dataSource = dataSource;
            foreach (var control in m_controls)
            {
                control.DataBindings.Clear();
            }
            if (dataSource != null)
            {
                InitializeBinding();
            }
        }

        /// <summary>
        /// Binds the controls through <see cref="BindControl"/>.
        /// </summary>
        protected virtual void InitializeBinding()
        {
        }

        /// <summary>
        /// Binds the control's property to the member of the object, which takes each change of the property.
        /// </summary>
        protected void BindControl(Control control, string propertyName, string dataMember)
        {
            control.DataBindings.Add(propertyName, m_dataSource, dataMember, false, DataSourceUpdateMode.OnPropertyChanged);
        }
    }
}
