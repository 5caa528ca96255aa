/*
 * Drives the program's real forms under xUnit. Each test builds a project through Project and
 * opens it in a main form whose own loading is suppressed. It reaches private controls and fields
 * by reflection and acts on them as a user would. Application.DoEvents pumps pending messages so
 * that grid edits, tool strip clicks and background work take effect before the asserts. Every
 * form a test opens is kept in a list and disposed with the test class instance, which xUnit
 * creates and disposes for each test.
 */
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
public class ScreenTests : IDisposable
{
    private readonly System.Collections.Generic.List<Form> forms = new System.Collections.Generic.List<Form>();

    public void Dispose()
    {
        forms.ForEach(f => f.Dispose());
    }

    /// <summary>The main form without its own taxonomy load and project start.</summary>
    private sealed class HostForm : MainForm
    {
        public HostForm() : base(null) { }

        /// <summary>
        /// Not calling base also means the Load event is never raised, since Form raises Load from
        /// OnLoad.
        /// </summary>
        protected override void OnLoad(EventArgs e) { }
    }

    /// <summary>
    /// Wires a workspace to a new host form and makes its classifier view both the workspace's
    /// classifier and a child of the viewer panel. Show followed by DoEvents creates the controls
    /// and handles pending messages before the test reads them. A file name binds the workspace to
    /// that file for Save and Reload.
    /// </summary>
    private ElrWorkspace Open(DataManager dm, string file = null)
    {
        var form = new HostForm();
        forms.Add(form);
        var workspace = new ElrWorkspace(form, Project.Taxonomy, dm, file);
        var view = new ElrClassifierView(workspace);
        workspace.SetClassifier(view);
        form.GetViewerPanel().Controls.Add(view);
        form.Show();
        Application.DoEvents();
        return workspace;
    }

    private static T Field<T>(object owner, string name)
    {
        // Searches only the runtime type, so private fields declared in base classes are not
        // found; a missing name makes GetField return null and GetValue then throws a
        // NullReferenceException.
        return (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(owner);
    }

    private static IndicatedDataGridView Grid(ElrWorkspace workspace)
    {
        // Walks the classifier's left panel to its only tab control, then to the first tab's
        // toolbar control and its statement grid; each Single throws unless exactly one such
        // control is present.
        return (IndicatedDataGridView)workspace.GetClassifier().GetEditorLeftPanel().Controls.OfType<TabControl>().Single()
            .TabPages[0].Controls.OfType<EditorToolbarControl>().Single().Controls.OfType<IndicatedDataGridView>().Single();
    }

    [Fact]
    public void ClassifierListsFollowAssignmentsAndTheProjectSavesAndReloads()
    {
        var dm = Project.New();
        var workspace = Open(dm);
        var view = workspace.GetClassifier();
        // Assigning the Notes role to the balance sheet moves it into tbUcBs, while the cash flow
        // role stays in tbUc.
        workspace.DataManager.ELRAssignUnclassifiedELRToBS("http://apex.example/role/Notes");
        Assert.Equal(new[] { "http://apex.example/role/Notes" }, Field<ListView>(view, "tbUcBs").Items.Cast<ListViewItem>().Select(i => i.Text));
        Assert.Equal(new[] { "http://apex.example/role/CashFlow" }, Field<ListView>(view, "tbUc").Items.Cast<ListViewItem>().Select(i => i.Text));
        Assert.Contains("Cash", workspace.GetReportService().GetAllPresentationNames(dm));

        // A second workspace over the same project is bound to a temporary file so that Save has a
        // target. Setting Cash to 5 marks a change, and Reload reads the file back, where Cash was
        // still empty.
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
        // DataGridView indexers take the column first, then the row: grid[1, 3] is column 1 of row
        // 3. Column 2 holds the current-year amounts.
        Assert.Equal(8, grid.RowCount);
        Assert.Equal(4, grid.ColumnCount);
        Assert.Equal("Total assets", grid[1, 3].Value);
        Assert.Equal(grid[2, 0].Style.BackColor, System.Drawing.SystemColors.InactiveCaption);

        // 12.345 is stored as 12.35. With 3 in the next row, the total row shows 12.35 + 3 = 15.35
        // in a read-only summation cell.
        grid[2, 1].Value = (decimal?)12.345m;
        grid[2, 2].Value = (decimal?)3m;
        Assert.Equal(12.35m, Project.Item(dm, "Cash").Value.GetAsDecimal());
        Assert.Equal(15.35m, grid[2, 3].Value);
        Assert.True(((SummationCell)grid[2, 3]).ReadOnly);

        // Showing the details for Assets fills list views inside the NodeDetailViewer. Every
        // item's subitem texts are flattened into one array per line, so one line can be checked
        // for Cash together with its value.
        workspace.GetClassifier().GetEditorPanel().ShowDetails(Project.Item(dm, "Assets"), Project.Node("Assets"), workspace, dm, Project.Taxonomy);
        var lines = workspace.GetMainForm().GetEditorTabPage().Controls.OfType<ResultsTabsPanel>().Single().Controls.OfType<NodeDetailViewer>().Single()
            .Controls.OfType<Control>().SelectMany(c => c.Controls.OfType<Control>()).SelectMany(c => c.Controls.OfType<ListView>())
            .SelectMany(l => l.Items.Cast<ListViewItem>()).Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToList();
        Assert.Contains(lines, l => l.Contains("12.35") && l.Contains("Cash"));

        // Entering a negative amount styles it as the grid's formatting does: not bold, as it is no total.
        grid[2, 1].Value = (decimal?)-4m;
        grid.CurrentCell = grid[2, 1];
        Assert.False(grid[2, 1].Style.Font.Bold);

        // A lower-case search text still selects the Receivables row, whose Tag holds its
        // FactCollection.
        workspace.SelectElementByText("receivables");
        Assert.Equal("Receivables", ((FactCollection)workspace.GetCurrentCell().OwningRow.Tag).GetNode().Name);

        // A statement with no rows below its root opens as an empty grid.
        Assert.Empty(new ReportView(workspace, Project.Node("Cash")).GetItems());
    }

    private static void Click(Control owner, string text)
    {
        // Clicks the first item whose text matches exactly, in any ToolStrip placed directly on
        // owner; First throws if there is no such item.
        owner.Controls.OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).First(i => i.Text == text).PerformClick();
    }

