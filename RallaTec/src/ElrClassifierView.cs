/*
 * Shows the extended link roles (ELRs) held by the workspace's DataManager in three tabs: BS, PnL
 * and Unclassified. The BS and PnL tabs each have a main list and a bottom checkbox list, and all
 * lists are rebuilt together by RefreshAll. Selecting or entering any list item passes its text to
 * ws.SelectElr and stores the choice in the owning tab page's Tag, so tabBsPnl_Selected can
 * restore it when the tab is reselected. Toolbar handlers move checked ELRs between
 * classifications, save or reload the workspace, and check and build the instance. They also show
 * or hide a results panel or a footnote editor, both created on first use in the main form's
 * shared editor split container and tab control. The constructor must store the workspace before
 * anything reads ws, and Load fills the lists before it picks the first tab's first statement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RallaTec.Core.Data;

public sealed partial class ElrClassifierView : UserControl
{
    /// <summary>
    /// Null until the first ShowEditorPanel call creates it; later calls reuse it and take their
    /// splitter position from its height.
    /// </summary>
    private ResultsTabsPanel resultsPanel;
    /// <summary>
    /// Null until showFootnotePanel first runs; after that the same instance stays on the main
    /// form's footnote tab page.
    /// </summary>
    public FootnoteControl FootnoteEditor;
    /// <summary>
    /// Workspace that every handler reads DataManager from; replaced only through SetViewModel.
    /// </summary>
    private ElrWorkspace ws;

    /// <summary>
    /// The workspace is stored before InitializeComponent, so ws is already set when the
    /// designer-wired handlers, Load among them, later read it.
    /// </summary>
    public ElrClassifierView(ElrWorkspace workspace)
    {
        this.Dock = DockStyle.Fill;
        SetViewModel(workspace);
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        // resultsPanel and FootnoteEditor are created lazily and parented to the main form's tab
        // pages, not to this control; the results panel is released with this view.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        if (disposing && resultsPanel != null)
        {
            resultsPanel.Dispose();
        }
        base.Dispose(disposing);
    }

    public ElrWorkspace GetViewModel()
    {
        return ws;
    }

    public void SetViewModel(ElrWorkspace workspace)
    {
        this.ws = workspace;
    }

    /// <summary>
    /// Belongs to the main form, reached through the workspace; its Panel2 is the area that
    /// ShowEditorPanel and showFootnotePanel expand and HideEditorPanel collapses.
    /// </summary>
    public SplitContainer GetEditorSplitContainer()
    {
        return GetViewModel().GetMainForm().GetEditorSplitContainer();
    }

    public SplitContainer GetMainSplitContainer()
    {
        return spl;
    }

    public SplitterPanel GetLeftPanel()
    {
        return spl.Panel1;
    }

    public SplitterPanel GetEditorLeftPanel()
    {
        return splForXbrlPages.Panel1;
    }

    /// <summary>
    /// This panel starts collapsed; showEditorView expands it and showListView collapses it again.
    /// </summary>
    public SplitterPanel GetEditorRightPanel()
    {
        return splForXbrlPages.Panel2;
    }

    public SplitterPanel GetViewerPanel()
    {
        return GetViewModel().GetMainForm().GetViewerPanel();
    }

    public TabControl GetTabControl()
    {
        return GetViewModel().GetMainForm().GetTabControl();
    }

    public TabPage GetFootnoteTabPage()
    {
        return GetViewModel().GetMainForm().GetFootnoteTabPage();
    }

    public TabPage GetEditorTabPage()
    {
        return GetViewModel().GetMainForm().GetEditorTabPage();
    }

    /// <summary>
    /// ShowEditorPanel runs first, so the results panel is created and brought into view before it
    /// is returned, unless the results tab is already showing.
    /// </summary>
    public ResultsTabsPanel GetEditorPanel()
    {
        ShowEditorPanel();
        return resultsPanel;
    }

    public ListView GetBsList()
    {
        return tbBs;
    }

    public ToolTip GetToolTip()
    {
        return toolTip;
    }

    /// <summary>
    /// The designer's tooltip was registered in components, so it is still disposed with the
    /// container after this field is replaced.
    /// </summary>
    public void SetToolTip(ToolTip value)
    {
        toolTip = value;
    }

    /// <summary>
    /// The report type decides which tabs stay. Type one drops the PnL tab and disables the
    /// move-to-PnL button, type two drops the BS tab and disables move-to-BS, and any other type
    /// keeps all three tabs.
    /// </summary>
    private void ElrClassifierView_Load(object sender, EventArgs args)
    {
        var reportSettings = new ReportSettings(GetViewModel().DataManager);
        if (reportSettings.IsTypeOne())
        {
            tabBsPnl.TabPages.Remove(tpPnl);
            tsbMoveToPnl.Enabled = false;
        }
        else if (reportSettings.IsTypeTwo())
        {
            tabBsPnl.TabPages.Remove(tpBs);
            tsbMoveToBs.Enabled = false;
        }

        // The lists are filled first, so that the first tab's first statement can be selected.
        RefreshAll();

        // Setting the index to its current value raises no Selected event, so the index goes to 1
        // and back to 0. That raises Selected for the first tab, and tabBsPnl_Selected then
        // selects its first ELR. With type one, the tabs are BS and Unclassified, so index 1 is
        // Unclassified and index 0 is BS.
        tabBsPnl.SelectedIndex = 1;
        tabBsPnl.SelectedIndex = 0;

        // This only calls showListView, so the view always opens in the list layout.
        toggleMoveButtonsView();
    }

    /// <summary>
    /// Every list is cleared and rebuilt from ws.DataManager, so any checks and selections in the lists are
    /// lost.
    /// </summary>
    public void RefreshAll()
    {
        populatePnlElrs();
        populateBsElrs();
        populatePnlElrLists();
        populateBottomBsElrList();
        populateBottomPnlElrList();
    }

    private void populateBottomPnlElrList()
    {
        tbUcPnl.Items.Clear();
        // The bottom lists have ShowGroups off, so their items are created without a group.
        tbUcPnl.Items.AddRange(ws.DataManager.ELRsUnclassifiedAssignedToPnL.Select(b => new ListViewItem(b)).ToArray());
    }

    private void populateBottomBsElrList()
    {
        tbUcBs.Items.Clear();
        tbUcBs.Items.AddRange(ws.DataManager.ELRsUnclassifiedAssignedToBS.Select(b => new ListViewItem(b)).ToArray());
    }

    private void populatePnlElrLists()
    {
        tbUc.Items.Clear();
        // The group is looked up by the Name given in InitializeComponent, so both names must stay
        // in step.
        tbUc.Items.AddRange(ws.DataManager.ELRGetRemainingUnclassifiedELRs().Select(b => new ListViewItem(b, tbUc.Groups["unclassifiedListViewUnclassifiedElrGroup"])).ToArray());
    }

    private void populateBsElrs()
    {
        tbBs.Items.Clear();
        // The general-information link is added first, in its own group, so Items[0] of tbBs is
        // always that link. tabBsPnl_Selected selects it by default, and tsbCreateInstance finds
        // it by its text.
        tbBs.Items.Add(new ListViewItem(ws.DataManager.ELRGetGeneralInformationExtendedLink(), tbBs.Groups["bsListViewGeneralInfoElrGroup"]));

        tbBs.Items.AddRange(ws.DataManager.ELRsForBS.Select(b => new ListViewItem(b, tbBs.Groups["bsListViewBsElrGroup"])).ToArray());
    }

    private void populatePnlElrs()
    {
        tbPnl.Items.Clear();
        // The general-information link leads the PnL list in the same way as in populateBsElrs.
        tbPnl.Items.Add(new ListViewItem(ws.DataManager.ELRGetGeneralInformationExtendedLink(), tbPnl.Groups["pnlListViewGeneralInfoElrGroup"]));

        tbPnl.Items.AddRange(ws.DataManager.ELRsForPNL.Select(b => new ListViewItem(b, tbPnl.Groups["pnlListViewPnlElrGroup"])).ToArray());
    }

    private void toggleMoveButtonsView()
    {
        showListView();
    }

    /// <summary>
    /// List layout shows both panels of spl and only the left panel of splForXbrlPages; the two
    /// toolbar checks follow the layout.
    /// </summary>
    private void showListView()
    {
        spl.Panel1Collapsed = false;
        spl.Panel2Collapsed = false;
        splForXbrlPages.Panel1Collapsed = false;
        splForXbrlPages.Panel2Collapsed = true;
        tsbRunReport.Checked = true;
        tsbToggleBsView.Checked = false;
    }

    /// <summary>
    /// Editor layout hides the ELR tabs and opens both panels of splForXbrlPages; the toolbar
    /// checks are the reverse of showListView.
    /// </summary>
    private void showEditorView()
    {
        spl.Panel1Collapsed = true;
        spl.Panel2Collapsed = false;
        splForXbrlPages.Panel1Collapsed = false;
        splForXbrlPages.Panel2Collapsed = false;
        tsbRunReport.Checked = false;
        tsbToggleBsView.Checked = true;
    }

    private void tsbRunReport_Click(object sender, EventArgs e)
    {
        showListView();
    }

    private void tsbToggleBsView_Click(object sender, EventArgs e)
    {
        showEditorView();
    }

    private void tbPnl_SelectedIndexChanged(object sender, EventArgs e)
    {
        selectElrFromList(tbPnl, tpPnl);
    }

    private void tbBs_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        selectElrFromList(tbBs, tpBs);
    }

    private void tbUc_SelectedIndexChanged(object sender, EventArgs e)
    {
        selectElrFromList(tbUc, tpUnclassified);
    }

    private void tbUcBs_SelectedIndexChanged(object sender, EventArgs e)
    {
        selectElrFromList(tbUcBs, tpBs);
    }

    private void tbUcPnl_SelectedIndexChanged(object sender, EventArgs e)
    {
        selectElrFromList(tbUcPnl, tpPnl);
    }

    /// <summary>
    /// Each checked unclassified ELR is assigned to BS by its text. Only the reference combo is
    /// rebuilt here, so the lists keep their items until RefreshAll runs.
    /// </summary>
    private void tsbMoveToBs_Click(object sender, EventArgs e)
    {
        if (tbUc.CheckedItems.Count > 0)
        {
            foreach (ListViewItem item in tbUc.CheckedItems)
            {
                ws.DataManager.ELRAssignUnclassifiedELRToBS(item.Text);
            }
            RefreshSearchItems();
        }
    }

    private void tsbMoveToPnl_Click(object sender, EventArgs e)
    {
        if (tbUc.CheckedItems.Count > 0)
        {
            foreach (ListViewItem item in tbUc.CheckedItems)
            {
                ws.DataManager.ELRAssignUnclassifiedELRToPnL(item.Text);
            }
            RefreshSearchItems();
        }
    }

    /// <summary>
    /// Takes the checked ELRs in the PnL tab's bottom list out of the PnL assignment in
    /// DataManager.
    /// </summary>
    private void tsbMoveBsBase_Click(object sender, EventArgs e)
    {
        if (tbUcPnl.CheckedItems.Count > 0)
        {
            foreach (ListViewItem item in tbUcPnl.CheckedItems)
            {
                ws.DataManager.ELRRemoveUnclassifiedELRFromPnL(item.Text);
            }
            RefreshSearchItems();
        }
    }

    /// <summary>
    /// Takes the checked ELRs in the BS tab's bottom list out of the BS assignment. The search
    /// combo is rebuilt even when nothing is checked.
    /// </summary>
    private void tsbMoveBsEnd_Click(object sender, EventArgs e)
    {
        if (tbUcBs.CheckedItems.Count > 0)
        {
            foreach (ListViewItem item in tbUcBs.CheckedItems)
            {
                ws.DataManager.ELRRemoveUnclassifiedELRFromBS(item.Text);
            }
        }
        RefreshSearchItems();
    }

    /// <summary>
    /// Enables or disables tsbToggleView, the button whose click saves the workspace.
    /// </summary>
    internal void SetRefreshEnabled(bool v)
    {
        if (!v)
        {
            tsbToggleView.Enabled = false;
            return;
        }

        tsbToggleView.Enabled = true;
    }

    private void tsbToggleView_Click(object sender, EventArgs e)
    {
        GetViewModel().Save();
    }

    /// <summary>
    /// Reuses the save handler, so this menu item and its Ctrl+S shortcut save the workspace.
    /// </summary>
    private void tsmiMoveLastRoleStart_Click(object sender, EventArgs e)
    {
        tsbToggleView_Click(sender, e);
    }

    /// <summary>
    /// Reuses the reload handler, including its prompt about unsaved edits.
    /// </summary>
    private void tsmiMoveLastRoleEnd_Click(object sender, EventArgs e)
    {
        tsbToggleBottomView_Click(sender, e);
    }

    private void showNotAvailableMessage()
    {
        MessageBox.Show("This option is not available.", this.ProductName);
    }

    /// <summary>
    /// Works as a toggle: if the results panel is showing, it is hidden; otherwise it is shown.
    /// </summary>
    private void tsbCheckLinkbase_Click(object sender, EventArgs e)
    {
        if (isResultsPanelShown())
        {
            HideEditorPanel();
            return;
        }
        ShowEditorPanel();
    }

    /// <summary>
    /// Returns at once if the results tab is already visible. On first use, any controls an earlier
    /// view left on the editor tab page are disposed and replaced by a new panel. The splitter is
    /// then placed 175 pixels above the bottom, so a container 700 high gets a distance of 525.
    /// Later calls reuse the panel's current height instead.
    /// </summary>
    public void ShowEditorPanel()
    {
        if (isResultsPanelShown())
        {
            return;
        }
        GetEditorSplitContainer().Panel2Collapsed = false;
        tsbCheckLinkbase.Checked = true;
        tsbSearchAll.Checked = false;
        if (resultsPanel == null)
        {
            resultsPanel = new ResultsTabsPanel(this);
            // A panel that an earlier view left on the tab page is released as it is removed.
            GetEditorTabPage().Controls.Cast<Control>().ToList().ForEach(c => c.Dispose());
            GetEditorTabPage().Controls.Clear();
            GetEditorTabPage().Controls.Add(resultsPanel);
            resultsPanel.Dock = DockStyle.Fill;
            GetEditorSplitContainer().SplitterDistance = GetEditorSplitContainer().Height - 175;
            resultsPanel.Enabled = true;
        }
        else
        {
            GetEditorSplitContainer().SplitterDistance = GetEditorSplitContainer().Height - resultsPanel.Height;
        }
        // The results tab is selected after Panel2 is expanded; together these make
        // isResultsPanelShown true.
        GetTabControl().SelectedTab = GetEditorTabPage();
    }

    /// <summary>
    /// Collapses the shared Panel2 whichever tab it shows, and turns off footnote editing and both
    /// toolbar checks.
    /// </summary>
    public void HideEditorPanel()
    {
        tsbCheckLinkbase.Checked = false;
        tsbSearchAll.Checked = false;
        GetViewModel().SetFootnoteEditing(false);
        GetEditorSplitContainer().Panel2Collapsed = true;
    }

    /// <summary>
    /// The footnote editor shares this Panel2, so the selected tab decides which panel counts as
    /// shown.
    /// </summary>
    private bool isResultsPanelShown()
    {
        return !GetEditorSplitContainer().Panel2Collapsed && GetTabControl().SelectedTab == GetEditorTabPage();
    }

    private void presentationLinkBaseToolStripMenuItem_Click(object sender, EventArgs e)
    {
    }

    private void moveBothForwardAndBackDefinitionLinkBaseToolStripMenuItem_Click(object sender, EventArgs e)
    {
        showNotAvailableMessage();
    }

    private void tsmiMoveReverseClear_Click(object sender, EventArgs e)
    {
    }

    private void tsmiMoveBsReset_Click(object sender, EventArgs e)
    {
        showNotAvailableMessage();
    }

    private void tsmiMoveReverseAll_Click(object sender, EventArgs e)
    {
    }

    private void tsmiMoveReverseBase_Click(object sender, EventArgs e)
    {
        showNotAvailableMessage();
    }

    /// <summary>
    /// If the instance can be created and a message comes back, the message is shown as a warning
    /// and creation goes on. If it cannot be created, the message is shown and the view returns to
    /// the lists, with the general-information ELR selected. That First call depends on
    /// populateBsElrs or populatePnlElrs having put that link in the list.
    /// </summary>
    private void tsbCreateInstance_Click(object sender, EventArgs e)
    {
        string message;
        bool canCreate = GetViewModel().GetReportService().CanCreateInstance(GetViewModel().DataManager, out message);
        if (canCreate && !string.IsNullOrEmpty(message))
        {
            MessageBox.Show(message, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        if (!canCreate)
        {
            MessageBox.Show(message, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            AtomicDataItem reportTypeItem = GetViewModel().DataManager.GetDataItemsByElementName("ReportType").FirstOrDefault();
            showListView();
            // A missing ReportType item, a null value or the value "BS" leads to the BS tab; any
            // other value leads to the PnL tab.
            if (reportTypeItem == null || reportTypeItem.Value.IsNull() || reportTypeItem.Value.GetAsString() == "BS")
            {
                tabBsPnl.SelectedTab = tpBs;
                tbBs.Items.Cast<ListViewItem>().First(item => item.Text == GetViewModel().GetReportService().GetGeneralInfoExtendedLink()).Selected = true;
                GetViewModel().SelectElr(GetViewModel().GetReportService().GetGeneralInfoExtendedLink());
                return;
            }
            tabBsPnl.SelectedTab = tpPnl;
            tbPnl.Items.Cast<ListViewItem>().First(item => item.Text == GetViewModel().GetReportService().GetGeneralInfoExtendedLink()).Selected = true;
            GetViewModel().SelectElr(GetViewModel().GetReportService().GetGeneralInfoExtendedLink());
            return;
        }
        // Contexts are brought up to date before the report form builds the instance from DataManager.
        GetViewModel().DataManager.UpdateAllContexts();
        var reportForm = new XmlReportForm(GetViewModel());
        reportForm.ShowDialog();
    }

    /// <summary>
    /// Acts only on the Selected action. A tab with no recorded selection falls back to the first
    /// item of its main list, and an empty list selects nothing.
    /// </summary>
    private void tabBsPnl_Selected(object sender, TabControlEventArgs e)
    {
        string elr;
        if (e.Action == TabControlAction.Selected)
        {
            // Tag holds the last selection recorded by selectElrFromList for this tab.
            // That may come from the tab's bottom list as well as its main list.
            var select = e.TabPage.Tag as ListViewHolder;
            if (e.TabPage == tpBs)
            {
                if (select == null || select.ListViewControl == null)
                {
                    if (tbBs.Items.Count > 0)
                    {
                        ws.SelectElr(tbBs.Items[0].Text);
                    }
                }
                else
                {
                    elr = select.Caption;
                    ws.SelectElr(elr);
                }
            }
            else if (e.TabPage == tpPnl)
            {
                if (select == null || select.ListViewControl == null)
                {
                    if (tbPnl.Items.Count > 0)
                    {
                        ws.SelectElr(tbPnl.Items[0].Text);
                    }
                }
                else {
                    elr = select.Caption;
                    ws.SelectElr(elr);
                }
            }
            else if (e.TabPage == tpUnclassified)
            {
                if (select == null || select.ListViewControl == null)
                {
                    if (tbUc.Items.Count > 0)
                    {
                        ws.SelectElr(tbUc.Items[0].Text);
                    }
                }
                else {
                    elr = select.Caption;
                    ws.SelectElr(elr);
                }
            }
        }
    }

    /// <summary>
    /// ws.Reload discards unsaved edits. The prompt appears only when there are unsaved changes,
    /// and No, the default button, leaves the workspace as it is.
    /// </summary>
    private void tsbToggleBottomView_Click(object sender, EventArgs e)
    {
        if (ws.HasUnsavedChanges())
        {
            DialogResult result;
            result = MessageBox.Show("You will lose all the edits that you have made to " + ws.GetDocumentName() + " since the last save. Are you sure you want to continue?", this.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            if (result == DialogResult.No)
            {
                return;
            }
        }
        ws.Reload();
    }

    /// <summary>
    /// Toggles the footnote panel in the same way tsbCheckLinkbase_Click toggles the results panel.
    /// </summary>
    private void tsbSearchAll_Click(object sender, EventArgs e)
    {
        if (isFootnotePanelShown())
        {
            HideEditorPanel();
            return;
        }
        showFootnotePanel();
    }

    /// <summary>
    /// On first use, the footnote editor is created and given 175 pixels, as in ShowEditorPanel.
    /// Footnote editing is turned on only after its tab has been selected.
    /// </summary>
    private void showFootnotePanel()
    {
        GetEditorSplitContainer().Panel2Collapsed = false;
        tsbSearchAll.Checked = true;
        tsbCheckLinkbase.Checked = false;
        if (FootnoteEditor == null)
        {
            FootnoteEditor = new FootnoteControl(this);
            GetFootnoteTabPage().Controls.Clear();
            GetFootnoteTabPage().Controls.Add(FootnoteEditor);
            FootnoteEditor.Dock = DockStyle.Fill;
            GetEditorSplitContainer().SplitterDistance = GetEditorSplitContainer().Height - 175;
            FootnoteEditor.Enabled = true;
        }
        else
        {
            GetEditorSplitContainer().SplitterDistance = GetEditorSplitContainer().Height - FootnoteEditor.Height;
        }
        GetTabControl().SelectedTab = GetFootnoteTabPage();
        ws.SetFootnoteEditing(true);
    }

    private bool isFootnotePanelShown()
    {
        return !GetEditorSplitContainer().Panel2Collapsed && GetTabControl().SelectedTab == GetFootnoteTabPage();
    }

    /// <summary>
    /// Writes into tsbToolstripLabel on the main toolbar, which the designer creates hidden.
    /// </summary>
    public void SetStatusText(string text)
    {
        tsbToolstripLabel.Text = text;
    }

    /// <summary>
    /// Builds report settings from the current DataManager and shows the selection form modally.
    /// </summary>
    private void tsbSelection_Click(object sender, EventArgs e)
    {
        var reportSettings = new ReportSettings(ws.DataManager);
        var selectionForm = new SelectionForm(reportSettings, ws.GetDocumentName(), false);
        selectionForm.ShowDialog();
    }

    private void tbUcBs_Enter(object sender, EventArgs e)
    {
        selectElrFromList(tbUcBs, tpBs);
    }

    /// <summary>
    /// Both SelectedIndexChanged and Enter lead here. An empty selection, which also occurs while a
    /// selection is being cleared, leaves the workspace and the tab's Tag unchanged. Entering a
    /// list reselects its current item and records which list it came from.
    /// </summary>
    private void selectElrFromList(ListView listView, Control tabPage)
    {
        if (listView.SelectedItems.Count > 0)
        {
            ws.SelectElr(listView.SelectedItems[0].Text);

            var elrAndListView = new ListViewHolder();
            elrAndListView.ListViewControl = listView;
            elrAndListView.Caption = listView.SelectedItems[0].Text;
            tabPage.Tag = elrAndListView;
        }
    }

    private void tbBs_Enter(object sender, EventArgs e)
    {
        selectElrFromList(tbBs, tpBs);
    }

    private void tbPnl_Enter(object sender, EventArgs e)
    {
        selectElrFromList(tbPnl, tpPnl);
    }

    private void tbUcPnl_Enter(object sender, EventArgs e)
    {
        selectElrFromList(tbUcPnl, tpPnl);
    }

    private void tbUc_Enter(object sender, EventArgs e)
    {
        selectElrFromList(tbUc, tpUnclassified);
    }

    /// <summary>
    /// Ignored unless the footnote tab is showing in an expanded Panel2, or when no footnote is
    /// given.
    /// </summary>
    internal void ShowFootnote(ApexFootnote footnote)
    {
        if (!isFootnotePanelShown() || footnote == null)
        {
            return;
        }
        FootnoteEditor.SelectFootnote(footnote);
    }

    /// <summary>
    /// Replaces the combo items with every presentation name from the report service.
    /// </summary>
    internal void RefreshSearchItems()
    {
        if (tcbReferenceSearch.Items.Count > 0)
        {
            tcbReferenceSearch.Items.Clear();
        }

        tcbReferenceSearch.Items.AddRange(ws.GetReportService().GetAllPresentationNames(ws.DataManager).ToArray());
    }

    /// <summary>
    /// SelectedItem is cast with as, so an item that is not a string gives null and is ignored.
    /// </summary>
    private void reference_SelectedIndexChanged(object sender, EventArgs e)
    {
        var label = tcbReferenceSearch.SelectedItem as string;
        selectElrFromComboIndexChanging(label);
    }

    private void reference_KeyDown(object sender, KeyEventArgs e)
    {
    }

    private void selectElrFromComboIndexChanging(string footnoteOrLabelOrElrText)
    {
        if (!string.IsNullOrEmpty(footnoteOrLabelOrElrText))
        {
            var value = footnoteOrLabelOrElrText.Trim();
            if (value.StartsWith("http://"))
            {
                ws.SelectElr(value);
                return;
            }
            ws.SelectElementByText(value);
        }
    }

    /// <summary>
    /// Clicking the magnifier label moves focus to the reference combo.
    /// </summary>
    private void toolStripLabel3_Click(object sender, EventArgs e)
    {
        tcbReferenceSearch.Focus();
    }
}
