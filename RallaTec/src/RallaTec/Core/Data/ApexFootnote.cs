/*
 * A data-contract footnote that holds its content and the set of facts it is attached to, with set
 * membership decided by DataItemComparer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RallaTec.Core.Data
{
    [DataContract(Namespace = "http://www.WelriRa.com")]
    public class ApexFootnote
    {
        [DataMember]
        public string Content { get; set; }

        /// <summary>
        /// Recomputed on every read from Content. The empty setter discards any assignment.
        /// </summary>
        public string PlainTextTrimmedContent
        {
            get { return HtmlTextHelper.GetPlainText(Content).Trim(); }
            private set { }
        }

        /// <summary>
        /// The data contract serializer skips field initializers, so on load this set comes only
        /// from the LinkedFacts setter.
        /// </summary>
        private HashSet<DataItem> linkedFacts =
            new HashSet<DataItem>(new DataItemComparer());


        /// <remarks>A set handed in, as the serializer does on load, is copied into one with the
        /// comparer.</remarks>
        [DataMember]
        public HashSet<DataItem> LinkedFacts
        {
            get { return linkedFacts; }
            set { linkedFacts = new HashSet<DataItem>(value, new DataItemComparer()); }
        }

        public ApexFootnote()
        {
            Content = string.Empty;
        }
    }
}
