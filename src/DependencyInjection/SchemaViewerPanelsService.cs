using System;
using Quest.Common.Forms.Controls.Docking;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Viewer;
using static Quest.Schema.Common.UI.ModelViewers.CommonPanels.Infos;

namespace Quest.Schema.Common.UI.DependencyInjection
{
    /// <summary>
    /// Represents access to UI interface for <see cref="PanelInfoDictionary"/>
    /// </summary>
    public class SchemaViewerPanelsService : GlobalService
    {
        /// <summary>
        /// Creates implementation for for interface <see cref="PanelInfoDictionary"/>
        /// </summary>
        /// <param name="viewer">Viewer type for which to get the value.</param>
        /// <returns>Interface object</returns>
        public virtual PanelInfoDictionary GetPanels(ModelViewerType viewer)
        {
            switch (viewer)
            {
                case ModelViewerType.Single:
                    return SingleModel.Dictionary;
                case ModelViewerType.SinglePair:
                    return SinglePairModel.Dictionary;
                case ModelViewerType.MultiPair:
                    return MultiPairModel.Dictionary;
                default:
                    throw new ApplicationException("Wrong logical branch.");
            }
        }
    }
}
