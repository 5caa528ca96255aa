/*
 * A row header cell that draws a delete icon and raises DeleteIconClicked when a click lands on
 * it. Paint records where the icon was drawn in imageRect. OnMouseClick converts that rectangle to
 * screen coordinates and tests the current cursor against it, so the icon can only be hit after
 * the cell has been painted at least once.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace RallaTec.Core.Controls
{
    public class ApexTupleRowHeaderCell : DataGridViewRowHeaderCell
    {
        Icon deleteIcon;

        Rectangle imageRect;

        #region Events
        public event EventHandler<DataGridViewCellMouseEventArgs> DeleteIconClicked;

        protected virtual void OnDeleteIconClicked(DataGridViewCellMouseEventArgs e)
        {
            // Copying the delegate first means a handler removed between the check and the call
            // cannot cause a null invocation.
            var handler = DeleteIconClicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion

        public ApexTupleRowHeaderCell()
            : base()
        {
            deleteIcon = IconConverter.GetIcon(Icons.Delete);
            this.ToolTipText = "Remove Tuple Node";
        }

        #region Override
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);


            if (deleteIcon == null)
            {
                return;
            }
            else
            {
                // The icon's left edge sits at the horizontal middle and the icon is centred
                // vertically. For bounds X=0, Width=40, Height=22 and a 16x16 icon, the rectangle
                // starts at (20, 3).
                int x = cellBounds.X + cellBounds.Width / 2;
                int y = cellBounds.Y + (cellBounds.Height - deleteIcon.Height) / 2;
                imageRect = new Rectangle(x, y, deleteIcon.Width, deleteIcon.Height);
                graphics.DrawIcon(deleteIcon, imageRect);
            }

        }

        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnMouseClick(e);
            // Uses Cursor.Position, not the event's location. An unpainted cell has an empty
            // imageRect, which contains no point.
            if (this.DataGridView.RectangleToScreen(imageRect).Contains(Cursor.Position))
            {
                OnDeleteIconClicked(e);
            }
        }

        #endregion
    }
}
