using System;
using System.Windows.Forms;

/// <summary>
/// This class replaces the winform DateTimePicker with additional, more flexible functionality.
/// For example, it allows null values on the calendar and does not automatically select
/// the last valid date.        
/// </summary>
public class NullableDateTimePicker : DateTimePicker
{
    DateTimePickerFormat _saveFormat = DateTimePickerFormat.Long;
    string _saveCustom;
    private EventHandler<EventArgs> _ValueChangedExtra;
    bool _hasNoDate;

    public NullableDateTimePicker()
    {
        this.Format = _saveFormat;
        this.CustomFormat = _saveCustom;
        // DateTime.MinValue is the "no date" marker throughout this class, so a new picker starts
        // blank.
        SetValue(DateTime.MinValue);            
    }

    /// <summary>
    /// Returns DateTime.MinValue when no date is selected, otherwise the selected date.
    /// </summary>
    public DateTime GetValue()
    {
        // While blank, the picker's own Value still holds its last date, so it must not be
        // returned.
        if (this._hasNoDate)
            return DateTime.MinValue;
        else
            return this.Value;
    }

    public void SetValue(DateTime value)
    {
        // Use the "Format.Custom" control to mimic a dateTimePicker with no dates selected.
        if (value == DateTime.MinValue)
        {
            // Only toggle the FORMAT if we didn't already have "No dates" selected
            if (!this._hasNoDate)
            {
                // The real format is saved only on the first switch to blank; saving again would
                // store the blank " " custom format and lose it.
                this._saveFormat = this.Format;
                this._saveCustom = this.CustomFormat;
                this._hasNoDate = true;
            }
            this.Format = DateTimePickerFormat.Custom;
            // A single space as the custom format makes the picker draw no text, which is how "no
            // date" is shown.
            this.CustomFormat = " ";
        }
        else
        {
            // Bring back the normal formatting if we EVER had selected a date before
            if (this._hasNoDate == true)
            {
                this.Format = _saveFormat;
                this.CustomFormat = _saveCustom;
                this._hasNoDate = false;
            }
            // Formatting is restored before the date is set so the new date shows in the saved
            // format. A changed Value raises the event itself through OnValueChanged.
            if (this.Value != value)
            {
                this.Value = value;
                return;
            }
        }
        // Raised even when Value did not change, so listeners also hear about clearing to blank.
        RaiseValueChanged(new EventArgs());
    }

    public void AddValueChanged(EventHandler<EventArgs> value)
    {
        _ValueChangedExtra += value;
    }

    public void RemoveValueChanged(EventHandler<EventArgs> value)
    {
        _ValueChangedExtra -= value;
    }

    protected override void OnValueChanged(EventArgs eventargs)
    {            
        // Base OnValueChanged is not called, so the standard ValueChanged event never fires; only
        // AddValueChanged handlers are told.
        RaiseValueChanged(eventargs);
    }
    protected virtual void RaiseValueChanged(EventArgs eventargs)
    {
        // Copied to a local so a handler removed on another thread between the check and the call
        // does not cause a null call.
        EventHandler<EventArgs> handler = _ValueChangedExtra;
        if (handler != null)
        {
            handler(this, eventargs);
        }
    }

    /// <summary>
    /// Protects from hitting the dropdown button
    /// </summary>
    /// <param name="e"></param>
    protected override void OnCloseUp(EventArgs e)
    {
        // This prevents the bug where you clear the date field but the format is still on 
        // the "Custom <space>" format that we don't want. We will check disallow you 
        // clearing the control if the user dropped the menu down and didn't press a date.
        if (MouseButtons == MouseButtons.None && this._hasNoDate == true)
        {
            // With no mouse button down, the dropdown closed by keyboard or by clicking away, and
            // the picker leaves the blank state and shows its date.
            this.Format = _saveFormat;
            this.CustomFormat = _saveCustom;
            this._hasNoDate = false;
        }
        base.OnCloseUp(e);
    }

    /// <summary>
    /// Handles the Delete and Back keys to clear the editor
    /// </summary>
    /// <param name="e"></param>
    protected override void OnKeyDown(KeyEventArgs e)
    {
        // Base handling runs first, so the Delete or Backspace always ends as a blank date.
        base.OnKeyDown(e);
        if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
        {
            this.SetValue(DateTime.MinValue);
        }
    }
}
