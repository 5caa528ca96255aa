/*
 * Builds an XML report off the UI thread and lets the user save the result. The workspace
 * constructor hands the form's BackgroundWorker to a ReportBuilder; Process clears the previous
 * run and starts the worker. Progress reports move the bar, set the message line and append to the
 * detail log. On completion the form keeps the XmlDocument and opens the save dialog; on error or
 * cancel it restores the idle buttons. Four small methods set the Process/Cancel/Save/Close
 * enabled states for each phase, and every phase change goes through one of them.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using RallaTec.Core.Data;

public sealed class XmlReportForm : Form
{
    /// <summary>
    /// The report is built off the UI thread by the BackgroundWorker; this form only reacts to its
    /// progress and completion events.
    /// </summary>
    ElrWorkspace _workspace;
    /// <summary>
    /// Set only by the workspace constructor; the parameterless constructor leaves this and the
    /// workspace unset.
    /// </summary>
    ReportBuilder _reportBuilder;
    /// <summary>
    /// Holds the last successful build until the next Process click nulls it; it stays null after
    /// an error or cancellation.
    /// </summary>
    XmlDocument _xmlDoc;

    private IContainer components;
    /// <summary>
    /// Its progress and completion handlers are wired in InitializeComponent. Because the worker is
    /// started from the UI thread, those events are raised back on the UI thread, so the handlers
    /// can touch controls directly.
    /// </summary>
    private BackgroundWorker _backgroundWorker;
    private Button btnProcess;
    private Button btnCancel;
    private Button btnClose;
    private Button btnSave;
    private SaveFileDialog saveFileDialog1;
    private GroupBox _gbSeparator;
    private ProgressBar _progressBar;
    private TextBox _textboxProcess;
    private Label _lbMessage;
    private Panel _panelButtons;
    private Panel _panelProcess;
    private Panel _panelMessage;
    private Panel _gbDetail;
    private Button btnShowDetail;
    private ImageList img;
    private ToolTip toolTip;


    public XmlReportForm()
    {
        InitializeComponent();
    }

    public XmlReportForm(ElrWorkspace workspace)
    {
        InitializeComponent();
        // Mono gives the top-docked panels no preferred width, so the form keeps its designed size.
        this.AutoSize = false;
        this.Workspace = workspace;
        // The builder receives the form's worker so it can report progress and observe
        // cancellation through it.
        _reportBuilder = new ReportBuilder(workspace.DataManager, workspace, workspace.DataManager.contexts, _backgroundWorker);
        // Must run after the builder is created; it puts the buttons in their idle state and
        // starts with the detail log hidden.
        InitialXBRL();
    }

    ElrWorkspace Workspace
    {
        get
        {
            return _workspace;
        }
        set
        {
            _workspace = value;
            // The title is reset first so repeated assignments do not keep appending the workspace
            // name.
            base.Text = Res.E;
            if (_workspace != null)
            {
                // The resulting title is Res.E, then Res.F, then the document name.
                this.Text = this.Text + Res.F + Workspace.GetDocumentName();
            }
        }
    }

    private void XmlReportForm_Load(object sender, EventArgs e)
    {
    }

    private void btnProcess_Click(object sender, EventArgs e)
    {
        // Disabling Process before RunWorkerAsync keeps a second click from starting the worker
        // while it is busy, which would throw.
        StartDoWork();
        // The log, message and previous document are cleared before starting, so a failed or
        // cancelled run leaves nothing to save.
        _textboxProcess.Clear();
        _lbMessage.Text = string.Empty;
        this._xmlDoc = null;
        _backgroundWorker.RunWorkerAsync();
    }

    private void btnClose_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
        // CancelAsync only requests a stop; the worker must check for it, and RunWorkerCompleted
        // still fires afterwards. Process stays off until then, when the worker has stopped.
        StopDoWork();
        // This has to follow StopDoWork, because StopDoWork re-enables Process.
        this.btnProcess.Enabled = false;
        _backgroundWorker.CancelAsync();

    }

    private void btnSave_Click(object sender, EventArgs e)
    {
        SaveXBRL();
        // XBRLSaved runs whether the dialog was cancelled, the save failed or no document existed,
        // so Save is left enabled in each case.
        XBRLSaved();

    }


    void SaveXBRL()
    {
        // Save is reachable before any successful build, so a missing document is reported instead
        // of saving.
        if (this._xmlDoc == null)
        {
            MessageBox.Show(Res.G, this.ProductName);
            return;
        }
        // Only the base name is proposed; the dialog's DefaultExt supplies the extension when the
        // user types none.
        saveFileDialog1.FileName = Workspace.GetDocumentName();
        DialogResult result = saveFileDialog1.ShowDialog();
        if (result == DialogResult.OK)
        {
            try
            {
                this._xmlDoc.Save(saveFileDialog1.FileName);
                MessageBox.Show(Res.H, this.ProductName);
            }
            catch (Exception ex)
            {
                // A failed write is reported with the exception message appended and leaves
                // _xmlDoc in place, so the save can be retried.
                MessageBox.Show(Res.I + ex.Message, this.ProductName);
            }
        }
    }

    void InitialXBRL()
    {
        this.btnProcess.Enabled = true;
        this.btnCancel.Enabled = false;
        this.btnSave.Enabled = false;
        this.btnClose.Enabled = true;
        this.btnProcess.Focus();
        _gbDetail.Visible = false;

    }

    /// <summary>
    /// While running, Cancel is the only enabled button, so the form cannot be closed through Close
    /// mid-build.
    /// </summary>
    void StartDoWork()
    {
        this.btnProcess.Enabled = false;
        this.btnCancel.Enabled = true;
        this.btnSave.Enabled = false;
        this.btnClose.Enabled = false;
    }

    void StopDoWork()
    {
        this.btnProcess.Enabled = true;
        this.btnCancel.Enabled = false;
        this.btnSave.Enabled = false;
        this.btnClose.Enabled = true;
        btnClose.Focus();
    }

    /// <summary>
    /// A successful build immediately offers the save dialog; Save stays enabled so it can be
    /// repeated later.
    /// </summary>
    void XBRLDone()
    {
        this.btnProcess.Enabled = true;
        this.btnCancel.Enabled = false;
        this.btnSave.Enabled = true;
        this.btnClose.Enabled = true;
        this.btnSave.Focus();
        SaveXBRL();
    }

    /// <summary>
    /// Same button state as XBRLDone, but without reopening the save dialog.
    /// </summary>
    void XBRLSaved()
    {
        this.btnProcess.Enabled = true;
        this.btnCancel.Enabled = false;
        this.btnSave.Enabled = true;
        this.btnClose.Enabled = true;
        this.btnSave.Focus();
    }

    private void XmlReportForm_KeyDown(object sender, KeyEventArgs e)
    {
        // Pressing A while the Cancel button has focus and no build is running runs the completion
        // path directly, which opens the save dialog.
        if (e.KeyCode == Keys.A && !_backgroundWorker.IsBusy)
        {
            XBRLDone();
        }
    }

    private void XmlReportForm_HelpRequested(object sender, HelpEventArgs hlpevent)
    {
        ShowHelp();
        hlpevent.Handled = true;
    }

    private void XmlReportForm_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
    {
        ShowHelp();
        // Cancelling the event stops the form from switching into context-help cursor mode.
        e.Cancel = true;
    }

    void ShowHelp()
    {
        MessageBox.Show(Res.J, this.ProductName + Res.K, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    void ToggleDetail()
    {
        if (_gbDetail.Visible == false)
        {
            _gbDetail.Visible = true;
            // Image 1 marks the expanded log and image 0 the collapsed one.
            btnShowDetail.Image = img.Images[1];
            // Moving the caret to the end and scrolling keeps the newest log line visible when the
            // detail panel opens.
            this._textboxProcess.SelectionStart = Math.Max(0, _textboxProcess.Text.Length - 1);
            this._textboxProcess.SelectionLength = 0;
            this._textboxProcess.ScrollToCaret();
        }
        else if (_gbDetail.Visible == true)
        {
            _gbDetail.Visible = false;
            btnShowDetail.Image = img.Images[0];
        }
    }

    private void btnShowDetail_Click(object sender, EventArgs e)
    {
        ToggleDetail();
    }

    private void _worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        // UserState must be set on every progress report; a null state throws here.
        string message = e.UserState.ToString();
        // The worker must report a percentage inside the bar's range, 0 to 100 by default, or this
        // assignment throws.
        _progressBar.Value = e.ProgressPercentage;
        // Messages beginning with this prefix are shown in red as errors; all others use the
        // normal text color.
        if (message.StartsWith(Res.L))
        {
            _lbMessage.ForeColor = System.Drawing.Color.Red;
        }
        else
        {
            _lbMessage.ForeColor = System.Drawing.SystemColors.ControlText;
        }
        _lbMessage.Text = message;
        // The label shows only the latest message, while the log keeps every one in order.
        _textboxProcess.AppendText(message + System.Environment.NewLine);
        this._textboxProcess.SelectionStart = Math.Max(0, _textboxProcess.Text.Length - 1);
        this._textboxProcess.SelectionLength = 0;
        this._textboxProcess.ScrollToCaret();
    }

    private void _worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
    {
        // On error or cancellation the result is not read, because reading Result then would
        // throw. An error is shown as an error message, in red on the message line and in the log.
        if (e.Error != null)
        {
            // Passing the bar's current value leaves the bar where the failed build stopped.
            _worker_ProgressChanged(this, new ProgressChangedEventArgs(_progressBar.Value, Res.L + e.Error.Message));
            this.StopDoWork();
            return;
        }
        if (e.Cancelled)
        {
            this.StopDoWork();
            return;
        }
        // A result that is not an XmlDocument leaves the field null, and saving then shows the
        // no-document message.
        this._xmlDoc = e.Result as XmlDocument;
        // XBRLDone enables Save and immediately shows the save dialog for the new document.
        XBRLDone();
    }

    private void _lbMessage_DoubleClick(object sender, EventArgs e)
    {
        ToggleDetail();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            // The container owns the image list and tooltip; child controls are disposed by the
            // base call.
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// All four panels dock to the top, and later Controls.Add calls dock first. Because of that,
    /// the process panel ends up at the top, followed by the message panel, the detail log and
    /// finally the buttons. AcceptButton and CancelButton map Enter to Process and Escape to Close.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XmlReportForm));
        this._backgroundWorker = new System.ComponentModel.BackgroundWorker();
        this.btnProcess = new System.Windows.Forms.Button();
        this.btnCancel = new System.Windows.Forms.Button();
        this.btnClose = new System.Windows.Forms.Button();
        this.btnSave = new System.Windows.Forms.Button();
        this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
        this._progressBar = new System.Windows.Forms.ProgressBar();
        this._lbMessage = new System.Windows.Forms.Label();
        this._textboxProcess = new System.Windows.Forms.TextBox();
        this._gbSeparator = new System.Windows.Forms.GroupBox();
        this._panelButtons = new System.Windows.Forms.Panel();
        this._panelProcess = new System.Windows.Forms.Panel();
        this._panelMessage = new System.Windows.Forms.Panel();
        this.btnShowDetail = new System.Windows.Forms.Button();
        this.img = new System.Windows.Forms.ImageList(this.components);
        this._gbDetail = new System.Windows.Forms.Panel();
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this._panelButtons.SuspendLayout();
        this._panelProcess.SuspendLayout();
        this._panelMessage.SuspendLayout();
        this._gbDetail.SuspendLayout();
        this.SuspendLayout();
        // 
        // _backgroundWorker
        // 
        this._backgroundWorker.WorkerReportsProgress = true;
        this._backgroundWorker.WorkerSupportsCancellation = true;
        this._backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this._worker_ProgressChanged);
        this._backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this._worker_RunWorkerCompleted);
        // 
        // btnProcess
        // 
        this.btnProcess.Location = new System.Drawing.Point(12, 9);
        this.btnProcess.Name = StringDecoder.ResolveString(-135912310);
        this.btnProcess.Size = new System.Drawing.Size(99, 23);
        this.btnProcess.TabIndex = 1;
        this.btnProcess.Text = StringDecoder.ResolveString(-135912263);
        this.btnProcess.UseVisualStyleBackColor = true;
        this.btnProcess.Click += new System.EventHandler(this.btnProcess_Click);
        // 
        // btnCancel
        // 
        this.btnCancel.Enabled = false;
        this.btnCancel.Location = new System.Drawing.Point(463, 9);
        this.btnCancel.Name = StringDecoder.ResolveString(-135914463);
        this.btnCancel.Size = new System.Drawing.Size(89, 23);
        this.btnCancel.TabIndex = 2;
        this.btnCancel.Text = StringDecoder.ResolveString(-135912277);
        this.btnCancel.UseVisualStyleBackColor = true;
        this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        this.btnCancel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.XmlReportForm_KeyDown);
        // 
        // btnClose
        // 
        this.btnClose.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
        this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnClose.Location = new System.Drawing.Point(463, 13);
        this.btnClose.Name = StringDecoder.ResolveString(-135888438);
        this.btnClose.Size = new System.Drawing.Size(75, 23);
        this.btnClose.TabIndex = 4;
        this.btnClose.Text = StringDecoder.ResolveString(-135888391);
        this.btnClose.UseVisualStyleBackColor = true;
        this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
        // 
        // btnSave
        // 
        this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        this.btnSave.Enabled = false;
        this.btnSave.Location = new System.Drawing.Point(313, 13);
        this.btnSave.Name = StringDecoder.ResolveString(-135912240);
        this.btnSave.Size = new System.Drawing.Size(123, 23);
        this.btnSave.TabIndex = 3;
        this.btnSave.Text = StringDecoder.ResolveString(-135912242);
        this.btnSave.UseVisualStyleBackColor = true;
        this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
        // 
        // saveFileDialog1
        // 
        this.saveFileDialog1.DefaultExt = StringDecoder.ResolveString(-135912201);
        this.saveFileDialog1.Filter = StringDecoder.ResolveString(-135912223);
        this.saveFileDialog1.Title = StringDecoder.ResolveString(-135912442);
        // 
        // _progressBar
        // 
        this._progressBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this._progressBar.Location = new System.Drawing.Point(136, 9);
        this._progressBar.Name = StringDecoder.ResolveString(-135912409);
        this._progressBar.Size = new System.Drawing.Size(300, 23);
        this._progressBar.TabIndex = 0;
        // 
        // _lbMessage
        // 
        this._lbMessage.Location = new System.Drawing.Point(4, 7);
        this._lbMessage.Margin = new System.Windows.Forms.Padding(3);
        this._lbMessage.Name = StringDecoder.ResolveString(-135912374);
        this._lbMessage.Size = new System.Drawing.Size(510, 23);
        this._lbMessage.TabIndex = 2;
        this._lbMessage.Text = StringDecoder.ResolveString(-135912324);
        this._lbMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this._lbMessage.DoubleClick += new System.EventHandler(this._lbMessage_DoubleClick);
        // 
        // _textboxProcess
        // 
        this._textboxProcess.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this._textboxProcess.Location = new System.Drawing.Point(3, 3);
        this._textboxProcess.MaximumSize = new System.Drawing.Size(680, 170);
        this._textboxProcess.MinimumSize = new System.Drawing.Size(550, 170);
        this._textboxProcess.Multiline = true;
        this._textboxProcess.Name = StringDecoder.ResolveString(-135910518);
        this._textboxProcess.ReadOnly = true;
        this._textboxProcess.ScrollBars = System.Windows.Forms.ScrollBars.Both;
        this._textboxProcess.Size = new System.Drawing.Size(550, 170);
        this._textboxProcess.TabIndex = 1;
        this._textboxProcess.TabStop = false;
        this._textboxProcess.WordWrap = false;
        // 
        // _gbSeparator
        // 
        this._gbSeparator.BackColor = System.Drawing.Color.Black;
        this._gbSeparator.Dock = System.Windows.Forms.DockStyle.Top;
        this._gbSeparator.ForeColor = System.Drawing.Color.Black;
        this._gbSeparator.Location = new System.Drawing.Point(0, 0);
        this._gbSeparator.Name = StringDecoder.ResolveString(-135910465);
        this._gbSeparator.Size = new System.Drawing.Size(557, 1);
        this._gbSeparator.TabIndex = 0;
        this._gbSeparator.TabStop = false;
        // 
        // _panelButtons
        // 
        this._panelButtons.Controls.Add(this._gbSeparator);
        this._panelButtons.Controls.Add(this.btnSave);
        this._panelButtons.Controls.Add(this.btnClose);
        this._panelButtons.Dock = System.Windows.Forms.DockStyle.Top;
        this._panelButtons.Location = new System.Drawing.Point(0, 256);
        this._panelButtons.MinimumSize = new System.Drawing.Size(555, 50);
        this._panelButtons.Name = StringDecoder.ResolveString(-135910481);
        this._panelButtons.Size = new System.Drawing.Size(557, 50);
        this._panelButtons.TabIndex = 1;
        // 
        // _panelProcess
        // 
        this._panelProcess.Controls.Add(this._progressBar);
        this._panelProcess.Controls.Add(this.btnProcess);
        this._panelProcess.Controls.Add(this.btnCancel);
        this._panelProcess.Dock = System.Windows.Forms.DockStyle.Top;
        this._panelProcess.Location = new System.Drawing.Point(0, 0);
        this._panelProcess.MinimumSize = new System.Drawing.Size(555, 44);
        this._panelProcess.Name = StringDecoder.ResolveString(-135910446);
        this._panelProcess.Size = new System.Drawing.Size(557, 44);
        this._panelProcess.TabIndex = 2;
        // 
        // _panelMessage
        // 
        this._panelMessage.Controls.Add(this.btnShowDetail);
        this._panelMessage.Controls.Add(this._lbMessage);
        this._panelMessage.Dock = System.Windows.Forms.DockStyle.Top;
        this._panelMessage.Location = new System.Drawing.Point(0, 44);
        this._panelMessage.MinimumSize = new System.Drawing.Size(684, 36);
        this._panelMessage.Name = StringDecoder.ResolveString(-135910458);
        this._panelMessage.Size = new System.Drawing.Size(684, 36);
        this._panelMessage.TabIndex = 3;
        // 
        // btnShowDetail
        // 
        this.btnShowDetail.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.btnShowDetail.AutoSize = true;
        this.btnShowDetail.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.btnShowDetail.FlatAppearance.BorderSize = 0;
        this.btnShowDetail.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btnShowDetail.ImageKey = StringDecoder.ResolveString(-135910419);
        this.btnShowDetail.ImageList = this.img;
        this.btnShowDetail.Location = new System.Drawing.Point(530, 8);
        this.btnShowDetail.Name = StringDecoder.ResolveString(-135910626);
        this.btnShowDetail.Size = new System.Drawing.Size(22, 22);
        this.btnShowDetail.TabIndex = 3;
        this.btnShowDetail.TabStop = false;
        this.btnShowDetail.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
        this.toolTip.SetToolTip(this.btnShowDetail, StringDecoder.ResolveString(-135910649));
        this.btnShowDetail.UseVisualStyleBackColor = true;
        this.btnShowDetail.Click += new System.EventHandler(this.btnShowDetail_Click);
        // 
        // img
        // 
        this.img.Images.AddRange(new System.Drawing.Image[] { new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16) });
        this.img.TransparentColor = System.Drawing.Color.Transparent;
        this.img.Images.SetKeyName(0, StringDecoder.ResolveString(-135910419));
        this.img.Images.SetKeyName(1, StringDecoder.ResolveString(-135910539));
        // 
        // _gbDetail
        // 
        this._gbDetail.Controls.Add(this._textboxProcess);
        this._gbDetail.Dock = System.Windows.Forms.DockStyle.Top;
        this._gbDetail.Location = new System.Drawing.Point(0, 80);
        this._gbDetail.MinimumSize = new System.Drawing.Size(555, 176);
        this._gbDetail.Name = StringDecoder.ResolveString(-135910760);
        this._gbDetail.Size = new System.Drawing.Size(557, 176);
        this._gbDetail.TabIndex = 0;
        // 
        // XmlReportForm
        // 
        this.AcceptButton = this.btnProcess;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.AutoSize = true;
        this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.BackColor = System.Drawing.Color.White;
        this.CancelButton = this.btnClose;
        this.ClientSize = new System.Drawing.Size(557, 482);
        this.Controls.Add(this._panelButtons);
        this.Controls.Add(this._gbDetail);
        this.Controls.Add(this._panelMessage);
        this.Controls.Add(this._panelProcess);
        this.HelpButton = true;
        this.Icon = (System.Drawing.Icon)resources.GetObject(StringDecoder.ResolveString(-135874679));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(573, 38);
        this.Name = StringDecoder.ResolveString(-135910784);
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = Res.E;
        this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.XmlReportForm_HelpButtonClicked);
        this.Load += new System.EventHandler(this.XmlReportForm_Load);
        this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.XmlReportForm_HelpRequested);
        this._panelButtons.ResumeLayout(false);
        this._panelProcess.ResumeLayout(false);
        this._panelMessage.ResumeLayout(false);
        this._panelMessage.PerformLayout();
        this._gbDetail.ResumeLayout(false);
        this._gbDetail.PerformLayout();
        this.ResumeLayout(false);
    }
}
