/*
 * Image cell that, after the normal image painting, draws the small information icon in its
 * top-right corner whenever its Tag holds a non-empty string.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

public sealed class TaggedImageCell : DataGridViewImageCell
{
    //Painting event to overlay an Information icon in the corner of a cell that has tooltip text
    protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds,
                                 int rowIndex, DataGridViewElementStates currentState,
                                 object originalValue, object formattedValue, string cellStyle,
                                 DataGridViewCellStyle cellStyles, DataGridViewAdvancedBorderStyle advancedBorder,
                                 DataGridViewPaintParts paintParts)
    {
        base.Paint(graphics, clipBounds, cellBounds, rowIndex, currentState,
                originalValue, formattedValue, cellStyle,
                cellStyles, advancedBorder, paintParts);
        // A Tag that is null, empty or not a string draws no icon; the icon's right edge lines up
        // with the cell's right edge and its top with the cell's top.
        string titleText = this.Tag as string;
        if (!String.IsNullOrEmpty(titleText))
        {
            graphics.DrawImage(Icons.SmallInfo, cellBounds.Right - Icons.SmallInfo.Width, cellBounds.Top);
        }
    }
}
