/*
 * Shows how one element's total is built: a header row, one row per contributing child with its
 * weight and rounded value, and a closing total row. ShowNode is the entry point; it stores the
 * node, data manager, taxonomy and workspace in fields, rebuilds every list row and sets the
 * toolbar labels. The click handlers later read the stored node and workspace, so navigation works
 * only after ShowNode has run. Each navigation path resolves a node to its section label and
 * passes both to the workspace.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Jalvono.MAX.AXE.XBRLParser;
using RallaTec.Core.Data;
using RallaTec.Core.ExtensionMethods.Taxonomy;

/// <summary>
/// Shows the calculation of a single element: every contributing child with its weight
/// and value, and the resulting total.
/// </summary>
public sealed class NodeDetailViewer : UserControl
{
	#region Fields
	/// <summary>
	/// Resolved once for the type; it is shown instead of a number wherever a value, or a whole
	/// total, has nothing to sum.
	/// </summary>
	private static readonly string NullValueString = StringDecoder.ResolveString(-135879208);
	private ResultsTabsPanel parent;
	private AtomicDataItem sum;
	/// <summary>
	/// Set by ShowNode and read by the navigation handlers, which go to this node, its parent or
	/// one of its children.
	/// </summary>
	private Node sourceNode;
	private DataManager manager;
	private RallaTec.ApexTaxonomy taxonomy;
	private ElrWorkspace workspace;
	private System.ComponentModel.IContainer components;
	private ListView lvwCalculation;
	private ColumnHeader colEquation;
	private ColumnHeader colValue;
	private ColumnHeader colDataItemName;
	private ToolStripContainer toolStripContainer1;
	private ToolStrip toolStrip1;
	private ToolStripLabel lblName;
	private ToolStripLabel lblSetTotal;
	private ToolStripLabel lblItemTotal;
	private ToolStripButton btnLocate;
	#endregion
	#region Constructors
	/// <summary>
	/// Leaves the parent panel null; otherwise it builds the same control as the other constructor.
	/// </summary>
	public NodeDetailViewer()
		: base()
	{
		InitializeComponent();
	}

	public NodeDetailViewer(ResultsTabsPanel parent)
		: base()
	{
		InitializeComponent();
		this.parent = parent;
	}
	#endregion
	#region Public methods
	/// <summary>
	/// Sets the data item whose calculation is to be shown.
	/// </summary>
	/// <param name="sourceItem">The data item up for inspection.</param>
	public void ShowNode(AtomicDataItem sourceItem, Node node, DataManager dataManager, RallaTec.ApexTaxonomy taxonomy, ElrWorkspace workspace)
	{
		// Reset on every call so that an enabled state left from the previously shown node does
		// not carry over.
		btnLocate.Enabled = false;
		btnLocate.ToolTipText = "The selected element's parent is not a member of a negative tagging anchor (net loss presentation)";

		// The null checks run first, so GetSectionNode is called only on an existing parent. The
		// button is enabled only when that parent's section label is in the list of negatively
		// tagged anchors.
		if (node.Parent != null && !node.Parent.ElementIsNull && taxonomy.IsNegativelyTaggedPresentationAnchor(
			dataManager).Contains(node.Parent.GetSectionNode().Label))
		{
			btnLocate.Enabled = true;
			btnLocate.ToolTipText = "Click to go to parent element " + node.Parent.Name;
		}

		lblName.Text = string.Empty;
		lblItemTotal.Text = string.Empty;

		// Rows from the previous node are cleared before the new rows are added at the end.
		lvwCalculation.Items.Clear();

		this.sum = sourceItem;
		this.sourceNode = node;
		this.manager = dataManager;
		this.taxonomy = taxonomy;
		this.workspace = workspace;

		// Stays true until a non-null value is summed, so the total shows the null text rather
		// than 0.00 when nothing contributed.
		bool areAllDataItemsNull = true;
		decimal calculatedTotal = 0.00m;

		// Source value...
		List<ListViewItem> rows = new List<ListViewItem>();
		rows.Add(CreateSourceItem());

		// A leaf node sums its own value with an implicit weight of 1. Its CalculationWeight
		// appears only as row text.
		if (!node.HasChildren)
		{
			if (!sourceItem.Value.IsNull())
			{
				areAllDataItemsNull = false;
				calculatedTotal += sourceItem.Value.GetAsDecimal();
			}

			rows.Add(CreateCalculationItem(sourceItem, node));
		}
		else
		{
			// Calc lead-in
			foreach (Node child in node.Children)
			{
				HashSet<DataItem> dataItems = dataManager.DataItems;

				// Takes this child's data item in the source item's context. A child with no data item
				// gets a gray placeholder row and adds nothing to the total.
				AtomicDataItem dataItem = dataItems.Where(item => item.ElementName == child.Name && item.ContextId == sourceItem.ContextId).Cast<AtomicDataItem>()
					.FirstOrDefault();

				// FirstOrDefault casts only the first match, so a later duplicate in the same
				// context is ignored.
				if (dataItem == null)
				{
					rows.Add(CreateCalculationItem(child, child.Name, sourceItem.ContextId));
				}
				else
				{
					if (!dataItem.Value.IsNull())
					{
						// Parsing throws if the weight text is empty or not a number. The weight
						// is read only when the value is present, so a missing value never needs a
						// parsable weight. It is XML text, so it is read culture-invariant.
						decimal weight = decimal.Parse(child.CalculationWeight, System.Globalization.CultureInfo.InvariantCulture);

						areAllDataItemsNull = false;
						// For example, child values 100 and 40 with weights "1" and "-1" give a
						// total of 60.
						calculatedTotal += dataItem.Value.GetAsDecimal() * weight;
					}

					// Each child adds exactly one row, in Children order, and LocateContributor
					// depends on that row-to-child mapping.
					rows.Add(CreateCalculationItem(dataItem, child));
				}
			}
		}

		lblName.Text = sourceItem.ElementName;
		lblName.ToolTipText = sourceItem.ContextId + " -- " + node.GetSectionNode().Label;

		if (areAllDataItemsNull)
		{
			lblItemTotal.Text = NullValueString;
		}
		else
		{
			// decimal.Round uses banker's rounding, so 2.345 shows as 2.34 and 2.355 as 2.36. The
			// text is formatted with the current culture.
			lblItemTotal.Text = decimal.Round(calculatedTotal, 2).ToString();
		}

		// The final order is the header row, the child rows (or the single leaf row) and the total
		// row, added in one AddRange.
		rows.Add(CreateTotalItem(areAllDataItemsNull, calculatedTotal));
		lvwCalculation.Items.AddRange(rows.ToArray());
	}
	#endregion
	#region Private methods
	/// <summary>
	/// "All of the taxonomy is summed up in the value of" label.
	/// </summary>
	/// <param name="areAllDataItemsNull"></param>
	/// <param name="dataValue"></param>
	/// <returns></returns>
	private ListViewItem CreateTotalItem(bool areAllDataItemsNull, decimal dataValue)
	{
		// The first column repeats the header text, and the value column carries the same rounded
		// total or null text as the toolbar label.
		ListViewItem source = new ListViewItem("All of the taxonomy is summed up in the value of");
		source.ForeColor = Color.Black;

		string value = string.Empty;
		if (areAllDataItemsNull)
		{
			value = NullValueString;
		}
		else
		{
			value = decimal.Round(dataValue, 2).ToString();
		}

		ListViewItem.ListViewSubItem source2 = new ListViewItem.ListViewSubItem(source,
			value);
		source2.Font = new Font(source2.Font.FontFamily, source2.Font.Size, FontStyle.Bold);
		ListViewItem.ListViewSubItem source3 = new ListViewItem.ListViewSubItem(source, "-->");
		source3.ForeColor = Color.Blue;

		source.SubItems.Add(source2);
		source.SubItems.Add(source3);

		return source;
	}

	/// <summary>
	/// Used to instantiate a calculation display item.
	/// </summary>
	/// <param name="node">The element the item stands for.</param>
	/// <param name="label">The label the item carries.</param>
	/// <param name="context">The context id of the calculation.</param>
	/// <returns>A constructed element of a calculation.</returns>
	private ListViewItem CreateCalculationItem(Node node, string label, string context)
	{
		// The weight text is shown even though this child has no data item, and the value column
		// always reads as missing.
		ListViewItem calcItem = new ListViewItem(node.CalculationWeight + " * ");
		calcItem.ForeColor = SystemColors.GrayText;

		string value = "NULL (no value in document)";

		ListViewItem.ListViewSubItem calcItem2 = new ListViewItem.ListViewSubItem(calcItem,
			value);
		calcItem2.Font = new Font(calcItem2.Font.FontFamily, calcItem2.Font.Size, FontStyle.Bold);
		ListViewItem.ListViewSubItem calcItem3 = new ListViewItem.ListViewSubItem(calcItem,
			label);
		calcItem3.ForeColor = SystemColors.GrayText;

		calcItem.SubItems.Add(calcItem2);
		calcItem.SubItems.Add(calcItem3);
		calcItem.ToolTipText = "Context Id = " + context + ", Data Item = " + label;

		return calcItem;
	}

	/// <summary>
	/// "All of the taxonomy is summed up in the value of" label.
	/// </summary>
	/// <returns>Initialized item that has no actual association with a value, but adds color.</returns>
	private ListViewItem CreateSourceItem()
	{
		// The header row has no data behind it. It occupies list index 0, which LocateContributor
		// skips.
		ListViewItem source = new ListViewItem("All of the taxonomy is summed up in the value of");
		source.ForeColor = Color.Black;

		ListViewItem.ListViewSubItem source2 = new ListViewItem.ListViewSubItem(source,
			"Total");
		source2.Font = new Font(source2.Font.FontFamily, source2.Font.Size, FontStyle.Bold);
		ListViewItem.ListViewSubItem source3 = new ListViewItem.ListViewSubItem(source, "-->");
		source3.ForeColor = Color.Blue;

		source.SubItems.Add(source2);
		source.SubItems.Add(source3);

		return source;
	}

	private ListViewItem CreateCalculationItem(AtomicDataItem dataItem, Node node)
	{
		ListViewItem detailItem1 = new ListViewItem(node.CalculationWeight + " * ");

		string value = string.Empty;
		// A null value still shows the weight; it is the caller that leaves it out of the total.
		if (dataItem.Value.IsNull())
		{
			value = NullValueString;
		}
		else
		{
			value = decimal.Round(dataItem.Value.GetAsDecimal(), 2).ToString();
		}

		ListViewItem.ListViewSubItem detailItem2 = new ListViewItem.ListViewSubItem(detailItem1,
			value);
		detailItem2.Font = new Font(detailItem2.Font.FontFamily, detailItem2.Font.Size, FontStyle.Bold);
		ListViewItem.ListViewSubItem detailItem3 = new ListViewItem.ListViewSubItem(detailItem1,
			dataItem.ElementName);
		detailItem3.ForeColor = Color.Blue;

		detailItem1.SubItems.Add(detailItem2);
		detailItem1.SubItems.Add(detailItem3);
		detailItem1.ToolTipText = dataItem.ContextId + " -- " + dataItem.ElementName;

		return detailItem1;
	}

	// Navigates to the contributing element of the activated row.
	private void LocateContributor(object sender, EventArgs e)
	{
		// Runs on the list's ItemActivate. For a leaf, the rows do not map to children, so nothing
		// happens.
		if (!sourceNode.HasChildren)
		{
			return;
		}

		if (lvwCalculation.SelectedItems.Count > 0)
		{
			// The minus one skips the header row. Selecting list index 2 gives child index 1, and
			// the total row gives Children.Count, which the range check rejects.
			int index = lvwCalculation.SelectedIndices.OfType<int>().First() - 1;
			if (index < 0 || index >= sourceNode.Children.Count)
			{
				return;
			}

			// A child that is not a Node is ignored.
			Node node = sourceNode.Children[index] as Node;

			if (node != null)
			{
				Navigate(node);
			}
		}
	}

	/// <summary>
	/// Wired to btnLocate.Click; ShowNode enables the button only for parents in a negative tagging
	/// anchor section.
	/// </summary>
	private void LocateParent(object sender, EventArgs e)
	{
		// The button is disabled until a node is shown, so sourceNode is set here.
		Navigate(sourceNode.Parent);
	}

	private void Navigate(Node node)
	{
		// GetLabel throws for a node labelled as the presentation root. An empty section label
		// ends navigation without loading anything.
		string parameter = GetLabel(node);
		if (string.IsNullOrEmpty(parameter))
		{
			return;
		}

		workspace.LoadElement(parameter, node);
	}

	/// <summary>
	/// Returns the label of the node's topmost section ancestor, not the node's own label.
	/// </summary>
	private string GetLabel(Node node)
	{
		return node.GetSectionNode().Label;
	}
	#endregion

	private void lblName_Click(object sender, EventArgs e)
	{
		// Before the first ShowNode there is no node to go to.
		if (sourceNode == null)
		{
			return;
		}
		// The name label is shown as a link, and clicking it loads the displayed node itself.
		Navigate(sourceNode);
	}

	/// <summary>
	/// Unmanaged memory cleanup release resources obtained.
	/// </summary>
	/// <param name="disposing">User forced or an exception prevented clean shutdonw.</param>
	protected override void Dispose(bool disposing)
	{
		// Designer components are released only on an explicit dispose. The base class is disposed
		// in both cases.
		if (disposing)
		{
			if (components != null)
			{
				components.Dispose();
			}
		}

		base.Dispose(disposing);
	}

	/// <summary>
	/// Build up the appearance.
	/// </summary>
	private void InitializeComponent()
	{
		var resources = new System.ComponentModel.ComponentResourceManager(typeof(NodeDetailViewer));
		this.lvwCalculation = new System.Windows.Forms.ListView();
		this.colDataItemName = new System.Windows.Forms.ColumnHeader();
		this.colValue = new System.Windows.Forms.ColumnHeader();
		this.colEquation = new System.Windows.Forms.ColumnHeader();
		this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
		this.toolStrip1 = new System.Windows.Forms.ToolStrip();
		this.lblName = new System.Windows.Forms.ToolStripLabel();
		this.lblItemTotal = new System.Windows.Forms.ToolStripLabel();
		this.lblSetTotal = new System.Windows.Forms.ToolStripLabel();
		this.btnLocate = new System.Windows.Forms.ToolStripButton();
		this.toolStripContainer1.ContentPanel.SuspendLayout();
		this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
		this.toolStripContainer1.SuspendLayout();
		this.toolStrip1.SuspendLayout();
		this.SuspendLayout();
		//
		// lvwCalculation
		//
		this.lvwCalculation.Activation = ItemActivation.TwoClick;
		this.lvwCalculation.BorderStyle = System.Windows.Forms.BorderStyle.None;
		this.lvwCalculation.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colDataItemName,
			this.colValue,
			this.colEquation});
		this.lvwCalculation.Dock = System.Windows.Forms.DockStyle.Fill;
		this.lvwCalculation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,
			System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lvwCalculation.ForeColor = System.Drawing.Color.Blue;
		this.lvwCalculation.FullRowSelect = true;
		this.lvwCalculation.GridLines = true;
		this.lvwCalculation.HeaderStyle = ColumnHeaderStyle.None;
		this.lvwCalculation.HoverSelection = true;
		this.lvwCalculation.Location = new System.Drawing.Point(0, 0);
		this.lvwCalculation.Name = "lvwCalculation";
		this.lvwCalculation.ShowItemToolTips = true;
		this.lvwCalculation.Size = new System.Drawing.Size(450, 156);
		this.lvwCalculation.TabIndex = 1;
		this.lvwCalculation.UseCompatibleStateImageBehavior = false;
		this.lvwCalculation.View = System.Windows.Forms.View.Details;
		this.lvwCalculation.ItemActivate += new System.EventHandler(this.LocateContributor);
		//
		// colDataItemName
		//
		this.colDataItemName.Text = "Label";
		//
		// colValue
		//
		this.colValue.Text = "Total";
		this.colValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.colValue.Width = 125;
		//
		// colEquation
		//
		this.colEquation.Text = "Equation";
		this.colEquation.Width = 200;
		// 
		// toolStripContainer1.ContentPanel
		// 
		this.toolStripContainer1.BottomToolStripPanelVisible = false;
		this.toolStripContainer1.ContentPanel.Controls.Add(this.lvwCalculation);
		this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(450, 156);
		this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.toolStripContainer1.LeftToolStripPanelVisible = false;
		this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
		this.toolStripContainer1.Name = "toolStripContainer1";
		this.toolStripContainer1.RightToolStripPanelVisible = false;
		this.toolStripContainer1.Size = new System.Drawing.Size(450, 181);
		this.toolStripContainer1.TabIndex = 2;
		this.toolStripContainer1.Text = "toolStripContainer1";
		// 
		// toolStripContainer1.TopToolStripPanel
		// 
		this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
		//
		// toolStrip1
		//
		this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
		this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
		this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.lblName,
			this.lblItemTotal,
			this.lblSetTotal,
			this.btnLocate});
		this.toolStrip1.Location = new System.Drawing.Point(0, 0);
		this.toolStrip1.Name = "toolStrip1";
		this.toolStrip1.Size = new System.Drawing.Size(450, 25);
		this.toolStrip1.Stretch = true;
		this.toolStrip1.TabIndex = 0;
		//
		// lblName
		//
		this.lblName.AutoSize = false;
		this.lblName.AutoToolTip = true;
		this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F,
			System.Drawing.FontStyle.Bold);
		this.lblName.IsLink = true;
		this.lblName.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
		this.lblName.Name = "lblName";
		this.lblName.Size = new System.Drawing.Size(150, 22);
		this.lblName.Text = "Equation";
		this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.lblName.Click += new System.EventHandler(this.lblName_Click);
		//
		// lblItemTotal
		//
		this.lblItemTotal.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
		this.lblItemTotal.AutoSize = false;
		this.lblItemTotal.BackColor = Color.Transparent;
		this.lblItemTotal.ForeColor = System.Drawing.Color.Blue;
		this.lblItemTotal.Name = "tslblTotal";
		this.lblItemTotal.Size = new System.Drawing.Size(125, 22);
		this.lblItemTotal.ToolTipText = "This is the total for this calculation";
		//
		// lblSetTotal
		//
		this.lblSetTotal.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
		this.lblSetTotal.Name = "lblBalance";
		this.lblSetTotal.Size = new System.Drawing.Size(98, 22);
		this.lblSetTotal.Text = "Difference :";
		//
		// btnLocate
		//
		this.btnLocate.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
		this.btnLocate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.btnLocate.Enabled = false;
		this.btnLocate.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
		this.btnLocate.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.btnLocate.Margin = new System.Windows.Forms.Padding(0, 1, 5, 2);
		this.btnLocate.Name = "toolStripButton1";
		this.btnLocate.Size = new System.Drawing.Size(23, 22);
		this.btnLocate.Text = "The selected element's parent is not a member of a negative tagging anchor (net loss presentation)";
		this.btnLocate.Click += new System.EventHandler(this.LocateParent);
		//
		// UCFolder
		//
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.Controls.Add(this.toolStripContainer1);
		this.Name = "UCFolder";
		this.Size = new System.Drawing.Size(450, 181);
		this.toolStripContainer1.ContentPanel.ResumeLayout(false);
		this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
		this.toolStripContainer1.TopToolStripPanel.PerformLayout();
		this.toolStripContainer1.ResumeLayout(false);
		this.toolStripContainer1.PerformLayout();
		this.toolStrip1.ResumeLayout(false);
		this.toolStrip1.PerformLayout();
		this.ResumeLayout(false);
	}
}
