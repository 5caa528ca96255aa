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

    protected override void OnCurrentCellChanged(System.EventArgs e)
    {
        base.OnCurrentCellChanged(e);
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
