/*
 * Provides a resizable window for editing a long text value: callers set DataElementFullText, show
 * the form as a dialog and read the property back after an OK result, since the property passes
 * straight through to the text box.
 */
using System.Windows.Forms;

/// <summary>Edits the full text of a text block.</summary>
public class ValueEditorDialog : Form
{
    private readonly TextBox text = new TextBox();

    public ValueEditorDialog()
    {
        Text = Application.ProductName;
        Width = 600;
        Height = 400;
        StartPosition = FormStartPosition.CenterParent;
        text.Multiline = true;
        text.AcceptsReturn = true;
        text.ScrollBars = ScrollBars.Both;
        text.Dock = DockStyle.Fill;
        Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
        Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
        Panel buttons = new Panel { Height = 30, Dock = DockStyle.Bottom };
        buttons.Controls.Add(ok);
        buttons.Controls.Add(cancel);
        // Added before the bottom panel so that docking places the panel first and the filling
        // text box takes only the space left over.
        Controls.Add(text);
        Controls.Add(buttons);
        AcceptButton = ok;
        CancelButton = cancel;
    }

    public string DataElementFullText
    {
        get { return text.Text; }
        set { text.Text = value; }
    }
}
