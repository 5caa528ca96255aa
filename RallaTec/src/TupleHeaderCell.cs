/*
 * Draws a column header cell that uses the owning ApexTupleColumn's header style and optional
 * icon, and raises its own click event only for clicks that land on that icon. Paint computes
 * IconBounds and keeps it in the public field, and OnMouseClick tests the cursor against that
 * stored rectangle, so the hit test depends on an earlier paint. AddClickHandler and
 * RemoveClickHandler update the shared delegate field without locks, and RaiseCellMouseClick
 * invokes whatever handlers are attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using RallaTec.Core.Controls;

public sealed class TupleHeaderCell : DataGridViewColumnHeaderCell
{
    /// <summary>
    /// Icon area in grid client coordinates, last set by Paint.
    /// </summary>
    public Rectangle IconBounds;

    private EventHandler<DataGridViewCellMouseEventArgs> clickHandler;

    public TupleHeaderCell()
    {
    }

    public void AddClickHandler(EventHandler<DataGridViewCellMouseEventArgs> value)
    {
        EventHandler<DataGridViewCellMouseEventArgs> eventHandler = this.clickHandler;
        EventHandler<DataGridViewCellMouseEventArgs> eventHandler2;
        // Retries if another thread replaced the field between the read and the swap, so no
        // concurrent addition is lost.
        do
        {
            eventHandler2 = eventHandler;
            EventHandler<DataGridViewCellMouseEventArgs> value2 = (EventHandler<DataGridViewCellMouseEventArgs>)Delegate.Combine(eventHandler2, value);
            eventHandler = System.Threading.Interlocked.CompareExchange(ref this.clickHandler, value2, eventHandler2);
        }
        while (eventHandler != eventHandler2);
    }

    public void RemoveClickHandler(EventHandler<DataGridViewCellMouseEventArgs> value)
    {
        EventHandler<DataGridViewCellMouseEventArgs> eventHandler = this.clickHandler;
        EventHandler<DataGridViewCellMouseEventArgs> eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler<DataGridViewCellMouseEventArgs> value2 = (EventHandler<DataGridViewCellMouseEventArgs>)Delegate.Remove(eventHandler2, value);
            eventHandler = System.Threading.Interlocked.CompareExchange(ref this.clickHandler, value2, eventHandler2);
        }
        while (eventHandler != eventHandler2);
    }

    protected void RaiseCellMouseClick(DataGridViewCellMouseEventArgs e)
    {
        // Reading into a local keeps a concurrent removal from nulling the delegate between the
        // check and the call.
        EventHandler<DataGridViewCellMouseEventArgs> eventHandler = this.clickHandler;
        if (eventHandler != null)
        {
            eventHandler(this, e);
        }
    }

    protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
    {
        var owningTupleColumn = this.OwningColumn as ApexTupleColumn;
        cellStyle = owningTupleColumn.GetHeaderCellStyle();
        int HEADER_MARGIN_IMG_WIDTH = 18;
        int HEADER_MARGIN_IMG_HEIGHT = 18;
        // The box is 18x18 but shrinks to a square of the cell height; a 14-pixel cell gives
        // 14x14.
        if (HEADER_MARGIN_IMG_HEIGHT > cellBounds.Height)
        {
            HEADER_MARGIN_IMG_HEIGHT = cellBounds.Height;
            HEADER_MARGIN_IMG_WIDTH = HEADER_MARGIN_IMG_HEIGHT;
        }
        int HEADER_MARGIN_LEFT = 1 + 1;
        // Centers the box vertically: a 22-pixel cell gives (22-18)/2 = 2.
        int WREGION_PROP_SELECTION_MARGIN_TOP = (cellBounds.Height - HEADER_MARGIN_IMG_HEIGHT) / 2;
        IconBounds = new Rectangle(cellBounds.Location.X + HEADER_MARGIN_LEFT, cellBounds.Location.Y + WREGION_PROP_SELECTION_MARGIN_TOP, HEADER_MARGIN_IMG_WIDTH, HEADER_MARGIN_IMG_HEIGHT);

        base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);

        var icon = owningTupleColumn.HeaderIcon();
        if (icon != null)
        {
            // Centers the icon in the box: a 16-pixel icon in an 18-pixel box is offset by 1.
            graphics.DrawIcon(icon, IconBounds.X + (HEADER_MARGIN_IMG_WIDTH - icon.Width) / 2, IconBounds.Y + (HEADER_MARGIN_IMG_HEIGHT - icon.Height) / 2);
        }
    }

    protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
    {
        base.OnMouseClick(e);
        var tupleColumn = this.OwningColumn as ApexTupleColumn;
        if (tupleColumn.HeaderIcon() == null)
        {
            return;
        }
        // Uses the live cursor position converted against screen coordinates, not the event's
        // cell-relative location.
        if (DataGridView.RectangleToScreen(IconBounds).Contains(Cursor.Position))
        {
            RaiseCellMouseClick(e);
        }
    }
}
