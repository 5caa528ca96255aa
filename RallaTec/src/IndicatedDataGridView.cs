using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Globalization;
using System.Windows.Forms;

/// <summary>
/// The grid of a statement or tuple: it knows its workspace, tells it when the current cell
/// changes, and can number its rows.
/// </summary>
public class IndicatedDataGridView : DataGridView
{
    private bool showRowNumbers;
    private bool suppressCellEnter;

    public IndicatedDataGridView(ElrWorkspace workspace)
    {
        Workspace = workspace;
        Application.Idle += ApplicationIdle;
    }

    protected override void Dispose(bool disposing)
    {
        Application.Idle -= ApplicationIdle;
        base.Dispose(disposing);
    }

    private void ApplicationIdle(object sender, System.EventArgs e)
    {
        RepairCurrentCell();
    }

    /// <summary>
    /// A new row's cells are replaced right after it is added, so no cell is entered, and so
    /// edited, while rows are added or the current cell is repaired.
    /// </summary>
    protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e)
    {
        suppressCellEnter = true;
        try
        {
            base.OnRowsAdded(e);
        }
        finally
        {
            suppressCellEnter = false;
        }
    }

    protected override void OnCellEnter(DataGridViewCellEventArgs e)
    {
        if (!suppressCellEnter)
        {
            base.OnCellEnter(e);
        }
    }

    protected override void OnGotFocus(System.EventArgs e)
    {
        RepairCurrentCell();
        base.OnGotFocus(e);
    }

    protected override void OnLostFocus(System.EventArgs e)
    {
        RepairCurrentCell();
        base.OnLostFocus(e);
    }

    /// <summary>
    /// Mono keeps a replaced current cell as the current one, which makes focus changes and row
    /// removal fail; the cell now in its place is made current, and the selected rows stay.
    /// </summary>
    public void RepairCurrentCell()
    {
        DataGridViewCell cell = CurrentCell;
        if (cell != null && cell != base.CurrentCell)
        {
            List<DataGridViewRow> selected = SelectedRows.Cast<DataGridViewRow>().ToList();
            suppressCellEnter = true;
            try
            {
                base.CurrentCell = null;
                base.CurrentCell = cell;
            }
            finally
            {
                suppressCellEnter = false;
            }
            selected.ForEach(r => r.Selected = true);
        }
    }

    public ElrWorkspace Workspace { get; private set; }

    public void ShowRowNumbers(bool show)
    {
        showRowNumbers = show;
        Invalidate();
    }

    /// <summary>
    /// The current cell: when Mono still holds a replaced cell, the cell now at the place last
    /// made current.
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
