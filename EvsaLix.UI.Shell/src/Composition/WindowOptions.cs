using System.Collections.Generic;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Shell.Composition
{
    /// <summary>
    /// Collects per-window settings; attachment and drop handler types are stored here and built
    /// later.
    /// </summary>
    public class WindowOptions
    {
        /// <summary>
        /// Types are kept rather than instances so each window can build its own objects through
        /// the view factory.
        /// </summary>
        private readonly List<System.Type> _attachmentTypes;
        private readonly List<System.Type> _dropHandlerTypes;
        private readonly List<IToolTipBuilder> _toolTipBuilders;

        public WindowOptions()
        {
            _attachmentTypes = new List<System.Type>();
            _dropHandlerTypes = new List<System.Type>();
            _toolTipBuilders = new List<IToolTipBuilder>();
        }

        /// <summary>
        /// Gets the attachment types
        /// </summary>
        public IReadOnlyList<System.Type> AttachmentTypes => _attachmentTypes;

        /// <summary>
        /// Gets a read-only collection of drop handlers
        /// </summary>
        public IReadOnlyList<System.Type> DropHandlerTypes => _dropHandlerTypes;

        /// <summary>
        /// Gets a read-only collection of tooltip builders
        /// </summary>
        public IReadOnlyList<IToolTipBuilder> ToolTipBuilders => _toolTipBuilders;

        /// <summary>
        /// Adds an attachment to the options, all attachments are disposed when the
        /// application is closed
        /// </summary>
        /// <typeparam name="T">The attachment type</typeparam>
        public void AddAttachment<T>()
            where T : class, IWindowAttachment
        {
            // Duplicates are not filtered, so adding the same type twice registers it twice.
            _attachmentTypes.Add(typeof(T));
        }

        /// <summary>
        /// Adds a drop handler to the options
        /// </summary>
        /// <typeparam name="T">The drop handler type</typeparam>
        public void AddDropHandler<T>()
            where T : class, IDropHandler
        {
            // Handlers are kept in the order they were added.
            _dropHandlerTypes.Add(typeof(T));
        }

        /// <summary>
        /// Adds a tool tip builder to the options
        /// </summary>
        /// <param name="toolTipBuilder">The tool tip builder</param>
        public void AddToolTipBuilder(IToolTipBuilder toolTipBuilder)
        {
            // Builders are stored as given, so one instance is shared by every window using these
            // options, and null is not rejected.
            _toolTipBuilders.Add(toolTipBuilder);
        }
    }
}
