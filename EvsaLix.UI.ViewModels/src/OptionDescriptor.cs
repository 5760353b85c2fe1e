using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace EvsaLix.UI {
    /// <summary>
    /// Describes a strongly typed option that will contain a value of the enum if <see cref="IsSelected"/> is <c>true</c>. <br/>
    /// The <see cref="Name"/> and <see cref="Description"/> should be localized.
    /// </summary>
    /// <typeparam name="T">The type of the enum that is the choice.</typeparam>
    [SuppressMessage("ReSharper", "PropertyCanBeMadeInitOnly.Global", Justification = "Set by reflection.")]
    public class OptionDescriptor<T> : IGroupedOptionDescriptor, INotifyPropertyChanged {
        private bool _isSelected;

        public OptionDescriptor(T option, string name, string? description = null) {
            Option = option;
            Name = name;
            Description = description;
        }

        /// <summary>
        /// The available Choices. This should be concrete and does not have to be an enum.
        /// </summary>
        public T Option { get; }

        public string? Description { get; }

        /// <summary>
        /// Display name for the option, should be localized.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Without a group the state changes directly. With a group, the setter only asks the group
        /// to select or deselect, and the stored value changes when the group calls
        /// SetSelectionState.
        /// </summary>
        public bool IsSelected {
            get => _isSelected;
            set {
                if(Group == null) {
                    SetSelectionState(value);
                } else if(value) {
                    Group.Select(this);
                } else {
                    Group.Deselect(this);
                }
            }
        }

        /// <summary>
        /// Exposed to groups through the explicit IGroupedOptionDescriptor implementation below.
        /// </summary>
        internal IOptionDescriptorGroup? Group { get; set; }

        IOptionDescriptorGroup? IGroupedOptionDescriptor.Group {
            get => Group;
            set => Group = value;
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <inheritdoc cref="IGroupedOptionDescriptor.SetSelectionState"/>
        void IGroupedOptionDescriptor.SetSelectionState(bool isSelected) {
            SetSelectionState(isSelected);
        }

        /// <summary>
        /// Does nothing when the value is unchanged, so PropertyChanged is raised only on a real
        /// change.
        /// </summary>
        internal void SetSelectionState(bool isSelected) {
            if(_isSelected == isSelected) {
                return;
            }

            _isSelected = isSelected;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelected)));
        }
    }
}
