// Stand-in for Quest.Shared.IO (the maker's shared library): opening a file with its program.
using System.Diagnostics;

namespace Quest.Shared.IO
{
    public static class PathHelper
    {
        /// <summary>
        /// Opens the file with the program the system associates with it.
        /// </summary>
        public static void OpenFile(string path)
        {
            Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
        }
    }
}
