namespace EvsaLix.UI.Client {
    [
    global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0"),
    global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resource {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resource() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("EvsaLix.UI.Properties.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        public static string ExportFrameTiffButton_ToolTipDescription {
            get {
                return ResourceManager.GetString("ExportFrameTiffButton_ToolTipDescription", resourceCulture);
            }
        }
        public static string ExportFrameTiffButton_ToolTipName {
            get {
                return ResourceManager.GetString("ExportFrameTiffButton_ToolTipName", resourceCulture);
            }
        }
        public static global::System.Drawing.Bitmap fire {
            get {
                object obj = ResourceManager.GetObject("fire", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static string FluentCommandLineParserCopyright {
            get {
                return ResourceManager.GetString("FluentCommandLineParserCopyright", resourceCulture);
            }
        }
        public static string FluentCommandLineParserLicenseUrl {
            get {
                return ResourceManager.GetString("FluentCommandLineParserLicenseUrl", resourceCulture);
            }
        }
        public static string FluentCommandLineParserName {
            get {
                return ResourceManager.GetString("FluentCommandLineParserName", resourceCulture);
            }
        }
        public static string FluentCommandLineParserUrl {
            get {
                return ResourceManager.GetString("FluentCommandLineParserUrl", resourceCulture);
            }
        }
        public static string FluentValidationCopyright {
            get {
                return ResourceManager.GetString("FluentValidationCopyright", resourceCulture);
            }
        }
        public static string FluentValidationLicenseUrl {
            get {
                return ResourceManager.GetString("FluentValidationLicenseUrl", resourceCulture);
            }
        }
        public static string FluentValidationName {
            get {
                return ResourceManager.GetString("FluentValidationName", resourceCulture);
            }
        }
        public static string FluentValidationUrl {
            get {
                return ResourceManager.GetString("FluentValidationUrl", resourceCulture);
            }
        }
        public static string GongDragDropCopyright {
            get {
                return ResourceManager.GetString("GongDragDropCopyright", resourceCulture);
            }
        }
        public static string GongDragDropLicenseUrl {
            get {
                return ResourceManager.GetString("GongDragDropLicenseUrl", resourceCulture);
            }
        }
        public static string GongDragDropName {
            get {
                return ResourceManager.GetString("GongDragDropName", resourceCulture);
            }
        }
        public static string GongDragDropUrl {
            get {
                return ResourceManager.GetString("GongDragDropUrl", resourceCulture);
            }
        }
        public static global::System.Drawing.Bitmap ice {
            get {
                object obj = ResourceManager.GetObject("ice", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static string ImportFrameTiffButton_ToolTipDescription {
            get {
                return ResourceManager.GetString("ImportFrameTiffButton_ToolTipDescription", resourceCulture);
            }
        }
        public static string ImportFrameTiffButton_ToolTipName {
            get {
                return ResourceManager.GetString("ImportFrameTiffButton_ToolTipName", resourceCulture);
            }
        }
        public static string JsonDotNetCopyright {
            get {
                return ResourceManager.GetString("JsonDotNetCopyright", resourceCulture);
            }
        }
        public static string JsonDotNetLicenseUrl {
            get {
                return ResourceManager.GetString("JsonDotNetLicenseUrl", resourceCulture);
            }
        }
        public static string JsonDotNetName {
            get {
                return ResourceManager.GetString("JsonDotNetName", resourceCulture);
            }
        }
        public static string JsonDotNetUrl {
            get {
                return ResourceManager.GetString("JsonDotNetUrl", resourceCulture);
            }
        }
        public static string MetricsDotNetCopyright {
            get {
                return ResourceManager.GetString("MetricsDotNetCopyright", resourceCulture);
            }
        }
        public static string MetricsDotNetLicenseUrl {
            get {
                return ResourceManager.GetString("MetricsDotNetLicenseUrl", resourceCulture);
            }
        }
        public static string MetricsDotNetName {
            get {
                return ResourceManager.GetString("MetricsDotNetName", resourceCulture);
            }
        }
        public static string MetricsDotNetUrl {
            get {
                return ResourceManager.GetString("MetricsDotNetUrl", resourceCulture);
            }
        }
        public static string ReactiveExtensionsCopyright {
            get {
                return ResourceManager.GetString("ReactiveExtensionsCopyright", resourceCulture);
            }
        }
        public static string ReactiveExtensionsLicenseUrl {
            get {
                return ResourceManager.GetString("ReactiveExtensionsLicenseUrl", resourceCulture);
            }
        }
        public static string ReactiveExtensionsName {
            get {
                return ResourceManager.GetString("ReactiveExtensionsName", resourceCulture);
            }
        }
        public static string ReactiveExtensionsUrl {
            get {
                return ResourceManager.GetString("ReactiveExtensionsUrl", resourceCulture);
            }
        }
        public static string ReactiveUICopyright {
            get {
                return ResourceManager.GetString("ReactiveUICopyright", resourceCulture);
            }
        }
        public static string ReactiveUILicenseUrl {
            get {
                return ResourceManager.GetString("ReactiveUILicenseUrl", resourceCulture);
            }
        }
        public static string ReactiveUIName {
            get {
                return ResourceManager.GetString("ReactiveUIName", resourceCulture);
            }
        }
        public static string ReactiveUIUrl {
            get {
                return ResourceManager.GetString("ReactiveUIUrl", resourceCulture);
            }
        }
        public static string SerilogCopyright {
            get {
                return ResourceManager.GetString("SerilogCopyright", resourceCulture);
            }
        }
        public static string SerilogLicenseUrl {
            get {
                return ResourceManager.GetString("SerilogLicenseUrl", resourceCulture);
            }
        }
        public static string SerilogName {
            get {
                return ResourceManager.GetString("SerilogName", resourceCulture);
            }
        }
        public static string SerilogUrl {
            get {
                return ResourceManager.GetString("SerilogUrl", resourceCulture);
            }
        }
        public static string SimpleInjectorCopyright {
            get {
                return ResourceManager.GetString("SimpleInjectorCopyright", resourceCulture);
            }
        }
        public static string SimpleInjectorLicenseUrl {
            get {
                return ResourceManager.GetString("SimpleInjectorLicenseUrl", resourceCulture);
            }
        }
        public static string SimpleInjectorName {
            get {
                return ResourceManager.GetString("SimpleInjectorName", resourceCulture);
            }
        }
        public static string SimpleInjectorUrl {
            get {
                return ResourceManager.GetString("SimpleInjectorUrl", resourceCulture);
            }
        }
        public static string Ultracal {
            get {
                return ResourceManager.GetString("Ultracal", resourceCulture);
            }
        }
        public static string WindowsApiCodePackCopyright {
            get {
                return ResourceManager.GetString("WindowsApiCodePackCopyright", resourceCulture);
            }
        }
        public static string WindowsApiCodePackLicenseUrl {
            get {
                return ResourceManager.GetString("WindowsApiCodePackLicenseUrl", resourceCulture);
            }
        }
        public static string WindowsApiCodePackName {
            get {
                return ResourceManager.GetString("WindowsApiCodePackName", resourceCulture);
            }
        }
        public static string WindowsApiCodePackUrl {
            get {
                return ResourceManager.GetString("WindowsApiCodePackUrl", resourceCulture);
            }
        }
    }
}
