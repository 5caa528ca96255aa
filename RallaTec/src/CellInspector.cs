using System.Linq;
using System.Windows.Forms;
using RallaTec.Core.Data;

/// <summary>Looks at what a grid cell's fact carries.</summary>
public static class CellInspector
{
    /// <summary>True when the cell's fact is linked to a footnote.</summary>
    public static bool HasComments(DataGridViewCell cell)
    {
        IndicatedDataGridView grid = cell.DataGridView as IndicatedDataGridView;
        AtomicDataItem item = cell.Tag as AtomicDataItem;
        return grid != null && item != null && grid.Workspace.DataManager.GetAllFootnotesForADI(item).Any();
    }
}
