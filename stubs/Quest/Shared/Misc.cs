// Stand-in for Quest.Shared.Misc and Quest.Shared.Utils (the maker's shared library): file dialog
// settings and string helpers.
using System.Text.RegularExpressions;

namespace Quest.Shared.Misc
{
    /// <summary>
    /// Filter, extension and the remembered file of an open or save dialog.
    /// </summary>
    public class FileDialogContext
    {
        public FileDialogContext(string filter, string defaultExtension, bool saveFileName)
        {
            Filter = filter;
            DefaultExtension = defaultExtension;
            SaveFileName = saveFileName;
            FileName = string.Empty;
            FolderName = string.Empty;
        }

        public string Filter { get; private set; }

        public string DefaultExtension { get; private set; }

        public bool SaveFileName { get; private set; }

        public string FileName { get; set; }

        public string FolderName { get; set; }
    }

    public static class FileDialogContexts
    {
        public static FileDialogContext SqlFilesOnly
        {
            get { return new FileDialogContext("SQL files (*.sql)|*.sql", "sql", true); }
        }
    }
}

namespace Quest.Shared.Utils
{
    public static class StringHelper
    {
        public static string CombineWithDelimiter(string delimiter, System.Collections.Generic.IEnumerable<string> values)
        {
            return string.Join(delimiter, values);
        }
    }

    public static class StringExtensions
    {
        /// <summary>
        /// Makes every line end a carriage return and line feed.
        /// </summary>
        public static string NormalizeEndLinesToCFFormat(this string text)
        {
            return Regex.Replace(text, "\r\n|\r|\n", "\r\n");
        }

        public static string NormalizeEndLinesToCRCFFormat(this string text)
        {
            return text.NormalizeEndLinesToCFFormat();
        }
    }
}
