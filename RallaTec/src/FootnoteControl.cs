/*
 * Shows the host's footnotes in a tree, with each footnote as a top-level node and its linked
 * facts as child nodes, and edits the selected footnote's HTML in the side editor. Node Tags carry
 * the model objects: ApexFootnote for footnotes, DataItem for facts. Selection drives everything.
 * BeforeSelect writes the editor text back into the footnote being left and loads the next one,
 * and AfterSelect then sets the button states and editor for the new node. Every change to the
 * footnote list or to the linked facts sets DataManager.IsDirty. Facts are added from the host
 * grid's current cell.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using RallaTec.Core.Data;



/// <summary>
/// User control to display/provide access to footnotes.
/// </summary>
public sealed partial class FootnoteControl : UserControl
{
	/// <summary>
	/// Supplies the view model (DataManager and the current grid cell) and HideEditorPanel. The
	/// parameterless constructor leaves it null, and only btnSave_Click checks for that, so it must
	/// be set before Load runs.
	/// </summary>
	public ElrClassifierView Host;
	
	public FootnoteControl()
	{
		InitializeComponent();
	}


	public FootnoteControl(ElrClassifierView host)
	{
		InitializeComponent();

		Host = host;
	}



	private DataManager DataManager
	{
		get { return Host.GetViewModel().DataManager; }
	}




	//======
	private void RenderTreeView()
	{
		// Each footnote becomes a top-level node with its facts below it. Selecting the first node
		// raises the select events, which load its content into the editor.
		DataManager.Footnotes.ForEach(PopulateTree);

		if (tvFootnotes.Nodes.Count > 0) tvFootnotes.SelectedNode = tvFootnotes.Nodes[0];
	}




	//======
	HtmlViewerControl htmlEditor;
	

	private void FootnoteControl_Load(object sender, EventArgs e)
	{
		RenderTreeView();
		// Sets the button and editor states directly, because an empty tree selects nothing and so
		// raises no AfterSelect.
		tvFootnotes_BeforeSelect();
	}


    #region buttons & toolbar
	//~~~~~~
	private void btnSave_Click(object sender, EventArgs e)
	{
		// Only hides the panel. The editor text is copied into the footnote in
		// tvFootnotes_BeforeSelect, not here.
		if(Host != null)
			{Host.HideEditorPanel();}
		
	}


	//~~~~~
	private void btnAddFootnote_Click(object sender, EventArgs e)
	{
        ApexFootnote newFootnote = new ApexFootnote();

        DataManager.Footnotes.Add(newFootnote);
        DataManager.IsDirty = true;


        String strLabelContent = HtmlTextHelper.GetPlainText(newFootnote.Content).Trim();
        // Builds the same label as UpdateFootnoteTextForNode: "FN - " plus at most the first 100
        // characters of the trimmed plain text.
        TreeNode footnoteNode = new TreeNode("FN - " + strLabelContent.Substring(0, Math.Min(100, strLabelContent.Length)));
        footnoteNode.Tag = newFootnote;
        footnoteNode.ImageIndex = 0;
        footnoteNode.SelectedImageIndex = 0;
        footnoteNode.StateImageIndex = 0;
        tvFootnotes.Nodes.Add(footnoteNode);

        //Select the node since we will be editing it
        //SELECTING THE NODE WILL TAKE CARE OF LOADING NEW CONTENT INTO THE EDITOR

        tvFootnotes.SelectedNode = footnoteNode;
	}




    private void tvFootnotes_BeforeSelect(object sender, TreeViewCancelEventArgs e)
    {

        //SAVE CHANGES TO CURRENTLY SELECTED NODE - 
        // IF THE BOX CONTENTES DIFFER FROM THE CURRENTLY SELECTED NODE, UPDATE THAT NODE

        if (tvFootnotes.SelectedNode != null)
        {
					ApexFootnote footnote = tvFootnotes.SelectedNode.Tag as ApexFootnote;
					if(footnote != null) //IF THE CHANGED NODE IS A FOOTNOTE...(NOT A FACT)
            {
                // IsDirty is set only when the HTML really differs, so moving between nodes
                // without editing leaves the data clean.
                if (!footnote.Content.Equals(htmlEditor.HTML))
                {
                    footnote.Content = htmlEditor.HTML;
                    DataManager.IsDirty = true;
                }



                // The label is refreshed even when nothing changed, so it always follows the
                // current content.
                UpdateFootnoteTextForNode(footnote, tvFootnotes.SelectedNode);
            }
        }


       

        //===============

        ApexFootnote newfootnote = e.Node.Tag as ApexFootnote; //Get the footnote associated with the NEW node to be selected

        // For a fact node the editor is left as it is here. The parameterless overload, called
        // from AfterSelect, then loads the parent footnote's content.
        if (newfootnote != null) htmlEditor.HTML = newfootnote.Content;     //IF THE NEW NODE IS A FOOTNOTE, UPDATE THE HTML TEXT IN THE EDITOR
      
    }



    private void UpdateFootnoteTextForNode(ApexFootnote footnote, TreeNode footnoteNode)
    {
		String strLabelContent = HtmlTextHelper.GetPlainText(footnote.Content).Trim();
      // Example: 250 characters of plain text keep the first 100; "Hi" gives "FN - Hi". Math.Min
      // stops Substring from throwing on short text.
      footnoteNode.Text = "FN - " + strLabelContent.Substring(0, Math.Min(100, strLabelContent.Length));  
    }

    private void UpdateDataItemTextForNode(DataItem dataItem, TreeNode dataItemNode)
    {
      string strContent = dataItem.ElementName;
      // Same 100-character cap as footnote labels, using the fact's ElementName with a "DI - "
      // prefix.
      dataItemNode.Text = "DI - " + strContent.Substring(0, Math.Min(100, strContent.Length));  
    }


	//~~~~~~
	private void btnDeleteFootnote_Click(object sender, EventArgs e)
	{
        if (tvFootnotes.SelectedNode == null)
        {
            MessageBox.Show("Please select a footnote to delete.", this.ProductName);
            return;
        }

        DialogResult confirmDirect = MessageBox.Show("Do you want to delete the footnote?" + "\n\n" +
                                                     "This cannot be undone.", this.ProductName, MessageBoxButtons.YesNo);
        
        //delete
        if (confirmDirect == DialogResult.Yes)
        {
            ApexFootnote ffnt = tvFootnotes.SelectedNode.Tag as ApexFootnote;


            // The delete button is enabled only for footnote nodes, so the Tag here is normally an
            // ApexFootnote.
            DataManager.Footnotes.Remove(ffnt);
            DataManager.IsDirty = true;

            // Nodes.Remove works on the top-level collection only, which is where footnote nodes
            // live.
            tvFootnotes.Nodes.Remove(tvFootnotes.SelectedNode);

            if(tvFootnotes.Nodes.Count == 0)
            {
                // When the last node is gone, this clears and disables the editor and leaves only
                // Add Footnote enabled.
                tvFootnotes_BeforeSelect();
                
            }
           
        }
	}


    /// <summary>
    /// Sets the state from the current selection. Nothing selected allows adding footnotes only; a
    /// footnote enables the editor and adding facts; a fact shows its parent's text read-only and
    /// allows removing it. Any other Tag disables everything.
    /// </summary>
    private void tvFootnotes_BeforeSelect()
    {
        TreeNode selectedNode = tvFootnotes.SelectedNode;

        if(selectedNode == null)
        {
            btnAddFootnote.Enabled = true;
            btnDeleteFootnote.Enabled = false;
            btnAddDataItem.Enabled = false;
            btnRemoveDataItem.Enabled = false;
            
           htmlEditor.HTML = string.Empty;
           htmlEditor.Enabled = false;
            
        }
       
        
        else if (selectedNode.Tag is ApexFootnote)
        {
            btnDeleteFootnote.Enabled = true;
            btnAddFootnote.Enabled = true;
            btnAddDataItem.Enabled = true;
            btnRemoveDataItem.Enabled = false;

            htmlEditor.Enabled = true;
            htmlEditor.HTML = (selectedNode.Tag as ApexFootnote).Content; 
        }
        else if (selectedNode.Tag is DataItem)
        {
            btnDeleteFootnote.Enabled = false;
            btnAddFootnote.Enabled = true;
            btnAddDataItem.Enabled = false;
            btnRemoveDataItem.Enabled = true;

            // Fact nodes are only ever created as children of footnote nodes, so Parent is the
            // owning footnote.
            ApexFootnote ffnt = selectedNode.Parent.Tag as ApexFootnote;

            if(ffnt == null)
            {
               htmlEditor.HTML = string.Empty; 
            } 
            else
            {
               htmlEditor.HTML = ffnt.Content; 
            }

            htmlEditor.Enabled = false;
        }
        else
        {
           btnAddFootnote.Enabled = false;
            btnDeleteFootnote.Enabled = false;
            btnAddDataItem.Enabled = false;
            btnRemoveDataItem.Enabled = false;
            
           htmlEditor.HTML = string.Empty;
           htmlEditor.Enabled = false;
           
        }
    }

    private void tvFootnotes_BeforeCheck(object sender, TreeViewCancelEventArgs e)
    {
    }



        /// <summary>
        /// Iterates through the tree containing fact
        /// </summary>
        /// <param name="treeNodeCollection">Tree containing facts to check</param>
        public void UncheckAll(TreeNodeCollection treeNodeCollection)
        {
            // Clears each top-level node and then, through ResetTreeChecked, every node below it.
            foreach(TreeNode node in treeNodeCollection)
            {
                node.Checked = false;
                ResetTreeChecked(node, false);
            }

        }

        /// <summary>
        /// Recursively set all child nodes of to the provided value
        /// </summary>
        /// <param name="parentNode">parent to set child nodes to associated value</param>
        /// <param name="check">value to set for child nodes</param>
        private void ResetTreeChecked(TreeNode parentNode, bool check)
        {
             foreach (TreeNode node in parentNode.Nodes)
             {
                 // Goes depth-first, so a node's subtree is set before the node itself.
                 ResetTreeChecked(node, check);
                 node.Checked = check;   
             }

        } 
    

    //~~~~
    private bool IsOkToAddFootnote()
    {
      if(tvFootnotes.SelectedNode == null)
      {return false;}

      // True only when a footnote node is selected; this gates adding a fact.
      if(tvFootnotes.SelectedNode.Tag is ApexFootnote)
      {return true;}
      
      return false;
    }

    private void btnAddDataItem_Click(object sender, EventArgs e)
    {
        TreeNode tnSelectedNode = tvFootnotes.SelectedNode;
        ApexFootnote ffntParent = tnSelectedNode.Tag as ApexFootnote;

        if (!IsOkToAddFootnote())
        {
            MessageBox.Show("Please select a footnote node to add a data item to.", ProductName);
            return;
        }

        //Get the selected grid cell
        System.Windows.Forms.DataGridViewCell DataItemCell = Host.GetViewModel().GetCurrentCell();

        
        if (DataItemCell == null)
        {
            MessageBox.Show("No datagrid item selected", ProductName);
            return;
        }
        
        // CHECK THAT THE ITEM IS A DATAITEM
        if (!(DataItemCell.Tag is AtomicDataItem))
        {
            MessageBox.Show("Selected item is not a Fact. Please select a Fact before adding this footnote", this.ProductName);
            return;
        }

        AtomicDataItem newFct = DataItemCell.Tag as AtomicDataItem;

        //add to footnote
        if (!ffntParent.LinkedFacts.Add(newFct))
        {
            MessageBox.Show("Item already exists, please select another item", this.ProductName);
            return;
        }

        //add to treeview
        
        TreeNode dataItemNode = new TreeNode();
        UpdateDataItemTextForNode(newFct, dataItemNode);
        
        dataItemNode.Tag = newFct;
        dataItemNode.ImageIndex = 1;
        dataItemNode.SelectedImageIndex = 1;
        dataItemNode.StateImageIndex = 1;

        tnSelectedNode.Nodes.Add(dataItemNode);
        
        // SELECT THIS NEW NODE
        tvFootnotes.SelectedNode = dataItemNode; 

        DataManager.IsDirty = true;
        
    }

    //~~~~
    private bool IsOkToRemoveFact()
    {
      if(tvFootnotes.SelectedNode == null)
      {return false;}
      
      // Needs an AtomicDataItem, which is narrower than the DataItem test that enables the remove
      // button.
      if(tvFootnotes.SelectedNode.Tag is AtomicDataItem)
      {return true;}
      
      return false;
    }

	//~~~~~
	private void btnRemoveDataItem_Click(object sender, EventArgs e)
    {
        TreeNode selTreeNode = tvFootnotes.SelectedNode;
        AtomicDataItem newFct = selTreeNode.Tag as AtomicDataItem;


        if (!IsOkToRemoveFact()) {MessageBox.Show( "Select a Footnote fact to delete.", this.ProductName); return;}


        ApexFootnote footnote = selTreeNode.Parent.Tag as ApexFootnote;
        // Removes the link from the model first; the node is taken out of the tree afterwards.
        footnote.LinkedFacts.Remove(newFct);
        
        DataManager.IsDirty = true;
        
        selTreeNode.Remove();


    }



    private void tvFootnotes_AfterSelect(object sender, TreeViewEventArgs e)
    {
        tvFootnotes_BeforeSelect();
    }



	#region Select an associated with data grid cell
	/////////////////----------Find Footnote Item----------//////////////////
		/// <summary>
		/// Select the tree node of the given footnote
		/// </summary>
	internal void SelectFootnote(ApexFootnote aFootnote)
	{
		// Only top-level nodes are searched, so facts are never matched. When nothing matches, the
		// current selection is kept.
		TreeNode selectedNode = tvFootnotes.Nodes.Cast<TreeNode>().Where(tn => tn.Tag as ApexFootnote == aFootnote).FirstOrDefault();
		if(selectedNode == null)
			return;
		
		// Setting SelectedNode raises the select events, which save the previous footnote and load
		// this one.
		tvFootnotes.SelectedNode = selectedNode;
	}
	#endregion
	
    private void tsMain_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {

    }


	#endregion


	internal sealed partial class StatusItemSource
	{
		private string selectedItem;
		private System.Collections.ObjectModel.ObservableCollection<string> items;

		public StatusItemSource()
		{
			System.Collections.ObjectModel.ObservableCollection<string> list = new System.Collections.ObjectModel.ObservableCollection<string>();
			list.Add("1");
			list.Add("2");
			list.Add("3");
			list.Add("4");
			list.Add("5");
			SetItems(list);
		}

		private void SetItems(System.Collections.ObjectModel.ObservableCollection<string> list)
		{
			items = list;
			// The first entry becomes the selection, or null when the list is empty. The
			// constructor always passes "1" to "5", so it starts at "1".
			selectedItem = list.FirstOrDefault();
		}
	}

}
