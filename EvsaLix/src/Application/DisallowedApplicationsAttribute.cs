using System;
using System.Linq;

namespace EvsaLix.Application {
    /// <summary>
    ///     This class type attribute restricts the usage of a feature from certain applications.
    /// </summary>
    /// <seealso cref="ApplicationSupportAttribute" />
    [AttributeUsage(AttributeTargets.Class)]
    public class DisallowedApplicationsAttribute : ApplicationSupportAttribute {
        /// <summary>
        ///     The disallowed applications.
        /// </summary>
        private readonly ApplicationTypes[] _applications;

        /// <summary>
        ///     Initializes a new instance of the <see cref="DisallowedApplicationsAttribute" /> class.
        /// </summary>
        /// <param name="applications">The application types.</param>
        public DisallowedApplicationsAttribute(params ApplicationTypes[] applications)
        {
            // The params array is kept as passed. With no arguments it is empty, and nothing is
            // disallowed.
            this._applications = applications;
        }

        /// <summary>
        ///     Determines whether [is allowed] [the specified application].
        /// </summary>
        /// <param name="application">The application.</param>
        /// <returns><c>true</c> if the specified feature is allowed; otherwise, <c>false</c>.</returns>
        public override bool IsAllowed(ApplicationTypes application)
        {
            // An application is allowed only when it matches none of the listed types. All returns
            // true for an empty array.
            return this._applications.All(a => a != application);
        }
    }
}
