/*
 * Stores typed metadata values under string names, with one immutable dictionary per value kind:
 * Boolean, DateTime, Double, Int32, UInt32, String and enums, the last held as Int32 numbers.
 * Typed GetMetadata overloads look up the key's MetadataName in the matching dictionary and return
 * null when it is absent. SetMetadata overloads swap in a new dictionary atomically, and a null
 * value removes the entry. GetState and SetState turn the whole container into and back from a
 * nested persistence dictionary keyed by kind name, which the surrogate named in the attribute
 * uses to save and rebuild instances. Equality compares the contents of all seven dictionaries,
 * and cloning copies only the field references, which is enough because the dictionaries are
 * immutable.
 */
namespace EvsaLix.Buffers;

using System;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;

using EvsaLix.Configuration;

/// <summary>
/// Routes persistence through MetadataContainerPersistenceSurrogate, which calls the internal
/// GetState and SetState below.
/// </summary>
[PersistenceSurrogate(typeof(MetadataContainerPersistenceSurrogate))]
public sealed class MetadataContainer : IMetadataSettable, IEquatable<MetadataContainer>, ICloneable
{
    #region Serialization

    /// <summary>
    /// Builds one sub-dictionary per value kind, keyed by the kind's type name ("Int32", "UInt32",
    /// "Boolean", "Double", "DateTime", "String", "Enum"). SetState reads the same keys, so
    /// renaming one breaks the round trip of saved state. Enum values go out as their stored Int32
    /// numbers, not as names, and an empty kind still writes an empty sub-dictionary under its key.
    /// </summary>
    internal IPersistentStateDictionary GetState() =>
        new PersistentStateDictionary
        {
            {
                nameof(Int32), _integers.Aggregate(new PersistentStateDictionary(),
                                                   (state, pair) =>
                                                   {
                                                       // Keys come from a dictionary, so each name is added
                                                       // once per kind.
                                                       state.Add(pair.Key, pair.Value);
                                                       // Returning the same accumulator makes Aggregate
                                                       // fill one sub-dictionary instead of building one
                                                       // per pair.
                                                       return state;
                                                   })
            },
            {
                nameof(UInt32),
                _unsignedIntegers.Aggregate(new PersistentStateDictionary(),
                                            (state, pair) =>
                                            {
                                                state.Add(pair.Key, pair.Value);
                                                return state;
                                            })
            },
            {
                nameof(Boolean), _booleans.Aggregate(new PersistentStateDictionary(),
                                                     (state, pair) =>
                                                     {
                                                         state.Add(pair.Key, pair.Value);
                                                         return state;
                                                     })
            },
            {
                nameof(Double), _doubles.Aggregate(new PersistentStateDictionary(),
                                                   (state, pair) =>
                                                   {
                                                       state.Add(pair.Key, pair.Value);
                                                       return state;
                                                   })
            },
            {
                nameof(DateTime), _dateTimes.Aggregate(new PersistentStateDictionary(),
                                                       (state, pair) =>
                                                       {
                                                           state.Add(pair.Key, pair.Value);
                                                           return state;
                                                       })
            },
            {
                nameof(String), _strings.Aggregate(new PersistentStateDictionary(),
                                                   (state, pair) =>
                                                   {
                                                       state.Add(pair.Key, pair.Value);
                                                       return state;
                                                   })
            },
            {
                nameof(Enum), _enums.Aggregate(new PersistentStateDictionary(),
                                               (state, pair) =>
                                               {
                                                   state.Add(pair.Key, pair.Value);
                                                   return state;
                                               })
            }
        };

    /// <summary>
    /// Replaces the dictionaries from a state shaped like GetState's output, handling each kind
    /// separately through TryApplyValue under the same key that GetState wrote. A sub-dictionary
    /// passed as null resets that kind to an empty dictionary, so the field is not left null.
    /// </summary>
    internal void SetState(IPersistentStateDictionary state)
    {
        state.TryApplyValue<IPersistentStateDictionary>(nameof(Int32), values => _integers = values is null
                                                                     ? ImmutableDictionary<String, Int32>.Empty
                                                                     : values.ToDictionary(p => p.Key,
                                                                                           p => (Int32)p.Value)
                                                                         .ToImmutableDictionary());
        state.TryApplyValue<IPersistentStateDictionary>(nameof(UInt32), values => _unsignedIntegers = values is null
                                                                              ? ImmutableDictionary<String, UInt32>.
                                                                                    Empty
                                                                              : values.ToDictionary(p => p.Key,
                                                                                    p => (UInt32)p.Value)
                                                                                  .ToImmutableDictionary());
        state.TryApplyValue<IPersistentStateDictionary>(nameof(Double), values => _doubles = values is null
                                                                     ? ImmutableDictionary<String, Double>.Empty
                                                                     : values.ToDictionary(p => p.Key,
                                                                                           p => (Double)p.Value)
                                                                         .ToImmutableDictionary());
        state.TryApplyValue<IPersistentStateDictionary>(nameof(Boolean), values => _booleans = values is null
                                                                       ? ImmutableDictionary<String, Boolean>.Empty
                                                                       : values.ToDictionary(p => p.Key,
                                                                             p => (Boolean)p.Value)
                                                                           .ToImmutableDictionary());
        state.TryApplyValue<IPersistentStateDictionary>(nameof(DateTime), values => _dateTimes = values is null
                                                                         ? ImmutableDictionary<String, DateTime>.
                                                                               Empty
                                                                         : values.ToDictionary(p => p.Key,
                                                                                   p => (DateTime)p.Value)
                                                                             .ToImmutableDictionary());
        state.TryApplyValue<IPersistentStateDictionary>(nameof(String), values => _strings = values is null
                                                                     ? ImmutableDictionary<String, String>.Empty
                                                                     : values.ToDictionary(p => p.Key,
                                                                                           p => (String)p.Value)
                                                                         .ToImmutableDictionary());
        // Enums are read back with the Int32 cast because GetState writes them as Int32. The enum
        // type itself is applied only later, when GetMetadata<T> converts the number.
        state.TryApplyValue<IPersistentStateDictionary>(nameof(Enum), values => _enums = values is null
                                                                 ? ImmutableDictionary<String, Int32>.Empty
                                                                 : values.ToDictionary(p => p.Key,
                                                                                       p => (Int32)p.Value)
                                                                     .ToImmutableDictionary());
    }

