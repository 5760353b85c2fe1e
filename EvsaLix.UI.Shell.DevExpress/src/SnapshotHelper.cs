/*
 * Maps F12 accelerator keys to snapshot captures of the window, dock, ribbon or lightbox. Each
 * capture runs under a wait cursor. The dock and ribbon are found by searching the window's
 * children for the first SmartDockLayoutManager or SmartRibbonControl. A missing target is
 * silently skipped.
 */
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace EvsaLix.UI.Shell;

public class SnapshotHelper
{
    private readonly LightboxHostControl _lightbox;
    private readonly Window _window;

    public SnapshotHelper(Window window, LightboxHostControl lightbox)
    {
        _window = window;
        _lightbox = lightbox;
    }

    /// <summary>
    /// Returns true for every F12 press, even when no modifier combination triggers a snapshot; all
    /// other keys return false untouched.
    /// </summary>
    public bool HandleSnapshotAccelerator(Key key)
    {
        if (key != Key.F12)
        {
            return false;
        }

        // Ctrl+Shift is tested first because the Ctrl-only and Shift-only branches would also
        // match it; other modifiers such as Alt are not checked.
        if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control) && Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
        {
            // The wait cursor is held by the using block only while the snapshot runs.
            using (MouseCursorOverride.Wait())
            {
                // A visible lightbox takes precedence, so only it is captured instead of the whole
                // window.
                if (_lightbox.IsVisible)
                {
                    SnapshotVisual(_window, _lightbox);
                }
                else
                {
                    SnapshotAll();
                }
            }
        }
        else if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
        {
            // Snapshot just the dock.
            using (MouseCursorOverride.Wait())
            {
                SnapshotDock();
            }
        }
        else if (Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
        {
            // Snapshot just the ribbon.
            using (MouseCursorOverride.Wait())
            {
                SnapshotRibbon();
            }
        }

        return true;
    }

    public void SnapshotAll()
    {
        // Captures the window first, then the dock and ribbon separately, each of which may be
        // skipped if not found.
        SnapshotCreator.SnapshotWindow(_window);
        SnapshotDock();
        SnapshotRibbon();
    }

    public void SnapshotDock()
    {
        var dockLayoutManager = _window.FindChildren<Dock.SmartDockLayoutManager>().FirstOrDefault();
        if (dockLayoutManager == null)
        {
            return;
        }

        DevExpressSnapshotCreator.SnapshotDock(dockLayoutManager);
    }

    public void SnapshotRibbon()
    {
        var ribbon = _window.FindChildren<Ribbon.SmartRibbonControl>().FirstOrDefault();
        if (ribbon != null)
        {
            DevExpressSnapshotCreator.SnapshotRibbon(_window, ribbon);
        }
    }

    /// <summary>
    /// A lightbox host captures its first LightboxControl; any other visual captures its nearest
    /// SmartLayoutPanel ancestor; if neither is found, nothing is captured.
    /// </summary>
    public static void SnapshotVisual(Window window, Visual visual)
    {
        if (visual is LightboxHostControl lightboxHost)
        {
            var lightbox = lightboxHost.FindChildren<Controls.LightboxControl>().FirstOrDefault();
            if (lightbox != null)
            {
                SnapshotCreator.SnapshotLightbox(lightbox, window);
            }

            return;
        }

        var dockParent = visual.TryFindParent<Dock.SmartLayoutPanel>();
        if (dockParent != null)
        {
            DevExpressSnapshotCreator.SnapshotWorkspace(dockParent);
        }
    }
}
