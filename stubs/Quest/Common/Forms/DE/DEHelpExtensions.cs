// Stand-in for Quest.Common.Forms.DE (the maker's forms library): helpers over the DevExpress skins.
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;

namespace Quest.Common.Forms.DE
{
    public static class DEHelpExtensions
    {
        /// <summary>
        /// Gives the appearance the back colour of the skin element of the product.
        /// </summary>
        public static void SetBackColor(UserLookAndFeel lookAndFeel, SkinProductId product, string element, AppearanceObject appearance)
        {
            appearance.BackColor = CommonSkins.GetSkin(lookAndFeel).Colors.GetColor(element);
        }
    }
}
