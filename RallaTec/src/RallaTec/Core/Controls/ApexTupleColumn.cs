/*
 * A DataGridView column for tuples that uses text box cells and a TupleHeaderCell header. It keeps
 * a header image and a TupleDescriptor for the code that draws or fills the column. The image is
 * the stored source: the icon is derived from it on demand and cached until the image changes. The
 * header style is built once from the header cell's own style and reused after that.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace RallaTec.Core.Controls
{
    [Serializable]
    public class ApexTupleColumn : DataGridViewColumn
    {
        #region 字段
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataGridViewCellStyle headerCellStyle;

        private Icon headerIcon;

        private Image headerImage;

        private TupleDescriptor tupleDescriptor;
        #endregion

        #region 构造函数
        public ApexTupleColumn()
            : base()
        {
            this.CellTemplate = new DataGridViewTextBoxCell();
            this.HeaderCell = new TupleHeaderCell();
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// Converts lazily: the icon is made on the first call after an image is set and reused
        /// until SetHeaderImage clears it. With no image set, it returns null.
        /// </summary>
        public Icon HeaderIcon()
        {
            if (headerImage != null && headerIcon == null)
            {
                headerIcon = IconConverter.GetIcon(headerImage);
            }

            return headerIcon;
        }
        public Image HeaderImage()
        {
            return headerImage;
        }
        public void SetHeaderImage(Image value)
        {
            headerImage = value;
            // Clears the cached icon so HeaderIcon rebuilds it from the new image, then repaints
            // the grid if the column is already attached to one.
            headerIcon = null;
            if (this.DataGridView != null)
            {
                this.DataGridView.Invalidate();
            }
        }
        public TupleDescriptor GetTupleDescriptor()
        {
            return tupleDescriptor;
        }
        public void SetTupleDescriptor(TupleDescriptor value)
        {
            this.tupleDescriptor = value;
        }
        public DataGridViewCellStyle GetHeaderCellStyle()
        {
            if (this.headerCellStyle != null)
            {
                return this.headerCellStyle;
            }
            else
            {
                // Takes the header cell's style object itself, so the padding and alignment set
                // below also change that cell's style.
                this.headerCellStyle = this.HeaderCell.Style;
                // A new Padding is all zeros, so only the left side gets 20 pixels.
                System.Windows.Forms.Padding padding = new Padding();
                padding.Left += 20;
                this.headerCellStyle.Padding = padding;
                this.headerCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                return this.headerCellStyle;
            }

        }


        #endregion
    }
}
