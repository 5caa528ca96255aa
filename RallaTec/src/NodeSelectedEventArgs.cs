using System;
using Jalvono.MAX.AXE.XBRLParser;
using System.Windows.Forms;

#region NodeSelectedEventArgs
/// <summary>
/// This is the event object to enable hand off to other classes when a specific element is selected.
/// </summary>
public sealed class NodeSelectedEventArgs : EventArgs
{
	private string label;
	private ConceptInfo concept;
	private string name;
	private string val;

	public NodeSelectedEventArgs()
	{
	}

	public string GetLabel()
	{
		return label;
	}

	public void SetLabel(string label)
	{
		this.label = label;
	}

	public ConceptInfo GetConcept()
	{
		return concept;
	}

	public void SetConcept(ConceptInfo concept)
	{
		this.concept = concept;
	}

	public string GetName()
	{
		return name;
	}

	public void SetName(string name)
	{
		this.name = name;
	}

	public string GetValue()
	{
		return val;
	}

	public void SetValue(string val)
	{
		this.val = val;
	}
}
#endregion
