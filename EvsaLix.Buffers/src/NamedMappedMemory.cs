/*
 * Wraps a named Windows memory-mapped section so other processes can open the same memory by name.
 * The factory methods prefix the name with Global\ or Local\, create the section, and attach an
 * access rule to its handle before building the wrapper, while Open attaches to a section that
 * already exists. Each instance gets a process-wide numeric Id used for pool bookkeeping and event
 * logging. Equality and hashing go by Name, ignoring case. AsPooledMemory turns the mapping into
 * an IPooledMemory<T>, and an owning NamedMappedMemoryPool, set via Pool, receives the instance
 * back through Return.
 */
using System;
using System.IO.MemoryMappedFiles;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using EvsaLix.Profiling;
using Microsoft.Win32.SafeHandles;

namespace EvsaLix.Buffers
{
    public sealed class NamedMappedMemory
        : IDisposable, IEquatable<NamedMappedMemory>
    {
        /// <summary>
        /// Shared counter across all instances. Interlocked.Increment makes the first Id 1 and
        /// keeps Ids distinct when threads create mappings at the same time.
        /// </summary>
        private static int NextId;
        private NamedMappedMemory(string name, MemoryMappedFile mappedMemory, int capacity)
        {
            if (string.IsNullOrWhiteSpace(name)) 
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(name));
            
            // Capacity is stored in bytes whatever element type was used to create the mapping.
            this.Name = name;
            this.Capacity = capacity;
            this.Map = mappedMemory;
            this.Id = Interlocked.Increment(ref NextId);
        }

        internal int Id { get; }

        public string Name { get; }

        public int Capacity { get; }

        internal MemoryMappedFile Map { get; }

        internal NamedMappedMemoryPool Pool { get; set; }

        /// <inheritdoc />
        public void Dispose()
        {
            // Disposes the mapping first, then logs the deallocation. The pool Id is logged as 0
            // when no pool owns the instance.
            this.Map.Dispose();
            MappedMemoryPoolEventSource.Log.BufferDeallocated(Id, Pool?.Id ?? 0, Capacity);
        }

