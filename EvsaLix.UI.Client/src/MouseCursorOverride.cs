/*
 * Scoped cursor override: construction saves the current Mouse.OverrideCursor and sets a new one,
 * Dispose restores the saved value, so nested using blocks unwind in reverse order.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace EvsaLix.UI
{
    public sealed class MouseCursorOverride : IDisposable
    {
        private readonly Cursor _lastCursor;

        public MouseCursorOverride(Cursor cursor)
        {
            _lastCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = cursor;
        }

        public void Dispose()
        {
            Mouse.OverrideCursor = _lastCursor;
        }

        public static MouseCursorOverride Wait()
        {
            return new MouseCursorOverride(Cursors.Wait);
        }
    }
}
