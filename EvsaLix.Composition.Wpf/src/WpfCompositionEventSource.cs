/*
 * Emits startup trace events for the splash window, the WPF application and the main window
 * through one shared EventSource instance. Each activity has a Begin and an End method that share
 * a Task value, with Start and Stop opcodes, so trace tools can pair them into durations. Keywords
 * let a listener select the splash, application or main-window group. Every method returns early
 * when the source is not enabled, and the methods that take a name write it through
 * WriteNameEvent.
 */
using System;
using System.Diagnostics.Tracing;

namespace EvsaLix.Composition
{
    /// <summary>
    /// Summary for WpfCompositionEventSource
    /// </summary>
    [EventSource(Name = "EvsaLix.Composition.Wpf")]
    public sealed class WpfCompositionEventSource : EventSource
    {

        /// <summary>
        /// Shared instance; ConfigureSplash and WpfApplication log through Log rather than building
        /// their own source.
        /// </summary>
        public static readonly WpfCompositionEventSource Log = new WpfCompositionEventSource();

        /// <summary>
        /// The values are distinct bits (1, 2, 4) so they can be combined, as in Wpf | MainWindow.
        /// A session that enables Wpf alone receives every event whose keywords include that bit.
        /// </summary>
        public static class Keywords
        {
            public const EventKeywords Wpf = (EventKeywords)1L;

            public const EventKeywords SplashWindow = (EventKeywords)2L;

            public const EventKeywords MainWindow = (EventKeywords)4L;
        }

        /// <summary>
        /// Each value here is used by one Start event and one Stop event below.
        /// </summary>
        public static class Task
        {
            public const EventTask LaunchSplash = (EventTask)1;

            public const EventTask BuildSplash = (EventTask)2;

            public const EventTask ShowSplash = (EventTask)3;

            public const EventTask StartApplication = (EventTask)4;

            public const EventTask InitializeApplication = (EventTask)5;

            public const EventTask LaunchMainWindow = (EventTask)6;

            public const EventTask BuildMainWindow = (EventTask)7;

            public const EventTask InitializeMainWindow = (EventTask)8;

            public const EventTask ShowMainWindow = (EventTask)9;

            public const EventTask ApplicationInitializer = (EventTask)10;

            public const EventTask MainWindowInitializer = (EventTask)11;
        }

        /// <summary>
        /// The id in the attribute must match the one passed to WriteEvent. Event 1 pairs with
        /// event 2 through Task.LaunchSplash.
        /// </summary>
        [Event(1, Message = "Launching splash window", Keywords = Keywords.SplashWindow, Opcode = EventOpcode.Start, Task = Task.LaunchSplash, Level = EventLevel.Informational)]
        public void LaunchSplashBegin()
        {
            // With no listener enabled, the call costs only this check.
            if (!IsEnabled())
            {
                return;
            }
            WriteEvent(1);
        }

        [Event(2, Message = "Splash window launched", Keywords = Keywords.SplashWindow, Opcode = EventOpcode.Stop, Task = Task.LaunchSplash, Level = EventLevel.Informational)]
        public void LaunchSplashEnd()
        {
            if (!IsEnabled())
            {
                return;
            }
            WriteEvent(2);
        }

        /// <summary>
        /// In ConfigureSplash this span covers only the splash factory call, and it sits inside the
        /// LaunchSplash span.
        /// </summary>
        [Event(3, Message = "Creating splash window", Keywords = Keywords.SplashWindow, Opcode = EventOpcode.Start, Task = Task.BuildSplash, Level = EventLevel.Informational)]
        public void CreateSplashBegin()
        {
            if (!IsEnabled())
            {
                return;
            }
            WriteEvent(3);
        }

        [Event(4, Message = "Splash window created", Keywords = Keywords.SplashWindow, Opcode = EventOpcode.Stop, Task = Task.BuildSplash, Level = EventLevel.Informational)]
        public void CreateSplashEnd()
        {
            if (!IsEnabled())
            {
                return;
            }
            WriteEvent(4);
        }

