using System.Collections.Generic;
using System.Linq;
using RallaTec;
using RallaTec.Core.Data;

namespace RallaTec.Core.ExtensionMethods.Taxonomy
{
    public static class TaxonomyExtensions
    {
        /// <summary>
        /// The statements that present a net loss as a negative amount: the project's profit and
        /// loss statements.
        /// </summary>
        public static HashSet<string> IsNegativelyTaggedPresentationAnchor(this ApexTaxonomy taxonomy, DataManager dm)
        {
            return new HashSet<string>(dm.ELRsForPNL.Concat(dm.ELRsUnclassifiedAssignedToPnL));
        }
    }
}
