/*
 * Shows the report settings dialog: a tree of report types with checkboxes, a currency list, an
 * automatic calculation list and an OK button. The check handlers keep the tree consistent: only
 * level-2 leaves can be checked, checking one clears its sibling and the other root's branch, and
 * it checks the leaf's parent and root. When the form is not editable, every change is refused and
 * the list selections are reverted. BuildSelection reads the checked nodes into one ReportSettings
 * object, and an editable form will not close until that object validates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// The report settings dialog: report type, currency and automatic calculation.
/// </summary>
public sealed class SelectionForm : Form
{
    /// <summary>
    /// windows form constructor
    /// </summary>
    public SelectionForm()
    {
        // Required for Windows Form Designer support
        InitializeComponent();
        // Expanding all nodes, together with cancelling every collapse, keeps the whole tree
        // visible.
        reportTypeTreeView.ExpandAll();
        // Setting the index raises OnCurrencyChanged, and because editable is still true this
        // records 0 as the index to revert to.
        currencyListBox.SelectedIndex = 0;
        autoCalculateListBox.SelectedIndex = 0;
    }

    /// <summary>
    /// windows form constructor
    /// </summary>
    public SelectionForm(string title, bool editable)
    {
        // Required for Windows Form Designer support
        InitializeComponent();
        reportTypeTreeView.ExpandAll();
        currencyListBox.SelectedIndex = 0;
        autoCalculateListBox.SelectedIndex = 0;
        Text = title;
        // Editable is assigned only after the initial selections, so that those selections are not
        // refused.
        this.editable = editable;
    }

    /// <summary>
    /// windows form constructor
    /// </summary>
    public SelectionForm(ReportSettings reportSettings, string screenTitle, bool editable)
    {
        // Required for Windows Form Designer support
        InitializeComponent();
        reportTypeTreeView.ExpandAll();
        currencyListBox.SelectedIndex = 0;
        autoCalculateListBox.SelectedIndex = 0;
        Text = screenTitle;
        // Forced on while the settings are applied, because checking nodes and selecting items
        // raise the handlers that refuse changes on a read-only form.
        this.editable = true;
        // Settings that fail validation are ignored and the defaults stay in place.
        if (reportSettings.Validate())
        {
            ApplySettings(reportSettings);
        }

        this.editable = editable;
    }

    #region set treeview checkbox to true

    /// <summary>
    /// Puts saved settings onto the controls by matching list items by value and tree nodes by Tag.
    /// Each node it checks raises the check events, so OnTreeAfterCheck also checks the leaf's
    /// parent and root and clears the other root's branch.
    /// </summary>
    private void ApplySettings(ReportSettings reportSettings)
    {
        currencyListBox.SelectedItem = reportSettings.Currency();
        autoCalculateListBox.SelectedItem = reportSettings.AutoCalculate();
        var allNodes = new List<TreeNode>();
        foreach (TreeNode rootNode in reportTypeTreeView.Nodes)
        {
            CollectNodes(rootNode, allNodes);
        }

        if (reportSettings.IsTypeOne())
        {
            TreeNode checkedNode;
            checkedNode = allNodes.Where(treeNode => (string)treeNode.Tag == reportSettings.ReportSubtype()).FirstOrDefault();
            if (checkedNode != null)
            {
                checkedNode.Checked = true;
            }
            checkedNode = allNodes.Where(
                treeNode => (string)treeNode.Tag == reportSettings.ReportScope()
            ).FirstOrDefault();
            if (checkedNode != null)
            {
                checkedNode.Checked = true;
            }
        }
        else if (reportSettings.IsTypeTwo())
        {
            var periodNode = allNodes.Where(
                treeNode => (string)treeNode.Tag == reportSettings.ReportPeriod()
            ).FirstOrDefault();
            if (periodNode != null)
            {
                periodNode.Checked = true;
            }
        }
    }

    private void OnTreeAfterSelect(object sender, TreeViewEventArgs e)
    {
    }

    private void OnFormLoad(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Cancelling every collapse keeps the tree fully expanded.
    /// </summary>
    private void OnTreeBeforeCollapse(object sender, TreeViewCancelEventArgs e)
    {
        e.Cancel = true;
    }

    private void OnOkClick(object sender, EventArgs e)
    {
        // Closing runs OnFormClosing, which validates an editable form and may keep it open.
        Close();
    }

    #endregion

    #region AfterCheck

    private void OnTreeAfterCheck(object sender, TreeViewEventArgs e)
    {
        // The handlers are detached while parents and siblings are checked in code. Otherwise each
        // change would re-enter this method, and BeforeCheck would refuse checks on nodes that are
        // not at level 2.
        reportTypeTreeView.AfterCheck -= OnTreeAfterCheck;
        reportTypeTreeView.BeforeCheck -= OnTreeBeforeCheck;
        // Checking a leaf unchecks the other leaf in its group, checks its group and root, and
        // clears the other root with all its descendants. Every group in the tree has two leaves
        // and there are two roots, so First finds the only other node each time.
        if (e.Node.Level == 2 && e.Node.Checked)
        {
            var sibling = e.Node.Parent.Nodes.Cast<TreeNode>().Where(item =>
                !object.ReferenceEquals(item, e.Node)
            ).First();
            sibling.Checked = false;
            e.Node.Parent.Checked = true;
            e.Node.Parent.Parent.Checked = true;
            TreeNode rootNode = reportTypeTreeView.Nodes.Cast<TreeNode>().Where(
                item => !object.ReferenceEquals(item, e.Node.Parent.Parent)
            ).First();
            var treeNodeList = new List<TreeNode>();
            CollectNodes(rootNode, treeNodeList);
            rootNode.Checked = false;
            treeNodeList.ForEach(node => node.Checked = false);
        }
        else if (e.Node.Level == 2 && !e.Node.Checked)
        {
            // Unchecking a leaf unchecks its group once no leaf under it is checked, and then
            // unchecks its root once nothing under the root is checked.
            var firstgen = e.Node.Parent;
            var treeNodeList = new List<TreeNode>();
            CollectNodes(firstgen, treeNodeList);
            if (!treeNodeList.Except(new[] {firstgen}).Any(item => item.Checked == true))
            {
                firstgen.Checked = false;
            }

            var secondgen = e.Node.Parent.Parent;
            treeNodeList.Clear();
            CollectNodes(secondgen, treeNodeList);
            if (!treeNodeList.Except(new[] {secondgen})
                .Any(item => item.Checked == true))
            {
                secondgen.Checked = false;
            }
        }

        reportTypeTreeView.AfterCheck += OnTreeAfterCheck;
        reportTypeTreeView.BeforeCheck += OnTreeBeforeCheck;
    }

    #endregion

    #region collect child nodes

    /// <summary>
    /// Adds every descendant of parent in depth-first order, with each group before its own leaves;
    /// parent itself is not added.
    /// </summary>
    private void CollectNodes(TreeNode parent, List<TreeNode> nodes)
    {
        foreach (TreeNode child in parent.Nodes)
        {
            if (child.Nodes.Count == 0)
            {
                nodes.Add(child);
            }
            else
            {
                nodes.Add(child);
                CollectNodes(child, nodes);
            }
        }
    }

    #endregion

    #region BeforeCheck

    private void OnTreeBeforeCheck(object sender, TreeViewCancelEventArgs e)
    {
        // A read-only form refuses every check change and shows a message.
        if (!editable)
        {
            MessageBox.Show(StringDecoder.ResolveString(-135915451), ProductName);
            e.Cancel = true;
            return;
        }

        // Only level-2 leaves may be checked by the user; groups and roots change only through
        // OnTreeAfterCheck while this handler is detached.
        if (e.Node.Level != 2)
        {
            MessageBox.Show(StringDecoder.ResolveString(-135913537), ProductName);
            e.Cancel = true;
        }
    }

    #endregion

    #region Currency

    private void OnCurrencyChanged(object sender, EventArgs e)
    {
        if (!editable)
        {
            // The handler is detached while the old index is restored, so the revert does not
            // raise the message a second time.
            currencyListBox.SelectedIndexChanged -= OnCurrencyChanged;
            MessageBox.Show(StringDecoder.ResolveString(-135915451), ProductName);
            currencyListBox.SelectedIndex = lastCurrencyIndex;
            currencyListBox.SelectedIndexChanged += OnCurrencyChanged;
        }
        else
        {
            lastCurrencyIndex = currencyListBox.SelectedIndex;
        }
    }

    #endregion

    #region AutoCalculate

    private void OnAutoCalculateChanged(object sender, EventArgs e)
    {
        if (!editable)
        {
            autoCalculateListBox.SelectedIndexChanged -= OnAutoCalculateChanged;
            MessageBox.Show(StringDecoder.ResolveString(-135915451), ProductName);
            autoCalculateListBox.SelectedIndex = lastAutoCalculateIndex;
            autoCalculateListBox.SelectedIndexChanged += OnAutoCalculateChanged;
        }
        else
        {
            lastAutoCalculateIndex = autoCalculateListBox.SelectedIndex;
        }

        return;
    }

    #endregion

    #region BeforeSelect

    private void OnTreeBeforeSelect(object sender, TreeViewCancelEventArgs e)
    {
        // Selecting a leaf checks it, which goes through the check handlers; selecting a group or
        // root is cancelled.
        if (e.Node.Level == 2)
        {
            e.Node.Checked = true;
            return;
        }

        e.Cancel = true;
    }

    #endregion

    #region getter
    public ReportSettings BuildSelection()
    {
        // Clears values left from an earlier call before the controls are read again.
        settings.ResetDefaults();
        settings.Currency((string)currencyListBox.SelectedItem);
        settings.AutoCalculate((string)autoCalculateListBox.SelectedItem);
        // OnTreeAfterCheck keeps at most one root checked; with none checked, only currency and
        // automatic calculation are set.
        var reportTypeNode = reportTypeTreeView.Nodes.Cast<TreeNode>().Where(
            node => node.Checked == true).FirstOrDefault();
        if (reportTypeNode != null)
        {
            settings.ReportType((string)reportTypeNode.Tag);
            // This is the same resolved string that InitializeComponent gives the first root's
            // text. Its two groups, matched by Tag, supply the subtype and the scope; the second
            // root's group supplies the period.
            if (reportTypeNode.Text == StringDecoder.ResolveString(-135880948))
            {
                foreach (TreeNode eachChild in reportTypeNode.Nodes)
                {
                    if (eachChild.Checked == true)
                    {
                        if ((string)eachChild.Tag == StringDecoder.ResolveString(-135886608))
                        {
                            foreach (TreeNode subtypeNode in eachChild.Nodes)
                            {
                                if (subtypeNode.Checked == true)
                                {
                                    settings.ReportSubtype((string)subtypeNode.Tag);
                                }
                            }
                        }
                        else if ((string)eachChild.Tag == StringDecoder.ResolveString(-135886843))
                        {
                            foreach (TreeNode scopeNode in eachChild.Nodes)
                            {
                                if (scopeNode.Checked == true)
                                {
                                    settings.ReportScope((string)scopeNode.Tag);
                                }
                            }
                        }
                    }
                }
            }
            else if (reportTypeNode.Text == StringDecoder.ResolveString(-135880832))
            {
                foreach (TreeNode eachChild in reportTypeNode.Nodes)
                {
                    if (eachChild.Checked == true && (string)eachChild.Tag == StringDecoder.ResolveString(-135886823))
                    {
                        foreach (TreeNode periodNode in eachChild.Nodes)
                        {
                            if (periodNode.Checked == true)
                            {
                                settings.ReportPeriod((string)periodNode.Tag);
                            }
                        }
                    }
                }
            }
        }
        return settings;
    }

    #endregion

    private void OnFormClosing(object sender, FormClosingEventArgs e)
    {
        // A read-only form closes without validation; an editable form stays open and shows the
        // validation message until the settings pass.
        if (editable)
        {
            BuildSelection();
            if (!settings.Validate())
            {
                MessageBox.Show(settings.ValidationMessage(), ProductName);
                e.Cancel = true;
            }
        }
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        TreeNode treeNode6 = new TreeNode(text: StringDecoder.ResolveString(-135913535));
        TreeNode treeNode7 = new TreeNode(text: StringDecoder.ResolveString(-135913703));
        TreeNode treeNode8 = new TreeNode(text: StringDecoder.ResolveString(-135913668), children: new[] {treeNode6, treeNode7});
        TreeNode treeNode9 = new TreeNode(text: StringDecoder.ResolveString(-135879783));
        TreeNode treeNode10 = new TreeNode(text: StringDecoder.ResolveString(-135881540));
        TreeNode treeNode11 = new TreeNode(text: StringDecoder.ResolveString(-135913640), children: new[] {treeNode9, treeNode10});
        TreeNode treeNode12 = new TreeNode(text: StringDecoder.ResolveString(-135880948), children: new[] {treeNode8, treeNode11});
        TreeNode treeNode13 = new TreeNode(text: StringDecoder.ResolveString(-135881247));
        TreeNode treeNode14 = new TreeNode(text: StringDecoder.ResolveString(-135881430));
        TreeNode treeNode15 = new TreeNode(text: StringDecoder.ResolveString(-135913606), children: new[] {treeNode13, treeNode14});
        TreeNode treeNode16 = new TreeNode(text: StringDecoder.ResolveString(-135880832), children: new[] {treeNode15});
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectionForm));
        reportTypeHeader = new ListBox();
        reportTypeTreeView = new TreeView();
        currencyHeader = new ListBox();
        currencyListBox = new ListBox();
        autoCalculateListBox = new ListBox();
        autoCalculateHeader = new ListBox();
        okButton = new Button();
        noteListBox = new ListBox();
        imageList = new ImageList(container: components);
        SuspendLayout();
        // 
        // reportTypeHeader
        // 
        reportTypeHeader.BackColor = Color.FromArgb(red: 224, green: 224, blue: 224);
        reportTypeHeader.Enabled = false;
        reportTypeHeader.Font = new Font(
                familyName: StringDecoder.ResolveString(-135888170),
emSize: 10F,
                style: FontStyle.Bold,
                unit: GraphicsUnit.Point,
gdiCharSet: 0);
        reportTypeHeader.ForeColor = Color.DarkSlateGray;
        reportTypeHeader.FormattingEnabled = true;
        reportTypeHeader.ItemHeight = 16;
        reportTypeHeader.Items.AddRange(new object[] {StringDecoder.ResolveString(-135913838)});
        reportTypeHeader.Location = new Point(x: 12, y: 59);
        reportTypeHeader.Name = StringDecoder.ResolveString(-135913849);
        reportTypeHeader.Size = new Size(width: 316, height: 20);
        reportTypeHeader.TabIndex = 0;
        // 
        // reportTypeTreeView
        // 
        reportTypeTreeView.BorderStyle = BorderStyle.FixedSingle;
        reportTypeTreeView.CheckBoxes = true;
        reportTypeTreeView.Font = new Font(
                familyName: StringDecoder.ResolveString(-135888170),
emSize: 10F,
                style: FontStyle.Regular,
                unit: GraphicsUnit.Point,
gdiCharSet: 0);
        reportTypeTreeView.Indent = 20;
        reportTypeTreeView.Location = new Point(x: 30, y: 83);
        reportTypeTreeView.Name = StringDecoder.ResolveString(-135913802);
        treeNode6.ForeColor = Color.FromArgb(red: 0, green: 0, blue: 192);
        treeNode6.Name = StringDecoder.ResolveString(-135913762);
        treeNode6.NodeFont = new Font(
                familyName: StringDecoder.ResolveString(-135888170),
emSize: 9F,
                style: FontStyle.Regular,
                unit: GraphicsUnit.Point,
gdiCharSet: 0);
        treeNode6.Tag = StringDecoder.ResolveString(-135881357);
        treeNode6.Text = StringDecoder.ResolveString(-135913535);
        treeNode7.ForeColor = Color.FromArgb(red: 0, green: 0, blue: 192);
        treeNode7.Name = StringDecoder.ResolveString(-135913782);
        treeNode7.NodeFont = new Font(
                familyName: StringDecoder.ResolveString(-135888170),
emSize: 9F,
                style: FontStyle.Regular,
                unit: GraphicsUnit.Point,
gdiCharSet: 0);
        treeNode7.Tag = StringDecoder.ResolveString(-135881475);
        treeNode7.Text = StringDecoder.ResolveString(-135913703);
        treeNode8.ForeColor = Color.FromArgb(red: 0, green: 0, blue: 64);
        treeNode8.Name = StringDecoder.ResolveString(-135913786);
        treeNode8.NodeFont = new Font(
                familyName: StringDecoder.ResolveString(-135888170),
emSize: 9.75F,
                style: FontStyle.Regular,
                unit: GraphicsUnit.Point,
gdiCharSet: 0);
        treeNode8.Tag = StringDecoder.ResolveString(-135886608);
        treeNode8.Text = StringDecoder.ResolveString(-135913668);
        treeNode9.ForeColor = Color.FromArgb(red: 0, green: 0, blue: 192);
        treeNode9.Name = StringDecoder.ResolveString(-135913742);
        treeNode9.NodeFont = new Font(
                familyName: StringDecoder.ResolveString(-135888170),
emSize: 9F,
                style: FontStyle.Regular,
                unit: GraphicsUnit.Point,
gdiCharSet: 0);
        treeNode9.Tag = StringDecoder.ResolveString(-135879783);
        treeNode9.Text = StringDecoder.ResolveString(-135879783);
        treeNode10.ForeColor = Color.FromArgb(red: 0, green: 0, blue: 192);
        treeNode10.Name = StringDecoder.ResolveString(-135913745);
        treeNode10.NodeFont = new Font(
                familyName: StringDecoder.ResolveString(-135888170),
emSize: 9F,
                style: FontStyle.Regular,
                unit: GraphicsUnit.Point,
gdiCharSet: 0);
        treeNode10.Tag = StringDecoder.ResolveString(-135881540);
        treeNode10.Text = StringDecoder.ResolveString(-135881540);
        treeNode11.ForeColor = Color.FromArgb(red: 0, green: 0, blue: 64);
        treeNode11.Name = StringDecoder.ResolveString(-135913956);
        treeNode11.NodeFont = new Font(
                familyName: StringDecoder.ResolveString(-135888170),
emSize: 9.75F,
                style: FontStyle.Regular,
                unit: GraphicsUnit.Point,
gdiCharSet: 0);
        treeNode11.Tag = StringDecoder.ResolveString(-135886843);
        treeNode11.Text = StringDecoder.ResolveString(-135913640);
        treeNode12.Name = StringDecoder.ResolveString(-135913975);
        treeNode12.NodeFont = new Font(
                familyName: StringDecoder.ResolveString(-135888170),
emSize: 9.75F,
                style: FontStyle.Regular,
                unit: GraphicsUnit.Point,
gdiCharSet: 0);
        treeNode12.Tag = StringDecoder.ResolveString(-135880948);
        treeNode12.Text = StringDecoder.ResolveString(-135880948);
        treeNode13.ForeColor = Color.FromArgb(red: 0, green: 0, blue: 192);
        treeNode13.Name = StringDecoder.ResolveString(-135913978);
        treeNode13.NodeFont = new Font(
                familyName: StringDecoder.ResolveString(-135888170),
emSize: 9F,
                style: FontStyle.Regular,
                unit: GraphicsUnit.Point,
gdiCharSet: 0);
        treeNode13.Tag = StringDecoder.ResolveString(-135881247);
        treeNode13.Text = StringDecoder.ResolveString(-135881247);
        treeNode14.ForeColor = Color.FromArgb(red: 0, green: 0, blue: 192);
        treeNode14.Name = StringDecoder.ResolveString(-135913933);
        treeNode14.NodeFont = new Font(
                familyName: StringDecoder.ResolveString(-135888170),
emSize: 9F,
                style: FontStyle.Regular,
                unit: GraphicsUnit.Point,
gdiCharSet: 0);
        treeNode14.Tag = StringDecoder.ResolveString(-135881430);
        treeNode14.Text = StringDecoder.ResolveString(-135881430);
        treeNode15.ForeColor = Color.FromArgb(red: 0, green: 0, blue: 64);
        treeNode15.Name = StringDecoder.ResolveString(-135913786);
        treeNode15.NodeFont = new Font(
                familyName: StringDecoder.ResolveString(-135888170),
emSize: 9.75F,
                style: FontStyle.Regular,
                unit: GraphicsUnit.Point,
gdiCharSet: 0);
        treeNode15.Tag = StringDecoder.ResolveString(-135886823);
        treeNode15.Text = StringDecoder.ResolveString(-135913606);
        treeNode16.Name = StringDecoder.ResolveString(-135913952);
        treeNode16.NodeFont = new Font(
                familyName: StringDecoder.ResolveString(-135888170),
emSize: 9.75F,
                style: FontStyle.Regular,
                unit: GraphicsUnit.Point,
gdiCharSet: 0);
        treeNode16.Tag = StringDecoder.ResolveString(-135880832);
        treeNode16.Text = StringDecoder.ResolveString(-135880832);
        reportTypeTreeView.Nodes.AddRange(new[] {treeNode12, treeNode16});
        reportTypeTreeView.ShowLines = false;
        reportTypeTreeView.Size = new Size(width: 298, height: 206);
        reportTypeTreeView.TabIndex = 1;
        reportTypeTreeView.BeforeCheck += OnTreeBeforeCheck;
        reportTypeTreeView.AfterCheck += OnTreeAfterCheck;
        reportTypeTreeView.BeforeCollapse += OnTreeBeforeCollapse;
        reportTypeTreeView.BeforeSelect += OnTreeBeforeSelect;
        reportTypeTreeView.AfterSelect += OnTreeAfterSelect;
        // 
        // currencyHeader
        // 
        currencyHeader.BackColor = Color.FromArgb(red: 224, green: 224, blue: 224);
        currencyHeader.Enabled = false;
        currencyHeader.Font = new Font(
                familyName: StringDecoder.ResolveString(-135888170),
emSize: 10F,
                style: FontStyle.Bold,
                unit: GraphicsUnit.Point,
gdiCharSet: 0);
        currencyHeader.ForeColor = Color.DarkSlateGray;
        currencyHeader.FormattingEnabled = true;
        currencyHeader.ItemHeight = 16;
        currencyHeader.Items.AddRange(new object[] {StringDecoder.ResolveString(-135913892)});
        currencyHeader.Location = new Point(x: 342, y: 59);
        currencyHeader.Name = StringDecoder.ResolveString(-135913873);
        currencyHeader.Size = new Size(width: 316, height: 20);
        currencyHeader.TabIndex = 2;
        // 
        // currencyListBox
        // 
        currencyListBox.Font = new Font(
                familyName: StringDecoder.ResolveString(-135888170),
emSize: 12F,
                style: FontStyle.Regular,
                unit: GraphicsUnit.Point,
gdiCharSet: 0);
        currencyListBox.FormattingEnabled = true;
        currencyListBox.ItemHeight = 19;
        currencyListBox.Items.AddRange(new object[] {
            StringDecoder.ResolveString(-135888588),
            StringDecoder.ResolveString(-135888607),
            StringDecoder.ResolveString(-135888572),
            StringDecoder.ResolveString(-135888529),
            StringDecoder.ResolveString(-135888768),
            StringDecoder.ResolveString(-135888723)
        });
        currencyListBox.Location = new Point(x: 368, y: 84);
        currencyListBox.Name = StringDecoder.ResolveString(-135914082);
        currencyListBox.Size = new Size(width: 290, height: 118);
        currencyListBox.TabIndex = 3;
        currencyListBox.SelectedIndexChanged += OnCurrencyChanged;
        // 
        // autoCalculateListBox
        // 
        autoCalculateListBox.Font = new Font(
                familyName: StringDecoder.ResolveString(-135888170),
emSize: 12F,
                style: FontStyle.Regular,
                unit: GraphicsUnit.Point,
gdiCharSet: 0);
        autoCalculateListBox.FormattingEnabled = true;
        autoCalculateListBox.ItemHeight = 19;
        autoCalculateListBox.Items.AddRange(new object[] {StringDecoder.ResolveString(-135886725), StringDecoder.ResolveString(-135914056)});
        autoCalculateListBox.Location = new Point(x: 368, y: 241);
        autoCalculateListBox.Name = StringDecoder.ResolveString(-135914059);
        autoCalculateListBox.Size = new Size(width: 290, height: 42);
        autoCalculateListBox.TabIndex = 5;
        autoCalculateListBox.SelectedIndexChanged += OnAutoCalculateChanged;
        // 
        // autoCalculateHeader
        // 
        autoCalculateHeader.BackColor = Color.FromArgb(red: 224, green: 224, blue: 224);
        autoCalculateHeader.Enabled = false;
        autoCalculateHeader.Font = new Font(
                familyName: StringDecoder.ResolveString(-135888170),
emSize: 10F,
                style: FontStyle.Bold,
                unit: GraphicsUnit.Point,
gdiCharSet: 0);
        autoCalculateHeader.ForeColor = Color.DarkSlateGray;
        autoCalculateHeader.FormattingEnabled = true;
        autoCalculateHeader.ItemHeight = 16;
        autoCalculateHeader.Items.AddRange(new object[] {StringDecoder.ResolveString(-135914017)});
        autoCalculateHeader.Location = new Point(x: 342, y: 213);
        autoCalculateHeader.Name = StringDecoder.ResolveString(-135914042);
        autoCalculateHeader.Size = new Size(width: 316, height: 20);
        autoCalculateHeader.TabIndex = 4;
        // 
        // okButton
        // 
        okButton.Location = new Point(x: 583, y: 300);
        okButton.Name = StringDecoder.ResolveString(-135913995);
        okButton.Size = new Size(width: 75, height: 23);
        okButton.TabIndex = 6;
        okButton.Text = StringDecoder.ResolveString(-135914013);
        okButton.UseVisualStyleBackColor = true;
        okButton.Click += OnOkClick;
        // 
        // noteListBox
        // 
        noteListBox.BorderStyle = BorderStyle.None;
        noteListBox.Enabled = false;
        noteListBox.FormattingEnabled = true;
        noteListBox.Items.AddRange(new object[] {StringDecoder.ResolveString(-135914210), StringDecoder.ResolveString(-135914162)});
        noteListBox.Location = new Point(x: 60, y: 297);
        noteListBox.Name = StringDecoder.ResolveString(-135914312);
        noteListBox.Size = new Size(width: 497, height: 26);
        noteListBox.TabIndex = 7;
        // 
        // imageList
        // 
        imageList.Images.Add(new Bitmap(16, 16));
        imageList.TransparentColor = Color.Transparent;
        imageList.Images.SetKeyName(index: 0, name: StringDecoder.ResolveString(-135914284));
        // 
        // SelectionForm
        // 
        AcceptButton = okButton;
        AutoScaleDimensions = new SizeF(width: 6F, height: 13F);
        AutoScaleMode = AutoScaleMode.Font;
        BackgroundImage = ImageResources.settingsscreennew;
        ClientSize = new Size(width: 675, height: 335);
        Controls.Add(noteListBox);
        Controls.Add(okButton);
        Controls.Add(autoCalculateListBox);
        Controls.Add(autoCalculateHeader);
        Controls.Add(currencyListBox);
        Controls.Add(currencyHeader);
        Controls.Add(reportTypeTreeView);
        Controls.Add(reportTypeHeader);
        FormBorderStyle = FormBorderStyle.FixedToolWindow;
        Icon = (Icon)resources.GetObject(StringDecoder.ResolveString(-135874679));
        Name = StringDecoder.ResolveString(-135914300);
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = StringDecoder.ResolveString(-135914249);
        FormClosing += OnFormClosing;
        Load += OnFormLoad;
        ResumeLayout(performLayout: false);
    }

    #endregion

    /// <summary>
    /// The last accepted selections, which are restored when a read-only form refuses a change.
    /// </summary>
    private int lastCurrencyIndex;
    private int lastAutoCalculateIndex;
    private IContainer components;
    private ListBox reportTypeHeader;
    private TreeView reportTypeTreeView;
    private ListBox currencyHeader;
    private ListBox currencyListBox;
    private ListBox autoCalculateListBox;
    private ListBox autoCalculateHeader;
    private Button okButton;
    private ListBox noteListBox;
    private ImageList imageList;
    /// <summary>
    /// Starts true, so the selections made during construction are accepted before a constructor
    /// sets the real value.
    /// </summary>
    private bool editable = true;
    /// <summary>
    /// One instance is reused; BuildSelection fills it and returns it, so every caller gets this
    /// same object.
    /// </summary>
    private ReportSettings settings = new ReportSettings();
}
