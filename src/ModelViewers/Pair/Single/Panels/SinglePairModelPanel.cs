/*
 * Keeps the manager passed to Initialize, narrowed to ISinglePairModelViewManager, so subclasses
 * can read it through Manager.
 */
using System;
using System.Windows.Forms;
using Quest.Common.Forms;
using Quest.Common.Forms.Forms;
using Quest.Common.Forms.Forms.Splash;
using Quest.Common.Forms.Helpers;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Dependencies;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Model.Pair.Single;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.UI.ModelViewers.Dependencies;
using Quest.Schema.Common.UI.ModelViewers.Panels;
using Quest.Schema.Common.UI.ModelViewers.Script;

namespace Quest.Schema.Common.UI.ModelViewers.Pair.Single.Panels {
   using Quest.Common.Forms.Controls.Docking;

   public class SinglePairModelPanel : PanelWithParentSelectedObjectController, IModelManagerInitialization {

      private ISinglePairModelViewManager m_manager;

      public ISinglePairModelViewManager Manager { get { return m_manager; } }

      /// <summary>
      /// A null manager is ignored and the previous one stays. A non-null manager of any other type
      /// makes the as-cast store null before the ArgumentException is thrown, so the previous
      /// manager is lost.
      /// </summary>
      public virtual void Initialize(IModelViewManager manager, params object[] args) {
         if (!ReferenceEquals(manager, null)) {
            m_manager = manager as ISinglePairModelViewManager;
            if (ReferenceEquals(m_manager, null))
               throw new ArgumentException("Must be convertable to ISinglePairModelViewManager", "manager");
         }
      }

   }


}
