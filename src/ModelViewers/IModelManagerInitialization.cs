/*
 * Contract for components that are initialized from a model view manager plus optional extra
 * arguments.
 */
using Quest.Schema.Common.Interfaces.Model;
using System;

namespace Quest.Schema.Common.UI.ModelViewers
{
    public interface IModelManagerInitialization
    {
        void Initialize(IModelViewManager manager, params Object[] args);
    }
}
