// Stand-in for DevExpress.Utils (DevExpress WinForms): the appearance of a cell, as far as its text alignment.
namespace DevExpress.Utils
{
    public class AppearanceObject
    {
        public AppearanceObject()
        {
            Options = new AppearanceOptions();
            TextOptions = new TextOptions();
        }

        public AppearanceOptions Options { get; private set; }

        public TextOptions TextOptions { get; private set; }
    }

    public class AppearanceOptions
    {
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }
}
