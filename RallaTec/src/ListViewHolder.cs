using System.Windows.Forms;

/// <summary>The list a statement was picked in, and the statement.</summary>
public class ListViewHolder
{
    public ListView ListViewControl { get; set; }
    public string Caption { get; set; }
}
