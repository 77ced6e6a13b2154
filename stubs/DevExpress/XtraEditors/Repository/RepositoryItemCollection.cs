// Stand-in for DevExpress.XtraEditors.Repository (DevExpress WinForms): the cell editors a grid keeps.
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCollection : ItemCollection<RepositoryItem>
    {
    }
}