        /// <summary>
        /// Start half of StartApplication. In the usual two-phase start it is logged once, because
        /// the graph overload skips it when the thread already exists.
        /// </summary>
        [Event(5, Message = "Starting wpf application", Keywords = Keywords.Wpf, Opcode = EventOpcode.Start, Task = Task.StartApplication, Level = EventLevel.Informational)]
        public void StartApplicationBegin()
        {
            if (!IsEnabled())
            {
                return;
            }
            WriteEvent(5);
        }

        /// <summary>
        /// Stop half of StartApplication, matched to event 5 through the shared Task value.
        /// </summary>
        [Event(6, Message = "wpf application started", Keywords = Keywords.Wpf, Opcode = EventOpcode.Stop, Task = Task.StartApplication, Level = EventLevel.Informational)]
        public void StartApplicationEnd()
        {
            if (!IsEnabled())
            {
                return;
            }
            WriteEvent(6);
        }

        [Event(7, Message = "Initializing wpf application", Keywords = Keywords.Wpf, Opcode = EventOpcode.Start, Task = Task.InitializeApplication, Level = EventLevel.Informational)]
        public void InitializeApplicationBegin()
        {
            if (!IsEnabled())
            {
                return;
            }
            WriteEvent(7);
        }

        [Event(8, Message = "wpf application initialized", Keywords = Keywords.Wpf, Opcode = EventOpcode.Stop, Task = Task.InitializeApplication, Level = EventLevel.Informational)]
        public void InitializeApplicationEnd()
        {
            if (!IsEnabled())
            {
                return;
            }
            WriteEvent(8);
        }

        /// <summary>
        /// The {0} in Message is filled from name, which WriteNameEvent writes as the single
        /// payload field.
        /// </summary>
        [Event(9, Message = "Initializing wpf application with {0}", Keywords = Keywords.Wpf, Opcode = EventOpcode.Start, Task = Task.ApplicationInitializer, Level = EventLevel.Informational)]
        public void ApplicationInitializerBegin(string name)
        {
            if (!IsEnabled())
            {
                return;
            }
            // Passes this event's own id, 9, so the payload is matched to the attribute above.
            WriteNameEvent(id: 9, name: name);
        }

        [Event(10, Message = "wpf application initialized with {0}", Keywords = Keywords.Wpf, Opcode = EventOpcode.Stop, Task = Task.ApplicationInitializer, Level = EventLevel.Informational)]
        public void ApplicationInitializerEnd(string name)
        {
            if (!IsEnabled())
            {
                return;
            }
            WriteNameEvent(id: 10, name: name);
        }

        [Event(11, Message = "Launching main window", Keywords = Keywords.MainWindow, Opcode = EventOpcode.Start, Task = Task.LaunchMainWindow, Level = EventLevel.Informational)]
        public void LaunchMainWindowBegin()
        {
            if (!IsEnabled())
            {
                return;
            }
            WriteEvent(11);
        }

        [Event(12, Message = "MainWindow window launched", Keywords = Keywords.Wpf | Keywords.MainWindow, Opcode = EventOpcode.Stop, Task = Task.LaunchMainWindow, Level = EventLevel.Informational)]
        public void LaunchMainWindowEnd()
        {
            if (!IsEnabled())
            {
                return;
            }
            WriteEvent(12);
        }

        [Event(13, Message = "Creating main window", Keywords = Keywords.Wpf | Keywords.MainWindow, Opcode = EventOpcode.Start, Task = Task.BuildMainWindow, Level = EventLevel.Informational)]
        public void CreateMainWindowBegin()
        {
            if (!IsEnabled())
            {
                return;
            }
            WriteEvent(13);
        }

        [Event(14, Message = "MainWindow window created", Keywords = Keywords.Wpf | Keywords.MainWindow, Opcode = EventOpcode.Stop, Task = Task.BuildMainWindow, Level = EventLevel.Informational)]
        public void CreateMainWindowEnd()
        {
            if (!IsEnabled())
            {
                return;
            }
            WriteEvent(14);
        }

        [Event(15, Message = "Showing main window", Keywords = Keywords.Wpf | Keywords.MainWindow, Opcode = EventOpcode.Start, Task = Task.ShowMainWindow, Level = EventLevel.Informational)]
        public void ShowMainWindowBegin()
        {
            if (!IsEnabled())
            {
                return;
            }
            WriteEvent(15);
        }

