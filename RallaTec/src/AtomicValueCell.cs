/*
 * Shows a short plain-text preview of a data item's value in a grid button cell, and opens a modal
 * text editor when the cell is clicked or Enter is pressed. The item is read from the Tag of the
 * grid cell at this cell's column and row. The editor starts with the item's display value, and
 * pressing OK writes the edited text into the cell's Value. Painting adds a comment marker
 * whenever the inspector reports comments on the cell.
 */
using System;
using System.Windows.Forms;
using RallaTec.Core.Data;
using System.Drawing;
using System.ComponentModel;


public sealed class AtomicValueCell : DataGridViewButtonCell
{
    public AtomicValueCell()
    {
        this.ToolTipText = Res.A;
        this.ValueType = typeof(string);
        // When the cell value is null, the TextBlock entry of the value-type table is what gets
        // written back to the data source.
        base.Style.DataSourceNullValue = CodeTables.McaValueTypes[CodeTables.McaValueTypeCode.TextBlock];
        base.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
    }


    protected override void Paint(System.Drawing.Graphics graphics, System.Drawing.Rectangle clipBounds, System.Drawing.Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
    {
        base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);

        if (CellInspector.HasComments(this))
        {
            // This is drawn after the base paint so the marker sits on top of the button, 5 pixels
            // in from the right edge.
            graphics.DrawImage(Icons.CommentIndicator, cellBounds.Right - 5, cellBounds.Top);
        }
    }

    protected override void OnKeyDown(KeyEventArgs e, int rowIndex)
    {
        if (e.KeyCode == System.Windows.Forms.Keys.Return)
        {
            LaunchTextEditor();
            // Setting Handled before the base call tells the base handler that Enter has already
            // been dealt with.
            e.Handled = true;
        }
        base.OnKeyDown(e, rowIndex);
    }

    protected override void OnClick(DataGridViewCellEventArgs e)
    {
        LaunchTextEditor();
        base.OnClick(e);
    }

    void LaunchTextEditor()
    {
        ValueEditorDialog form = new ValueEditorDialog();
        AtomicDataItem item = DataGridView[ColumnIndex, RowIndex].Tag as AtomicDataItem;


        form.DataElementFullText = item.Value.GetDisplayValue();
        DialogResult result = form.ShowDialog();
        if (result == DialogResult.OK)
        {
            string s = form.DataElementFullText;
            Value = s;
        }
        // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
        form.Dispose();
    }

    protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, System.ComponentModel.TypeConverter valueTypeConverter, System.ComponentModel.TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
    {
        // The incoming value is ignored, so the text shown always comes from the Tag item.
        return GetDisplayString(rowIndex);
    }

    string GetDisplayString(int rowIndex)
    {
        // The row index is the one the grid passes in, since a shared row's own index is -1.
        AtomicDataItem item = DataGridView[ColumnIndex, rowIndex].Tag as AtomicDataItem;
        if (item == null)
            throw new Exception(Res.B);
        string originalText = item.Value.IsNull() ? string.Empty : item.Value.GetAsString();
        string s = HtmlTextHelper.GetPlainText(originalText).Trim();
        string pre = string.Empty;
        bool skipNextNoneTextChar = false;
        // Runs of whitespace become one space, and the loop stops once 15 characters are kept; for
        // example, "a  b\n c" becomes "a b c".
        for (int i = 0; i < s.Length; i++)
        {
            if (pre.Length == 15)
                break;
            if (Char.IsWhiteSpace(s[i]))
            {
                if (!skipNextNoneTextChar)
                {
                    skipNextNoneTextChar = true;
                    pre += ' ';
                }
            }
            else
            {
                skipNextNoneTextChar = false;
                pre += s[i];

            }
        }


        // An empty preview gets its own text, and any other preview gets the suffix, even when it
        // is shorter than 15 characters.
        if (pre.Trim().Length == 0)
            return Res.C;
        pre += Res.D;
        return pre;
    }

    public override Type ValueType
    {
        get
        {
            return typeof(string);
        }
    }

    public override Type FormattedValueType
    {
        get
        {
            return typeof(string);
        }
    }
}
