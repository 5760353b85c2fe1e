/*
 * Option descriptor bound to a settable group, whose selection state can be set directly.
 */
using System.ComponentModel;

namespace EvsaLix.UI;

internal interface IGroupedOptionDescriptor : INotifyPropertyChanged, IOptionDescriptor
{
    IOptionDescriptorGroup Group { get; set; }
    void SetSelectionState(bool isSelected);
}
