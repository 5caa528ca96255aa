using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// set setting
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
        treeView1.ExpandAll();
        listBox5.SelectedIndex = 0;
        listBox6.SelectedIndex = 0;
    }

    /// <summary>
    /// windows form constructor
    /// </summary>
    public SelectionForm(string title, bool editable)
    {
        // Required for Windows Form Designer support
        InitializeComponent();
        treeView1.ExpandAll();
        listBox5.SelectedIndex = 0;
        listBox6.SelectedIndex = 0;
        Text = title;
        this.editable = editable;
    }

    /// <summary>
    /// windows form constructor
    /// </summary>
    public SelectionForm(ReportSettings mySetting5, string screenTitle, bool flag)
    {
        // Required for Windows Form Designer support
        InitializeComponent();
        treeView1.ExpandAll();
        listBox5.SelectedIndex = 0;
        listBox6.SelectedIndex = 0;
        Text = screenTitle;
        editable = true;
        if (mySetting5.Validate())
        {
            ApplySettings(mySetting5);
        }

        editable = flag;
    }

    #region set treeview checkbox to true

    private void ApplySettings(ReportSettings a)
    {
        listBox5.SelectedItem = a.Currency();
        listBox6.SelectedItem = a.AutoCalculate();
        var uTreeNodeList = new List<TreeNode>();
        foreach (TreeNode tempNode1 in treeView1.Nodes)
        {
            CollectNodes(tempNode1, uTreeNodeList);
        }

        if (a.IsTypeOne())
        {
            TreeNode tempNode2;
            tempNode2 = uTreeNodeList.Where(treeNode => (string)treeNode.Tag == a.ReportSubtype()).FirstOrDefault();
            if (tempNode2 != null)
            {
                tempNode2.Checked = true;
            }
            tempNode2 = uTreeNodeList.Where(
                treeNode => (string)treeNode.Tag == a.ReportScope()
            ).FirstOrDefault();
            if (tempNode2 != null)
            {
                tempNode2.Checked = true;
            }
        }
        else if (a.IsTypeTwo())
        {
            var tempNode3 = uTreeNodeList.Where(
                treeNode => (string)treeNode.Tag == a.ReportPeriod()
            ).FirstOrDefault();
            if (tempNode3 != null)
            {
                tempNode3.Checked = true;
            }
        }
    }

    private void OnTreeAfterSelect(object kj, TreeViewEventArgs vh)
    {
    }

    private void OnFormLoad(object kj, EventArgs vh)
    {
    }

    private void OnTreeBeforeCollapse(object kj, TreeViewCancelEventArgs vh)
    {
        vh.Cancel = true;
    }

    private void OnOkClick(object kj, EventArgs vh)
    {
        Close();
    }

    #endregion

    #region AfterCheck

    private void OnTreeAfterCheck(object kj, TreeViewEventArgs vh)
    {
        treeView1.AfterCheck -= OnTreeAfterCheck;
        treeView1.BeforeCheck -= OnTreeBeforeCheck;
        if (vh.Node.Level == 2 && vh.Node.Checked)
        {
            var sibling = vh.Node.Parent.Nodes.Cast<TreeNode>().Where(item =>
                !object.ReferenceEquals(item, vh.Node)
            ).First();
            sibling.Checked = false;
            vh.Node.Parent.Checked = true;
            vh.Node.Parent.Parent.Checked = true;
            TreeNode rootNode = treeView1.Nodes.Cast<TreeNode>().Where(
                item => !object.ReferenceEquals(item, vh.Node.Parent.Parent)
            ).First();
            var treeNodeList = new List<TreeNode>();
            CollectNodes(rootNode, treeNodeList);
            rootNode.Checked = false;
            treeNodeList.ForEach(node => node.Checked = false);
        }
        else if (vh.Node.Level == 2 && !vh.Node.Checked)
        {
            var firstgen = vh.Node.Parent;
            var treeNodeList = new List<TreeNode>();
            CollectNodes(firstgen, treeNodeList);
            if (!treeNodeList.Except(new[] {firstgen}).Any(item => item.Checked == true))
            {
                firstgen.Checked = false;
            }

            var secondgen = vh.Node.Parent.Parent;
            treeNodeList.Clear();
            CollectNodes(secondgen, treeNodeList);
            if (!treeNodeList.Except(new[] {secondgen})
                .Any(item => item.Checked == true))
            {
                secondgen.Checked = false;
            }
        }

        treeView1.AfterCheck += OnTreeAfterCheck;
        treeView1.BeforeCheck += OnTreeBeforeCheck;
    }

    #endregion

    #region collect child nodes

    private void CollectNodes(TreeNode a, List<TreeNode> b)
    {
        foreach (TreeNode tempNode in a.Nodes)
        {
            if (tempNode.Nodes.Count == 0)
            {
                b.Add(tempNode);
            }
            else
            {
                b.Add(tempNode);
                CollectNodes(tempNode, b);
            }
        }
    }

    #endregion

    #region BeforeCheck

    private void OnTreeBeforeCheck(object kj, TreeViewCancelEventArgs vh)
    {
        if (!editable)
        {
            MessageBox.Show(StringDecoder.ResolveString(-135915451), ProductName);
            vh.Cancel = true;
            return;
        }

        if (vh.Node.Level != 2)
        {
            MessageBox.Show(StringDecoder.ResolveString(-135913537), ProductName);
            vh.Cancel = true;
        }
    }

    #endregion

    #region Decimalplace

    private void OnDecimalPlacesChanged(object csv, EventArgs fvs)
    {
        if (!editable)
        {
            listBox5.SelectedIndexChanged -= OnDecimalPlacesChanged;
            MessageBox.Show(StringDecoder.ResolveString(-135915451), ProductName);
            listBox5.SelectedIndex = lastDecimalIndex;
            listBox5.SelectedIndexChanged += OnDecimalPlacesChanged;
        }
        else
        {
            lastDecimalIndex = listBox5.SelectedIndex;
        }
    }

    #endregion

    #region Precision

    private void OnPrecisionChanged(object csv, EventArgs fvs)
    {
        if (!editable)
        {
            listBox6.SelectedIndexChanged -= OnPrecisionChanged;
            MessageBox.Show(StringDecoder.ResolveString(-135915451), ProductName);
            listBox6.SelectedIndex = lastPrecisionIndex;
            listBox6.SelectedIndexChanged += OnPrecisionChanged;
        }
        else
        {
            lastPrecisionIndex = listBox6.SelectedIndex;
        }

        return;
    }

    #endregion

    #region BeforeSelect

    private void OnTreeBeforeSelect(object kj, TreeViewCancelEventArgs vh)
    {
        if (vh.Node.Level == 2)
        {
            vh.Node.Checked = true;
            return;
        }

        vh.Cancel = true;
    }

    #endregion

    #region getter
    public ReportSettings BuildSelection()
    {
        settings.ResetDefaults();
        settings.Currency((string)listBox5.SelectedItem);
        settings.AutoCalculate((string)listBox6.SelectedItem);
        var tempNode1 = treeView1.Nodes.Cast<TreeNode>().Where(
            tempNode => tempNode.Checked == true).FirstOrDefault();
        if (tempNode1 != null)
        {
            settings.ReportType((string)tempNode1.Tag);
            if (tempNode1.Text == StringDecoder.ResolveString(-135880948))
            {
                foreach (TreeNode eachChild in tempNode1.Nodes)
                {
                    if (eachChild.Checked == true)
                    {
                        if ((string)eachChild.Tag == StringDecoder.ResolveString(-135886608))
                        {
                            foreach (TreeNode tempNode3 in eachChild.Nodes)
                            {
                                if (tempNode3.Checked == true)
                                {
                                    settings.ReportSubtype((string)tempNode3.Tag);
                                }
                            }
                        }
                        else if ((string)eachChild.Tag == StringDecoder.ResolveString(-135886843))
                        {
                            foreach (TreeNode tempNode4 in eachChild.Nodes)
                            {
                                if (tempNode4.Checked == true)
                                {
                                    settings.ReportScope((string)tempNode4.Tag);
                                }
                            }
                        }
                    }
                }
            }
            else if (tempNode1.Text == StringDecoder.ResolveString(-135880832))
            {
                foreach (TreeNode eachChild in tempNode1.Nodes)
                {
                    if (eachChild.Checked == true && (string)eachChild.Tag == StringDecoder.ResolveString(-135886823))
                    {
                        foreach (TreeNode tempNode2 in eachChild.Nodes)
                        {
                            if (tempNode2.Checked == true)
                            {
                                settings.ReportPeriod((string)tempNode2.Tag);
                            }
                        }
                    }
                }
            }
        }
        return settings;
    }

    #endregion

    private void OnFormClosing(object kj, FormClosingEventArgs vh)
    {
        if (editable)
        {
            BuildSelection();
            if (!settings.Validate())
            {
                MessageBox.Show(settings.ValidationMessage(), ProductName);
                vh.Cancel = true;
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
        label2 = new ListBox();
        treeView1 = new TreeView();
        label3 = new ListBox();
        listBox5 = new ListBox();
        listBox6 = new ListBox();
        label5 = new ListBox();
        button2 = new Button();
        listBox7 = new ListBox();
        imageList2 = new ImageList(container: components);
        SuspendLayout();
        // 
        // label2
        // 
        label2.BackColor = Color.FromArgb(red: 224, green: 224, blue: 224);
        label2.Enabled = false;
        label2.Font = new Font(
                familyName: StringDecoder.ResolveString(-135888170),
emSize: 10F,
                style: FontStyle.Bold,
                unit: GraphicsUnit.Point,
gdiCharSet: 0);
        label2.ForeColor = Color.DarkSlateGray;
        label2.FormattingEnabled = true;
        label2.ItemHeight = 16;
        label2.Items.AddRange(new object[] {StringDecoder.ResolveString(-135913838)});
        label2.Location = new Point(x: 12, y: 59);
        label2.Name = StringDecoder.ResolveString(-135913849);
        label2.Size = new Size(width: 316, height: 20);
        label2.TabIndex = 0;
        // 
        // treeView1
        // 
        treeView1.BorderStyle = BorderStyle.FixedSingle;
        treeView1.CheckBoxes = true;
        treeView1.Font = new Font(
                familyName: StringDecoder.ResolveString(-135888170),
emSize: 10F,
                style: FontStyle.Regular,
                unit: GraphicsUnit.Point,
gdiCharSet: 0);
        treeView1.Indent = 20;
        treeView1.Location = new Point(x: 30, y: 83);
        treeView1.Name = StringDecoder.ResolveString(-135913802);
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
        treeView1.Nodes.AddRange(new[] {treeNode12, treeNode16});
        treeView1.ShowLines = false;
        treeView1.Size = new Size(width: 298, height: 206);
        treeView1.TabIndex = 1;
        treeView1.BeforeCheck += OnTreeBeforeCheck;
        treeView1.AfterCheck += OnTreeAfterCheck;
        treeView1.BeforeCollapse += OnTreeBeforeCollapse;
        treeView1.BeforeSelect += OnTreeBeforeSelect;
        treeView1.AfterSelect += OnTreeAfterSelect;
        // 
        // label3
        // 
        label3.BackColor = Color.FromArgb(red: 224, green: 224, blue: 224);
        label3.Enabled = false;
        label3.Font = new Font(
                familyName: StringDecoder.ResolveString(-135888170),
emSize: 10F,
                style: FontStyle.Bold,
                unit: GraphicsUnit.Point,
gdiCharSet: 0);
        label3.ForeColor = Color.DarkSlateGray;
        label3.FormattingEnabled = true;
        label3.ItemHeight = 16;
        label3.Items.AddRange(new object[] {StringDecoder.ResolveString(-135913892)});
        label3.Location = new Point(x: 342, y: 59);
        label3.Name = StringDecoder.ResolveString(-135913873);
        label3.Size = new Size(width: 316, height: 20);
        label3.TabIndex = 2;
        // 
        // listBox5
        // 
        listBox5.Font = new Font(
                familyName: StringDecoder.ResolveString(-135888170),
emSize: 12F,
                style: FontStyle.Regular,
                unit: GraphicsUnit.Point,
gdiCharSet: 0);
        listBox5.FormattingEnabled = true;
        listBox5.ItemHeight = 19;
        listBox5.Items.AddRange(new object[] {
            StringDecoder.ResolveString(-135888588),
            StringDecoder.ResolveString(-135888607),
            StringDecoder.ResolveString(-135888572),
            StringDecoder.ResolveString(-135888529),
            StringDecoder.ResolveString(-135888768),
            StringDecoder.ResolveString(-135888723)
        });
        listBox5.Location = new Point(x: 368, y: 84);
        listBox5.Name = StringDecoder.ResolveString(-135914082);
        listBox5.Size = new Size(width: 290, height: 118);
        listBox5.TabIndex = 3;
        listBox5.SelectedIndexChanged += OnDecimalPlacesChanged;
        // 
        // listBox6
        // 
        listBox6.Font = new Font(
                familyName: StringDecoder.ResolveString(-135888170),
emSize: 12F,
                style: FontStyle.Regular,
                unit: GraphicsUnit.Point,
gdiCharSet: 0);
        listBox6.FormattingEnabled = true;
        listBox6.ItemHeight = 19;
        listBox6.Items.AddRange(new object[] {StringDecoder.ResolveString(-135886725), StringDecoder.ResolveString(-135914056)});
        listBox6.Location = new Point(x: 368, y: 241);
        listBox6.Name = StringDecoder.ResolveString(-135914059);
        listBox6.Size = new Size(width: 290, height: 42);
        listBox6.TabIndex = 5;
        listBox6.SelectedIndexChanged += OnPrecisionChanged;
        // 
        // label5
        // 
        label5.BackColor = Color.FromArgb(red: 224, green: 224, blue: 224);
        label5.Enabled = false;
        label5.Font = new Font(
                familyName: StringDecoder.ResolveString(-135888170),
emSize: 10F,
                style: FontStyle.Bold,
                unit: GraphicsUnit.Point,
gdiCharSet: 0);
        label5.ForeColor = Color.DarkSlateGray;
        label5.FormattingEnabled = true;
        label5.ItemHeight = 16;
        label5.Items.AddRange(new object[] {StringDecoder.ResolveString(-135914017)});
        label5.Location = new Point(x: 342, y: 213);
        label5.Name = StringDecoder.ResolveString(-135914042);
        label5.Size = new Size(width: 316, height: 20);
        label5.TabIndex = 4;
        // 
        // button2
        // 
        button2.Location = new Point(x: 583, y: 300);
        button2.Name = StringDecoder.ResolveString(-135913995);
        button2.Size = new Size(width: 75, height: 23);
        button2.TabIndex = 6;
        button2.Text = StringDecoder.ResolveString(-135914013);
        button2.UseVisualStyleBackColor = true;
        button2.Click += OnOkClick;
        // 
        // listBox7
        // 
        listBox7.BorderStyle = BorderStyle.None;
        listBox7.Enabled = false;
        listBox7.FormattingEnabled = true;
        listBox7.Items.AddRange(new object[] {StringDecoder.ResolveString(-135914210), StringDecoder.ResolveString(-135914162)});
        listBox7.Location = new Point(x: 60, y: 297);
        listBox7.Name = StringDecoder.ResolveString(-135914312);
        listBox7.Size = new Size(width: 497, height: 26);
        listBox7.TabIndex = 7;
        // 
        // imageList2
        // 
        imageList2.Images.Add(new Bitmap(16, 16));
        imageList2.TransparentColor = Color.Transparent;
        imageList2.Images.SetKeyName(index: 0, name: StringDecoder.ResolveString(-135914284));
        // 
        // SelectionForm
        // 
        AcceptButton = button2;
        AutoScaleDimensions = new SizeF(width: 6F, height: 13F);
        AutoScaleMode = AutoScaleMode.Font;
        BackgroundImage = ImageResources.settingsscreennew;
        ClientSize = new Size(width: 675, height: 335);
        Controls.Add(listBox7);
        Controls.Add(button2);
        Controls.Add(listBox6);
        Controls.Add(label5);
        Controls.Add(listBox5);
        Controls.Add(label3);
        Controls.Add(treeView1);
        Controls.Add(label2);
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

    private int lastDecimalIndex;
    private int lastPrecisionIndex;
    private IContainer components;
    private ListBox label2;
    private TreeView treeView1;
    private ListBox label3;
    private ListBox listBox5;
    private ListBox listBox6;
    private ListBox label5;
    private Button button2;
    private ListBox listBox7;
    private ImageList imageList2;
    private bool editable = true;
    private ReportSettings settings = new ReportSettings();
}
