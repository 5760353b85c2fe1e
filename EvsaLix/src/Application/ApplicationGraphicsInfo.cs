using System;
using System.Collections.Generic;

namespace EvsaLix.Application {
    /// <summary>
    ///     This POCO structure encapsulates application graphics paths.
    /// </summary>
    /// <seealso cref="System.IEquatable{EvsaLix.Application.ApplicationGraphicsInfo}" />
    [Serializable]
    public sealed class ApplicationGraphicsInfo : IEquatable<ApplicationGraphicsInfo> {
        /// <summary>
        ///     Initializes a new instance of the <see cref="ApplicationGraphicsInfo" /> class.
        /// </summary>
        /// <param name="iconSource">The icon source.</param>
        /// <param name="logoSource">The logo source.</param>
        /// <param name="splashSource">The splash source.</param>
        /// <param name="menuIconSource">The menu icon source (iconSource will be used if this is <c>null</c>).</param>
        public ApplicationGraphicsInfo(Uri iconSource, Uri logoSource, Uri splashSource, Uri menuIconSource = null)
        {
            this.IconSource = iconSource;
            this.LogoSource = logoSource;
            this.SplashSource = splashSource;
            // A null menu icon falls back to the main icon, so MenuIconSource is null only when
            // iconSource is also null.
            this.MenuIconSource = menuIconSource ?? iconSource;
        }

        /// <summary>
        ///     Gets the path to the application's icon.
        /// </summary>
        public Uri IconSource { get; }

        /// <summary>
        ///     Gets the path to the application's logo.
        /// </summary>
        public Uri LogoSource { get; }

        /// <summary>
        ///     Gets the path to the application's splash screen.
        /// </summary>
        public Uri SplashSource { get; }

        /// <summary>
        ///     Gets the path to the application's icon for menus.
        /// </summary>
        public Uri MenuIconSource { get; }

        /// <summary>
        /// Instances are equal when every source compares equal under Uri equality. Two null
        /// sources count as equal.
        /// </summary>
        public bool Equals(ApplicationGraphicsInfo other)
        {
            return other != null && EqualityComparer<Uri>.Default.Equals(
                       this.MenuIconSource,
                       other.MenuIconSource)
                               && EqualityComparer<Uri>.Default.Equals(this.IconSource, other.IconSource)
                               && EqualityComparer<Uri>.Default.Equals(this.LogoSource, other.LogoSource)
                               && EqualityComparer<Uri>.Default.Equals(
                                   this.SplashSource,
                                   other.SplashSource)
                               && EqualityComparer<Uri>.Default.Equals(
                                   this.MenuIconSource,
                                   other.MenuIconSource);
        }

        public override bool Equals(object obj)
        {
            // The as cast turns an object of any other type into null, which Equals treats as not
            // equal.
            return this.Equals(obj as ApplicationGraphicsInfo);
        }

        public override int GetHashCode()
        {
            // Hashes the same fields that Equals compares, so equal instances get equal hashes.
            // The multiplications wrap on overflow in an unchecked context.
            var hashCode = -409218398;
            hashCode = hashCode * -1521134295 + EqualityComparer<Uri>.Default.GetHashCode(this.MenuIconSource);
            hashCode = hashCode * -1521134295 + EqualityComparer<Uri>.Default.GetHashCode(this.IconSource);
            hashCode = hashCode * -1521134295 + EqualityComparer<Uri>.Default.GetHashCode(this.LogoSource);
            hashCode = hashCode * -1521134295 + EqualityComparer<Uri>.Default.GetHashCode(this.SplashSource);
            hashCode = hashCode * -1521134295 + EqualityComparer<Uri>.Default.GetHashCode(this.MenuIconSource);
            return hashCode;
        }
    }
}
