/*
 * Loads and saves DevExpress dock layouts with two adjustments. Layouts stamped with a version
 * newer than LAYOUT_VERSION are refused before deserialization starts. Item type names beginning
 * with "Smart" are created as the matching stock DevExpress types.
 */
using DevExpress.Xpf.Core.Serialization;
using DevExpress.Xpf.Docking;
using DevExpress.Utils.Serializing.Helpers;

namespace EvsaLix.UI.Shell.Dock
{
    public class SmartSerializationController : SerializationController
    {
        /// <summary>
        /// Saved layouts above this version are rejected in OnStartDeserializing.
        /// </summary>
        internal const string LAYOUT_VERSION = "2.0";

        public SmartSerializationController(DockLayoutManager container) : base(container)
        {
        }

        protected override void OnStartDeserializing(object sender, StartDeserializingEventArgs e)
        {
            // A missing or unparsable version, including a single-number string such as "2", which
            // Version.TryParse rejects, is treated as 1.0 and loads.
            if (!System.Version.TryParse(e.Args.PreviousVersion, out System.Version deserializedVersion))
            {
                deserializedVersion = new System.Version(1, 0);
            }

            // For example, "2.1" or "3.0" is refused: Allow is set to false and Handled to true,
            // and the base handler is skipped. "1.5" and "2.0" pass through to the base handler.
            if (deserializedVersion > new System.Version(LAYOUT_VERSION))
            {
                e.Args.Allow = false;
                e.Handled = true;
                return;
            }

            base.OnStartDeserializing(sender, e);
        }

        /// <summary>
        /// Each Smart* name is mapped to the plain DevExpress type name before the base factory
        /// runs, so those entries are restored as FloatGroup, TabbedGroup, DocumentGroup,
        /// LayoutGroup or LayoutPanel. Any other name passes through unchanged.
        /// </summary>
        protected override BaseLayoutItem CreateItemByType(XtraPropertyInfo info, string typeStr)
        {
            if (typeStr == "SmartFloatGroup")
            {
                return base.CreateItemByType(info, "FloatGroup");
            }
            if (typeStr == "SmartTabbedGroup")
            {
                return base.CreateItemByType(info, "TabbedGroup");
            }
            if (typeStr == "SmartDocumentGroup")
            {
                return base.CreateItemByType(info, "DocumentGroup");
            }
            if (typeStr == "SmartLayoutGroup")
            {
                return base.CreateItemByType(info, "LayoutGroup");
            }
            if (typeStr == "SmartLayoutPanel")
            {
                return base.CreateItemByType(info, "LayoutPanel");
            }
            return base.CreateItemByType(info, typeStr);
        }
    }
}
