using System;
using System.Windows.Forms;


internal sealed class CalendarEditingControl : NullableDateTimePicker, IDataGridViewEditingControl
{
    private DataGridView _dataGridView;
    private bool _valueChanged;
    private int _rowIndex;

    public CalendarEditingControl()
    {
    }

    #region DataGridViewCell Support

    public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
    {
        this.Font = dataGridViewCellStyle.Font;
        this.CalendarForeColor = dataGridViewCellStyle.ForeColor;
        this.CalendarMonthBackground = dataGridViewCellStyle.BackColor;
    }

    public int EditingControlRowIndex
    {
        get { return _rowIndex; }
        set { _rowIndex = value; }
    }

    public DateTime? GetNullableValue()
    {
        // MinValue is read as "no date", so a real date of DateTime.MinValue cannot be stored and
        // comes back as null.
        if (this.GetValue() != DateTime.MinValue)
        {
            return this.GetValue();
        }
        else
        {
            return null;
        }
    }

    public void SetNullableValue(DateTime? value)
    {
        if (value == null)
        {
            SetValue(DateTime.MinValue);
        }
        else
        {
            // The value will be a DateTime object if the user enters an actual date
            SetValue(value.Value);
        }
    }

    public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
    {
        // Let the DateTimePicker/CalendarControl  handle the keys listed
        Keys _keysToCheck = keyData & Keys.KeyCode;

        // Only Delete and Backspace are kept from the grid, so they clear the date; every other
        // key, arrows included, goes to the grid.
        if (_keysToCheck == Keys.Back || _keysToCheck == Keys.Delete)
        {
            return true;
        }

        return false;
    }

    public void PrepareEditingControlForEdit(bool selectAll)
    {
    }

    public bool RepositionEditingControlOnValueChange {
        get { return false; }
    }

    public DataGridView EditingControlDataGridView
    {
        get { return _dataGridView; }
        set { _dataGridView = value; }
    }

    public bool EditingControlValueChanged
    {
        get { return _valueChanged; }
        set { _valueChanged = value; }
    }

    public Cursor EditingPanelCursor {
        get { return base.Cursor; }
    }

    /// <summary>
    /// Event overrides are required for value changed to update the DataGridView correctly.
    /// The value is then read by the CalendarDataGridViewCell class in order to persist the changes
    /// </summary>
    protected override void RaiseValueChanged(EventArgs eventargs)
    {
        // Notify the DataGridView that the contents of the cell have changed.

        if (this.EditingControlDataGridView != null) {
            // Set only when attached to a grid; changes made before then, such as the
            // constructor's blank value, do not mark a cell dirty.
            this._valueChanged = true;
            // Without this the grid does not see an edit and does not commit the new value.
            this.EditingControlDataGridView.NotifyCurrentCellDirty(true);
        }
        base.RaiseValueChanged(eventargs);
    }

    public object EditingControlFormattedValue
    {
        get
        {
            if (this.GetNullableValue() == null)
            {
                return string.Empty;
            }
            else
            {
                // Long date text is what the grid stores as the formatted value, and it must parse
                // back through the setter below.
                return this.GetNullableValue().Value.ToLongDateString();
            }
        }
        set
        {
            if (value is String)
            {
                // The value could be a string if typed in from the text box
                if (string.IsNullOrEmpty((string)value))
                {
                    this.SetNullableValue(null);
                }
                else
                {
                    // Uses the current culture; text that does not parse as a date makes this
                    // throw instead of clearing the value.
                    this.SetNullableValue(DateTime.Parse((string)value));
                }
            }
            else if ((value) is DateTime?)
            {
                // A boxed DateTime? is a plain DateTime or null, and null is not matched here, so
                // null sets nothing.
                SetNullableValue((DateTime?)value);
            }
        }
    }

    public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
    {
        return this.EditingControlFormattedValue;
    }

    #endregion

}
