using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace System.Linq;

/// <summary>
/// A static extensions class for C# collections
/// </summary>
public static class EnumerableExtensions
{
    /// <summary>
    /// Flattens the specified objects.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="item">The objects.</param>
    /// <param name="childSelector">Determines which children are included.</param>
    /// <returns>The flattened object.</returns>
    public static IEnumerable<T> Flatten<T>(this T item, Func<T, T> childSelector)
    {
        // This walks a single chain, such as a parent link, item by item. It stops at the first
        // null, and that null is not yielded.
        var stack = new Stack<T>(new[] { item });
        while (stack.Any())
        {
            var next = stack.Pop();
            if (next == null)
                continue;
            yield return next;
            // The stack never holds more than one item, so the walk is linear. A cycle in the
            // chain makes it endless.
            stack.Push(childSelector(next));
        }
    }

    /// <summary>
    /// Flattens the specified objects.
    /// </summary>
    /// <typeparam name="T">The type to flatten</typeparam>
    /// <param name="item">The objects.</param>
    /// <param name="childSelector">Determines which children are included.</param>
    /// <returns>The flattened object.</returns>
    public static IEnumerable<T> Flatten<T>(this T item, Func<T, IEnumerable<T>> childSelector)
    {
        // The walk is depth-first and pre-order. Children are popped in reverse of the order the
        // selector returns them, and the root is yielded even when it is null. The selector must
        // not return null.
        var stack = new Stack<T>(new[] { item });
        while (stack.Any())
        {
            var next = stack.Pop();
            yield return next;

            foreach (var child in childSelector(next))
                stack.Push(child);
        }
    }

    /// <summary>
    ///     Flattens the specified objects.
    /// </summary>
    /// <typeparam name="T">The type to flatten</typeparam>
    /// <param name="items">The objects.</param>
    /// <param name="childSelector">Determines which children are included.</param>
    /// <returns>The flattened object.</returns>
    public static IEnumerable<T> Flatten<T>(this IEnumerable<T> items, Func<T, IEnumerable<T>> childSelector)
    {
        // The stack constructor pushes the items in order, so the last input item is visited
        // first. There is no cycle detection: a repeated node is visited once per path to it.
        var stack = new Stack<T>(items);
        while (stack.Any())
        {
            var next = stack.Pop();
            yield return next;

            foreach (var child in childSelector(next))
                stack.Push(child);
        }
    }

    /// <summary>
    /// Executes a foreach operation on an <see cref="IEnumerable{T}"/> in which each element is iterated
    /// in parallel.
    /// </summary>
    /// <typeparam name="T">Specifies the type of data in the collection.</typeparam>
    /// <param name="source">The enumerable being iterated.</param>
    /// <param name="funcBody">The method to execute on each item in the enumerable.</param>
    /// <param name="maxDoP">The maximum number of iterations to run in parallel.</param>
    /// <returns>The remaining work.</returns>
    public static Task ParallelForEachAsync<T>(this IEnumerable<T> source, Func<T, Task> funcBody, int maxDoP = 4)
    {
        // This makes up to maxDoP partitions, each awaited in sequence, so at most maxDoP bodies
        // run at once. The partitions are made eagerly, so the source is consumed lazily by the
        // partitioners. AsParallel only starts the loops. Exceptions from all the partitions
        // surface through WhenAll.
        return Task.WhenAll(Partitioner.Create(source).GetPartitions(maxDoP).AsParallel()
                                       .Select(async partition =>
                                               {
                                                   using (partition)
                                                       while (partition.MoveNext())
                                                           await funcBody(partition.Current).ConfigureAwait(false);
                                               }));
    }

    /// <summary>
    /// Executes a foreach operation on an <see cref="IEnumerable{T}"/> in which each element is iterated
    /// in parallel.
    /// </summary>
    /// <typeparam name="T">Specifies the type of data in the collection.</typeparam>
    /// <param name="source">The enumerable being iterated.</param>
    /// <param name="funcBody">The method to execute on each item in the enumerable.</param>
    /// <param name="maxDoP">The maximum number of iterations to run in parallel.</param>
    /// <returns>The remaining work.</returns>
    public static Task ParallelForEachAsync<T>(this IEnumerable<T> source, Func<T, ValueTask> funcBody, int maxDoP = 4)
    {
        // This is the same scheme for ValueTask bodies. Each ValueTask is awaited exactly once, as
        // ValueTask requires.
        return Task.WhenAll(Partitioner.Create(source).GetPartitions(maxDoP).AsParallel()
                                       .Select(async partition =>
                                               {
                                                   using (partition)
                                                       while (partition.MoveNext())
                                                           await funcBody(partition.Current).ConfigureAwait(false);
                                               }));
    }

    /// <summary>
    ///     Creates an enumerable from a single element
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="item"></param>
    /// <returns></returns>
    public static IEnumerable<T> ToEnumerable<T>(this T item)
    {
        // The iterator yields the item even when it is null, and nothing runs until the sequence
        // is enumerated.
        yield return item;
    }

    /// <summary>
    ///     Runs the action for each element, in order
    /// </summary>
    public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
    {
        foreach (var item in source)
        {
            action(item);
        }
    }

    /// <summary>
    ///     Runs the action for each element with its index, in order
    /// </summary>
    public static void ForEach<T>(this IEnumerable<T> source, Action<T, int> action)
    {
        var index = 0;
        foreach (var item in source)
        {
            action(item, index++);
        }
    }

    /// <summary>
    ///     The first <paramref name="length"/> elements of the array, as a new array
    /// </summary>
    public static T[] SubArray<T>(this T[] array, int length)
    {
        var result = new T[length];
        Array.Copy(array, result, length);
        return result;
    }

    /// <summary>
    ///     Whether the sequence has no element
    /// </summary>
    public static bool IsEmpty<T>(this IEnumerable<T> source) => !source.Any();
}
