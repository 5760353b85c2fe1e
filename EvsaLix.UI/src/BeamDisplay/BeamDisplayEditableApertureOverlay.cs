/*
 * Adds three editing flags to the aperture overlay, and each raises a change notification through
 * the base class only when its value flips. IsDragging and IsResizing can be set only from within
 * this assembly, while IsEditable is public. The flags are independent, so nothing here stops
 * dragging and resizing being true together, or either being set while IsEditable is false.
 */
using System.Windows;

namespace EvsaLix.UI.BeamDisplay
{
    public class BeamDisplayEditableApertureOverlay : BeamDisplayApertureOverlay
    {
        private bool _isDragging;
        private bool _isResizing;
        private bool _isEditable;

        public BeamDisplayEditableApertureOverlay(
            BeamDisplayOverlayIdentifier identifier, BeamDisplayApertureOverlayType type, Point center, double width, double height)
            : base(identifier, type, center, width, height)
        {
        }

        public bool IsDragging
        {
            get => _isDragging;
            // With an internal setter, code outside this assembly can read the flag but cannot
            // change it.
            internal set
            {
                if (_isDragging == value)
                {
                    return;
                }

                _isDragging = value;
                OnPropertyChanged(nameof(IsDragging));
            }
        }

        public bool IsResizing
        {
            get => _isResizing;
            internal set
            {
                if (_isResizing == value)
                {
                    return;
                }

                _isResizing = value;
                OnPropertyChanged(nameof(IsResizing));
            }
        }

        public bool IsEditable
        {
            get => _isEditable;
            set
            {
                if (_isEditable == value)
                {
                    return;
                }

                _isEditable = value;
                OnPropertyChanged(nameof(IsEditable));
            }
        }
    }
}
