// Stand-in for Quest.Shared.Localization (the maker's shared library): localizers, which turn a value into another.
namespace Quest.Shared.Localization
{
    public interface ILocalizer<TIn, TOut>
    {
        TOut Localize(TIn value);
    }

    public abstract class Localizer<TIn, TOut> : ILocalizer<TIn, TOut>
    {
        public abstract TOut Localize(TIn value);
    }
}
