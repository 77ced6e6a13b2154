// Stand-in for Quest.Shared.Resources (the maker's shared library): reads files embedded in an assembly.
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Quest.Shared.Resources
{
    public class ResourceFileExtractor
    {
        readonly Assembly m_assembly;
        readonly string m_resourcePath;

        /// <summary>
        /// Reads the files embedded in the calling assembly under the path (such as ".TextViewer.Languages.").
        /// </summary>
        public ResourceFileExtractor(string resourcePath)
        {
            m_assembly = Assembly.GetCallingAssembly();
            m_resourcePath = resourcePath;
        }

        public Stream ReadFileFromResToStream(string fileName)
        {
            var suffix = m_resourcePath + fileName;
            var name = m_assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith(suffix, StringComparison.Ordinal));
            if (name == null)
            {
                throw new FileNotFoundException("No embedded file " + suffix + " in " + m_assembly.GetName().Name);
            }
            return m_assembly.GetManifestResourceStream(name);
        }
    }
}
