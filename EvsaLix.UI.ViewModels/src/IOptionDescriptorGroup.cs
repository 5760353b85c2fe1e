/*
 * Internal group contract that selects or deselects a given grouped option descriptor.
 */
namespace EvsaLix.UI;

internal interface IOptionDescriptorGroup
{
    void Select(IGroupedOptionDescriptor descriptor);
    void Deselect(IGroupedOptionDescriptor descriptor);
}
