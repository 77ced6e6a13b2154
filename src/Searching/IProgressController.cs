/*
 * Contract for showing progress while a process runs with a callback, then passing the dialog
 * result to a close action.
 */
using Quest.Shared.Processing;
using System;
using System.Windows.Forms;

namespace Quest.Schema.Common.UI.Searching
{
    public interface IProgressController
    {
        void ShowProgress(Action<ICallBack> process, Action<DialogResult> closeAction);
    }
}