    [Fact]
    public void TupleTabEditsRowsAndDoneShowsTheRowCount()
    {
        var dm = Project.New();
        var workspace = Open(dm);
        dm.ELRAssignUnclassifiedELRToBS("http://apex.example/role/Notes");
        workspace.SelectElr("http://apex.example/role/Notes");
        var grid = Grid(workspace);
        var row = (FactCollection)grid.Rows[2].Tag;
        // Row 2 of the notes grid is a tuple row. Calling EditTuple on the row's private view
        // opens a second tab holding the tuple editor.
        Field<ReportView>(row, "view").EditTuple((TupleIndicatorDataItem)row.CurrentItem, row.GetNode(), false);
        // The grid sits in the toolbar control, the toolbar in the first tab page, and the page in
        // the TabControl.
        var tabs = (TabControl)grid.Parent.Parent.Parent;
        var editor = tabs.TabPages[1].Controls.OfType<TupleEditorControl>().Single();
        var toolbar = editor.Controls.OfType<EditorToolbarControl>().Single();
        Click(toolbar, "Add row");
        Click(toolbar, "Add row");
        Click(toolbar, "Add row");
        // After three added rows, text goes into column 0 of rows 0 and 2, so the rows read Alpha,
        // empty, Gamma.
        editor.GetGrid()[0, 0].Value = "Alpha";
        editor.GetGrid()[0, 2].Value = "Gamma";
        string table = row.CurrentItem.Value.GetAsString();
        Assert.Equal("Alpha", dm.GetTupleRows(table)[0].AtomicDataItems[0].Value.GetAsString());
        Assert.Equal("Gamma", dm.GetTupleRows(table)[2].AtomicDataItems[0].Value.GetAsString());
        editor.GetGrid().Rows[2].Selected = true;
        // Moving the selected row 2 up gives Alpha, Gamma, empty. Deleting the row of the current
        // cell, row 0, then leaves Gamma and the empty row.
        Click(toolbar, "Move up");
        Assert.Equal("Gamma", dm.GetTupleRows(table)[1].AtomicDataItems[0].Value.GetAsString());
        editor.GetGrid().CurrentCell = editor.GetGrid()[0, 0];
        Click(toolbar, "Delete row");
        Assert.Equal(new[] { "Gamma", "" }, dm.GetTupleRows(table).Select(r => r.AtomicDataItems[0].Value.GetAsString()));
        // Done closes the editor tab, and the tuple's cell in the statement then shows the row
        // count.
        Click(toolbar, "Done");
        Assert.Equal(1, tabs.TabPages.Count);
        Assert.Equal("2 rows", grid[2, 2].FormattedValue);
    }

