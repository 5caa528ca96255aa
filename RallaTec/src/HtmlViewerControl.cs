using System.Windows.Forms;

/// <summary>
/// Edits the HTML of a footnote as text.
/// </summary>
public class HtmlViewerControl : UserControl
{
    private readonly TextBox editor = new TextBox();

    public HtmlViewerControl()
    {
        editor.Multiline = true;
        editor.AcceptsReturn = true;
        editor.ScrollBars = ScrollBars.Vertical;
        editor.Dock = DockStyle.Fill;
        Controls.Add(editor);
    }

    public string HTML
    {
        get { return editor.Text; }
        set { editor.Text = value; }
    }
}
