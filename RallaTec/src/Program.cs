using System;
using System.Linq;
using System.Windows.Forms;

public static class Program
{
    /// <summary>Starts the program; the one argument it takes is a saved project to open.</summary>
    [STAThread]
    public static void Main(string[] args)
    {
        Application.EnableVisualStyles();
        Application.Run(new MainForm(args.FirstOrDefault()));
    }
}