    #endregion

    #region IMetadataContainer Members

    /// <summary>
    /// A missing key yields default, which for string is null, so it matches the other getters
    /// returning null for absent entries.
    /// </summary>
    public string GetMetadata(MetadataKey<string> key) => _strings.TryGetValue(key.MetadataName, out var value)
                                                              ? value
                                                              : default;

    public Boolean? GetMetadata(MetadataKey<Boolean?> key) => _booleans.TryGetValue(key.MetadataName, out var value)
                                                                  ? value
                                                                  : (Boolean?)null;

    public Int32? GetMetadata(MetadataKey<Int32?> key) => _integers.TryGetValue(key.MetadataName, out var value)
                                                              ? value
                                                              : (Int32?)null;

    public UInt32? GetMetadata(MetadataKey<UInt32?> key) => _unsignedIntegers.TryGetValue(key.MetadataName,
                                                                out var value)
                                                                ? value
                                                                : (UInt32?)null;

    public Double? GetMetadata(MetadataKey<Double?> key) => _doubles.TryGetValue(key.MetadataName, out var value)
                                                                ? value
                                                                : (Double?)null;

    public DateTime? GetMetadata(MetadataKey<DateTime?> key) => _dateTimes.TryGetValue(key.MetadataName, out var value)
                                                                    ? value
                                                                    : (DateTime?)null;

    /// <summary>
    /// Converts the stored number back with Enum.ToObject, so a number with no named member in T
    /// still comes back as a T. Entries are matched by name only: a value stored as 2 under one
    /// enum type and read under the same name as another enum becomes that enum's member 2.
    /// </summary>
    public T? GetMetadata<T>(MetadataKey<T?> key)
        where T : struct, Enum => _enums.TryGetValue(key.MetadataName, out var value) ? (T)Enum.ToObject(typeof(T), value) : (T?)null;

    /// <summary>
    /// ImmutableInterlocked.Update reruns the lambda until its compare-and-swap succeeds, so
    /// concurrent setters do not lose each other's writes. The lambda may run more than once and
    /// only builds a new dictionary. A null value removes the name, so setting null is how an entry
    /// is deleted, and removing an absent name leaves the dictionary unchanged.
    /// </summary>
    public void SetMetadata(MetadataKey<string> key, string value) => ImmutableInterlocked.Update(ref _strings,
                                                                          s => value is not null
                                                                                   ? s.SetItem(key.MetadataName, value)
                                                                                   : s.Remove(key.MetadataName));

    /// <summary>
    /// After the null check the value is unwrapped with .Value, so the dictionary holds plain
    /// Boolean and never a null entry.
    /// </summary>
    public void SetMetadata(MetadataKey<Boolean?> key, Boolean? value) => ImmutableInterlocked.Update(ref _booleans,
                                                                              s => value is not null
                                                                                       ? s.SetItem(key.MetadataName,
                                                                                             value.Value)
                                                                                       : s.Remove(key.MetadataName));

    public void SetMetadata(MetadataKey<Int32?> key, Int32? value) => ImmutableInterlocked.Update(ref _integers,
                                                                          s => value is not null
                                                                                   ? s.SetItem(key.MetadataName,
                                                                                         value.Value)
                                                                                   : s.Remove(key.MetadataName));

    public void SetMetadata(MetadataKey<UInt32?> key, UInt32? value) => ImmutableInterlocked.Update(
        ref _unsignedIntegers,
        s => value is not null
                 ? s.SetItem(key.MetadataName, value.Value)
                 : s.Remove(key.MetadataName));

    public void SetMetadata(MetadataKey<Double?> key, Double? value) => ImmutableInterlocked.Update(ref _doubles,
                                                                            s => value is not null
                                                                                     ? s.SetItem(key.MetadataName,
                                                                                           value.Value)
                                                                                     : s.Remove(key.MetadataName));

