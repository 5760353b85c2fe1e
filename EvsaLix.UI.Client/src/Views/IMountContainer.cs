namespace EvsaLix.UI.Views
{
    /// <summary>
    /// An element in the rendered tree that can watch for mounting.
    /// </summary>
    public interface IMountContainer
    {
        /// <summary>
        /// Called when an object is mounted; DidUnMount is its counterpart when it is removed.
        /// </summary>
        void DidMount(object mountedObject);

        void DidUnMount(object unMountedObject);
    }
}
