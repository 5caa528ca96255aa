partial class ElrClassifierView
{
    private System.ComponentModel.IContainer components;
	private System.Windows.Forms.SplitContainer spl;
	private System.Windows.Forms.TabControl tabBsPnl;
	private System.Windows.Forms.TabPage tpBs;
	private System.Windows.Forms.TabPage tpPnl;
	private System.Windows.Forms.TabPage tpUnclassified;
	private System.Windows.Forms.ToolStrip tspMain;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
	private System.IO.FileSystemWatcher fileSystemWatcher;
	private System.Windows.Forms.HelpProvider helpProvider;
	private System.Windows.Forms.ToolTip toolTip;
	private System.Windows.Forms.ToolStripButton tsbRunReport;
	private System.Windows.Forms.ToolStripButton tsbToggleView;
	private System.Windows.Forms.ToolStripButton tsbToggleBsView;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
	private System.Windows.Forms.SplitContainer splForXbrlPages;
	private System.Windows.Forms.ToolStripContainer toolStripContainer;
	private System.Windows.Forms.Panel tspBsParent;
	private System.Windows.Forms.ToolStripContainer tspBs;
	private System.Windows.Forms.ToolStrip tsBsTop;
	private System.Windows.Forms.ToolStripLabel toolStripLabel;
	private System.Windows.Forms.Panel tspPnlParent;
	private System.Windows.Forms.ToolStripContainer tspPnl;
	private System.Windows.Forms.ToolStrip tsPnlTop;
	private System.Windows.Forms.ToolStripLabel toolStripLabel1;
	private System.Windows.Forms.ListView tbPnl;
	private System.Windows.Forms.ColumnHeader colPnlElr;
	private System.Windows.Forms.ListView tbBs;
	private System.Windows.Forms.ColumnHeader colBsElr;
	private System.Windows.Forms.ListView tbUc;
	private System.Windows.Forms.ColumnHeader colUcElr;
	private System.Windows.Forms.ListView tbUcBs;
	private System.Windows.Forms.ColumnHeader colUcBsElr;
	private System.Windows.Forms.ToolStripContainer toolStripContainer2;
	private System.Windows.Forms.ToolStrip toolStrip2;
	private System.Windows.Forms.ToolStripLabel toolStripLabel2;
	private System.Windows.Forms.ToolStripButton tsbMoveToBs;
	private System.Windows.Forms.ToolStripButton tsbMoveToPnl;
	private System.Windows.Forms.ListView tbUcPnl;
	private System.Windows.Forms.ColumnHeader colUcPnlElr;
	private System.Windows.Forms.ToolStripButton tsbMoveBsEnd;
	private System.Windows.Forms.ToolStripButton tsbMoveBsBase;
	private System.Windows.Forms.ToolStripDropDownButton tsbMoveBsLastRoleDropDownButton;
	private System.Windows.Forms.ToolStripMenuItem tsmiMoveBsLastRoleStart;
	private System.Windows.Forms.ToolStripMenuItem tsmiMoveBsLastRoleEnd;
	private System.Windows.Forms.ToolStripDropDownButton tsbMovePnlLastRoleDropDownButton;
	private System.Windows.Forms.ToolStripMenuItem presentationLinkBaseToolStripMenuItem2;
	private System.Windows.Forms.ToolStripMenuItem moveBothForwardAndBackDefinitionLinkBaseToolStripMenuItem;
	private System.Windows.Forms.ToolStripMenuItem tsmiMoveBsReset;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
	private System.Windows.Forms.ToolStripButton tsbCheckLinkbase;
	private System.Windows.Forms.ToolStripButton tsbCreateInstance;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
	private System.Windows.Forms.ToolStripMenuItem tsmiMoveReverseBase;
	private System.Windows.Forms.ToolStripMenuItem tsmiMoveReverseClear;
	private System.Windows.Forms.ToolStripMenuItem tsmiMoveReverseAll;
	private System.Windows.Forms.ToolStripContainer toolStripContainer1;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
	private System.Windows.Forms.ToolStripButton tsbToggleBottomView;
	private System.Windows.Forms.ToolStripButton tsbSearchAll;
	private System.Windows.Forms.ToolStripLabel tsbToolstripLabel;
	private System.Windows.Forms.ToolStripButton tsbSelection;
	private System.Windows.Forms.ToolStripComboBox tcbReferenceSearch;
	private System.Windows.Forms.ToolStripLabel toolStripLabel3;
	
	#region Windows Form Designer generated code

	///    <summary>
	///    This method is required for Windows Forms designer support.
	///    Do not change the method contents inside the source code editor. The Forms designer might
	///    not be able to load this method if it was changed manually.
	///    </summary>
	void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.Windows.Forms.ListViewGroup listViewGroup6 = new System.Windows.Forms.ListViewGroup("", System.Windows.Forms.HorizontalAlignment.Left);
		System.Windows.Forms.ListViewGroup listViewGroup7 = new System.Windows.Forms.ListViewGroup("BS", System.Windows.Forms.HorizontalAlignment.Left);
		System.Windows.Forms.ListViewGroup listViewGroup8 = new System.Windows.Forms.ListViewGroup("BS Edit", System.Windows.Forms.HorizontalAlignment.Left);
		System.Windows.Forms.ListViewGroup listViewGroup9 = new System.Windows.Forms.ListViewGroup("", System.Windows.Forms.HorizontalAlignment.Left);
		System.Windows.Forms.ListViewGroup listViewGroup10 = new System.Windows.Forms.ListViewGroup("PnL", System.Windows.Forms.HorizontalAlignment.Left);
		System.Windows.Forms.ListViewGroup listViewGroup11 = new System.Windows.Forms.ListViewGroup("Unclassified", System.Windows.Forms.HorizontalAlignment.Left);
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElrClassifierView));
		this.spl = new System.Windows.Forms.SplitContainer();
		this.tabBsPnl = new System.Windows.Forms.TabControl();
		this.tpBs = new System.Windows.Forms.TabPage();
		this.tbBs = new System.Windows.Forms.ListView();
		this.colBsElr = new System.Windows.Forms.ColumnHeader();
		this.tspBsParent = new System.Windows.Forms.Panel();
		this.tspBs = new System.Windows.Forms.ToolStripContainer();
		this.tbUcBs = new System.Windows.Forms.ListView();
		this.colUcBsElr = new System.Windows.Forms.ColumnHeader();
		this.tsBsTop = new System.Windows.Forms.ToolStrip();
		this.toolStripLabel = new System.Windows.Forms.ToolStripLabel();
		this.tsbMoveBsEnd = new System.Windows.Forms.ToolStripButton();
		this.tpPnl = new System.Windows.Forms.TabPage();
		this.tbPnl = new System.Windows.Forms.ListView();
		this.colPnlElr = new System.Windows.Forms.ColumnHeader();
		this.tspPnlParent = new System.Windows.Forms.Panel();
		this.tspPnl = new System.Windows.Forms.ToolStripContainer();
		this.tbUcPnl = new System.Windows.Forms.ListView();
		this.colUcPnlElr = new System.Windows.Forms.ColumnHeader();
		this.tsPnlTop = new System.Windows.Forms.ToolStrip();
		this.tsbMoveBsBase = new System.Windows.Forms.ToolStripButton();
		this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
		this.tpUnclassified = new System.Windows.Forms.TabPage();
		this.toolStripContainer2 = new System.Windows.Forms.ToolStripContainer();
		this.tbUc = new System.Windows.Forms.ListView();
		this.colUcElr = new System.Windows.Forms.ColumnHeader();
		this.toolStrip2 = new System.Windows.Forms.ToolStrip();
		this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
		this.tsbMoveToBs = new System.Windows.Forms.ToolStripButton();
		this.tsbMoveToPnl = new System.Windows.Forms.ToolStripButton();
		this.toolStripContainer = new System.Windows.Forms.ToolStripContainer();
		this.splForXbrlPages = new System.Windows.Forms.SplitContainer();
		this.tspMain = new System.Windows.Forms.ToolStrip();
		this.tsbToggleView = new System.Windows.Forms.ToolStripButton();
		this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
		this.tsbRunReport = new System.Windows.Forms.ToolStripButton();
		this.tsbSearchAll = new System.Windows.Forms.ToolStripButton();
		this.tsbToggleBsView = new System.Windows.Forms.ToolStripButton();
		this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
		this.tsbToggleBottomView = new System.Windows.Forms.ToolStripButton();
		this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
		this.tsbMoveBsLastRoleDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
		this.tsmiMoveBsLastRoleStart = new System.Windows.Forms.ToolStripMenuItem();
		this.tsmiMoveBsLastRoleEnd = new System.Windows.Forms.ToolStripMenuItem();
		this.tsbToolstripLabel = new System.Windows.Forms.ToolStripLabel();
		this.tsbMovePnlLastRoleDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
		this.presentationLinkBaseToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
		this.moveBothForwardAndBackDefinitionLinkBaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.tsmiMoveReverseClear = new System.Windows.Forms.ToolStripMenuItem();
		this.tsmiMoveBsReset = new System.Windows.Forms.ToolStripMenuItem();
		this.tsmiMoveReverseAll = new System.Windows.Forms.ToolStripMenuItem();
		this.tsmiMoveReverseBase = new System.Windows.Forms.ToolStripMenuItem();
		this.tsbSelection = new System.Windows.Forms.ToolStripButton();
		this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
		this.tsbCreateInstance = new System.Windows.Forms.ToolStripButton();
		this.tsbCheckLinkbase = new System.Windows.Forms.ToolStripButton();
		this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
		this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
		this.tcbReferenceSearch = new System.Windows.Forms.ToolStripComboBox();
		this.fileSystemWatcher = new System.IO.FileSystemWatcher();
		this.helpProvider = new System.Windows.Forms.HelpProvider();
		this.toolTip = new System.Windows.Forms.ToolTip(this.components);
		this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
		((System.ComponentModel.ISupportInitialize)(this.spl)).BeginInit();
		this.spl.Panel1.SuspendLayout();
		this.spl.Panel2.SuspendLayout();
		this.spl.SuspendLayout();
		this.tabBsPnl.SuspendLayout();
		this.tpBs.SuspendLayout();
		this.tspBsParent.SuspendLayout();
		this.tspBs.ContentPanel.SuspendLayout();
		this.tspBs.TopToolStripPanel.SuspendLayout();
		this.tspBs.SuspendLayout();
		this.tsBsTop.SuspendLayout();
		this.tpPnl.SuspendLayout();
		this.tspPnlParent.SuspendLayout();
		this.tspPnl.ContentPanel.SuspendLayout();
		this.tspPnl.TopToolStripPanel.SuspendLayout();
		this.tspPnl.SuspendLayout();
		this.tsPnlTop.SuspendLayout();
		this.tpUnclassified.SuspendLayout();
		this.toolStripContainer2.ContentPanel.SuspendLayout();
		this.toolStripContainer2.TopToolStripPanel.SuspendLayout();
		this.toolStripContainer2.SuspendLayout();
		this.toolStrip2.SuspendLayout();
		this.toolStripContainer.ContentPanel.SuspendLayout();
		this.toolStripContainer.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.splForXbrlPages)).BeginInit();
		this.splForXbrlPages.SuspendLayout();
		this.tspMain.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher)).BeginInit();
		this.toolStripContainer1.ContentPanel.SuspendLayout();
		this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
		this.toolStripContainer1.SuspendLayout();
		this.SuspendLayout();
		// 
		// spl
		// 
		this.spl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		this.spl.Dock = System.Windows.Forms.DockStyle.Fill;
		this.spl.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
		this.spl.IsSplitterFixed = true;
		this.spl.Location = new System.Drawing.Point(0, 0);
		this.spl.Name = "spl";
		// 
		// spl.Panel1
		// 
		this.spl.Panel1.Controls.Add(this.tabBsPnl);
		// 
		// spl.Panel2
		// 
		this.spl.Panel2.Controls.Add(this.toolStripContainer);
		this.spl.Size = new System.Drawing.Size(959, 530);
		this.spl.SplitterDistance = 300;
		this.spl.TabIndex = 0;
		// 
		// tabBsPnl
		// 
		this.tabBsPnl.Controls.Add(this.tpBs);
		this.tabBsPnl.Controls.Add(this.tpPnl);
		this.tabBsPnl.Controls.Add(this.tpUnclassified);
		this.tabBsPnl.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tabBsPnl.Location = new System.Drawing.Point(0, 0);
		this.tabBsPnl.Multiline = true;
		this.tabBsPnl.Name = "tabBsPnl";
		this.tabBsPnl.RightToLeftLayout = true;
		this.tabBsPnl.SelectedIndex = 0;
		this.tabBsPnl.Size = new System.Drawing.Size(296, 526);
		this.tabBsPnl.TabIndex = 0;
		this.tabBsPnl.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabBsPnl_Selected);
		// 
		// tpBs
		// 
		this.tpBs.Controls.Add(this.tbBs);
		this.tpBs.Controls.Add(this.tspBsParent);
		this.tpBs.Location = new System.Drawing.Point(4, 22);
		this.tpBs.Name = "tpBs";
		this.tpBs.Padding = new System.Windows.Forms.Padding(3);
		this.tpBs.Size = new System.Drawing.Size(288, 500);
		this.tpBs.TabIndex = 0;
		this.tpBs.Text = "BS";
		this.tpBs.ToolTipText = "BS";
		this.tpBs.UseVisualStyleBackColor = true;
		// 
		// tbBs
		// 
		this.tbBs.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
		this.tbBs.Activation = System.Windows.Forms.ItemActivation.OneClick;
		this.tbBs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tbBs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colBsElr});
		this.tbBs.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tbBs.FullRowSelect = true;
		listViewGroup6.Header = "";
		listViewGroup6.Name = "bsListViewGeneralInfoElrGroup";
		listViewGroup7.Header = "BS";
		listViewGroup7.Name = "bsListViewBsElrGroup";
		listViewGroup8.Header = "BS Edit";
		listViewGroup8.Name = "bsListViewBsEditElrGroup";
		this.tbBs.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup6,
            listViewGroup7,
            listViewGroup8});
		this.tbBs.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
		this.tbBs.HideSelection = false;
		this.tbBs.Location = new System.Drawing.Point(3, 3);
		this.tbBs.MultiSelect = false;
		this.tbBs.Name = "tbBs";
		this.tbBs.ShowItemToolTips = true;
		this.tbBs.Size = new System.Drawing.Size(282, 331);
		this.tbBs.TabIndex = 10;
		this.tbBs.UseCompatibleStateImageBehavior = false;
		this.tbBs.View = System.Windows.Forms.View.Details;
		this.tbBs.SelectedIndexChanged += new System.EventHandler(this.tbBs_SelectedIndexChanged);
		this.tbBs.Enter += new System.EventHandler(this.tbBs_Enter);
		// 
		// colBsElr
		// 
		this.colBsElr.Text = "BS";
		this.colBsElr.Width = 276;
		// 
		// tspBsParent
		// 
		this.tspBsParent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tspBsParent.Controls.Add(this.tspBs);
		this.tspBsParent.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.tspBsParent.Location = new System.Drawing.Point(3, 334);
		this.tspBsParent.Name = "tspBsParent";
		this.tspBsParent.Size = new System.Drawing.Size(282, 163);
		this.tspBsParent.TabIndex = 7;
		// 
		// tspBs
		// 
		this.tspBs.BottomToolStripPanelVisible = false;
		// 
		// tspBs.ContentPanel
		// 
		this.tspBs.ContentPanel.Controls.Add(this.tbUcBs);
		this.tspBs.ContentPanel.Size = new System.Drawing.Size(280, 136);
		this.tspBs.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tspBs.LeftToolStripPanelVisible = false;
		this.tspBs.Location = new System.Drawing.Point(0, 0);
		this.tspBs.Name = "tspBs";
		this.tspBs.RightToolStripPanelVisible = false;
		this.tspBs.Size = new System.Drawing.Size(280, 161);
		this.tspBs.TabIndex = 0;
		this.tspBs.TabStop = false;
		this.tspBs.Text = "tspBs";
		// 
		// tspBs.TopToolStripPanel
		// 
		this.tspBs.TopToolStripPanel.Controls.Add(this.tsBsTop);
		// 
		// tbUcBs
		// 
		this.tbUcBs.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
		this.tbUcBs.Activation = System.Windows.Forms.ItemActivation.OneClick;
		this.tbUcBs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tbUcBs.CheckBoxes = true;
		this.tbUcBs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colUcBsElr});
		this.tbUcBs.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tbUcBs.FullRowSelect = true;
		this.tbUcBs.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
		this.tbUcBs.HideSelection = false;
		this.tbUcBs.Location = new System.Drawing.Point(0, 0);
		this.tbUcBs.MultiSelect = false;
		this.tbUcBs.Name = "tbUcBs";
		this.tbUcBs.ShowGroups = false;
		this.tbUcBs.ShowItemToolTips = true;
		this.tbUcBs.Size = new System.Drawing.Size(280, 136);
		this.tbUcBs.TabIndex = 11;
		this.tbUcBs.UseCompatibleStateImageBehavior = false;
		this.tbUcBs.View = System.Windows.Forms.View.Details;
		this.tbUcBs.SelectedIndexChanged += new System.EventHandler(this.tbUcBs_SelectedIndexChanged);
		this.tbUcBs.Enter += new System.EventHandler(this.tbUcBs_Enter);
		// 
		// colUcBsElr
		// 
		this.colUcBsElr.Text = "ELRs";
		this.colUcBsElr.Width = 274;
		// 
		// tsBsTop
		// 
		this.tsBsTop.Dock = System.Windows.Forms.DockStyle.None;
		this.tsBsTop.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
		this.tsBsTop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel,
            this.tsbMoveBsEnd});
		this.tsBsTop.Location = new System.Drawing.Point(0, 0);
		this.tsBsTop.Name = "tsBsTop";
		this.tsBsTop.Size = new System.Drawing.Size(280, 25);
		this.tsBsTop.Stretch = true;
		this.tsBsTop.TabIndex = 0;
		// 
		// toolStripLabel
		// 
		this.toolStripLabel.Name = "toolStripLabel";
		this.toolStripLabel.Size = new System.Drawing.Size(84, 22);
		this.toolStripLabel.Text = "BS Edit";
		// 
		// tsbMoveBsEnd
		// 
		this.tsbMoveBsEnd.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
		this.tsbMoveBsEnd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tsbMoveBsEnd.Image = ImageResources.application_go;
		this.tsbMoveBsEnd.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tsbMoveBsEnd.Name = "tsbMoveBsEnd";
		this.tsbMoveBsEnd.Size = new System.Drawing.Size(23, 22);
		this.tsbMoveBsEnd.Text = "Move to BS";
		this.tsbMoveBsEnd.ToolTipText = "Move selected ELRs to BS";
		this.tsbMoveBsEnd.Click += new System.EventHandler(this.tsbMoveBsEnd_Click);
		// 
		// tpPnl
		// 
		this.tpPnl.Controls.Add(this.tbPnl);
		this.tpPnl.Controls.Add(this.tspPnlParent);
		this.tpPnl.Location = new System.Drawing.Point(4, 22);
		this.tpPnl.Name = "tpPnl";
		this.tpPnl.Padding = new System.Windows.Forms.Padding(3);
		this.tpPnl.Size = new System.Drawing.Size(288, 500);
		this.tpPnl.TabIndex = 1;
		this.tpPnl.Text = "PnL";
		this.tpPnl.ToolTipText = "Profit and Loss";
		this.tpPnl.UseVisualStyleBackColor = true;
		// 
		// tbPnl
		// 
		this.tbPnl.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
		this.tbPnl.Activation = System.Windows.Forms.ItemActivation.OneClick;
		this.tbPnl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tbPnl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colPnlElr});
		this.tbPnl.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tbPnl.FullRowSelect = true;
		listViewGroup9.Header = "";
		listViewGroup9.Name = "pnlListViewGeneralInfoElrGroup";
		listViewGroup10.Header = "PnL";
		listViewGroup10.Name = "pnlListViewPnlElrGroup";
		this.tbPnl.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup9,
            listViewGroup10});
		this.tbPnl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
		this.tbPnl.HideSelection = false;
		this.tbPnl.Location = new System.Drawing.Point(3, 3);
		this.tbPnl.MultiSelect = false;
		this.tbPnl.Name = "tbPnl";
		this.tbPnl.ShowItemToolTips = true;
		this.tbPnl.Size = new System.Drawing.Size(282, 340);
		this.tbPnl.TabIndex = 9;
		this.tbPnl.UseCompatibleStateImageBehavior = false;
		this.tbPnl.View = System.Windows.Forms.View.Details;
		this.tbPnl.SelectedIndexChanged += new System.EventHandler(this.tbPnl_SelectedIndexChanged);
		this.tbPnl.Enter += new System.EventHandler(this.tbPnl_Enter);
		// 
		// colPnlElr
		// 
		this.colPnlElr.Text = "PnL";
		this.colPnlElr.Width = 278;
		// 
		// tspPnlParent
		// 
		this.tspPnlParent.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
		this.tspPnlParent.Controls.Add(this.tspPnl);
		this.tspPnlParent.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.tspPnlParent.Location = new System.Drawing.Point(3, 343);
		this.tspPnlParent.Name = "tspPnlParent";
		this.tspPnlParent.Size = new System.Drawing.Size(282, 154);
		this.tspPnlParent.TabIndex = 8;
		// 
		// tspPnl
		// 
		this.tspPnl.BottomToolStripPanelVisible = false;
		// 
		// tspPnl.ContentPanel
		// 
		this.tspPnl.ContentPanel.Controls.Add(this.tbUcPnl);
		this.tspPnl.ContentPanel.Size = new System.Drawing.Size(282, 129);
		this.tspPnl.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.tspPnl.LeftToolStripPanelVisible = false;
		this.tspPnl.Location = new System.Drawing.Point(0, 0);
		this.tspPnl.Name = "tspPnl";
		this.tspPnl.RightToolStripPanelVisible = false;
		this.tspPnl.Size = new System.Drawing.Size(282, 154);
		this.tspPnl.TabIndex = 0;
		this.tspPnl.Text = "tspPnl";
		// 
		// tspPnl.TopToolStripPanel
		// 
		this.tspPnl.TopToolStripPanel.Controls.Add(this.tsPnlTop);
		// 
		// tbUcPnl
		// 
		this.tbUcPnl.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
		this.tbUcPnl.Activation = System.Windows.Forms.ItemActivation.OneClick;
		this.tbUcPnl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tbUcPnl.CheckBoxes = true;
		this.tbUcPnl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colUcPnlElr});
		this.tbUcPnl.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tbUcPnl.FullRowSelect = true;
		this.tbUcPnl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
		this.tbUcPnl.HideSelection = false;
		this.tbUcPnl.Location = new System.Drawing.Point(0, 0);
		this.tbUcPnl.MultiSelect = false;
		this.tbUcPnl.Name = "tbUcPnl";
		this.tbUcPnl.ShowGroups = false;
		this.tbUcPnl.ShowItemToolTips = true;
		this.tbUcPnl.Size = new System.Drawing.Size(282, 129);
		this.tbUcPnl.TabIndex = 12;
		this.tbUcPnl.UseCompatibleStateImageBehavior = false;
		this.tbUcPnl.View = System.Windows.Forms.View.Details;
		this.tbUcPnl.SelectedIndexChanged += new System.EventHandler(this.tbUcPnl_SelectedIndexChanged);
		this.tbUcPnl.Enter += new System.EventHandler(this.tbUcPnl_Enter);
		// 
		// colUcPnlElr
		// 
		this.colUcPnlElr.Text = "ELRs";
		this.colUcPnlElr.Width = 278;
		// 
		// tsPnlTop
		// 
		this.tsPnlTop.Dock = System.Windows.Forms.DockStyle.None;
		this.tsPnlTop.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
		this.tsPnlTop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbMoveBsBase,
            this.toolStripLabel1});
		this.tsPnlTop.Location = new System.Drawing.Point(0, 0);
		this.tsPnlTop.Name = "tsPnlTop";
		this.tsPnlTop.Size = new System.Drawing.Size(282, 25);
		this.tsPnlTop.Stretch = true;
		this.tsPnlTop.TabIndex = 0;
		// 
		// tsbMoveBsBase
		// 
		this.tsbMoveBsBase.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
		this.tsbMoveBsBase.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tsbMoveBsBase.Image = ImageResources.application_go;
		this.tsbMoveBsBase.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tsbMoveBsBase.Name = "tsbMoveBsBase";
		this.tsbMoveBsBase.Size = new System.Drawing.Size(23, 22);
		this.tsbMoveBsBase.Text = "Move to BS";
		this.tsbMoveBsBase.ToolTipText = "Move selected ELRs to BS";
		this.tsbMoveBsBase.Click += new System.EventHandler(this.tsbMoveBsBase_Click);
		// 
		// toolStripLabel1
		// 
		this.toolStripLabel1.Name = "toolStripLabel1";
		this.toolStripLabel1.Size = new System.Drawing.Size(84, 22);
		this.toolStripLabel1.Text = "BS Edit";
		// 
		// tpUnclassified
		// 
		this.tpUnclassified.Controls.Add(this.toolStripContainer2);
		this.tpUnclassified.Location = new System.Drawing.Point(4, 22);
		this.tpUnclassified.Name = "tpUnclassified";
		this.tpUnclassified.Size = new System.Drawing.Size(288, 500);
		this.tpUnclassified.TabIndex = 2;
		this.tpUnclassified.Text = "Unclassified";
		this.tpUnclassified.ToolTipText = "Unclassified";
		this.tpUnclassified.UseVisualStyleBackColor = true;
		// 
		// toolStripContainer2
		// 
		this.toolStripContainer2.BottomToolStripPanelVisible = false;
		// 
		// toolStripContainer2.ContentPanel
		// 
		this.toolStripContainer2.ContentPanel.Controls.Add(this.tbUc);
		this.toolStripContainer2.ContentPanel.Size = new System.Drawing.Size(288, 475);
		this.toolStripContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
		this.toolStripContainer2.LeftToolStripPanelVisible = false;
		this.toolStripContainer2.Location = new System.Drawing.Point(0, 0);
		this.toolStripContainer2.Name = "toolStripContainer2";
		this.toolStripContainer2.RightToolStripPanelVisible = false;
		this.toolStripContainer2.Size = new System.Drawing.Size(288, 500);
		this.toolStripContainer2.TabIndex = 12;
		this.toolStripContainer2.Text = "toolStripContainer2";
		// 
		// toolStripContainer2.TopToolStripPanel
		// 
		this.toolStripContainer2.TopToolStripPanel.Controls.Add(this.toolStrip2);
		// 
		// tbUc
		// 
		this.tbUc.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
		this.tbUc.Activation = System.Windows.Forms.ItemActivation.OneClick;
		this.tbUc.CheckBoxes = true;
		this.tbUc.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colUcElr});
		this.tbUc.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tbUc.FullRowSelect = true;
		listViewGroup11.Header = "Unclassified";
		listViewGroup11.Name = "unclassifiedListViewUnclassifiedElrGroup";
		this.tbUc.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup11});
		this.tbUc.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
		this.tbUc.HideSelection = false;
		this.tbUc.Location = new System.Drawing.Point(0, 0);
		this.tbUc.MultiSelect = false;
		this.tbUc.Name = "tbUc";
		this.tbUc.ShowItemToolTips = true;
		this.tbUc.Size = new System.Drawing.Size(288, 475);
		this.tbUc.TabIndex = 11;
		this.tbUc.UseCompatibleStateImageBehavior = false;
		this.tbUc.View = System.Windows.Forms.View.Details;
		this.tbUc.SelectedIndexChanged += new System.EventHandler(this.tbUc_SelectedIndexChanged);
		this.tbUc.Enter += new System.EventHandler(this.tbUc_Enter);
		// 
		// colUcElr
		// 
		this.colUcElr.Text = "Unclassified";
		this.colUcElr.Width = 284;
		// 
		// toolStrip2
		// 
		this.toolStrip2.CanOverflow = false;
		this.toolStrip2.Dock = System.Windows.Forms.DockStyle.None;
		this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
		this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel2,
            this.tsbMoveToBs,
            this.tsbMoveToPnl});
		this.toolStrip2.Location = new System.Drawing.Point(0, 0);
		this.toolStrip2.Name = "toolStrip2";
		this.toolStrip2.Size = new System.Drawing.Size(288, 25);
		this.toolStrip2.Stretch = true;
		this.toolStrip2.TabIndex = 0;
		// 
		// toolStripLabel2
		// 
		this.toolStripLabel2.Image = ImageResources.arrow_right;
		this.toolStripLabel2.Name = "toolStripLabel2";
		this.toolStripLabel2.Size = new System.Drawing.Size(152, 22);
		this.toolStripLabel2.Text = "Move unclassified ELRs to:";
		this.toolStripLabel2.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
		// 
		// tsbMoveToBs
		// 
		this.tsbMoveToBs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
		this.tsbMoveToBs.Image = ((System.Drawing.Image)(resources.GetObject("tsbMoveToBs.Image")));
		this.tsbMoveToBs.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tsbMoveToBs.Name = "tsbMoveToBs";
		this.tsbMoveToBs.Size = new System.Drawing.Size(24, 22);
		this.tsbMoveToBs.Text = "BS";
		this.tsbMoveToBs.ToolTipText = "Move checked ELRs to BS";
		this.tsbMoveToBs.Click += new System.EventHandler(this.tsbMoveToBs_Click);
		// 
		// tsbMoveToPnl
		// 
		this.tsbMoveToPnl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
		this.tsbMoveToPnl.Image = ((System.Drawing.Image)(resources.GetObject("tsbMoveToPnl.Image")));
		this.tsbMoveToPnl.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tsbMoveToPnl.Name = "tsbMoveToPnl";
		this.tsbMoveToPnl.Size = new System.Drawing.Size(34, 22);
		this.tsbMoveToPnl.Text = "PnL";
		this.tsbMoveToPnl.ToolTipText = "Move checked ELRs to PnL";
		this.tsbMoveToPnl.Click += new System.EventHandler(this.tsbMoveToPnl_Click);
		// 
		// toolStripContainer
		// 
		this.toolStripContainer.BottomToolStripPanelVisible = false;
		// 
		// toolStripContainer.ContentPanel
		// 
		this.toolStripContainer.ContentPanel.Controls.Add(this.splForXbrlPages);
		this.toolStripContainer.ContentPanel.Size = new System.Drawing.Size(651, 501);
		this.toolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
		this.toolStripContainer.LeftToolStripPanelVisible = false;
		this.toolStripContainer.Location = new System.Drawing.Point(0, 0);
		this.toolStripContainer.Name = "toolStripContainer";
		this.toolStripContainer.RightToolStripPanelVisible = false;
		this.toolStripContainer.Size = new System.Drawing.Size(651, 526);
		this.toolStripContainer.TabIndex = 0;
		this.toolStripContainer.Text = "tspBs";
		// 
		// splForXbrlPages
		// 
		this.splForXbrlPages.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.splForXbrlPages.Dock = System.Windows.Forms.DockStyle.Fill;
		this.splForXbrlPages.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
		this.splForXbrlPages.IsSplitterFixed = true;
		this.splForXbrlPages.Location = new System.Drawing.Point(0, 0);
		this.splForXbrlPages.Name = "splForXbrlPages";
		this.splForXbrlPages.Panel2Collapsed = true;
		this.splForXbrlPages.Size = new System.Drawing.Size(651, 501);
		this.splForXbrlPages.SplitterDistance = 250;
		this.splForXbrlPages.TabIndex = 0;
		// 
		// tspMain
		// 
		this.tspMain.Dock = System.Windows.Forms.DockStyle.None;
		this.tspMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
		this.tspMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbToggleView,
            this.toolStripSeparator1,
            this.tsbRunReport,
            this.tsbSearchAll,
            this.tsbToggleBsView,
            this.toolStripSeparator2,
            this.tsbToggleBottomView,
            this.toolStripSeparator5,
            this.tsbMoveBsLastRoleDropDownButton,
            this.tsbToolstripLabel,
            this.tsbMovePnlLastRoleDropDownButton,
            this.tsbSelection,
            this.toolStripSeparator3,
            this.tsbCreateInstance,
            this.tsbCheckLinkbase,
            this.toolStripSeparator4,
            this.toolStripLabel3,
            this.tcbReferenceSearch});
		this.tspMain.Location = new System.Drawing.Point(0, 0);
		this.tspMain.Name = "tspMain";
		this.tspMain.Size = new System.Drawing.Size(959, 25);
		this.tspMain.Stretch = true;
		this.tspMain.TabIndex = 0;
		this.tspMain.Text = "tspMain";
		// 
		// tsbToggleView
		// 
		this.tsbToggleView.Image = ((System.Drawing.Image)(resources.GetObject("tsbToggleView.Image")));
		this.tsbToggleView.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tsbToggleView.Name = "tsbToggleView";
		this.tsbToggleView.Size = new System.Drawing.Size(51, 22);
		this.tsbToggleView.Text = "Toggle";
		this.tsbToggleView.Click += new System.EventHandler(this.tsbToggleView_Click);
		// 
		// toolStripSeparator1
		// 
		this.toolStripSeparator1.Name = "toolStripSeparator1";
		this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
		// 
		// tsbRunReport
		// 
		this.tsbRunReport.CheckOnClick = true;
		this.tsbRunReport.Image = Icons.ShowExtendedLinks;
		this.tsbRunReport.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tsbRunReport.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
		this.tsbRunReport.Name = "tsbRunReport";
		this.tsbRunReport.Size = new System.Drawing.Size(71, 22);
		this.tsbRunReport.Text = "Report";
		this.tsbRunReport.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
		this.tsbRunReport.ToolTipText = "Preview Report";
		this.tsbRunReport.Visible = false;
		this.tsbRunReport.Click += new System.EventHandler(this.tsbRunReport_Click);
		// 
		// tsbSearchAll
		// 
		this.tsbSearchAll.CheckOnClick = true;
		this.tsbSearchAll.Image = ((System.Drawing.Image)(resources.GetObject("tsbSearchAll.Image")));
		this.tsbSearchAll.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tsbSearchAll.Name = "tsbSearchAll";
		this.tsbSearchAll.Size = new System.Drawing.Size(80, 22);
		this.tsbSearchAll.Text = "Search All";
		this.tsbSearchAll.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
		this.tsbSearchAll.Click += new System.EventHandler(this.tsbSearchAll_Click);
		// 
		// tsbToggleBsView
		// 
		this.tsbToggleBsView.CheckOnClick = true;
		this.tsbToggleBsView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
		this.tsbToggleBsView.Image = ((System.Drawing.Image)(resources.GetObject("tsbToggleBsView.Image")));
		this.tsbToggleBsView.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tsbToggleBsView.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
		this.tsbToggleBsView.Name = "tsbToggleBsView";
		this.tsbToggleBsView.Size = new System.Drawing.Size(23, 22);
		this.tsbToggleBsView.Text = "BS";
		this.tsbToggleBsView.ToolTipText = "View BS";
		this.tsbToggleBsView.Visible = false;
		this.tsbToggleBsView.Click += new System.EventHandler(this.tsbToggleBsView_Click);
		// 
		// toolStripSeparator2
		// 
		this.toolStripSeparator2.Name = "toolStripSeparator2";
		this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
		// 
		// tsbToggleBottomView
		// 
		this.tsbToggleBottomView.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
		this.tsbToggleBottomView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tsbToggleBottomView.Image = ((System.Drawing.Image)(resources.GetObject("tsbToggleBottomView.Image")));
		this.tsbToggleBottomView.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tsbToggleBottomView.Name = "tsbToggleBottomView";
		this.tsbToggleBottomView.Size = new System.Drawing.Size(23, 22);
		this.tsbToggleBottomView.Text = "Last Role to End";
		this.tsbToggleBottomView.ToolTipText = "Up/down";
		this.tsbToggleBottomView.Click += new System.EventHandler(this.tsbToggleBottomView_Click);
		// 
		// toolStripSeparator5
		// 
		this.toolStripSeparator5.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
		this.toolStripSeparator5.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
		this.toolStripSeparator5.Name = "toolStripSeparator5";
		this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
		// 
		// tsbMoveBsLastRoleDropDownButton
		// 
		this.tsbMoveBsLastRoleDropDownButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
		this.tsbMoveBsLastRoleDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
		this.tsbMoveBsLastRoleDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiMoveBsLastRoleStart,
            this.tsmiMoveBsLastRoleEnd});
		this.tsbMoveBsLastRoleDropDownButton.Image = ((System.Drawing.Image)(resources.GetObject("tsbMoveBsLastRoleDropDownButton.Image")));
		this.tsbMoveBsLastRoleDropDownButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.tsbMoveBsLastRoleDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tsbMoveBsLastRoleDropDownButton.Name = "tsbMoveBsLastRoleDropDownButton";
		this.tsbMoveBsLastRoleDropDownButton.Size = new System.Drawing.Size(13, 22);
		this.tsbMoveBsLastRoleDropDownButton.Text = "Move BS ELRs";
		this.tsbMoveBsLastRoleDropDownButton.Visible = false;
		// 
		// tsmiMoveBsLastRoleStart
		// 
		this.tsmiMoveBsLastRoleStart.Name = "tsmiMoveBsLastRoleStart";
		this.tsmiMoveBsLastRoleStart.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
		this.tsmiMoveBsLastRoleStart.Size = new System.Drawing.Size(189, 22);
		this.tsmiMoveBsLastRoleStart.Text = "Last Role to Start";
		this.tsmiMoveBsLastRoleStart.Click += new System.EventHandler(this.tsmiMoveLastRoleStart_Click);
		// 
		// tsmiMoveBsLastRoleEnd
		// 
		this.tsmiMoveBsLastRoleEnd.Name = "tsmiMoveBsLastRoleEnd";
		this.tsmiMoveBsLastRoleEnd.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F4)));
		this.tsmiMoveBsLastRoleEnd.Size = new System.Drawing.Size(189, 22);
		this.tsmiMoveBsLastRoleEnd.Text = "Last Role to End";
		this.tsmiMoveBsLastRoleEnd.Click += new System.EventHandler(this.tsmiMoveLastRoleEnd_Click);
		// 
		// tsbToolstripLabel
		// 
		this.tsbToolstripLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
		this.tsbToolstripLabel.Name = "tsbToolstripLabel";
		this.tsbToolstripLabel.Size = new System.Drawing.Size(0, 22);
		this.tsbToolstripLabel.ToolTipText = "Use this to move the last ELR in Presentation Link Base (BS or PnL). This checki" +
    "ng may occasionally hang, but it will eventually resolve itself.";
		this.tsbToolstripLabel.Visible = false;
		// 
		// tsbMovePnlLastRoleDropDownButton
		// 
		this.tsbMovePnlLastRoleDropDownButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
		this.tsbMovePnlLastRoleDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
		this.tsbMovePnlLastRoleDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.presentationLinkBaseToolStripMenuItem2,
            this.moveBothForwardAndBackDefinitionLinkBaseToolStripMenuItem,
            this.tsmiMoveReverseClear,
            this.tsmiMoveBsReset,
            this.tsmiMoveReverseAll,
            this.tsmiMoveReverseBase});
		this.tsbMovePnlLastRoleDropDownButton.Image = ((System.Drawing.Image)(resources.GetObject("tsbMovePnlLastRoleDropDownButton.Image")));
		this.tsbMovePnlLastRoleDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tsbMovePnlLastRoleDropDownButton.Name = "tsbMovePnlLastRoleDropDownButton";
		this.tsbMovePnlLastRoleDropDownButton.Size = new System.Drawing.Size(13, 22);
		this.tsbMovePnlLastRoleDropDownButton.Text = "Move PnL last ELR...";
		this.tsbMovePnlLastRoleDropDownButton.ToolTipText = "Move the last PnL ELR";
		this.tsbMovePnlLastRoleDropDownButton.Visible = false;
		// 
		// presentationLinkBaseToolStripMenuItem2
		// 
		this.presentationLinkBaseToolStripMenuItem2.Checked = true;
		this.presentationLinkBaseToolStripMenuItem2.CheckState = System.Windows.Forms.CheckState.Checked;
		this.presentationLinkBaseToolStripMenuItem2.Name = "presentationLinkBaseToolStripMenuItem2";
		this.presentationLinkBaseToolStripMenuItem2.Size = new System.Drawing.Size(385, 22);
		this.presentationLinkBaseToolStripMenuItem2.Text = "Last ELR in Presentation Link Base";
		this.presentationLinkBaseToolStripMenuItem2.ToolTipText = "Check this box to move the last BS ELR in the presentation linkbase forward or ba" +
    "ckward. This checking may occasionally hang, but it will eventually resolve iteself.";
		this.presentationLinkBaseToolStripMenuItem2.Click += new System.EventHandler(this.presentationLinkBaseToolStripMenuItem_Click);
		// 
		// moveBothForwardAndBackDefinitionLinkBaseToolStripMenuItem
		// 
		this.moveBothForwardAndBackDefinitionLinkBaseToolStripMenuItem.AutoSize = false;
		this.moveBothForwardAndBackDefinitionLinkBaseToolStripMenuItem.Name = "moveBothForwardAndBackDefinitionLinkBaseToolStripMenuItem";
		this.moveBothForwardAndBackDefinitionLinkBaseToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
		this.moveBothForwardAndBackDefinitionLinkBaseToolStripMenuItem.Text = "Last Role to End";
		this.moveBothForwardAndBackDefinitionLinkBaseToolStripMenuItem.ToolTipText = "Move the last ELR forward and back in the definition linkbase";
		this.moveBothForwardAndBackDefinitionLinkBaseToolStripMenuItem.Click += new System.EventHandler(this.moveBothForwardAndBackDefinitionLinkBaseToolStripMenuItem_Click);
		// 
		// tsmiMoveReverseClear
		// 
		this.tsmiMoveReverseClear.Checked = true;
		this.tsmiMoveReverseClear.CheckState = System.Windows.Forms.CheckState.Checked;
		this.tsmiMoveReverseClear.Name = "tsmiMoveReverseClear";
		this.tsmiMoveReverseClear.Size = new System.Drawing.Size(385, 22);
		this.tsmiMoveReverseClear.Text = "Clear reversed ELRs";
		this.tsmiMoveReverseClear.ToolTipText = "Clear the reversed ELRs";
		this.tsmiMoveReverseClear.Click += new System.EventHandler(this.tsmiMoveReverseClear_Click);
		// 
		// tsmiMoveBsReset
		// 
		this.tsmiMoveBsReset.Name = "tsmiMoveBsReset";
		this.tsmiMoveBsReset.Size = new System.Drawing.Size(385, 22);
		this.tsmiMoveBsReset.Text = "Reset all to last saved";
		this.tsmiMoveBsReset.ToolTipText = "Reset all ELRs to the lastest version that was saved";
		this.tsmiMoveBsReset.Click += new System.EventHandler(this.tsmiMoveBsReset_Click);
		// 
		// tsmiMoveReverseAll
		// 
		this.tsmiMoveReverseAll.Checked = true;
		this.tsmiMoveReverseAll.CheckState = System.Windows.Forms.CheckState.Checked;
		this.tsmiMoveReverseAll.Name = "tsmiMoveReverseAll";
		this.tsmiMoveReverseAll.Size = new System.Drawing.Size(385, 22);
		this.tsmiMoveReverseAll.Text = "Reverse all ELRs";
		this.tsmiMoveReverseAll.ToolTipText = "Reverse the order of all ELRs";
		this.tsmiMoveReverseAll.Click += new System.EventHandler(this.tsmiMoveReverseAll_Click);
		// 
		// tsmiMoveReverseBase
		// 
		this.tsmiMoveReverseBase.Name = "tsmiMoveReverseBase";
		this.tsmiMoveReverseBase.Size = new System.Drawing.Size(385, 22);
		this.tsmiMoveReverseBase.Text = "Reverse to base";
		this.tsmiMoveReverseBase.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.tsmiMoveReverseBase.ToolTipText = "Reverse the ELRs back to the base order";
		this.tsmiMoveReverseBase.Click += new System.EventHandler(this.tsmiMoveReverseBase_Click);
		// 
		// tsbSelection
		// 
		this.tsbSelection.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
		this.tsbSelection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tsbSelection.Image = ((System.Drawing.Image)(resources.GetObject("tsbSelection.Image")));
		this.tsbSelection.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tsbSelection.Name = "tsbSelection";
		this.tsbSelection.Size = new System.Drawing.Size(23, 22);
		this.tsbSelection.Text = "Selection";
		this.tsbSelection.Click += new System.EventHandler(this.tsbSelection_Click);
		// 
		// toolStripSeparator3
		// 
		this.toolStripSeparator3.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
		this.toolStripSeparator3.Name = "toolStripSeparator3";
		this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
		// 
		// tsbCreateInstance
		// 
		this.tsbCreateInstance.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
		this.tsbCreateInstance.Image = ((System.Drawing.Image)(resources.GetObject("tsbCreateInstance.Image")));
		this.tsbCreateInstance.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tsbCreateInstance.Name = "tsbCreateInstance";
		this.tsbCreateInstance.Size = new System.Drawing.Size(91, 22);
		this.tsbCreateInstance.Text = "Create Instance";
		this.tsbCreateInstance.ToolTipText = "Create the XBRL instance";
		this.tsbCreateInstance.Click += new System.EventHandler(this.tsbCreateInstance_Click);
		// 
		// tsbCheckLinkbase
		// 
		this.tsbCheckLinkbase.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
		this.tsbCheckLinkbase.CheckOnClick = true;
		this.tsbCheckLinkbase.Image = ImageResources.Validate;
		this.tsbCheckLinkbase.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tsbCheckLinkbase.Name = "tsbCheckLinkbase";
		this.tsbCheckLinkbase.Size = new System.Drawing.Size(118, 22);
		this.tsbCheckLinkbase.Text = "Check Linkbase";
		this.tsbCheckLinkbase.ToolTipText = "Check Pres. Linkbase";
		this.tsbCheckLinkbase.Click += new System.EventHandler(this.tsbCheckLinkbase_Click);
		// 
		// toolStripSeparator4
		// 
		this.toolStripSeparator4.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
		this.toolStripSeparator4.Name = "toolStripSeparator4";
		this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
		// 
		// toolStripLabel3
		// 
		this.toolStripLabel3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.toolStripLabel3.Image = ImageResources.find;
		this.toolStripLabel3.Name = "toolStripLabel3";
		this.toolStripLabel3.Size = new System.Drawing.Size(16, 22);
		this.toolStripLabel3.ToolTipText = "Reference Lookup";
		this.toolStripLabel3.Click += new System.EventHandler(this.toolStripLabel3_Click);
		// 
		// tcbReferenceSearch
		// 
		this.tcbReferenceSearch.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
		this.tcbReferenceSearch.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
		this.tcbReferenceSearch.AutoToolTip = true;
		this.tcbReferenceSearch.DropDownWidth = 200;
		this.tcbReferenceSearch.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
		this.tcbReferenceSearch.Name = "tcbReferenceSearch";
		this.tcbReferenceSearch.Size = new System.Drawing.Size(250, 25);
		this.tcbReferenceSearch.SelectedIndexChanged += new System.EventHandler(this.reference_SelectedIndexChanged);
		this.tcbReferenceSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.reference_KeyDown);
		// 
		// fileSystemWatcher
		// 
		this.fileSystemWatcher.EnableRaisingEvents = true;
		this.fileSystemWatcher.SynchronizingObject = this;
		// 
		// toolStripContainer1
		// 
		this.toolStripContainer1.BottomToolStripPanelVisible = false;
		// 
		// toolStripContainer1.ContentPanel
		// 
		this.toolStripContainer1.ContentPanel.Controls.Add(this.spl);
		this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(959, 530);
		this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.toolStripContainer1.LeftToolStripPanelVisible = false;
		this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
		this.toolStripContainer1.Name = "toolStripContainer1";
		this.toolStripContainer1.RightToolStripPanelVisible = false;
		this.toolStripContainer1.Size = new System.Drawing.Size(959, 555);
		this.toolStripContainer1.TabIndex = 5;
		this.toolStripContainer1.Text = "toolStripContainer1";
		// 
		// toolStripContainer1.TopToolStripPanel
		// 
		this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.tspMain);
		// 
		// ElrClassifierView
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.toolStripContainer1);
		this.Name = "ElrClassifierView";
		this.Size = new System.Drawing.Size(959, 555);
		this.Load += new System.EventHandler(this.ElrClassifierView_Load);
		this.spl.Panel1.ResumeLayout(false);
		this.spl.Panel2.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.spl)).EndInit();
		this.spl.ResumeLayout(false);
		this.tabBsPnl.ResumeLayout(false);
		this.tpBs.ResumeLayout(false);
		this.tspBsParent.ResumeLayout(false);
		this.tspBs.ContentPanel.ResumeLayout(false);
		this.tspBs.TopToolStripPanel.ResumeLayout(false);
		this.tspBs.TopToolStripPanel.PerformLayout();
		this.tspBs.ResumeLayout(false);
		this.tspBs.PerformLayout();
		this.tsBsTop.ResumeLayout(false);
		this.tsBsTop.PerformLayout();
		this.tpPnl.ResumeLayout(false);
		this.tspPnlParent.ResumeLayout(false);
		this.tspPnl.ContentPanel.ResumeLayout(false);
		this.tspPnl.TopToolStripPanel.ResumeLayout(false);
		this.tspPnl.TopToolStripPanel.PerformLayout();
		this.tspPnl.ResumeLayout(false);
		this.tspPnl.PerformLayout();
		this.tsPnlTop.ResumeLayout(false);
		this.tsPnlTop.PerformLayout();
		this.tpUnclassified.ResumeLayout(false);
		this.toolStripContainer2.ContentPanel.ResumeLayout(false);
		this.toolStripContainer2.TopToolStripPanel.ResumeLayout(false);
		this.toolStripContainer2.TopToolStripPanel.PerformLayout();
		this.toolStripContainer2.ResumeLayout(false);
		this.toolStripContainer2.PerformLayout();
		this.toolStrip2.ResumeLayout(false);
		this.toolStrip2.PerformLayout();
		this.toolStripContainer.ContentPanel.ResumeLayout(false);
		this.toolStripContainer.ResumeLayout(false);
		this.toolStripContainer.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.splForXbrlPages)).EndInit();
		this.splForXbrlPages.ResumeLayout(false);
		this.tspMain.ResumeLayout(false);
		this.tspMain.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher)).EndInit();
		this.toolStripContainer1.ContentPanel.ResumeLayout(false);
		this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
		this.toolStripContainer1.TopToolStripPanel.PerformLayout();
		this.toolStripContainer1.ResumeLayout(false);
		this.toolStripContainer1.PerformLayout();
		this.ResumeLayout(false);

	}
	#endregion
}
