namespace EvsaLix.UI
{
    using System;
    using System.Linq;
    using Mono.Options;

    /// <summary>
    /// Defines the Application Arguments class.
    /// </summary>
    public class ApplicationArguments
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationArguments"/> class.
        /// </summary>
        public ApplicationArguments() => this.Id = Guid.NewGuid().ToString();

        /// <summary>
        /// Gets a value indicating whether this instance is automated.
        /// </summary>
        public bool IsAutomated { get; protected set; }

        /// <summary>
        /// Gets a value indicating whether this instance is headless.
        /// </summary>
        public bool IsHeadless { get; protected set; }

        /// <summary>
        /// Gets the file.
        /// </summary>
        public string File { get; protected set; }

        /// <summary>
        /// Gets a value indicating whether to recover from crash.
        /// </summary>
        public bool RecoverFromCrash { get; protected set; }

        /// <summary>
        /// Gets a value indicating whether restarted.
        /// </summary>
        public bool Restarted { get; protected set; }

        /// <summary>
        /// Gets a value indicating whether to skip connection resulting in a serial number request.
        /// </summary>
        public bool SkipConnect { get; protected set; }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        public string Id { get; protected set; }

        /// <summary>
        /// Gets or sets this instance's application allows closing while automated.
        /// </summary>
        public bool AllowAutomationClose { get; set; } = false;

        /// <summary>
        /// Gets the testautomationsetup switch.
        /// </summary>
        public bool TestAutomation { get; protected set; }

        /// <summary>
        /// Gets the arguments from the command string array.
        /// </summary>
        /// <param name="args">The arguments as a command string array. (typically from the command line).</param>
        /// <typeparam name="T">The derived application argument type.</typeparam>
        /// <returns>The application arguments.</returns>
        public static T FromArgs<T>(string[] args)
            where T:ApplicationArguments, new()
        {
            // Derived types need a parameterless constructor. Id starts as a fresh GUID and is
            // replaced only by the id option.
            var applicationArguments = new T();
            // Base options are registered first, then the derived ConfigureOptions adds its own to
            // the same set.
            var optionSet = applicationArguments.ConfigureBaseOptions();

            // Be relatively permissive, this is so the drawing
            // file can be specified as args[0] it could also be
            // an option.
            try
            {
                // The first element is never parsed. Parse returns the arguments no option
                // claimed, for example "x.dat" from "-a x.dat".
                var remainingArgs = optionSet.Parse(args.Skip(1));
                // An explicit file option wins over a loose argument.
                if (applicationArguments.File == null)
                {
                    // Null when nothing was left over.
                    applicationArguments.File = remainingArgs.FirstOrDefault();
                }
            }
            catch (OptionException)
            {
                // ignored
            }

            // On an option error the partly filled instance is still returned, and values set
            // before the failing option stay.
            return applicationArguments;
        }

        /// <summary>
        /// Configures the outer most option set.
        /// </summary>
        /// <param name="optionSet">The base options.</param>
        protected virtual void ConfigureOptions(OptionSet optionSet)
        {
        }

        private OptionSet ConfigureBaseOptions()
        {
            // Mono.Options passes null to a flag's action when the flag is given with a trailing
            // "-", so "-a-" turns automation off.
            var optionSet = new OptionSet
            {
                { "f|file=", "A data or setup file to load.", file => this.File = file },
                { "i|id=", "The id of the application for automation use.", id => this.Id = id ?? Guid.NewGuid().ToString() },
                { "a|automate", "Run the application in automated mode.", automated => this.IsAutomated = automated != null },
                { "h|headless", "Run the application without a user interface.", headless => this.IsHeadless = headless != null },
                { "recover", "Recover from application failure.", recover => this.RecoverFromCrash = recover != null },
                { "restart", "Restarting application likely from a configuration change.", restart => this.Restarted = restart != null },
                { "skip-connect", "Skip enumeration and connect on startup", skipConnect => this.SkipConnect = skipConnect != null },
                { "uiautomationtest", "Perform setup for automated ui test", testAutomation => this.TestAutomation = testAutomation != null },
            };

            // Derived options must not reuse a name above, because the option set rejects
            // duplicate names.
            this.ConfigureOptions(optionSet);

            return optionSet;
        }
    }
}
