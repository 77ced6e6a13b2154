// Stand-in for DevExpress.XtraEditors.Repository (DevExpress WinForms): the cell editors a grid keeps.
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCollection : Collection<RepositoryItem>
    {
    }
}
