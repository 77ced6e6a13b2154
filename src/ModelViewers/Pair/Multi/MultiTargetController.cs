/*
 * Abstract strategy for how multiple targets are shown: a color, an image and a display name per
 * storage index, plus a mapping from a valid-target index to a real target index. Default is a
 * shared instance that supplies no color or image, names each target by its index number and
 * returns indexes unchanged.
 */
using System.Drawing;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;

namespace Quest.Schema.Common.UI.ModelViewers.Pair.Multi
{
    public abstract class MultiTargetController
    {
        #region Values

        /// <summary>
        /// Shared instance of the fallback implementation. It keeps no state, so one object serves
        /// every caller.
        /// </summary>
        public static readonly MultiTargetController Default = new MultiTargetControllerDefault();

        #endregion // Values

        #region Methods

        public abstract Color? GetColor(StorageIndex index);
        public abstract Image GetImage(StorageIndex index);
        public abstract FriendlyName GetName(StorageIndex targetIndex);
        public abstract int GetRealTargetIndex(int validTargetIndex);

        #endregion // Methods

        #region Nested Classes

        private sealed class MultiTargetControllerDefault : MultiTargetController
        {
            #region Methods

            public override Color? GetColor(StorageIndex index)
            {
                // Null means the fallback assigns no target-specific color.
                return null;
            }

            public override Image GetImage(StorageIndex index)
            {
                return null;
            }

            public override FriendlyName GetName(StorageIndex targetIndex)
            {
                // The invariant culture keeps the name locale-independent, so index 12 is always
                // named "12".
                return new FriendlyName(targetIndex.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }

            public override int GetRealTargetIndex(int validTargetIndex)
            {
                // Identity mapping, so for example valid index 2 is reported as real index 2.
                return validTargetIndex;
            }

            #endregion // Methods
        }

        #endregion // Nested Classes
    }
}
