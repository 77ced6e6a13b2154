// Stand-in for Quest.Shared.Resources (the maker's shared library): a store of named streams kept as the
// files of one extension in a folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Quest.Shared.Resources
{
    public class FileStreamExtractor : INamedStreamExtractor
    {
        readonly string m_folder;
        readonly string m_extension;
        readonly bool m_createFolder;

        /// <summary>
        /// The files "name + extension" directly in the folder; with <paramref name="createFolder"/> the folder
        /// is made when a stream is first written.
        /// </summary>
        public FileStreamExtractor(string folder, string extension, bool createFolder)
        {
            m_folder = folder;
            m_extension = extension;
            m_createFolder = createFolder;
        }

        public ICollection<string> Names
        {
            get
            {
                if (!Directory.Exists(m_folder))
                {
                    return new List<string>();
                }
                return Directory.GetFiles(m_folder)
                    .Where(f => string.Equals(Path.GetExtension(f), m_extension, StringComparison.OrdinalIgnoreCase))
                    .Select(Path.GetFileNameWithoutExtension).ToList();
            }
        }

        public Stream GetStream(string name)
        {
            return File.OpenRead(GetPath(name));
        }

        public Stream GenerateStream(string name)
        {
            if (m_createFolder)
            {
                Directory.CreateDirectory(m_folder);
            }
            return File.Create(GetPath(name));
        }

        public void Delete(string name)
        {
            File.Delete(GetPath(name));
        }

        string GetPath(string name)
        {
            return Path.Combine(m_folder, name + m_extension);
        }
    }
}
