// Stand-in for DevExpress.XtraEditors.Repository (DevExpress WinForms): the cell editors a grid keeps.
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component
    {
    }

    public class RepositoryItemCollection : Collection<RepositoryItem>
    {
    }
}
