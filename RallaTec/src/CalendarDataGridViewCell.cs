using System;
using System.Windows.Forms;

public sealed class CalendarDataGridViewCell : BaseCalendarCell
{
    private string _toolTipMsg = "Click the calendar icon, or press key combination" + Environment.NewLine + "CTRL + ;(SemiColonKey) to launch a calendar dialog";

    public CalendarDataGridViewCell()
    {
        base.ToolTipText = this._toolTipMsg;
    }

    public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
    {
        base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
        // The grid has already created the editing control of the type given by EditType, so this
        // cast expects a CalendarEditingControl.
        CalendarEditingControl ctl = this.DataGridView.EditingControl as CalendarEditingControl;
        // A null cell value reaches the editor as a blank picker instead of falling back to
        // today's date.
        // Mono edits the cell in a text box, not in this control, so the control may be absent.
        if (ctl != null) ctl.SetNullableValue((DateTime?)Value);
    }

    public override void DetachEditingControl()
    {
        base.DetachEditingControl();
    }

    public override Type EditType
    {
        get { return typeof(CalendarEditingControl); }
    }

    public override Type ValueType
    {
        // Nullable so an empty cell can hold null instead of a date.
        get { return typeof(Nullable<DateTime>); }
    }

    public override Object DefaultNewRowValue
    {
        // New rows start blank rather than with the current date.
        get { return null; }
    }
}
