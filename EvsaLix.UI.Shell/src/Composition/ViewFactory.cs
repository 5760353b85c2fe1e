/*
 * Resolves window attachments, drop handlers and shutdown handlers from the composition graph
 * supplied at construction. The generic overloads rely on their type constraints for correctness.
 * The Type overloads resolve first and then check that the result implements the expected
 * interface, throwing ArgumentException when it does not.
 */
using System;
using EvsaLix.Composition;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Shell.Composition
{
    internal class ViewFactory : IViewFactory
    {
        private readonly CompositionGraph _graph;

        public ViewFactory(CompositionGraph graph)
        {
            _graph = graph;
        }

        /// <inheritdoc />
        public T BuildAttachment<T>() where T : class, IWindowAttachment
        {
            return _graph.GetInstance<T>();
        }

        /// <inheritdoc />
        public IWindowAttachment BuildAttachment(Type type)
        {
            // The pattern test is also false when GetInstance returns null, so a null result
            // throws the same ArgumentException as a wrong type.
            if (!(_graph.GetInstance(type) is IWindowAttachment attachment))
            {
                throw new ArgumentException($"The specified type {type} does not implement {nameof(IWindowAttachment)}");
            }
            return attachment;
        }

        /// <inheritdoc />
        public T BuildDropHandler<T>() where T : class, IDropHandler
        {
            return _graph.GetInstance<T>();
        }

        /// <inheritdoc />
        public IDropHandler BuildDropHandler(Type type)
        {
            if (!(_graph.GetInstance(type) is IDropHandler handler))
            {
                throw new ArgumentException($"The specified type {type} does not implement {nameof(IDropHandler)}");
            }
            return handler;
        }

        /// <inheritdoc />
        public T BuildShutdownHandler<T>() where T : class, IShutdownHandler
        {
            return _graph.GetInstance<T>();
        }

        /// <inheritdoc />
        public IShutdownHandler BuildShutdownHandler(Type type)
        {
            if (!(_graph.GetInstance(type) is IShutdownHandler handler))
            {
                throw new ArgumentException($"The specified type {type} does not implement {nameof(IShutdownHandler)}");
            }
            return handler;
        }
    }
}
