using System.Runtime.CompilerServices;

namespace EvsaLix.UI.Editors
{
    /// <summary>
    /// Hook counts keyed weakly by control, so a counted control can still be collected once its
    /// window is gone.
    /// </summary>
    internal sealed class WeakHookCounts<T> where T : class
    {
        private readonly ConditionalWeakTable<T, StrongBox<int>> counts = new ConditionalWeakTable<T, StrongBox<int>>();

        public int this[T key]
        {
            get => counts.GetOrCreateValue(key).Value;
            set => counts.GetOrCreateValue(key).Value = value;
        }

        public bool ContainsKey(T key) => counts.TryGetValue(key, out _);

        public void Add(T key, int value) => counts.Add(key, new StrongBox<int>(value));
    }
}
