using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace EvsaLix.Application
{
    public abstract class ApplicationInfoBase : IApplicationInfo
    {
        /// <summary>
        /// Each field is created in the constructor and never replaced. The default Lazy mode lets
        /// one thread run the factory and caches its result, or its exception, for all later reads.
        /// </summary>
        private readonly Lazy<CompanyInfo> _companyInfo;
        private readonly Lazy<string> _copyright;
        private readonly Lazy<ApplicationFileInfo> _dataFileInfo;
        private readonly Lazy<ApplicationDirectoryInfo> _directoryInfo;
        private readonly Lazy<ApplicationGraphicsInfo> _graphicsInfo;
        private readonly Lazy<ApplicationFileInfo> _setupFileInfo;
        private readonly Lazy<ApplicationUserGuideInfo> _userGuideInfo;
        private readonly Lazy<ApplicationVersionInfo> _versionInfo;
        private readonly Lazy<string> _readMe;

        public CompanyInfo CompanyInfo
        {
            get { return _companyInfo.Value; }
        }

        public ApplicationVersionInfo VersionInfo
        {
            get { return _versionInfo.Value; }
        }

        public string Copyright
        {
            get { return _copyright.Value; }
        }

        public abstract ApplicationTypes ApplicationType { get; }

        public ApplicationFileInfo DataFileInfo
        {
            get { return _dataFileInfo.Value; }
        }

        public ApplicationFileInfo SetupFileInfo
        {
            get { return _setupFileInfo.Value; }
        }

        public ApplicationUserGuideInfo UserGuideInfo
        {
            get { return _userGuideInfo.Value; }
        }

        public string ReadMeInfo
        {
            get { return _readMe.Value; }
        }

        public abstract string DisplayName { get; }

        public abstract string Prefix { get; }

        public ApplicationDirectoryInfo DirectoryInfo
        {
            get { return _directoryInfo.Value; }
        }

        public ApplicationGraphicsInfo GraphicsInfo
        {
            get { return _graphicsInfo.Value; }
        }

        protected abstract ApplicationFileInfo BuildDataFileInfo();

        protected abstract ApplicationDirectoryInfo BuildDirectoryInfo();

        protected abstract ApplicationGraphicsInfo BuildGraphicsInfo();

        protected abstract ApplicationFileInfo BuildSetupFileInfo();

        protected abstract ApplicationUserGuideInfo BuildUserGuideInfo();

        protected abstract string BuildReadMeInfo();

        protected abstract ApplicationVersionInfo BuildVersionInfo(Version applicationVersion, string informationalVersion);

        /// <summary>
        /// Resolves a relative path against the running directory of the derived type's assembly.
        /// Path.Combine returns the path unchanged when it is already rooted.
        /// </summary>
        protected string CombinePathWithRunningDirectory(string path)
        {
            return Path.Combine(GetType().Assembly.GetRunningDirectory(), path);
        }

        /// <summary>
        /// The company name is null when the assembly has no AssemblyCompanyAttribute. The same
        /// fixed home page Uri is passed as both the site link and the help link.
        /// </summary>
        protected virtual CompanyInfo BuildCompanyInfo()
        {
            var photonicsHomePage = new Uri("http://www.vendor.example/photonics");
            return new CompanyInfo(GetType().Assembly.GetCustomAttribute<AssemblyCompanyAttribute>()?.Company, photonicsHomePage, photonicsHomePage);
        }

        /// <summary>
        /// Returns null when the assembly has no AssemblyCopyrightAttribute.
        /// </summary>
        protected virtual string BuildCopyright()
        {
            return GetType().Assembly.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright;
        }

        /// <summary>
        /// Only delegates are stored here, so no abstract Build method runs during construction,
        /// before the derived constructor has set up the state those methods read.
        /// </summary>
        protected ApplicationInfoBase()
        {
            _versionInfo = new Lazy<ApplicationVersionInfo>(() =>
            {
                // The Version constructor parses the file version string and throws if it is null
                // or not in major.minor[.build[.revision]] form. The informational version is null
                // when its attribute is absent.
                return BuildVersionInfo(new Version(FileVersionInfo.GetVersionInfo(GetType().Assembly.Location).FileVersion), GetType().Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion);
            });
            _dataFileInfo = new Lazy<ApplicationFileInfo>(BuildDataFileInfo);
            _setupFileInfo = new Lazy<ApplicationFileInfo>(BuildSetupFileInfo);
            _copyright = new Lazy<string>(BuildCopyright);
            _graphicsInfo = new Lazy<ApplicationGraphicsInfo>(BuildGraphicsInfo);
            _companyInfo = new Lazy<CompanyInfo>(BuildCompanyInfo);
            _directoryInfo = new Lazy<ApplicationDirectoryInfo>(BuildDirectoryInfo);
            _userGuideInfo = new Lazy<ApplicationUserGuideInfo>(BuildUserGuideInfo);
            _readMe = new Lazy<string>(BuildReadMeInfo);
        }
    }
}
