// Stand-in for DevExpress.XtraEditors (DevExpress WinForms): the picture editor's settings and the editor
// style enums.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemPictureEdit : RepositoryItem
    {
        public bool ReadOnly { get; set; }

        public bool ShowMenu { get; set; }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum TextEditStyles
    {
        Standard,
        DisableTextEditor,
        HideTextEditor
    }

    public enum StyleIndeterminate
    {
        Inactive,
        Unchecked
    }
}
