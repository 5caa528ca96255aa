namespace RallaTec.Core.Controls
{
    /// <summary>Describes the tuple a column shows.</summary>
    public class TupleDescriptor
    {
    }
}
