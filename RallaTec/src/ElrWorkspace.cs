using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jalvono.MAX.AXE.XBRLParser;
using RallaTec;
using RallaTec.Core.Data;
using RallaTec.Core.Document;

/// <summary>
/// One open project: its data, the taxonomy, its file, and the statement on screen. It keeps the
/// classifier's lists and save button in step with the data.
/// </summary>
public class ElrWorkspace
{
    private readonly MainForm mainForm;
    private readonly ApexTaxonomy taxonomy;
    private string fileName;
    private ElrClassifierView classifier;
    private ReportView currentView;
    private string currentElr;
    private bool footnoteEditing;

    public readonly DataManager DataManager;

    public readonly Stopwatch InfoColumnTimer = new Stopwatch();
    public readonly Stopwatch LabelColumnTimer = new Stopwatch();
    public readonly Stopwatch ValueColumnTimer = new Stopwatch();
    public readonly Stopwatch LayoutTimer = new Stopwatch();

    public ElrWorkspace(MainForm mainForm, ApexTaxonomy taxonomy, DataManager dataManager, string fileName)
    {
        this.mainForm = mainForm;
        this.taxonomy = taxonomy;
        this.DataManager = dataManager;
        this.fileName = fileName;
        DataManager.UpdateExtendedLinks += DataManagerUpdateExtendedLinks;
        DataManager.DataSaveStateChanged += DataManagerSaveStateChanged;
    }

    /// <summary>The classifier that shows this project; its lists follow the data from now on.</summary>
    public void SetClassifier(ElrClassifierView view)
    {
        classifier = view;
        DataManagerSaveStateChanged(this, EventArgs.Empty);
    }

    public ElrClassifierView GetClassifier()
    {
        return classifier;
    }

    public MainForm GetMainForm()
    {
        return mainForm;
    }

    public ApexTaxonomy GetReportService()
    {
        return taxonomy;
    }

    public string GetDocumentName()
    {
        return fileName == null ? "Untitled" : Path.GetFileNameWithoutExtension(fileName);
    }

    public bool HasUnsavedChanges()
    {
        return DataManager.IsDirty;
    }

    private void DataManagerUpdateExtendedLinks(object sender, ExtendedLinkUpdateEventArgs e)
    {
        if (classifier != null && e.UpdateType == ExtendedLinkUpdateType.RecalculateExtendedLinks)
        {
            classifier.RefreshAll();
            classifier.RefreshSearchItems();
        }
    }

    private void DataManagerSaveStateChanged(object sender, EventArgs e)
    {
        if (classifier != null)
        {
            classifier.SetRefreshEnabled(DataManager.IsDirty);
            classifier.SetStatusText(GetDocumentName() + (DataManager.IsDirty ? " *" : string.Empty));
        }
    }

    /// <summary>Writes the project to its file, asking for a file the first time.</summary>
    public void Save()
    {
        if (fileName == null)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "Project files (*.xml)|*.xml|All files (*.*)|*.*";
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                fileName = dialog.FileName;
            }
        }
        DataManager.SaveData(fileName);
        DataManagerSaveStateChanged(this, EventArgs.Empty);
    }

    /// <summary>Brings back the saved project, dropping every change made since.</summary>
    public void Reload()
    {
        if (fileName == null)
        {
            return;
        }
        ReleaseView();
        DataManager.LoadData(fileName);
        classifier.RefreshAll();
        classifier.RefreshSearchItems();
        if (currentElr != null)
        {
            SelectElr(currentElr);
        }
    }

    private void ReleaseView()
    {
        if (currentView != null)
        {
            currentView.Release();
            currentView = null;
        }
    }

    /// <summary>Shows the statement of that name in the editor panel.</summary>
    public void SelectElr(string elr)
    {
        Tree<Node> tree = taxonomy.GetPresentationExtendedLinkTreeByName(elr);
        if (tree == null)
        {
            return;
        }
        ReleaseView();
        currentElr = elr;
        currentView = new ReportView(this, tree.GroupPeekTypeSafe());
    }

    /// <summary>Shows the statement and selects the row of the element.</summary>
    public void LoadElement(string sectionLabel, Node node)
    {
        SelectElr(sectionLabel);
        if (currentView != null && currentView.GetRoleNode().Label == sectionLabel)
        {
            currentView.SelectElement(node.Name);
        }
    }

    /// <summary>Finds the shown statement holding the element of that name, and selects its row.</summary>
    public void SelectElementByText(string text)
    {
        foreach (string elr in taxonomy.GetAllELRsToShowInPresentation(DataManager))
        {
            Tree<Node> tree = taxonomy.GetPresentationExtendedLinkTreeByName(elr);
            Node node = tree == null ? null : tree.AsSequence().FirstOrDefault(n => string.Equals(n.Name, text, StringComparison.OrdinalIgnoreCase));
            if (node != null)
            {
                LoadElement(elr, node);
                return;
            }
        }
    }

    public void SetFootnoteEditing(bool editing)
    {
        footnoteEditing = editing;
    }

    public DataGridViewCell GetCurrentCell()
    {
        return currentView == null || currentView.taxonomyElementsGridView == null ? null : currentView.taxonomyElementsGridView.CurrentCell;
    }

    /// <summary>While footnotes are edited, a selected fact shows its footnote.</summary>
    public void CurrentCellChanged(DataGridViewCell cell)
    {
        AtomicDataItem item = cell == null ? null : cell.Tag as AtomicDataItem;
        if (footnoteEditing && item != null && classifier != null)
        {
            classifier.ShowFootnote(DataManager.GetAllFootnotesForADI(item).FirstOrDefault());
        }
    }
}
