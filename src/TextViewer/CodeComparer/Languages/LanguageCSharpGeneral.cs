/*
 * C# language definition that adds nothing to DynamicLanguageCSharp; the second constructor passes
 * key and secure straight to it.
 */
using DevExpress.XtraEditors.Controls;
using Quest.Schema.Common.Interfaces.Infrastructure;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer.Languages
{
  public class LanguageCSharpGeneral : DynamicLanguageCSharp
  {
    public LanguageCSharpGeneral() {}

    public LanguageCSharpGeneral(string key, bool secure) : base(key, secure)
    {
    }
  }
}
