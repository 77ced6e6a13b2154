// Stand-in for Quest.Common.Forms.Settings and Quest.Shared.Settings (the maker's libraries): named settings (profiles) kept as
// streams in a public and a private store, with a default one that is always listed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Quest.Shared.Memorizing;
using Quest.Shared.Resources;
using Quest.Shared.Settings;

namespace Quest.Common.Forms.Settings
{
    public enum LayoutSettingsTypes
    {
        Public,
        Private
    }

    /// <summary>
    /// What a save is for: the settings written and whether they are new
    /// </summary>
    public sealed class SaveSettingsContext
    {
        public SaveSettingsContext(LayoutSettingsInfo info, bool saveNew)
        {
            Info = info;
            SaveNew = saveNew;
        }

        public LayoutSettingsInfo Info { get; private set; }

        public bool SaveNew { get; private set; }
    }

    /// <summary>
    /// The settings of the public and the private store; saving hands the caller's function a holder of the
    /// stream to write
    /// </summary>
    public class LayoutSettingsCollection
    {
        readonly Func<ThreadSafeObjectHolder<Stream>, SaveSettingsContext, bool> m_save;
        INamedStreamExtractor m_public;
        INamedStreamExtractor m_private;

        public LayoutSettingsCollection(Func<ThreadSafeObjectHolder<Stream>, SaveSettingsContext, bool> save)
        {
            if (save == null)
            {
                throw new ArgumentNullException("save");
            }
            m_save = save;
        }

        /// <summary>
        /// Raised when the list of settings changes
        /// </summary>
        internal event EventHandler ListChanged;

        /// <summary>
        /// Whether a store was handed in
        /// </summary>
        public bool IsInitialized
        {
            get { return m_public != null || m_private != null; }
        }

        public LayoutSettingsInfo DefaultSettings { get; private set; }

        public void Initialize(INamedStreamExtractor publicExtractor, INamedStreamExtractor privateExtractor, LayoutSettingsInfo defaultSettings)
        {
            m_public = publicExtractor;
            m_private = privateExtractor;
            DefaultSettings = defaultSettings;
            OnListChanged();
        }

        /// <summary>
        /// The default settings, then the stored public and private ones by name
        /// </summary>
        internal List<LayoutSettingsInfo> GetSettings()
        {
            var result = new List<LayoutSettingsInfo>();
            if (DefaultSettings != null)
            {
                result.Add(DefaultSettings);
            }
            foreach (var type in new[] { LayoutSettingsTypes.Public, LayoutSettingsTypes.Private })
            {
                var extractor = GetExtractor(type);
                if (extractor != null)
                {
                    result.AddRange(extractor.Names.OrderBy(n => n, StringComparer.OrdinalIgnoreCase)
                        .Select(n => new LayoutSettingsInfo(n, type == LayoutSettingsTypes.Public)).Where(i => !i.Equals(DefaultSettings)));
                }
            }
            return result;
        }

        /// <summary>
        /// Opens the stored stream of the settings; null when they are not stored
        /// </summary>
        internal Stream GetStream(LayoutSettingsInfo info)
        {
            var extractor = info == null ? null : GetExtractor(info.Type);
            var name = StoredName(extractor, info);
            return name != null ? extractor.GetStream(name) : null;
        }

        /// <summary>
        /// Has the caller's function write the settings into their store; false when there is no store or the
        /// function refuses
        /// </summary>
        internal bool Save(LayoutSettingsInfo info, bool saveNew)
        {
            var extractor = GetExtractor(info.Type);
            if (extractor == null)
            {
                return false;
            }
            var name = StoredName(extractor, info) ?? info.Name;
            var holder = new ThreadSafeObjectHolder<Stream>(() => extractor.GenerateStream(name));
            var saved = m_save(holder, new SaveSettingsContext(info, saveNew));
            if (holder.IsInitialized)
            {
                holder.Value.Dispose();
            }
            if (saved && saveNew)
            {
                OnListChanged();
            }
            return saved;
        }

        internal void Delete(LayoutSettingsInfo info)
        {
            var extractor = GetExtractor(info.Type);
            var name = StoredName(extractor, info);
            if (name != null)
            {
                extractor.Delete(name);
                OnListChanged();
            }
        }

        /// <summary>
        /// The store new settings go to: the private one, else the public one
        /// </summary>
        internal bool NewSettingsArePublic
        {
            get { return m_private == null; }
        }

        /// <summary>
        /// The name the settings are stored under, found as settings are equal (the name in any case); null when
        /// they are not stored
        /// </summary>
        static string StoredName(INamedStreamExtractor extractor, LayoutSettingsInfo info)
        {
            return extractor == null ? null : extractor.Names.FirstOrDefault(n => string.Equals(n, info.Name, StringComparison.OrdinalIgnoreCase));
        }

        INamedStreamExtractor GetExtractor(LayoutSettingsTypes type)
        {
            return type == LayoutSettingsTypes.Public ? m_public : m_private;
        }

        void OnListChanged()
        {
            var handler = ListChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}

namespace Quest.Shared.Settings
{
    using Quest.Common.Forms.Settings;

    /// <summary>
    /// Names one settings stream and the store (public or private) it is kept in
    /// </summary>
    public sealed class LayoutSettingsInfo : IXmlSerializable
    {
        /// <summary>
        /// No settings chosen.
        /// </summary>
        public static readonly LayoutSettingsInfo Empty = new LayoutSettingsInfo(string.Empty, false);

        public LayoutSettingsInfo(string name, bool isPublic)
        {
            Name = name;
            IsPublic = isPublic;
        }

        /// <summary>
        /// For reading from XML options.
        /// </summary>
        LayoutSettingsInfo()
        {
        }

        public string Name { get; private set; }

        public bool IsPublic { get; private set; }

        public LayoutSettingsTypes Type
        {
            get { return IsPublic ? LayoutSettingsTypes.Public : LayoutSettingsTypes.Private; }
        }

        public override bool Equals(object obj)
        {
            var other = obj as LayoutSettingsInfo;
            return other != null && other.IsPublic == IsPublic && string.Equals(other.Name, Name, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(Name ?? string.Empty) ^ IsPublic.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Compares by value: the name (in any case) and the store.
        /// </summary>
        public static bool operator ==(LayoutSettingsInfo left, LayoutSettingsInfo right)
        {
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }

        public static bool operator !=(LayoutSettingsInfo left, LayoutSettingsInfo right)
        {
            return !(left == right);
        }

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            IsPublic = reader.GetAttribute("Public") == "true";
            Name = reader.GetAttribute("Name") ?? string.Empty;
            reader.Skip();
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("Name", Name);
            writer.WriteAttributeString("Public", IsPublic ? "true" : "false");
        }
    }
}
