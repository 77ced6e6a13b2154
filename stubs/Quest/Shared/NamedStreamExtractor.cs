// Stand-in for Quest.Shared.Resources (the maker's shared library): a store of named streams, such as the
// files of a folder.
using System.Collections.Generic;
using System.IO;

namespace Quest.Shared.Resources
{
    public interface INamedStreamExtractor
    {
        /// <summary>
        /// The names of the streams the store holds
        /// </summary>
        ICollection<string> Names { get; }

        /// <summary>
        /// Opens the named stream for reading
        /// </summary>
        Stream GetStream(string name);

        /// <summary>
        /// Creates (or overwrites) the named stream and opens it for writing
        /// </summary>
        Stream GenerateStream(string name);

        /// <summary>
        /// Removes the named stream
        /// </summary>
        void Delete(string name);
    }
}
