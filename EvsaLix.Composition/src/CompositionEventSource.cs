/*
 * Defines an EventSource named "EvsaLix.Composition". It emits paired start and stop events for
 * building, composing and starting a composition host, and for starting background runners. Each
 * public event method returns early when the source is disabled. Otherwise it passes its event id
 * and its single string payload to a shared writer, which pins the string and hands it to
 * WriteEventCore. Callers reach the source through the static Log instance.
 */
using System;
using System.Diagnostics.Tracing;

namespace EvsaLix.Composition;

[EventSource( Name = "EvsaLix.Composition" )]
internal sealed class CompositionEventSource : EventSource
{
    /// <summary>
    /// Keywords are bit flags that listeners use for filtering. Events 7 and 8 carry both flags, so
    /// enabling either keyword delivers them.
    /// </summary>
    public static class Keywords
    {
        public const EventKeywords Composition        = (EventKeywords)0x1;
        public const EventKeywords BackgroundRunner   = (EventKeywords)0x2;
    }

    /// <summary>
    /// A task value pairs each Start opcode event with its Stop opcode event, so tools can match
    /// begin and end. Build covers events 1 and 2, and StartBackgroundRunner covers events 7 and 8.
    /// </summary>
    public static class Task
    {
        public const EventTask Build                = (EventTask)0x1;
        public const EventTask Compose              = (EventTask)0x2;
        public const EventTask StartHost            = (EventTask)0x3;
        public const EventTask StartBackgroundRunner = (EventTask)0x4;
    }

    /// <summary>
    /// The id in this attribute must equal the number that the method passes to WriteNameEvent,
    /// because listeners decode the payload against this event's metadata.
    /// </summary>
    [Event( 1, 
        Message = "Building composition host {0}", 
        Keywords = Keywords.Composition, 
        Opcode = EventOpcode.Start, 
        Task = Task.Build, 
        Level = EventLevel.Informational 
    )]
    public void CompositionHostBuildBegin( string name )
    {
        // Returning when no listener is enabled skips pinning and writing the payload.
        if( !IsEnabled() )
        {
            return;
        }

        WriteNameEvent( 1, name );
    }

    [Event( 2, 
        Message = "Done building composition host {0}", 
        Keywords = Keywords.Composition, 
        Opcode = EventOpcode.Stop, 
        Task = Task.Build, 
        Level = EventLevel.Informational 
    )]
    public void CompositionHostBuildEnd( string name )
    {
        if( !IsEnabled() )
        {
            return;
        }

        WriteNameEvent( 2, name );
    }

    [Event( 3, 
        Message = "Composing host {0}", 
        Keywords = Keywords.Composition, 
        Opcode = EventOpcode.Start, 
        Task = Task.Compose, 
        Level = EventLevel.Informational 
    )]
    public void CompositionHostComposeBegin( string name )
    {
        if( !IsEnabled() )
        {
            return;
        }

        WriteNameEvent( 3, name );
    }

    [Event( 4, 
        Message = "Host {0} composed", 
        Keywords = Keywords.Composition, 
        Opcode = EventOpcode.Stop, 
        Task = Task.Compose, 
        Level = EventLevel.Informational 
    )]
    public void CompositionHostComposeEnd( string name )
    {
        if( !IsEnabled() )
        {
            return;
        }

        WriteNameEvent( 4, name );
    }

    [Event( 5, 
        Message = "Starting composition host {0}", 
        Keywords = Keywords.Composition, 
        Opcode = EventOpcode.Start, 
        Task = Task.StartHost, 
        Level = EventLevel.Informational 
    )]
    public void CompositionHostStartBegin( string name )
    {
        if( !IsEnabled() )
        {
            return;
        }

        WriteNameEvent( 5, name );
    }

    [Event( 6, 
        Message = "Composition host {0} started", 
        Keywords = Keywords.Composition, 
        Opcode = EventOpcode.Stop, 
        Task = Task.StartHost, 
        Level = EventLevel.Informational 
    )]
    public void CompositionHostStartEnd( string name )
    {
        if( !IsEnabled() )
        {
            return;
        }

        WriteNameEvent( 6, name );
    }

    [Event( 7, 
        Message = "Starting background runner {0}", 
        Keywords = Keywords.Composition | Keywords.BackgroundRunner, 
        Opcode = EventOpcode.Start, 
        Task = Task.StartBackgroundRunner, 
        Level = EventLevel.Informational 
    )]
    public void BackgroundRunnerStartBegin( string name )
    {
        if( !IsEnabled() )
        {
            return;
        }

        WriteNameEvent( 7, name );
    }

    [Event( 8, 
        Message = "Background runner {0} started", 
        Keywords = Keywords.Composition | Keywords.BackgroundRunner, 
        Opcode = EventOpcode.Stop, 
        Task = Task.StartBackgroundRunner, 
        Level = EventLevel.Informational 
    )]
    public void BackgroundRunnerStartEnd( string name )
    {
        if( !IsEnabled() )
        {
            return;
        }

        WriteNameEvent( 8, name );
    }

    /// <summary>
    /// NonEvent stops EventSource from treating this helper as an event of its own.
    /// </summary>
    [NonEvent]
    private unsafe void WriteNameEvent(int id, string name)
    {
        // Pinning keeps the string's characters at a fixed address while WriteEventCore reads them
        // through the pointer.
        fixed( char* namePtr = name )
        {
            // A single descriptor on the stack, because each event carries exactly one payload
            // field.
            EventData* descrs = stackalloc EventData[ 1 ];

            descrs[ 0 ].DataPointer = (IntPtr)namePtr;
            // The size counts UTF-16 bytes plus the terminating null character, so "abc" gives (3
            // + 1) * 2 = 8 bytes.
            descrs[ 0 ].Size        = ( name.Length + 1 ) * 2;

            // The second argument, 1, is the number of descriptors, and it must match the
            // stackalloc size above.
            WriteEventCore( id, 1, descrs );
        }
    }

    /// <summary>
    /// Shared instance used by callers, e.g.
    /// CompositionEventSource.Log.BackgroundRunnerStartBegin(name).
    /// </summary>
    public static readonly CompositionEventSource Log = new();
}