    [Fact]
    public void FootnotesAreAddedLinkedToTheSelectedFactAndShownForIt()
    {
        var dm = Project.New();
        var workspace = Open(dm);
        workspace.SelectElr("http://apex.example/role/BalanceSheet");
        var view = workspace.GetClassifier();
        // Calls the view's private tsbSearchAll_Click handler through reflection with a null
        // sender, as a click on its tool strip button would.
        typeof(ElrClassifierView).GetMethod("tsbSearchAll_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(view, new object[] { null, EventArgs.Empty });
        var footnotes = view.FootnoteEditor;
        Field<ToolStripButton>(footnotes, "btnAddFootnote").PerformClick();
        var tree = Field<TreeView>(footnotes, "tvFootnotes");
        // A new footnote with no text yet is labelled with the prefix alone.
        Assert.Equal("FN - ", tree.Nodes[0].Text);
        Field<HtmlViewerControl>(footnotes, "htmlEditor").HTML = "<b>Cash</b> is held in two banks";
        Grid(workspace).CurrentCell = Grid(workspace)[2, 1];
        // Adding a data item links the current Cash cell's own item to the footnote. The stored
        // plain text drops the HTML markup.
        Field<ToolStripButton>(footnotes, "btnAddDataItem").PerformClick();
        Assert.Equal("Cash is held in two banks", dm.Footnotes.Single().PlainTextTrimmedContent);
        Assert.Same(Project.Item(dm, "Cash"), dm.Footnotes.Single().LinkedFacts.Single());
        Assert.StartsWith("FN - Cash is held", tree.Nodes[0].Text);

        // Clearing the selection, then moving to another cell and back, shows that the tree
        // follows the current cell and selects the footnote linked to Cash.
        tree.SelectedNode = null;
        Grid(workspace).CurrentCell = Grid(workspace)[2, 2];
        Grid(workspace).CurrentCell = Grid(workspace)[2, 1];
        Assert.Same(tree.Nodes[0], tree.SelectedNode);
    }

    /// <summary>A project ready for its instance: currency, rounding, values, a tuple row and a footnote.</summary>
    private static DataManager InstanceProject()
    {
        var dm = Project.New();
        // Sets the current-year item of the named element.
        Action<string, object> set = (name, value) => dm.SetDataValueToAtomicDataItem(Project.Item(dm, name), Project.Node(name), value);
        set("DC_CA_Currency", "EUR");
        set("Rounding", "http://unitedstates/Rounding/1000");
        set("Cash", (decimal?)12.5m);
        set("SharesOutstanding", (decimal?)1000m);
        set("RecordEvent", "Opinion");
        var indicator = (TupleIndicatorDataItem)Project.Item(dm, "RelatedPartyTuple");
        // BuildNewTupleData returns the name of the tuple's table. AddNewTupleRow adds a row to it
        // from the tuple template, and the row's first two items take the name and the amount.
        string table = dm.BuildNewTupleData(indicator, Project.Node("RelatedPartyTuple"), false);
        var tupleRow = dm.AddNewTupleRow(dm.GetTupleTemplate("RelatedPartyTuple", false), table);
        dm.SetDataValueToTupleElement(tupleRow.AtomicDataItems[0], null, "Alpha");
        dm.SetDataValueToTupleElement(tupleRow.AtomicDataItems[1], null, (decimal?)7m);
        var footnote = new ApexFootnote { Content = "Held in two banks" };
        footnote.LinkedFacts.Add(Project.Item(dm, "Cash"));
        dm.Footnotes.Add(footnote);
        return dm;
    }

    [Fact]
    public void InstanceHoldsContextsUnitsFactsTuplesAndFootnotes()
    {
        var dm = InstanceProject();
        // The worker is only handed to the builder and is never started here.
        var worker = new System.ComponentModel.BackgroundWorker();
        string file = Path.GetTempFileName();
        new ReportBuilder(dm, Open(dm), dm.contexts, worker).Build().Save(file);
        var doc = new XmlDocument();
        using (var reader = XmlReader.Create(file))
        {
            doc.Load(reader);
        }
        var ns = new XmlNamespaceManager(doc.NameTable);
        ns.AddNamespace("x", "http://www.xbrl.org/2003/instance");
        ns.AddNamespace("a", "http://apex.example/2012");
        ns.AddNamespace("link", "http://www.xbrl.org/2003/linkbase");
        // Five contexts in all. Cash uses the current-year point-in-time context.
        Assert.Equal(5, doc.SelectNodes("//x:context", ns).Count);
        var cash = (XmlElement)doc.SelectSingleNode("//a:Cash", ns);
        Assert.Equal(CodeTables.CONTEXTID_THISYEAR_POINTINTIME, cash.GetAttribute("contextRef"));
        Assert.Equal("EUR", cash.GetAttribute("unitRef"));
        // With the rounding set, the entered 12.5 is written as 12500 with decimals of -3, while
        // SharesOutstanding stays 1000 unscaled.
        Assert.Equal("-3", cash.GetAttribute("decimals"));
        Assert.Equal("12500", cash.InnerText);
        Assert.Equal("1000", doc.SelectSingleNode("//a:SharesOutstanding", ns).InnerText);
        Assert.NotNull(doc.SelectSingleNode("//x:unit[@id='EUR']/x:measure", ns));
        Assert.Equal("Opinion", doc.SelectSingleNode("//a:RecordEvent", ns).InnerText);
        Assert.Equal("Alpha", doc.SelectSingleNode("//a:RelatedPartyTuple/a:RelatedPartyName", ns).InnerText);
        Assert.Equal("EUR", ((XmlElement)doc.SelectSingleNode("//a:RelatedPartyTuple/a:RelatedPartyAmount", ns)).GetAttribute("unitRef"));
        // The footnote's locator points at the Cash fact through a fragment of its id.
        Assert.Equal("#" + cash.GetAttribute("id"), ((XmlElement)doc.SelectSingleNode("//link:loc", ns)).GetAttribute("href", "http://www.w3.org/1999/xlink"));
        Assert.Equal("Held in two banks", doc.SelectSingleNode("//link:footnote", ns).InnerText);
    }

    [Fact]
    public void ReportFormRunsProcessToADocumentAndOffersToSaveIt()
    {
        var dm = InstanceProject();
        var workspace = Open(dm);
        // Contexts are brought up to date before the report form is built from the workspace.
        workspace.DataManager.UpdateAllContexts();
        var form = new XmlReportForm(workspace);
        forms.Add(form);
        form.Show();
        Assert.True(form.Width > 500);
        int dialogs = 0;
        // Every 50 ms the timer closes and counts any open form that is neither the report form
        // nor a tracked one, so dialogs raised while processing do not block the test.
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f != form && !forms.Contains(f)).ToList())
            {
                dialogs++;
                dialog.Close();
            }
        };
        timer.Start();
        // Clicks Process, then pumps messages until Save becomes enabled or 30 seconds pass.
        Action process = () =>
        {
            Field<Button>(form, "btnProcess").PerformClick();
            var watch = System.Diagnostics.Stopwatch.StartNew();
            while (!Field<Button>(form, "btnSave").Enabled && watch.ElapsedMilliseconds < 30000)
            {
                Application.DoEvents();
            }
        };
        process();
        // One dialog per run. The successful run leaves a document that holds a footnote, along
        // with the completion text.
        Assert.Equal(1, dialogs);
        Assert.NotNull(Field<XmlDocument>(form, "_xmlDoc").SelectSingleNode("//*[local-name()='footnote']"));
        Assert.Contains("The instance is complete", Field<TextBox>(form, "_textboxProcess").Text);

        // Without a rounding the run fails: the message line shows it in red and there is no document.
        dm.SetDataValueToAtomicDataItem(Project.Item(dm, "Rounding"), Project.Node("Rounding"), null);
        process();
        // The failed run raised the second dialog and left no document.
        Assert.Equal(2, dialogs);
        Assert.Null(Field<XmlDocument>(form, "_xmlDoc"));
        Assert.StartsWith(Res.L, Field<Label>(form, "_lbMessage").Text);
        Assert.Equal(System.Drawing.Color.Red, Field<Label>(form, "_lbMessage").ForeColor);

        // Cancel leaves Process off until the worker has stopped.
        Field<Button>(form, "btnProcess").PerformClick();
        Field<Button>(form, "btnCancel").PerformClick();
        // Process is disabled as soon as Cancel is clicked. The loop below has no time limit and
        // ends only when the stopped worker enables Process again.
        Assert.False(Field<Button>(form, "btnProcess").Enabled);
        while (!Field<Button>(form, "btnProcess").Enabled)
        {
            Application.DoEvents();
        }
        timer.Dispose();
    }

    [Fact]
    public void ReportingCurrencyShowsItsLabelOpensOnItAndStoresTheChosenCode()
    {
        var dm = Project.New();
        // The code is set before the workspace opens, so the grid first shows it as the code
        // followed by its label.
        dm.SetDataValueToAtomicDataItem(Project.Item(dm, "DC_CA_Currency"), Project.Node("DC_CA_Currency"), "EUR");
        var workspace = Open(dm);
        workspace.SelectElr("http://apex.example/role/GeneralInformation");
        var grid = Grid(workspace);
        var row = grid.Rows.Cast<DataGridViewRow>().Single(r => ((FactCollection)r.Tag).GetNode().Name == "DC_CA_Currency");
        Assert.Equal("EUR - Euro", row.Cells[2].FormattedValue);
        // Making the cell current starts editing in a ComboBox that opens on the stored code's
        // entry.
        grid.CurrentCell = row.Cells[2];
        var combo = (ComboBox)grid.EditingControl;
        Assert.Equal("EUR - Euro", combo.Text);
        combo.SelectedIndex = combo.FindStringExact("GBP - Pound sterling");
        // Moving to the row above commits the edit, and only the code part of the chosen entry is
        // stored.
        grid.CurrentCell = grid[2, row.Index - 1];
        Assert.Equal("GBP", Project.Item(dm, "DC_CA_Currency").Value.GetAsString());
    }
}
