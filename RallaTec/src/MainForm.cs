/*
 * Builds the main window and loads the taxonomy on a background worker before any project is
 * shown. Until the worker completes, the upper panel holds only a label that shows the worker's
 * progress messages, and the lower tab pane stays collapsed. When the worker completes, the form
 * opens the given project file, or asks for settings for a new project. It then replaces the label
 * with the classifier view. The getters hand the split container, the upper panel and the tabs to
 * other code so that it can fill them.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using RallaTec;
using RallaTec.Core.Data;

/// <summary>
/// The main window: the classifier above, and below it a pane with the footnote and results tabs.
/// It loads the taxonomy, then opens the project file it was given or a new project.
/// </summary>
public class MainForm : Form
{
    private readonly SplitContainer editorSplit = new SplitContainer();
    private readonly TabControl tabControl = new TabControl();
    private readonly TabPage footnoteTab = new TabPage("Footnotes");
    private readonly TabPage editorTab = new TabPage("Results");
    private readonly Label progress = new Label();
    private readonly BackgroundWorker worker = new BackgroundWorker();
    private readonly ApexTaxonomy taxonomy;
    private readonly string projectFile;

    public MainForm(string projectFile)
    {
        this.projectFile = projectFile;
        Text = ProductName;
        Width = 1200;
        Height = 800;
        editorSplit.Dock = DockStyle.Fill;
        editorSplit.Orientation = Orientation.Horizontal;
        // The footnote and results pane starts hidden; the split container is exposed through
        // GetEditorSplitContainer.
        editorSplit.Panel2Collapsed = true;
        tabControl.Dock = DockStyle.Fill;
        tabControl.TabPages.Add(footnoteTab);
        tabControl.TabPages.Add(editorTab);
        editorSplit.Panel2.Controls.Add(tabControl);
        progress.Dock = DockStyle.Fill;
        progress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        editorSplit.Panel1.Controls.Add(progress);
        Controls.Add(editorSplit);

        worker.WorkerReportsProgress = true;
        taxonomy = new ApexTaxonomy(worker);
        // RunWorkerAsync is called from OnLoad on the UI thread, so ProgressChanged and
        // RunWorkerCompleted run there and may update controls directly; each progress report must
        // carry a string as its UserState or the cast fails.
        worker.ProgressChanged += (s, e) => progress.Text = (string)e.UserState;
        worker.RunWorkerCompleted += (s, e) => OpenProject();
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        worker.RunWorkerAsync();
    }

    private void OpenProject()
    {
        DataManager dm = new DataManager(taxonomy);
        if (projectFile != null)
        {
            dm.LoadData(projectFile);
        }
        else
        {
            // With no file, the settings dialog is modal and editable, so it will not close until
            // its settings validate; only then is the new project built and given those settings.
            using (SelectionForm selection = new SelectionForm(ProductName, true))
            {
                selection.ShowDialog(this);
                dm.BuildForNewProject();
                dm.SetFromSettings(selection.BuildSelection());
            }
        }
        ElrWorkspace workspace = new ElrWorkspace(this, taxonomy, dm, projectFile);
        ElrClassifierView view = new ElrClassifierView(workspace);
        // The view needs the workspace to be built, so the workspace learns of its classifier only
        // afterwards.
        workspace.SetClassifier(view);
        // Removes the progress label so that the classifier view alone fills the upper panel.
        editorSplit.Panel1.Controls.Clear();
        editorSplit.Panel1.Controls.Add(view);
    }

    public SplitContainer GetEditorSplitContainer()
    {
        return editorSplit;
    }

    public SplitterPanel GetViewerPanel()
    {
        return editorSplit.Panel1;
    }

    public TabControl GetTabControl()
    {
        return tabControl;
    }

    public TabPage GetFootnoteTabPage()
    {
        return footnoteTab;
    }

    public TabPage GetEditorTabPage()
    {
        return editorTab;
    }
}
