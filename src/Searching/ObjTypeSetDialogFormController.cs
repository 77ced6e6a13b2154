/*
 * Lets the user edit an object type filter set in a modal ObjTypeFilterSetCustomizeForm and passes
 * the outcome to a callback.
 */
namespace Quest.Schema.Common.UI.Searching
{
    using System;
    using System.Collections.Generic;
    using Quest.Schema.Common.Interfaces.Searching;

    /// <summary>
    /// Implements <see cref="ObjTypeSetController"/> class using dialog form
    /// </summary>
    public sealed class ObjTypeSetDialogFormController : ObjTypeSetController
    {
        #region Constructors And Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjTypeSetDialogFormController"/> class.
        /// </summary>
        public ObjTypeSetDialogFormController(
            ICollection<SearchObjType> avaliableTypes, 
            SearchObjTypeFilterSet defaultSet
            ) : base(avaliableTypes, defaultSet)
        {
        }

        #endregion
        
        #region Methods

        /// <summary>
        /// The callback gets whether the dialog closed with OK together with the form's Set, which
        /// it also gets on cancel; it runs before the form is disposed, and a null callback is
        /// skipped.
        /// </summary>
        protected override void CustomizeSet(SearchObjTypeFilterSet set, Action<bool, SearchObjTypeFilterSet> afterCustomize)
        {
            using (ObjTypeFilterSetCustomizeForm form = new ObjTypeFilterSetCustomizeForm())
            {
                form.Set = set;
                bool done = (form.ShowDialog() == System.Windows.Forms.DialogResult.OK);
                if (afterCustomize != null)
                {
                    afterCustomize(done, form.Set);
                }
            }
        }

        #endregion
    }
}
