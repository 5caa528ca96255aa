using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using RallaTec.Core.Data;
using Xunit;

/// <summary>
/// The screens as the program joins them: a workspace over a project, its classifier in the main
/// form, the statement on screen.
/// </summary>
public class ScreenTests
{
    private static ElrWorkspace Open(DataManager dm, string file = null)
    {
        var form = new MainForm(null);
        var workspace = new ElrWorkspace(form, Project.Taxonomy, dm, file);
        var view = new ElrClassifierView(workspace);
        workspace.SetWorkspace(view);
        form.GetViewerPanel().Controls.Add(view);
        view.RefreshAll();
        return workspace;
    }

    private static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(owner);
    }

    private static IndicatedDataGridView Grid(ElrWorkspace workspace)
    {
        return (IndicatedDataGridView)workspace.GetWorkspace().GetEditorLeftPanel().Controls.OfType<TabControl>().Single()
            .TabPages[0].Controls.OfType<EditorToolbarControl>().Single().Controls.OfType<IndicatedDataGridView>().Single();
    }

    [Fact]
    public void ClassifierListsFollowAssignmentsAndTheProjectSavesAndReloads()
    {
        var dm = Project.New();
        var workspace = Open(dm);
        var view = workspace.GetWorkspace();
        workspace.run.ELRAssignUnclassifiedELRToBS("http://apex.example/role/Notes");
        Assert.Equal(new[] { "http://apex.example/role/Notes" }, Field<ListView>(view, "tbUcBs").Items.Cast<ListViewItem>().Select(i => i.Text));
        Assert.Equal(new[] { "http://apex.example/role/CashFlow" }, Field<ListView>(view, "tbUc").Items.Cast<ListViewItem>().Select(i => i.Text));
        Assert.Contains("Cash", workspace.GetReportService().GetAllPresentationNames(dm));

        string file = Path.GetTempFileName();
        workspace = Open(dm, file);
        workspace.Save();
        Assert.False(workspace.HasUnsavedChanges());
        dm.SetDataValueToAtomicDataItem(Project.Item(dm, "Cash"), Project.Node("Cash"), (decimal?)5m);
        Assert.True(workspace.HasUnsavedChanges());
        workspace.Reload();
        Assert.True(Project.Item(dm, "Cash").Value.IsNull());
        Assert.False(workspace.HasUnsavedChanges());
        Assert.Equal(Path.GetFileNameWithoutExtension(file), workspace.GetDocumentName());
    }

    [Fact]
    public void StatementGridShowsRowsTakesValuesAndShowsCalculations()
    {
        var dm = Project.New();
        var workspace = Open(dm);
        workspace.SelectElr("http://apex.example/role/BalanceSheet");
        var grid = Grid(workspace);
        Assert.Equal(8, grid.RowCount);
        Assert.Equal(4, grid.ColumnCount);
        Assert.Equal("Total assets", grid[1, 3].Value);
        Assert.Equal(SystemColors(grid[2, 0]), System.Drawing.SystemColors.InactiveCaption);

        grid[2, 1].Value = (decimal?)12.345m;
        grid[2, 2].Value = (decimal?)3m;
        Assert.Equal(12.35m, Project.Item(dm, "Cash").Value.GetAsDecimal());
        Assert.Equal(15.35m, grid[2, 3].Value);
        Assert.True(((SummationCell)grid[2, 3]).ReadOnly);

        workspace.GetWorkspace().GetEditorPanel().ShowDetails(Project.Item(dm, "Assets"), Project.Node("Assets"), workspace, dm, Project.Taxonomy);
        var lines = workspace.GetMainForm().GetEditorTabPage().Controls.OfType<ResultsTabsPanel>().Single().Controls.OfType<NodeDetailViewer>().Single()
            .Controls.OfType<Control>().SelectMany(c => c.Controls.OfType<Control>()).SelectMany(c => c.Controls.OfType<ListView>())
            .SelectMany(l => l.Items.Cast<ListViewItem>()).Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToList();
        Assert.Contains(lines, l => l.Contains("12.35") && l.Contains("Cash"));

        workspace.SelectElementByText("receivables");
        Assert.Equal("Receivables", ((FactCollection)workspace.GetCurrentCell().OwningRow.Tag).GetNode().Name);
    }

    private static System.Drawing.Color SystemColors(DataGridViewCell cell)
    {
        return cell.Style.BackColor;
    }
}
