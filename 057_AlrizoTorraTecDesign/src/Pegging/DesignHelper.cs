using System;
using System.Collections.Generic;
using System.Linq;
using Alrizo.Diagram;
using Alrizo.TorraTec.Diagrams;

namespace Alrizo.TorraTec.Design
{
    /// <summary>
    /// The pegging editors' walks over their diagrams: anchors, linked symbols and the Start/End connectors.
    /// </summary>
    internal static partial class DesignHelper
    {
        public static MDShapeBoundsAnchor GetAnchor(Element elt, AnchorPosition position) => elt?.GetAnchor(position);

        public static Element GetConnectedElement(Element elt, AnchorPosition position, bool first = true) =>
            elt?.GetConnectedElement(position, first);

        public static List<Element> GetConnectedElements(Element elt, AnchorPosition position) =>
            elt == null ? new List<Element>() : elt.GetConnectedElements(position, false).ToList();

        /// <summary>
        /// The Start connector: "Start" in the model view, "S" in the flow editor.
        /// </summary>
        public static bool IsStartSymbol(Element elt) => elt is MDConnector && (elt.Name == "Start" || elt.Name == "S");

        /// <summary>
        /// The End connector: "End" in the model view, "E" in the flow editor.
        /// </summary>
        public static bool IsEndSymbol(Element elt) => elt is MDConnector && (elt.Name == "End" || elt.Name == "E");

        public static bool HasManyLinksAtAnchor(Element elt, AnchorPosition position)
        {
            var anchor = GetAnchor(elt, position);
            return anchor != null && anchor.Links.Count > 1;
        }

        /// <summary>
        /// The element itself or the first of its owners (an area's flow) or parents of the given type; null when none
        /// is.
        /// </summary>
        public static Element GetTargetElement(Element elt, Type type)
        {
            while (elt != null)
            {
                if (type.IsInstanceOfType(elt))
                    return elt;
                elt = (elt as MDConnectableObject)?.Owner ?? elt.Parent;
            }
            return null;
        }

        /// <summary>
        /// Follows the links at <paramref name="position"/> from <paramref name="source"/> until an element of the
        /// given type; false when the chain ends first.
        /// </summary>
        public static bool TryGetLinkedElement(Element source, Type type, AnchorPosition position, out Element linked)
        {
            var seen = new HashSet<Element>();
            linked = source;
            while (linked != null && seen.Add(linked))
            {
                if (type.IsInstanceOfType(linked))
                    return true;
                linked = linked.GetConnectedElement(position, true);
            }
            linked = null;
            return false;
        }
    }
}