    public void SetMetadata(MetadataKey<DateTime?> key, DateTime? value) => ImmutableInterlocked.Update(ref _dateTimes,
                                                                                s => value is not null
                                                                                         ? s.SetItem(key.MetadataName,
                                                                                               value.Value)
                                                                                         : s.Remove(key.MetadataName));

    /// <summary>
    /// Stores the enum as Convert.ToInt32 of its value. An enum whose underlying value lies outside
    /// the Int32 range, such as a uint-based member equal to 4294967295, throws OverflowException
    /// instead of being stored.
    /// </summary>
    public void SetMetadata<T>(MetadataKey<T?> key, T? value) where T : struct, Enum => ImmutableInterlocked.Update(
        ref _enums,
        s => value is not null
                 ? s.SetItem(key.MetadataName,
                             Convert.ToInt32(value.Value, CultureInfo.InvariantCulture))
                 : s.Remove(key.MetadataName));

    /// <summary>
    /// Each kind is replaced by Clear(), which returns an empty dictionary that keeps the existing
    /// key comparer. Afterwards every getter returns null until values are set again.
    /// </summary>
    public void ClearMetadata()
    {
        _integers = _integers.Clear();
        _unsignedIntegers = _unsignedIntegers.Clear();
        _doubles = _doubles.Clear();
        _booleans = _booleans.Clear();
        _dateTimes = _dateTimes.Clear();
        _strings = _strings.Clear();
        _enums = _enums.Clear();
    }

    #endregion

    #region IEquatable<MetadataContainer> Members

    /// <summary>
    /// Two containers are equal when each kind's dictionaries yield the same key and value pairs in
    /// the same enumeration order. SequenceEqual compares the KeyValuePair entries one by one.
    /// </summary>
    public Boolean Equals(MetadataContainer? other)
    {
        // A null other is never equal.
        if (other == null)
        {
            return false;
        }

        // The same instance returns at once, before the seven sequence comparisons.
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // && stops at the first kind that differs, so the order of the checks affects only cost,
        // not the result.
        return _booleans.SequenceEqual(other._booleans)
               && _dateTimes.SequenceEqual(other._dateTimes) && _doubles.SequenceEqual(other._doubles)
               && _enums.SequenceEqual(other._enums)
               && _integers.SequenceEqual(other._integers) && _strings.SequenceEqual(other._strings)
               && _unsignedIntegers.SequenceEqual(other._unsignedIntegers);
    }

    /// <summary>
    /// Objects that are not containers, including null, give false, and containers defer to the
    /// typed Equals.
    /// </summary>
    public override Boolean Equals(Object? obj) => ReferenceEquals(this, obj) || (obj is MetadataContainer m
                                                                                  && Equals(m));

    #endregion

    /// <summary>
    /// A constant hash stays consistent with the content-based Equals even as SetMetadata changes
    /// the content. The cost is that every container lands in the same hash bucket.
    /// </summary>
    public override Int32 GetHashCode() => 0;

    #region Operators & Operands
#pragma warning disable CA1508
    /// <summary>
    /// The static Object.Equals returns true when both sides are null and false when only one is.
    /// Otherwise it calls the overridden Equals, so the operators accept null operands.
    /// </summary>
    public static Boolean operator ==(MetadataContainer left, MetadataContainer right) => Equals(left, right);

    /// <summary>
    /// Defined as the exact negation of ==.
    /// </summary>
    public static Boolean operator !=(MetadataContainer left, MetadataContainer right) => !Equals(left, right);
#pragma warning restore CA1508
    #endregion

    #region ICloneable Members

    /// <summary>
    /// Shallow copy: the clone shares the seven immutable dictionaries. SetMetadata and
    /// ClearMetadata replace a field instead of changing a dictionary, so later changes to either
    /// container are not seen by the other.
    /// </summary>
    public Object Clone() => MemberwiseClone();

    #endregion

    /// <summary>
    /// Every field starts as an empty dictionary, so a new container returns null for every lookup
    /// without any null checks on the fields.
    /// </summary>
    internal ImmutableDictionary<String,Boolean> _booleans = ImmutableDictionary<String,Boolean>.Empty;
    internal ImmutableDictionary<string,DateTime> _dateTimes = ImmutableDictionary<string,DateTime>.Empty;
    internal ImmutableDictionary<string,Double> _doubles = ImmutableDictionary<string,Double>.Empty;
    /// <summary>
    /// Enum values are kept as Int32 numbers apart from _integers. An enum entry and an Int32 entry
    /// can therefore share a name without overwriting each other, just as entries of any two kinds
    /// can.
    /// </summary>
    internal ImmutableDictionary<string,Int32> _enums = ImmutableDictionary<string,Int32>.Empty;
    internal ImmutableDictionary<string,Int32> _integers = ImmutableDictionary<string,Int32>.Empty;
    internal ImmutableDictionary<string,string> _strings = ImmutableDictionary<string,string>.Empty;
    internal ImmutableDictionary<string,UInt32> _unsignedIntegers = ImmutableDictionary<string,UInt32>.Empty;
}
