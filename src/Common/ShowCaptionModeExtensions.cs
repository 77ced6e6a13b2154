/*
 * Tests whether every flag bit of value is also set in mode.
 */
namespace Quest.Schema.Common.UI.Common
{
    static class ShowCaptionModeExtensions
    {
        public static bool HasValue(this ShowCaptionMode mode, ShowCaptionMode value)
        {
            return ((byte)(mode & value) == (byte)value);
        }
    }
}
