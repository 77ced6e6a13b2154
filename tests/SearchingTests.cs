using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Quest.Common.Forms.DE;
using Quest.Schema.Common.Interfaces.Searching;
using Quest.Schema.Common.UI.Searching;
using Xunit;

namespace Quest.Schema.Common.UI.Tests
{
    public class SearchingTests : IDisposable
    {
        static readonly SearchObjType s_table = new SearchObjType(1), s_view = new SearchObjType(2), s_procedure = new SearchObjType(3);

        readonly Form m_form = new Form();
        readonly string m_historyFile = Path.Combine(Path.GetTempPath(), "SearchingTests." + Guid.NewGuid() + ".xml");

        public void Dispose()
        {
            m_form.Dispose();
            File.Delete(m_historyFile);
        }

        static ObjTypeSetDialogFormController TypeSet()
        {
            var types = new[] { s_table, s_view, s_procedure };
            var defaultSet = new SearchObjTypeFilterSet(types);
            defaultSet.Types[0].Checked = true;
            return new ObjTypeSetDialogFormController(types, defaultSet);
        }

        T Start<T>(T control) where T : Control
        {
            control.Dock = DockStyle.Fill;
            m_form.Controls.Add(control);
            m_form.Show();
            return TestHost.Start(control);
        }

        static ListView TypeList(Control control)
        {
            return TestHost.All(control).OfType<CheckedListBoxAdvControl>().Single();
        }

        SearchInstanceEditorWithHistory StartEditor()
        {
            var editor = Start(new SearchInstanceEditorWithHistory());
            editor.InitializeSetController(TypeSet());
            editor.InitializeHistoryPath(m_historyFile, true);
            editor.Mode = SearchInstanceEditorMode.AdvancedSearch;
            return editor;
        }

        [Fact]
        public void TheFirstFillOfTheTypeListChecksTheTypesTheSetChecks()
        {
            var filter = Start(new ObjectTypeFilter());
            filter.InitializeSetController(TypeSet());

            Assert.Equal(new[] { s_table }, filter.GetSelectedItems());
        }

        [Fact]
        public void ASavedSearchRestoredFromTheHistoryFillsTheCriteriaAgain()
        {
            var editor = StartEditor();
            TypeList(editor).Items[1].Checked = true;
            TestHost.All(editor).OfType<ActiproSoftware.SyntaxEditor.SyntaxEditor>().Single().Document.Text = "ord";
            TestHost.All(editor).OfType<SimpleButton>().Single(b => b.Text == "Search").PerformClick();
            m_form.Controls.Clear();

            var restored = StartEditor().GetInstance();

            Assert.Equal(new[] { s_table, s_view }, restored.ObjectsFilter);
            Assert.Equal("ord", restored.SearchText);
        }

        [Fact]
        public void ATypeHiddenInTheCustomizeDialogLeavesTheTypeList()
        {
            var filter = Start(new ObjectTypeFilter());
            filter.InitializeSetController(TypeSet());
            EventHandler hide = null;
            hide = (sender, e) =>
            {
                Application.Idle -= hide;
                var dialog = Application.OpenForms.Cast<Form>().Single(f => f.Modal);
                TestHost.All(dialog).OfType<DataGridView>().Single().Rows[1].Cells[0].Value = false;
                TestHost.All(dialog).OfType<Button>().Single(b => b.DialogResult == DialogResult.OK).PerformClick();
            };
            Application.Idle += hide;

            ((BarItem)typeof(ObjectTypeFilter).GetField("barButtonCustomize", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(filter)).PerformClick();

            Assert.Equal(new[] { "Type 1", "Type 3" }, TypeList(filter).Items.Cast<ListViewItem>().Select(i => i.Text));
        }
    }
}
