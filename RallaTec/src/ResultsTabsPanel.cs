using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalvono.MAX.AXE.XBRLParser;
using RallaTec;
using RallaTec.Core.Data;

/// <summary>
/// The results pane under the statement: the calculation behind the selected fact.
/// </summary>
public class ResultsTabsPanel : UserControl
{
    private readonly ElrClassifierView view;
    private readonly NodeDetailViewer viewer;

    public ResultsTabsPanel(ElrClassifierView view)
    {
        this.view = view;
        viewer = new NodeDetailViewer(this);
        viewer.Dock = DockStyle.Fill;
        Controls.Add(viewer);
    }

    /// <summary>
    /// Shows the fact's calculation: the element's calculation node where it has one, else the
    /// fact alone.
    /// </summary>
    public void ShowDetails(AtomicDataItem item, Node node, ElrWorkspace workspace, DataManager dm, ApexTaxonomy taxonomy)
    {
        item = item ?? dm.GetDataItemForPresentationNode(node, false);
        if (item == null)
        {
            return;
        }
        List<Node> calculationNodes;
        Node calculationNode = taxonomy.ElementNameToCalculationNodes.TryGetValue(node.Name, out calculationNodes)
            ? calculationNodes.OrderByDescending(n => n.HasChildren).First() : node;
        view.ShowEditorPanel();
        viewer.ShowNode(item, calculationNode, dm, taxonomy, workspace);
    }
}
