using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using RallaTec.Core.Data;

/// <summary>
/// Layout of the footnote control.
/// </summary>
public partial class FootnoteControl : UserControl
{
	
    private System.ComponentModel.IContainer components;
 	private System.Windows.Forms.ToolStripContainer tscLabels;
 	private System.Windows.Forms.ToolStrip tsMain;
 	private System.Windows.Forms.ToolStripLabel tslFootnotesLabel;
 	private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
 	private System.Windows.Forms.ToolStripButton btnAddFootnote;
 	private System.Windows.Forms.ToolStripButton btnDeleteFootnote;
 	private System.Windows.Forms.ToolStripContainer tscIndexListWrapper;
 	private System.Windows.Forms.ToolStrip toolStrip1;
 	
 	private System.Windows.Forms.ToolStripButton btnRemoveDataItem;
 	private System.Windows.Forms.ToolStripLabel toolStripLabel4;
 	private System.Windows.Forms.ImageList imageList1;
 	private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
 	private System.Windows.Forms.ToolStripButton btnAddDataItem;
 	private System.Windows.Forms.ToolStripButton toolStripButton2;
 	private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
 	private System.Windows.Forms.ToolStripLabel toolStripLabel6;
 	private System.Windows.Forms.TreeView tvFootnotes;
 	private System.Windows.Forms.ImageList treeImageList;
 	private System.Windows.Forms.ToolStripLabel tsFootnoteText;
	
	 /// <summary>
	 /// Clean up any resources being used.
	 /// </summary>
	 /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
	 protected override void Dispose(bool disposing)
	 {
	 if (disposing && (components != null))
	 {
	 components.Dispose();
	 }
	 base.Dispose(disposing);
	 }
	
