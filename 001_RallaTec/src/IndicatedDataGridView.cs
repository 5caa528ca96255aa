using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

/// <summary>
/// The grid of a statement or tuple: it knows its workspace, tells it when the current cell
/// changes, and can number its rows.
/// </summary>
public class IndicatedDataGridView : DataGridView
{
    private bool showRowNumbers;

    public IndicatedDataGridView(ElrWorkspace workspace)
    {
        Workspace = workspace;
    }

    public ElrWorkspace Workspace { get; private set; }

    public void ShowRowNumbers(bool show)
    {
        showRowNumbers = show;
        Invalidate();
    }

    /// <summary>
    /// The current cell. When the cell at the current place is replaced, Mono keeps handing out
    /// the old cell, with a wrong place; the cell now at the place last made current is given.
    /// </summary>
    public new DataGridViewCell CurrentCell
    {
        get
        {
            DataGridViewCell cell = base.CurrentCell;
            if (cell != null && !IsInGrid(cell) && currentRow < RowCount && currentColumn < ColumnCount)
            {
                return this[currentColumn, currentRow];
            }
            return cell;
        }
        set { base.CurrentCell = value; }
    }

    private int currentRow;
    private int currentColumn;

    private bool IsInGrid(DataGridViewCell cell)
    {
        return cell.RowIndex >= 0 && cell.RowIndex < RowCount && cell.ColumnIndex >= 0 && cell.ColumnIndex < ColumnCount
            && this[cell.ColumnIndex, cell.RowIndex] == cell;
    }

    protected override void OnCurrentCellChanged(System.EventArgs e)
    {
        base.OnCurrentCellChanged(e);
        if (base.CurrentCell != null && IsInGrid(base.CurrentCell))
        {
            currentRow = base.CurrentCell.RowIndex;
            currentColumn = base.CurrentCell.ColumnIndex;
        }
        Workspace.CurrentCellChanged(CurrentCell);
    }

    protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e)
    {
        base.OnRowPostPaint(e);
        if (showRowNumbers)
        {
            string number = (e.RowIndex + 1).ToString(CultureInfo.CurrentCulture);
            TextRenderer.DrawText(e.Graphics, number, Font, new Rectangle(e.RowBounds.Left, e.RowBounds.Top, RowHeadersWidth, e.RowBounds.Height),
                RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }
    }
}

/// <summary>A tab page for a statement or a tuple.</summary>
public class EmptyTabPage : TabPage
{
}
