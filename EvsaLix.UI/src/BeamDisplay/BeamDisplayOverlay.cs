/*
 * Base class for the beam display overlays, supplying identity, common appearance properties and
 * change notification with an optional suspend-and-replay mode. Setters here and in the derived
 * overlays report changes through OnPropertyChanged. It raises PropertyChanged at once or, while
 * suspended, queues the property name under a lock. ResumeChangeNotifications drains that queue
 * and replays it in order, so callers can batch several changes between a suspend and a resume.
 * Equality and hashing depend only on Identifier, never on geometry or appearance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace EvsaLix.UI.BeamDisplay
{
    public abstract class BeamDisplayOverlay : IEquatable<BeamDisplayOverlay>, System.ComponentModel.INotifyPropertyChanged
    {
        private readonly object _suspendResumeLock = new object();
        /// <summary>
        /// Holds the property names queued while suspended, in call order and with duplicates kept.
        /// It is guarded by _suspendResumeLock together with _suspended.
        /// </summary>
        private readonly IList<string> _suspendedUpdates = new List<string>();
        private bool _isVisible;
        private Color _strokeColor;
        private double _strokeThickness;
        private bool _suspended;
        private string _toolTip;
        private double? _rotation;

        protected BeamDisplayOverlay(BeamDisplayOverlayIdentifier identifier)
        {
            // A null identifier is rejected because equality and hashing rest on it. The defaults
            // set below raise notifications before any handler can be attached.
            Identifier = identifier ?? throw new ArgumentNullException(nameof(identifier));
            IsVisible = true;
            StrokeColor = Colors.White;
            StrokeThickness = 2;
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public BeamDisplayOverlayIdentifier Identifier { get; }

        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                if (value == _isVisible)
                {
                    return;
                }
                _isVisible = value;
                OnPropertyChanged(nameof(IsVisible));
            }
        }

        public string ToolTip
        {
            get => _toolTip;
            set
            {
                if (value == _toolTip)
                {
                    return;
                }
                _toolTip = value;
                OnPropertyChanged(nameof(ToolTip));
            }
        }

        public Color StrokeColor
        {
            get => _strokeColor;
            set
            {
                if (value.Equals(_strokeColor))
                {
                    return;
                }
                _strokeColor = value;
                OnPropertyChanged(nameof(StrokeColor));
            }
        }

        public double StrokeThickness
        {
            get => _strokeThickness;
            set
            {
                if (value.Equals(_strokeThickness))
                {
                    return;
                }
                _strokeThickness = value;
                OnPropertyChanged(nameof(StrokeThickness));
            }
        }

        public double? Rotation
        {
            get => _rotation;
            set
            {
                if (value.Equals(_rotation))
                {
                    return;
                }
                _rotation = value;
                OnPropertyChanged(nameof(Rotation));
            }
        }

        /// <summary>
        /// Unlike Equals(object), this overload does not compare runtime types, so overlays of
        /// different classes with equal identifiers count as equal here.
        /// </summary>
        public bool Equals(BeamDisplayOverlay? other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Identifier.Equals(other.Identifier);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The runtime type check also governs the == operator, which reaches this method
            // through object.Equals. Overlays of different classes are therefore unequal under ==
            // even when their identifiers match.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((BeamDisplayOverlay)obj);
        }

        public override int GetHashCode()
        {
            return Identifier.GetHashCode();
        }

        public static bool operator ==(BeamDisplayOverlay? left, BeamDisplayOverlay? right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(BeamDisplayOverlay? left, BeamDisplayOverlay? right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// The queue is copied and cleared and suspension ended inside the lock, then the events
        /// are raised outside it, so handlers never run while the lock is held. One call ends
        /// suspension however many times it was requested. Example: StrokeThickness set to 3 and
        /// then 4 while suspended queues the name twice, so two events are raised here.
        /// </summary>
        public void ResumeChangeNotifications()
        {
            IList<string> updates;

            lock (_suspendResumeLock)
            {
                updates = _suspendedUpdates.ToList();
                _suspendedUpdates.Clear();
                _suspended = false;
            }

            updates.ForEach(property =>
            {
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            });
        }

        public void SuspendChangeNotifications()
        {
            lock (_suspendResumeLock)
            {
                _suspended = true;
            }
        }

        /// <summary>
        /// The flag is read and the name queued under one lock, so a concurrent resume cannot clear
        /// the queue between the check and the add.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            bool suspended;

            lock (_suspendResumeLock)
            {
                suspended = _suspended;

                if (suspended)
                {
                    _suspendedUpdates.Add(propertyName);
                }
            }

            if (!suspended)
            {
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
