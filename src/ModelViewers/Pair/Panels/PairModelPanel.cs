/*
 * Panel that keeps its model view manager as the pair-specific IPairModelViewManager, set through
 * Initialize.
 */
using System;

using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Model.Pair;
using Quest.Schema.Common.UI.ModelViewers.Panels;

namespace Quest.Schema.Common.UI.ModelViewers.Pair.Panels
{
   public class PairModelPanel : PanelWithParentSelectedObjectController, IModelManagerInitialization
   {
      public IPairModelViewManager Manager { get { return m_manager; } }
      IPairModelViewManager m_manager;

      #region IModelManagerInitialization
      /// <summary>
      /// A null manager is ignored and leaves Manager unchanged; a non-null one that is not an
      /// IPairModelViewManager throws ArgumentException. The args are not used.
      /// </summary>
      public virtual void Initialize(IModelViewManager manager, params object[] args)
      {
         if(!ReferenceEquals(manager, null))
         {
            m_manager = manager as IPairModelViewManager;
            if(ReferenceEquals(m_manager, null))
               throw new ArgumentException("Must be convertable to IPairModelViewManager", "manager");
         }
      }
      #endregion IModelManagerInitialization
   }
}
