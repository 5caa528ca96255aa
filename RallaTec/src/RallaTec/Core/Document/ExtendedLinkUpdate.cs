/*
 * Carries one update notice for extended links: the kind of update and the names of the links it
 * applies to.
 */
using System;
using System.Collections.Generic;

namespace RallaTec.Core.Document
{
    public enum ExtendedLinkUpdateType
    {
        RecalculateExtendedLinks,
        SetAsSettingsNode
    }

    /// <summary>Which statement lists changed, and how.</summary>
    public class ExtendedLinkUpdateEventArgs : EventArgs
    {
        public ExtendedLinkUpdateEventArgs(ExtendedLinkUpdateType updateType, List<string> extendedLinks)
        {
            UpdateType = updateType;
            ExtendedLinks = extendedLinks;
        }

        /// <summary>
        /// Wraps a single link in a one-element list, so handlers always read ExtendedLinks as a
        /// list.
        /// </summary>
        public ExtendedLinkUpdateEventArgs(ExtendedLinkUpdateType updateType, string extendedLink)
            : this(updateType, new List<string> { extendedLink })
        {
        }

        public ExtendedLinkUpdateType UpdateType { get; private set; }
        public List<string> ExtendedLinks { get; private set; }
    }
}
