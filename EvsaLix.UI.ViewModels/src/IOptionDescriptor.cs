/*
 * Named, described option with a settable selection flag and property-change notifications.
 */
using System.ComponentModel;

namespace EvsaLix.UI;

public interface IOptionDescriptor : INotifyPropertyChanged
{
    string Description { get; }
    string Name { get; }
    bool IsSelected { get; set; }
}
