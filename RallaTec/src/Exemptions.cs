using System.Collections.Generic;
using RallaTec.Core.Utility;

/// <summary>
/// The states of a calculated total's exemption: dissented, the total is entered by hand; the
/// requirement back, it is calculated.
/// </summary>
public static class Exemptions
{
    public enum ExemptionState
    {
        RequirementChanged = (int)TriStateTreeView.CheckedState.Unchecked,
        DissentedChanged = (int)TriStateTreeView.CheckedState.Checked
    }

    public static readonly Dictionary<ExemptionState, string> ToolTips = new Dictionary<ExemptionState, string>
    {
        { ExemptionState.DissentedChanged, "Exempted: this total is entered by hand." },
        { ExemptionState.RequirementChanged, "This total is calculated from its items." }
    };
}
