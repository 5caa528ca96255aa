/*
 * Enumerates three arc kinds linking hypercube, dimension, domain and member in turn.
 */
namespace Jalvono.MAX.AXE.XBRLParser
{
    public enum ArcType
    {
        HypercubeToDimension,
        DimensionToDomain,
        DomainToMember
    }
}
