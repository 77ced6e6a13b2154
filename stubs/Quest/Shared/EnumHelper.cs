// Stand-in for Quest.Shared.Utils (the maker's shared library): enum helpers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quest.Shared.Utils
{
    public static class EnumHelper
    {
        public static T[] GetValues<T>() where T : struct
        {
            return (T[])Enum.GetValues(typeof(T));
        }

        /// <summary>
        /// Returns the values of the enum but the one given.
        /// </summary>
        public static T[] GetValues<T>(T except) where T : struct
        {
            return Enum.GetValues(typeof(T)).Cast<T>().Where(v => !EqualityComparer<T>.Default.Equals(v, except)).ToArray();
        }
    }
}