        /// <inheritdoc />
        public bool Equals(NamedMappedMemory other)
        {
            if ((object)other == null)
                return false;

            if ((object)this == other)
                return true;

            // Only the name decides equality: two wrappers over the same section name, such as
            // "Local\abc" and "local\ABC", are equal even with different Ids or Map objects.
            return string.Equals(this.Name, other.Name, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The identifier is built from Name, which already carries the Global\ or Local\ prefix.
        /// That is the form Open and RemotePooledMemory.Create need to attach to the section from
        /// another process. Capacity is in bytes and is converted to an element count for T by
        /// BufferSize.CreateFromBytes&lt;T&gt;.
        /// </summary>
        public IPooledMemory<T> AsPooledMemory<T>(MetadataContainer metadataContainer = null) where T : unmanaged
        {
            var memoryOwner = new MappedMemoryOwner<T>(this);
            var pooledMemory = new PooledMemory<T>(memoryOwner, PooledMemoryIdentifier.FromString(Name), BufferSize.CreateFromBytes<T>(Capacity), metadataContainer);
            return pooledMemory;
        }

        internal void Return()
        {
            // Does nothing when the instance has no pool, such as one made by Create,
            // CreateFromBytes, FromMappedFile or Open.
            Pool?.Return(this);
        }

        #region Factory Methods
        
        /// <summary>
        /// Creates a new Memory Mapped object for reading and writing with T[].
        /// </summary>
        /// <typeparam name="T">Data T</typeparam>
        /// <param name="name">Identifier for the memory mapped object. This will be accessible by other processes with System.IO.MemoryMappedFile.OpenExisting("Identifier").</param>
        /// <param name="capacity">Value in T</param>
        /// <returns></returns>
        public static NamedMappedMemory Create<T>(string name, int capacity) where T : unmanaged
        {
            name = GetMapName(name);
            // The capacity argument is an element count. For T = int and capacity 256, the section
            // is 4 * 256 = 1024 bytes, and 1024 is also what the instance reports as Capacity.
            var mappedMemory = MemoryMappedFile.CreateNew(name, Unsafe.SizeOf<T>() * capacity, MemoryMappedFileAccess.ReadWrite);
            SetAclOnMappedMemory(mappedMemory);
            return new NamedMappedMemory(name, mappedMemory, Unsafe.SizeOf<T>() * capacity);
        }
        
        /// <summary>
        /// Creates a new MappedMemory object for reading and writing with bytes
        /// </summary>
        /// <typeparam name="T">Data T</typeparam>
        /// <param name="name">Identifier for the memory mapped object. This will be accessible by other processes with System.IO.MemoryMappedFile.OpenExisting("Identifier").</param>
        /// <param name="sizeInBytes">Size of bytes</param>
        /// <returns></returns>
        public static NamedMappedMemory CreateFromBytes<T>(string name, int sizeInBytes)
            where T : unmanaged
        {
            name = GetMapName(name);
            // Unlike Create<T>, the size is taken directly as bytes.
            var mappedMemory = MemoryMappedFile.CreateNew(name, sizeInBytes);
            SetAclOnMappedMemory(mappedMemory);
            return new NamedMappedMemory(name, mappedMemory, sizeInBytes);
        }
        
        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if ((object)this == obj)
                return true;
            
            // Any non-NamedMappedMemory object, including null, compares unequal.
            return obj is NamedMappedMemory && Equals((NamedMappedMemory)obj);
        }
        
        public static NamedMappedMemory FromMappedFile(string name, MemoryMappedFile mappedFile, int capacity)
        {
            return new NamedMappedMemory(name, mappedFile, capacity);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // The hash has to be case-insensitive to agree with Equals, which compares names with
            // OrdinalIgnoreCase.
            return Name.GetCaseInsensitiveHashCode();
        }

        public static bool operator ==(NamedMappedMemory left, NamedMappedMemory right)
        {
            // Calls the static object.Equals, which returns true when both sides are null and
            // false when only one is, and otherwise goes to the instance Equals(object).
            return Equals(left, right);
        }

        public static bool operator !=(NamedMappedMemory left, NamedMappedMemory right)
        {
            return !Equals(left, right);
        }

        public static NamedMappedMemory Open(string name, int capacity)
        {
            // The name is used as given, with no prefix added, so callers pass the full prefixed
            // name such as the Name of the creating instance. The capacity is taken on trust and
            // not checked against the section's real size.
            var mmf = MemoryMappedFile.OpenExisting(name, MemoryMappedFileRights.ReadWrite);
            return new NamedMappedMemory(name, mmf, capacity);
        }

        #endregion
        
        #region Static Helpers

        /// <remarks>
        /// Will make sure for services makes it in the Global Namespace for MMF's
        /// </remarks>
        private static string GetMapName(string name)
        {
            // A process running as the LocalService account gets the Global\ namespace, and any
            // other account gets Local\. For example, "abc" becomes "Local\abc" for a normal user.
            return (WindowsIdentity.GetCurrent().User?.IsWellKnown(WellKnownSidType.LocalServiceSid) ?? false)
                ? $@"Global\{name}"
                : $@"Local\{name}";
        }
        
        /// <summary>
        /// Allows this handle to be shared with other users on same machine.
        /// </summary>
        private static void SetAclOnMappedMemory(MemoryMappedFile memoryMappedFile)
        {
            var security = new MemoryMappedFileSecurity();
            // Grants read/write on the section to the well-known World SID, so processes running
            // as other accounts on the machine can open it.
            security.AddAccessRule(new AccessRule<MemoryMappedFileRights>(new SecurityIdentifier(WellKnownSidType.WorldSid, null), MemoryMappedFileRights.ReadWrite, AccessControlType.Allow));
            // Writes the rule set onto the section's existing kernel handle. Without this step,
            // the rule built above would only exist in memory and would not take effect.
            security.PersistHandle(memoryMappedFile.SafeMemoryMappedFileHandle);
        }

        /// <summary>
        /// Minimal ObjectSecurity subclass for kernel-object sections. It exists to expose the
        /// protected Persist call for a handle.
        /// </summary>
        private class MemoryMappedFileSecurity : ObjectSecurity<MemoryMappedFileRights>
        {
            public MemoryMappedFileSecurity() : base(false, ResourceType.KernelObject)
            {
            }

            [System.Security.SecuritySafeCritical]
            internal MemoryMappedFileSecurity(SafeMemoryMappedFileHandle safeHandle, AccessControlSections includeSections)
                : base(false, ResourceType.KernelObject, safeHandle, includeSections)
            {
            }
    
            [System.Security.SecuritySafeCritical]
            internal void PersistHandle(SafeHandle handle)
            {
                Persist(handle);
            }
        }

        #endregion
    }
}
