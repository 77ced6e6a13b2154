// Stand-in for Quest.Common.Forms.Localization (the maker's forms library): the shared image list host.
namespace Quest.Common.Forms.Localization
{
    public class ImageHost
    {
    }
}
