// Stand-in for ActiproSoftware.SyntaxEditor (Actipro SyntaxEditor): a collection of languages, found by key.
using System;
using System.Collections;
using System.Collections.Generic;

namespace ActiproSoftware.SyntaxEditor
{
    public class SyntaxLanguageCollection : IEnumerable
    {
        readonly List<SyntaxLanguage> m_languages = new List<SyntaxLanguage>();

        public int Count
        {
            get { return m_languages.Count; }
        }

        /// <summary>
        /// The language of the key, or null where there is none.
        /// </summary>
        public SyntaxLanguage this[string key]
        {
            get { return m_languages.Find(l => l.Key == key); }
        }

        public bool Contains(string key)
        {
            return this[key] != null;
        }

        /// <summary>
        /// Adds a language; a null one or one already in the collection is refused.
        /// </summary>
        protected int AddCore(SyntaxLanguage language)
        {
            if (language == null || m_languages.Contains(language))
            {
                throw new ArgumentException("The language is null or already in the collection.", "language");
            }
            m_languages.Add(language);
            return m_languages.Count - 1;
        }

        public IEnumerator GetEnumerator()
        {
            return m_languages.GetEnumerator();
        }
    }
}