	#region Component Designer generated code
	/// <summary>
	 /// This method is required for Windows Forms designer support.
	 /// Do not change the method contents inside the source code editor. The Forms designer might
	 /// not be able to load this method if it was changed manually.
	 /// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FootnoteControl));
		this.tscLabels = new System.Windows.Forms.ToolStripContainer();
		this.tvFootnotes = new System.Windows.Forms.TreeView();
		this.treeImageList = new System.Windows.Forms.ImageList(this.components);
		this.tsMain = new System.Windows.Forms.ToolStrip();
		this.tslFootnotesLabel = new System.Windows.Forms.ToolStripLabel();
		this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
		this.btnAddFootnote = new System.Windows.Forms.ToolStripButton();
		this.btnDeleteFootnote = new System.Windows.Forms.ToolStripButton();
		this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
		this.btnRemoveDataItem = new System.Windows.Forms.ToolStripButton();
		this.btnAddDataItem = new System.Windows.Forms.ToolStripButton();
		this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
		this.toolStripLabel6 = new System.Windows.Forms.ToolStripLabel();
		this.tscIndexListWrapper = new System.Windows.Forms.ToolStripContainer();
		this.htmlEditor = new HtmlViewerControl();
		this.toolStrip1 = new System.Windows.Forms.ToolStrip();
		this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
		this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
		this.tsFootnoteText = new System.Windows.Forms.ToolStripLabel();
		this.imageList1 = new System.Windows.Forms.ImageList(this.components);
		this.tscLabels.ContentPanel.SuspendLayout();
		this.tscLabels.TopToolStripPanel.SuspendLayout();
		this.tscLabels.SuspendLayout();
		this.tsMain.SuspendLayout();
		this.tscIndexListWrapper.ContentPanel.SuspendLayout();
		this.tscIndexListWrapper.TopToolStripPanel.SuspendLayout();
		this.tscIndexListWrapper.SuspendLayout();
		this.toolStrip1.SuspendLayout();
		this.SuspendLayout();
		// 
		// tscLabels
		// 
		this.tscLabels.AllowDrop = true;
		this.tscLabels.BottomToolStripPanelVisible = false;
		// 
		// tscLabels.ContentPanel
		// 
		this.tscLabels.ContentPanel.Controls.Add(this.tvFootnotes);
		this.tscLabels.ContentPanel.Size = new System.Drawing.Size(500, 285);
		this.tscLabels.Dock = System.Windows.Forms.DockStyle.Left;
		this.tscLabels.LeftToolStripPanelVisible = false;
		this.tscLabels.Location = new System.Drawing.Point(0, 0);
		this.tscLabels.Name = "tscLabels";
		this.tscLabels.RightToolStripPanelVisible = false;
		this.tscLabels.Size = new System.Drawing.Size(500, 310);
		this.tscLabels.TabIndex = 0;
		// 
		// tscLabels.TopToolStripPanel
		// 
		this.tscLabels.TopToolStripPanel.Controls.Add(this.tsMain);
		// 
		// tvFootnotes
		// 
		this.tvFootnotes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tvFootnotes.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tvFootnotes.FullRowSelect = true;
		this.tvFootnotes.HideSelection = false;
		this.tvFootnotes.ImageIndex = 0;
		this.tvFootnotes.ImageList = this.treeImageList;
		this.tvFootnotes.Location = new System.Drawing.Point(0, 0);
		this.tvFootnotes.Name = "tvFootnotes";
		this.tvFootnotes.SelectedImageIndex = 0;
		this.tvFootnotes.Size = new System.Drawing.Size(500, 285);
		this.tvFootnotes.TabIndex = 0;
		this.tvFootnotes.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvFootnotes_BeforeCheck);
		this.tvFootnotes.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvFootnotes_BeforeSelect);
		this.tvFootnotes.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvFootnotes_AfterSelect);
		// 
		// treeImageList
		// 
		this.treeImageList.Images.AddRange(new System.Drawing.Image[] { new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16) });
		this.treeImageList.TransparentColor = System.Drawing.Color.Transparent;
		this.treeImageList.Images.SetKeyName(0, "FootnoteIcon");
		this.treeImageList.Images.SetKeyName(1, "LabelIcon");
		// 
		// tsMain
		// 
		this.tsMain.Dock = System.Windows.Forms.DockStyle.None;
		this.tsMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
		this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
														this.tslFootnotesLabel,
														this.toolStripSeparator3,
														this.btnAddFootnote,
														this.btnDeleteFootnote,
														this.toolStripSeparator4,
														this.btnRemoveDataItem,
														this.btnAddDataItem,
														this.toolStripSeparator6,
														this.toolStripLabel6});
		this.tsMain.Location = new System.Drawing.Point(0, 0);
		this.tsMain.Name = "tsMain";
		this.tsMain.Size = new System.Drawing.Size(500, 25);
		this.tsMain.Stretch = true;
		this.tsMain.TabIndex = 0;
		this.tsMain.Text = "toolStrip1";
		this.tsMain.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsMain_ItemClicked);
		// 
		// tslFootnotesLabel
		// 
		this.tslFootnotesLabel.Name = "tslFootnotesLabel";
		this.tslFootnotesLabel.Size = new System.Drawing.Size(60, 22);
		this.tslFootnotesLabel.Text = "Footnotes:";
		// 
		// toolStripSeparator3
		// 
		this.toolStripSeparator3.Name = "toolStripSeparator3";
		this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
		// 
		// btnAddFootnote
		// 
		this.btnAddFootnote.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.btnAddFootnote.Image = ((System.Drawing.Image)(resources.GetObject("btnAddFootnote.Image")));
		this.btnAddFootnote.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.btnAddFootnote.Name = "btnAddFootnote";
		this.btnAddFootnote.Size = new System.Drawing.Size(23, 22);
		this.btnAddFootnote.Text = "Add Footnote";
		this.btnAddFootnote.Click += new System.EventHandler(this.btnAddFootnote_Click);
		// 
		// btnDeleteFootnote
		// 
		this.btnDeleteFootnote.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.btnDeleteFootnote.Enabled = false;
		this.btnDeleteFootnote.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteFootnote.Image")));
		this.btnDeleteFootnote.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.btnDeleteFootnote.Name = "btnDeleteFootnote";
		this.btnDeleteFootnote.Size = new System.Drawing.Size(23, 22);
		this.btnDeleteFootnote.Text = "Delete Footnote";
		this.btnDeleteFootnote.Click += new System.EventHandler(this.btnDeleteFootnote_Click);
		// 
		// toolStripSeparator4
		// 
		this.toolStripSeparator4.Name = "toolStripSeparator4";
		this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
		// 
		// btnRemoveDataItem
		// 
		this.btnRemoveDataItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
		this.btnRemoveDataItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.btnRemoveDataItem.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveDataItem.Image")));
		this.btnRemoveDataItem.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.btnRemoveDataItem.Name = "btnRemoveDataItem";
		this.btnRemoveDataItem.Size = new System.Drawing.Size(23, 22);
		this.btnRemoveDataItem.Text = "Remove Fact";
		this.btnRemoveDataItem.Click += new System.EventHandler(this.btnRemoveDataItem_Click);
		// 
		// btnAddDataItem
		// 
		this.btnAddDataItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
		this.btnAddDataItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.btnAddDataItem.Image = ((System.Drawing.Image)(resources.GetObject("btnAddDataItem.Image")));
		this.btnAddDataItem.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.btnAddDataItem.Name = "btnAddDataItem";
		this.btnAddDataItem.Size = new System.Drawing.Size(23, 22);
		this.btnAddDataItem.Text = "btnAddDataItem";
		this.btnAddDataItem.Click += new System.EventHandler(this.btnAddDataItem_Click);
		// 
		// toolStripSeparator6
		// 
		this.toolStripSeparator6.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
		this.toolStripSeparator6.Name = "toolStripSeparator6";
		this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
		// 
		// toolStripLabel6
		// 
		this.toolStripLabel6.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
		this.toolStripLabel6.Name = "toolStripLabel6";
		this.toolStripLabel6.Size = new System.Drawing.Size(34, 22);
		this.toolStripLabel6.Text = "Facts:";
		// 
		// tscIndexListWrapper
		// 
		this.tscIndexListWrapper.BottomToolStripPanelVisible = false;
		// 
		// tscIndexListWrapper.ContentPanel
		// 
		this.tscIndexListWrapper.ContentPanel.Controls.Add(this.htmlEditor);
		this.tscIndexListWrapper.ContentPanel.Size = new System.Drawing.Size(351, 285);
		this.tscIndexListWrapper.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tscIndexListWrapper.LeftToolStripPanelVisible = false;
		this.tscIndexListWrapper.Location = new System.Drawing.Point(500, 0);
		this.tscIndexListWrapper.Name = "tscIndexListWrapper";
		this.tscIndexListWrapper.RightToolStripPanelVisible = false;
		this.tscIndexListWrapper.Size = new System.Drawing.Size(351, 310);
		this.tscIndexListWrapper.TabIndex = 3;
		this.tscIndexListWrapper.Text = "toolStripContainer1";
		// 
		// tscIndexListWrapper.TopToolStripPanel
		// 
		this.tscIndexListWrapper.TopToolStripPanel.Controls.Add(this.toolStrip1);
		// 
		// htmlEditor
		// 
		this.htmlEditor.Dock = System.Windows.Forms.DockStyle.Fill;
		this.htmlEditor.HTML = "";
		this.htmlEditor.Location = new System.Drawing.Point(0, 0);
		this.htmlEditor.Margin = new System.Windows.Forms.Padding(0);
		this.htmlEditor.Name = "htmlEditor";
		this.htmlEditor.Size = new System.Drawing.Size(351, 285);
		this.htmlEditor.TabIndex = 2;
		// 
		// toolStrip1
		// 
		this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
		this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
		this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
														this.toolStripButton2,
														this.toolStripLabel4,
														this.tsFootnoteText});
		this.toolStrip1.Location = new System.Drawing.Point(0, 0);
		this.toolStrip1.Name = "toolStrip1";
		this.toolStrip1.Size = new System.Drawing.Size(351, 25);
		this.toolStrip1.Stretch = true;
		this.toolStrip1.TabIndex = 0;
		// 
		// toolStripButton2
		// 
		this.toolStripButton2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
		this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
		this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.toolStripButton2.Name = "toolStripButton2";
		this.toolStripButton2.Size = new System.Drawing.Size(23, 22);
		this.toolStripButton2.Text = "Save";
		this.toolStripButton2.ToolTipText = "Save";
		this.toolStripButton2.Click += new System.EventHandler(this.btnSave_Click);
		// 
		// toolStripLabel4
		// 
		this.toolStripLabel4.Name = "toolStripLabel4";
		this.toolStripLabel4.Size = new System.Drawing.Size(99, 22);
		this.toolStripLabel4.Text = "Footnote Content";
		// 
		// tsFootnoteText
		// 
		this.tsFootnoteText.Name = "tsFootnoteText";
		this.tsFootnoteText.Size = new System.Drawing.Size(181, 22);
		this.tsFootnoteText.Text = "(You can also type in here)";
		this.tsFootnoteText.ToolTipText = "You can also type in the right window";
		// 
		// imageList1
		// 
		this.imageList1.Images.AddRange(new System.Drawing.Image[] { new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16) });
		this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
		this.imageList1.Images.SetKeyName(0, "FootnoteIcon");
		this.imageList1.Images.SetKeyName(1, "LabelIcon");
		// 
		// FootnoteControl
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.tscIndexListWrapper);
		this.Controls.Add(this.tscLabels);
		this.Name = "FootnotesView";
		this.Size = new System.Drawing.Size(851, 310);
		this.Load += new System.EventHandler(this.FootnoteControl_Load);
		this.tscLabels.ContentPanel.ResumeLayout(false);
		this.tscLabels.TopToolStripPanel.ResumeLayout(false);
		this.tscLabels.TopToolStripPanel.PerformLayout();
		this.tscLabels.ResumeLayout(false);
		this.tscLabels.PerformLayout();
		this.tsMain.ResumeLayout(false);
		this.tsMain.PerformLayout();
		this.tscIndexListWrapper.ContentPanel.ResumeLayout(false);
		this.tscIndexListWrapper.TopToolStripPanel.ResumeLayout(false);
		this.tscIndexListWrapper.TopToolStripPanel.PerformLayout();
		this.tscIndexListWrapper.ResumeLayout(false);
		this.tscIndexListWrapper.PerformLayout();
		this.toolStrip1.ResumeLayout(false);
		this.toolStrip1.PerformLayout();
		this.ResumeLayout(false);
	}
	#endregion
	
	

	private void PopulateTree(ApexFootnote aFootnote)
    {
        //Temp Node that we can easily work with
        TreeNode footnoteNode = new TreeNode();
        UpdateFootnoteTextForNode(aFootnote, footnoteNode);

        footnoteNode.Tag = aFootnote; //Associate the footnote with the temp node
        footnoteNode.ImageIndex = 0;
        footnoteNode.SelectedImageIndex = 0;
        footnoteNode.StateImageIndex = 0;

        //Add Node To TreeView
        tvFootnotes.Nodes.Add(footnoteNode);

        //Iterates through and builds out subItems
        EnumerableExtensions.PeekEach<DataItem>(aFootnote.LinkedFacts, aFootnoteItem =>
        {
            TreeNode dataItemNode = new TreeNode();
            UpdateDataItemTextForNode(aFootnoteItem, dataItemNode);

            dataItemNode.Tag = aFootnoteItem;

            dataItemNode.ImageIndex = 1;
            dataItemNode.SelectedImageIndex = 1;
            dataItemNode.StateImageIndex = 1;

            footnoteNode.Nodes.Add(dataItemNode);
        });
    }


}
