/*
 * Extends the plain grid controller for several targets. Target descriptors are set together with
 * a multi-target controller, the data source can be cleared, and change holders carry the current
 * target index and target record list.
 */
using System.Collections.Generic;
using Quest.Common.Forms.DE;
using Quest.Schema.Common.Interfaces.Model.Pair.Multi;
using Quest.Schema.Common.UI.ModelViewers.Pair.Multi;
using Quest.Shared.Changing;
using Quest.Schema.Common.UI.ModelViewers.Interfaces;

namespace Quest.Schema.Common.UI.ModelViewers.Interfaces
{
    public interface IMultiPairPlainGridViewerController : IPlainGridViewerController
    {
        void SetTargets(MultiTargetController targetController, StorageDescriptor[] value);
        void ClearDataSource();

        ChangeHolder<int> TargetIndexHolder { get; set; }
        ChangeHolder<List<TargetRecord>> TargetRecordsHolder { get; set; }

        StorageDescriptor[] TargetDescriptors { get; }
    }
}
