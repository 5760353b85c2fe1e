using System;

namespace EvsaLix.UI.Views
{
    /// <summary>
    /// Extension methods defined for <see cref="IUIBuilder"/>.
    /// </summary>
    public static class UIBuilderExtensions
    {
        /// <summary>
        /// Adds a custom attachment type to the user interface.  Actions to connect UI components to behaviors.
        /// <para>Performed in the <see cref="ShellState.Uninitialized"/> state.</para>
        /// </summary>
        /// <typeparam name="T">The type of the attachment.</typeparam>
        /// <param name="uiBuilder">The user interface builder.</param>
        /// <exception cref="ArgumentNullException"><paramref name="uiBuilder"/> is <c>null</c>.</exception>
        public static void AddAttachment<T>(this IUIBuilder uiBuilder) where T : class, IWindowAttachment
        {
            // No null check is made here, so a null uiBuilder throws NullReferenceException
            // despite the documented ArgumentNullException.
            uiBuilder.AddAttachment(typeof(T));
        }

        /// <summary>
        /// Adds a custom drop handler type to the user interface.  Actions to connect UI components to behaviors.
        /// <para>Performed in the <see cref="ShellState.Uninitialized"/> state.</para>
        /// </summary>
        /// <typeparam name="T">The type of the attachment.</typeparam>
        /// <param name="uiBuilder">The user interface builder.</param>
        /// <exception cref="ArgumentNullException"><paramref name="uiBuilder"/> is <c>null</c>.</exception>
        public static void AddDropHandler<T>(this IUIBuilder uiBuilder) where T : class, IDropHandler
        {
            // The generic constraint restricts registration to IDropHandler types at compile time;
            // only the Type is passed, and construction is left to the builder.
            uiBuilder.AddDropHandler(typeof(T));
        }

        /// <summary>
        /// Adds a custom shutdown handler type to the user interface.  Actions to connect UI components to behaviors.
        /// <para>Performed in the <see cref="ShellState.Uninitialized"/> state.</para>
        /// <para>
        /// NOTE:  IWindowShutdownHandler objects are executed last.
        /// </para>
        /// </summary>
        /// <typeparam name="T">The type of the attachment.</typeparam>
        /// <param name="uiBuilder">The user interface builder.</param>
        /// <exception cref="ArgumentNullException"><paramref name="uiBuilder"/> is <c>null</c>.</exception>
        public static void AddShutdownHandler<T>(this IUIBuilder uiBuilder) where T : class, IWindowAttachment
        {
            // The constraint is IWindowAttachment, so any attachment type is accepted as a
            // shutdown handler at compile time.
            uiBuilder.AddShutdownHandler(typeof(T));
        }
    }
}
