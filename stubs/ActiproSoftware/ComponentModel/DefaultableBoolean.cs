// Stand-in for ActiproSoftware.ComponentModel (Actipro WinForms): a boolean with a third, default state.
namespace ActiproSoftware.ComponentModel
{
    public enum DefaultableBoolean
    {
        Default,
        True,
        False
    }
}
