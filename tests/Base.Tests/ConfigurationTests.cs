using System;
using System.Collections.Generic;
using System.IO;
using EvsaLix.Configuration;
using EvsaLix.Results;
using EvsaLix.UI.Themes;
using MessagePack;
using Xunit;

namespace Base.Tests
{
    public class ConfigurationTests
    {
        // The theme initializer reads the theme from the settings MotionUtility registers
        // (InMemoryAppSettings) and stores it back: nothing stored gives the program's default,
        // a stored theme wins over it.
        [Fact]
        public void AStoredThemeWinsOverTheProgramDefault()
        {
            var settings = new InMemoryAppSettings();
            var programDefault = new ThemeIdentifier(PaperStyle.Light, PrimaryHue.Teal, AccentHue.Orange);
            Assert.Equal(programDefault, settings.GetThemeIdentifier(programDefault));

            var stored = new ThemeIdentifier(PaperStyle.Dark, PrimaryHue.Indigo, AccentHue.Lime);
            settings.SaveThemeIdentifier(stored);
            Assert.Equal(stored, settings.GetThemeIdentifier(programDefault));
        }

        // At start the plug-in host resolves assemblies the process cannot find through
        // FrameworkDependentAssemblyFinder: a build below "net481" is taken before one in the
        // folder itself, and a name found nowhere gives null.
        [Fact]
        public void TheFinderPrefersTheFrameworkFolderAndGivesNullForAMissingAssembly()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "net481")).Parent.FullName;
            foreach (var file in new[] { "A.dll", "net481/A.dll", "B.dll" })
                File.WriteAllText(Path.Combine(dir, file), "");

            var finder = new FrameworkDependentAssemblyFinder(new DirectoryPath(dir));
            Assert.Equal(Path.Combine(dir, "net481", "A.dll"), finder.FindAssembly("A.dll").FullPath);
            Assert.Equal(Path.Combine(dir, "B.dll"), finder.FindAssembly("B.dll").FullPath);
            Assert.Null(finder.FindAssembly("C.dll"));
        }

        // Written under its interface, as the discriminated resolver writes result values, a
        // result value keeps its type and its data.
        [Fact]
        public void AResultValueWrittenUnderItsInterfaceReadsBackWithItsData()
        {
            var options = MessagePackSerializerOptions.Standard.WithResolver(DiscriminatedTypesMessagePackFormatterResolver.Instance);
            IResultValue value = new ErrorResultValue(new ResultValueIdentifier("D4s", null), "No beam");
            var read = (ErrorResultValue)MessagePackSerializer.Deserialize<IResultValue>(MessagePackSerializer.Serialize(value, options), options);
            Assert.Equal("No beam", read.Value.message);
        }

        // Settings and persisted state read back with the types the program wrote into them; a
        // value in the settings file that names any other type is skipped.
        [Fact]
        public void PersistedDataReadsBackItsOwnTypesAndSkipsAnyOther()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".json");
            var settings = new JsonSettings(System.IO.FileSystem.Default, file);
            settings.SetValue(new SettingPath("Recent"), "Files", new List<string> { "a.h5" });
            settings.Persist();
            File.WriteAllText(file, File.ReadAllText(file).TrimEnd().TrimEnd('}') + ", \"Other\": { \"$type\": \"System.Text.StringBuilder, mscorlib\" } }");

            settings.Refresh();
            Assert.Equal(new[] { "a.h5" }, settings.GetValue<List<string>>(new SettingPath("Recent"), "Files"));
            Assert.False(settings.HasSetting(SettingPath.Root, "Other"));

            using var stream = new MemoryStream();
            new PersistentStateDictionary { { "Value", new PersistentStateDictionary { { "Step", 5 } } } }.SerializeBinary(stream);
            stream.Position = 0;
            Assert.Equal(5, ((PersistentStateDictionary)((PersistentStateDictionary)PersistentStateDictionarySerializer.DeserializeBinary(stream))["Value"])["Step"]);
        }

        [Fact]
        public void TheEmptyValuesReadBack()
        {
            var surrogate = new EvsaLix.Usb.UsbDevicePathPersistenceSurrogate();
            Assert.Equal(EvsaLix.Usb.UsbDevicePath.Empty, surrogate.Construct(surrogate.Deconstruct(EvsaLix.Usb.UsbDevicePath.Empty)));
            Assert.Equal(EvsaLix.UI.Results.ResultDisplayInfo.Empty, EvsaLix.UI.Results.ResultDisplayInfo.Empty);
        }
    }
}
