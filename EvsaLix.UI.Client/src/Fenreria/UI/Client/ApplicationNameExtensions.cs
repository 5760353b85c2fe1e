/*
 * Builds file-dialog filter lists from the data and setup file descriptions of an
 * IApplicationInfo. Each list holds one FileFilter whose label is the description's display name,
 * a space, then a localized resource word. The "All" methods accept every listed extension, while
 * the "Primary" methods accept only the primary one.
 */
using System.Collections.Generic;
using System.Linq;
using EvsaLix.Application;
using EvsaLix.UI;
using EvsaLix.UI.UserInput;

namespace Fenreria.UI.Client
{
    public static class ApplicationNameExtensions
    {
        public static IReadOnlyList<FileFilter> GetAllDataFileFilters(this IApplicationInfo applicationInfo)
        {
            return new List<FileFilter>()
            {
                new FileFilter(applicationInfo.DataFileInfo.DisplayName + " " + SPResource.Data, applicationInfo.DataFileInfo.Extensions.ToArray()),
            };
        }

        public static IReadOnlyList<FileFilter> GetAllSetupFileFilters(this IApplicationInfo applicationInfo)
        {
            return new List<FileFilter>()
            {
                new FileFilter(applicationInfo.SetupFileInfo.DisplayName + " " + SPResource.Setup, applicationInfo.SetupFileInfo.Extensions.ToArray()),
            };
        }

        /// <summary>
        /// The single-element array limits this filter to PrimaryExtension, so a dialog offers one
        /// extension even when Extensions lists several.
        /// </summary>
        public static IReadOnlyList<FileFilter> GetPrimaryDataFileFilters(this IApplicationInfo applicationInfo)
        {
            return new List<FileFilter>
            {
                new FileFilter(applicationInfo.DataFileInfo.DisplayName + " " + SPResource.Data, new[] { applicationInfo.DataFileInfo.PrimaryExtension })
            };
        }

        public static IReadOnlyList<FileFilter> GetPrimarySetupFileFilters(this IApplicationInfo applicationInfo)
        {
            return new List<FileFilter>
            {
                new FileFilter(applicationInfo.SetupFileInfo.DisplayName + " " + SPResource.Setup, new[] { applicationInfo.SetupFileInfo.PrimaryExtension })
            };
        }
    }
}
