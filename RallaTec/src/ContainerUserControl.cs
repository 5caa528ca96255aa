using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;


/// <summary>
/// An empty panel whose only setting is font-based scaling, so child controls placed in it resize
/// with the font.
/// </summary>
public sealed class ContainerUserControl : System.Windows.Forms.UserControl
{

    private System.ComponentModel.IContainer components;

    public ContainerUserControl()
        : base()
    {
        //This call is required by the Windows Form Designer.
        InitializeComponent();
    }

    //This overrides dispose so it can clean up the component list.
    protected override void Dispose(bool disposing)
    {
        // The components list is only disposed on an explicit Dispose, not from a finalizer,
        // because by then its members may already be collected.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    //NOTE: The following procedure is required by the Windows Form Designer.
    //It can be modified using the Windows Form Designer.  
    //Do not modify it using the code editor.
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.AutoScaleMode = AutoScaleMode.Font;
    }
}
