// Stand-in for ActiproSoftware.SyntaxEditor.Addons.Dynamic (Actipro SyntaxEditor): languages defined in
// XML. A definition whose root names a SyntaxLanguageTypeName is created as that class.
using System;
using System.IO;
using System.Xml;

namespace ActiproSoftware.SyntaxEditor
{
    [Flags]
    public enum LanguageFeatures
    {
        None = 0
    }
}

namespace ActiproSoftware.SyntaxEditor.Addons.Dynamic
{
    public class DynamicSyntaxLanguage : SyntaxLanguage
    {
        public DynamicSyntaxLanguage(string key, bool secure) : base(key)
        {
            Secure = secure;
        }

        public bool Secure { get; private set; }

        public static DynamicSyntaxLanguage LoadFromXml(Stream stream, LanguageFeatures features)
        {
            var document = new XmlDocument();
            document.Load(stream);
            var root = document.DocumentElement;
            var key = root.GetAttribute("Key");
            var secure = string.Equals(root.GetAttribute("Secure"), "True", StringComparison.OrdinalIgnoreCase);
            var typeName = root.GetAttribute("SyntaxLanguageTypeName");
            if (typeName.Length == 0)
            {
                return new DynamicSyntaxLanguage(key, secure);
            }
            return (DynamicSyntaxLanguage)Activator.CreateInstance(Type.GetType(typeName, true), key, secure);
        }
    }
}