        /// <summary>
        /// Stop event for ShowMainWindow. Every main-window Stop event here carries both the Wpf
        /// and MainWindow keywords.
        /// </summary>
        [Event(16, Message = "MainWindow window shown", Keywords = Keywords.Wpf | Keywords.MainWindow, Opcode = EventOpcode.Stop, Task = Task.ShowMainWindow, Level = EventLevel.Informational)]
        public void ShowMainWindowEnd()
        {
            if (!IsEnabled())
            {
                return;
            }
            WriteEvent(16);
        }

        [Event(17, Message = "Initializing main window", Keywords = Keywords.Wpf | Keywords.MainWindow, Opcode = EventOpcode.Start, Task = Task.InitializeMainWindow, Level = EventLevel.Informational)]
        public void InitializeMainWindowBegin()
        {
            if (!IsEnabled())
            {
                return;
            }
            WriteEvent(17);
        }

        [Event(18, Message = "Main window initialized", Keywords = Keywords.Wpf | Keywords.MainWindow, Opcode = EventOpcode.Stop, Task = Task.InitializeMainWindow, Level = EventLevel.Informational)]
        public void InitializeMainWindowEnd()
        {
            if (!IsEnabled())
            {
                return;
            }
            WriteEvent(18);
        }

        /// <summary>
        /// Start of a named window-initializer span; event 20 closes it under the same Task value.
        /// </summary>
        [Event(19, Message = "Initializing main window with {0}", Keywords = Keywords.Wpf | Keywords.MainWindow, Opcode = EventOpcode.Start, Task = Task.MainWindowInitializer, Level = EventLevel.Informational)]
        public void MainWindowInitializerBegin(string name)
        {
            if (!IsEnabled())
            {
                return;
            }
            WriteNameEvent(id: 19, name: name);
        }

        [Event(20, Message = "Main window initialized with {0}", Keywords = Keywords.Wpf | Keywords.MainWindow, Opcode = EventOpcode.Stop, Task = Task.MainWindowInitializer, Level = EventLevel.Informational)]
        public void MainWindowInitializerEnd(string name)
        {
            if (!IsEnabled())
            {
                return;
            }
            WriteNameEvent(id: 20, name: name);
        }

        /// <summary>
        /// Ids 21 and 22 belong to the splash group. Ids are tied to methods through the attribute,
        /// so the file's order does not need to follow the groups.
        /// </summary>
        [Event(21, Message = "Showing splash window", Keywords = Keywords.SplashWindow, Opcode = EventOpcode.Start, Task = Task.ShowSplash, Level = EventLevel.Informational)]
        public void ShowSplashBegin()
        {
            if (!IsEnabled())
            {
                return;
            }
            WriteEvent(21);
        }

        /// <summary>
        /// Closes the ShowSplash span opened by event 21.
        /// </summary>
        [Event(22, Message = "Splash window shown", Keywords = Keywords.SplashWindow, Opcode = EventOpcode.Stop, Task = Task.ShowSplash, Level = EventLevel.Informational)]
        public void ShowSplashEnd()
        {
            if (!IsEnabled())
            {
                return;
            }
            WriteEvent(22);
        }

        /// <summary>
        /// NonEvent keeps EventSource from treating this helper as an event of its own.
        /// </summary>
        [NonEvent]
        private unsafe void WriteNameEvent(int id, string name)
        {
            // Pins the string so its UTF-16 characters stay in place while WriteEventCore reads
            // them. name must not be null, since name.Length is read below.
            fixed (char* str2 = name)
            {
                // One EventData descriptor on the stack describes the single string field.
                EventData* dataDesc = stackalloc EventData[1];
                dataDesc->DataPointer = (IntPtr)str2;
                // Size counts the characters plus the terminating null, two bytes each: for "Abc",
                // (3 + 1) * 2 = 8 bytes.
                dataDesc->Size = (name.Length + 1) * 2;
                // The second argument is the descriptor count, which matches the single descriptor
                // above.
                WriteEventCore(id, 1, dataDesc);
            }
        }
    }
}
