using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalvono.MAX.AXE.XBRLParser;
using RallaTec.Core.Data;

/// <summary>
/// One statement on screen: a grid row for each node of its presentation tree, shown in the
/// classifier's editor panel, with a tab for each tuple being edited.
/// </summary>
public class ReportView
{
    private const int CompareMode = 2;
    private readonly ElrWorkspace workspace;
    private readonly Node roleNode;
    private readonly List<object> items = new List<object>();
    private readonly ElementGridPanel panel;
    private TabControl roleTabControl;

    public IndicatedDataGridView taxonomyElementsGridView;

    public ReportView(ElrWorkspace workspace, Node roleNode)
    {
        this.workspace = workspace;
        this.roleNode = roleNode;
        // The nodes below a tuple are its rows' columns, edited in the tuple's own tab.
        items.AddRange(new NodeWalker(roleNode).AsSequence().Skip(1)
            .Where(n => !Ancestors(n).Any(a => a.IsTuple))
            .Select(n => new FactCollection(this, n)));
        panel = new ElementGridPanel(this);
        panel.BuildView();
    }

    private static IEnumerable<Node> Ancestors(Node node)
    {
        for (Node parent = node.Parent; parent != null; parent = parent.Parent)
        {
            yield return parent;
        }
    }

    public ElrWorkspace GetReport()
    {
        return workspace;
    }

    public List<object> GetItems()
    {
        return items;
    }

    public Node GetRoleNode()
    {
        return roleNode;
    }

    /// <summary>2 when the statement has a prior-year column.</summary>
    public int GetMode()
    {
        return workspace.GetReportService().GetNodeInstanceKind(roleNode, workspace.DataManager);
    }

    /// <summary>Shows the statement's tabs in the editor panel, in place of the ones shown before.</summary>
    public void SetRoleTabControl(TabControl tabControl)
    {
        Control host = workspace.GetClassifier().GetEditorLeftPanel();
        if (roleTabControl != null)
        {
            host.Controls.Remove(roleTabControl);
            roleTabControl.Dispose();
        }
        roleTabControl = tabControl;
        if (roleTabControl != null)
        {
            roleTabControl.Visible = true;
            host.Controls.Add(roleTabControl);
        }
    }

    public void Release()
    {
        panel.ReleaseView();
    }

    /// <summary>Selects the row of the element and makes it current.</summary>
    public bool SelectElement(string elementName)
    {
        int row = items.Cast<FactCollection>().ToList().FindIndex(f => f.GetNode().Name == elementName);
        if (row < 0)
        {
            return false;
        }
        taxonomyElementsGridView.CurrentCell = taxonomyElementsGridView[1, row];
        return true;
    }

    /// <summary>Writes a fact's new value into its cell, without writing it back.</summary>
    public void RefreshFact(FactCollection row, AtomicDataItem item)
    {
        int rowIndex = items.IndexOf(row);
        int columnIndex = item == row.CurrentItem ? 2 : 3;
        if (taxonomyElementsGridView == null || rowIndex < 0 || columnIndex >= taxonomyElementsGridView.ColumnCount
            || taxonomyElementsGridView[columnIndex, rowIndex].Tag != item)
        {
            return;
        }
        panel.DetachCellValueChanged();
        panel.RefreshCellValue(item, rowIndex, columnIndex);
        panel.AttachCellValueChanged();
    }

    /// <summary>Opens a tab with the tuple's rows; a tuple without rows gets a new row table.</summary>
    public void EditTuple(TupleIndicatorDataItem indicator, Node node, bool isRequiredItem)
    {
        DataManager dm = workspace.DataManager;
        string table = indicator.Value.GetAsString();
        if (!dm.tupleDataTable.ContainsKey(table))
        {
            table = dm.BuildNewTupleData(indicator, node, isRequiredItem);
        }
        TupleEditorControl editor = new TupleEditorControl(this, node.Label, roleTabControl, true);
        editor.Load(node, table, dm.GetTupleTemplate(node, indicator.ContextId == CodeTables.CONTEXTID_LASTYEAR_DURATION));
    }

    /// <summary>The tuple's link cells show its row count again.</summary>
    public void ClosingTupleControl(string key)
    {
        TupleIndicatorDataItem indicator = items.Cast<FactCollection>().SelectMany(f => f.Facts)
            .Concat(workspace.DataManager.tupleDataTable.Values.SelectMany(rows => rows).SelectMany(r => r.AtomicDataItems))
            .OfType<TupleIndicatorDataItem>().FirstOrDefault(i => i.Value.GetAsString() == key);
        if (indicator != null)
        {
            indicator.RefreshDisplay();
        }
    }
}
