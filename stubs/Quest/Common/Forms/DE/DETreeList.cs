// Stand-in for Quest.Common.Forms.DE (the maker's forms library): the tree list of the forms library.
using System.ComponentModel;
using DevExpress.XtraTreeList;

namespace Quest.Common.Forms.DE
{
    public class DETreeList : TreeList
    {
        public DETreeList(IContainer container)
        {
            container.Add(this);
        }
    }
}
