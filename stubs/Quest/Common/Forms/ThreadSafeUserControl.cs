// Stand-in for Quest.Common.Forms.Controls (the maker's forms library): a user control whose
// methods can be run safely from any thread.
using System;
using DevExpress.XtraEditors;
using Quest.Shared.Processing;

namespace Quest.Common.Forms.Controls
{
    public class ThreadSafeUserControl : XtraUserControl
    {
        /// <summary>
        /// Runs the method on the control's thread.
        /// </summary>
        public void MethodSafeRun(System.Windows.Forms.MethodInvoker method)
        {
            if (InvokeRequired)
            {
                Invoke(method);
                return;
            }
            method();
        }

        public void BeginUpdate()
        {
            InternalBeginUpdate();
        }

        public void EndUpdate()
        {
            InternalEndUpdate();
        }

        protected virtual void InternalBeginUpdate()
        {
        }

        protected virtual void InternalEndUpdate()
        {
        }

        /// <summary>
        /// Runs the method on the control's thread, with its arguments.
        /// </summary>
        public object MethodSafeRun(Delegate method, params object[] args)
        {
            if (InvokeRequired)
            {
                return Invoke(method, args);
            }
            return method.DynamicInvoke(args);
        }

        /// <summary>
        /// Runs the process on the control's thread, handing it the arguments.
        /// </summary>
        public void MethodSafeRun(ProcessDelegate method, params object[] args)
        {
            MethodSafeRun((Delegate)method, new object[] { args });
        }
    }
}
