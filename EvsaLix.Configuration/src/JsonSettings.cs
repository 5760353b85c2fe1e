namespace EvsaLix.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Newtonsoft.Json;

    /// <summary>
    /// Provides an appsettings class that uses JSON as the persistence format.
    /// </summary>
    /// <seealso cref="EvsaLix.Configuration.AppSettings" />
    /// <remarks>This class requires installation of the JSON.NET framwork.
    /// Install-Package Newtonsoft.Json</remarks>
    public sealed class JsonSettings : AppSettings
    {
        private readonly string _filePath;

        /// <summary>
        /// Initializes a new instance of the <see cref="JsonSettings" /> class.
        /// </summary>
        /// <param name="fileSystem">The file system.</param>
        /// <param name="filePath">The file path.</param>
        public JsonSettings(IFileSystem fileSystem, string filePath)
        {
            this.FileSystem = fileSystem;
            _filePath = filePath;
            Refresh();
        }

        /// <summary>
        /// Gets the file system.
        /// </summary>
        /// <value>The file system.</value>
        public IFileSystem FileSystem { get; }

        /// <inheritdoc />
        protected override Dictionary<string, object> GetPersistedContainer()
        {
            if (this.FileSystem.File.Exists(_filePath))
            {
                string jsonData = this.FileSystem.File.ReadAllText(_filePath);
                if (!string.IsNullOrEmpty(jsonData))
                {
                    var settingsSerializerSettings = new JsonSerializerSettings
                    {
                        TypeNameHandling = TypeNameHandling.Auto, // Allows serialization of derrived members when member is declared as interface or abstract type
                        TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Simple,
                        SerializationBinder = new SettingsSerializationBinder(),
                        Error = (sender, args) => { args.ErrorContext.Handled = true; } // Ignore all errors (missing properties on deserialization)
                    };
                    var deserializedData = JsonConvert.DeserializeObject<Dictionary<string, object>>(jsonData, settingsSerializerSettings);
                    return deserializedData;
                }
            }
            return null;
        }

        /// <inheritdoc />
        protected override void PersistContainer(Dictionary<string, object> container)
        {
            try
            {
                var settingsSerializerSettings = new JsonSerializerSettings
                {
                    TypeNameHandling = TypeNameHandling.Auto, // Allows serialization of derrived members when member is declared as interface or abstract type
                    TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Simple
                };
                string jsonData = JsonConvert.SerializeObject(container, Formatting.Indented, settingsSerializerSettings);
                this.FileSystem.File.WriteAllText(_filePath, jsonData);
            }
            catch (IOException)
            {
                // Catch errors for close on exit
            }
            catch (UnauthorizedAccessException)
            {
                // Catch errors for close on exit
            }
        }

        /// <summary>
        /// Builds only the types that settings hold (see <see cref="PersistedTypeBinder"/>); a value
        /// naming any other type is skipped.
        /// </summary>
        private sealed class SettingsSerializationBinder : Newtonsoft.Json.Serialization.DefaultSerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                var type = base.BindToType(assemblyName, typeName);
                return PersistedTypeBinder.IsPersisted(type) ? type : throw new JsonSerializationException($"Type '{typeName}' is not a settings type.");
            }
        }
    }
}
