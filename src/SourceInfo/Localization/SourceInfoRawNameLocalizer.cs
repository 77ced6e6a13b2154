/*
 * Turns each SourceInfoTypes value into its enum member name, with no translation.
 */
namespace Quest.Schema.Common.UI.SourceInfo.Localization
{
    using Quest.Schema.Common.Interfaces.Sources;

    /// <summary>
    /// Provides localization of <see cref="SourceInfoTypes"/> to <see cref="string"/>
    /// </summary>
    public sealed class SourceInfoRawNameLocalizer : Shared.Localization.CachedLocalizer<SourceInfoTypes, string>
    {
        /// <summary>
        /// Returns the member name, or the number for a value outside the enum, as ToString gives
        /// it.
        /// </summary>
        protected override string GetLocalizedItem(SourceInfoTypes value)
        {
            return value.ToString();
        }
    }
}
