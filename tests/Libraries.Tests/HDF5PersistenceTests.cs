using EvsaLix.Configuration;
using EvsaLix.Configuration.HDF5;
using EvsaLix.Diagnostics;
using Xunit;

namespace Libraries.Tests
{
    public class HDF5PersistenceTests
    {
        private static readonly SettingPath Settings = new SettingPath("Table", "Settings");

        private static FilePath TempFile() =>
            new FilePath(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".h5"));

        // Settings written through the file factory's writer come back equal, nested groups and
        // typed values included, after the file is closed and opened again for reading.
        [Fact]
        public async Task StateWrittenToAFileReadsBackEqual()
        {
            var factory = new HDF5PersistedFileFactory(new EmptyAppLogger());
            var path = TempFile();
            var state = new PersistentStateDictionary
            {
                { "Count", 7 },
                { "Name", "Zürich" },
                { "Ratio", 0.25 },
                { "Steps", new[] { 1L, 2L, 3L } },
                { "Access", FileAccess.ReadWrite },
                { "Rail", new PersistentStateDictionary { { "Homed", true } } }
            };

            using (var writer = await factory.Create(path))
            {
                await writer.SettingsWriter.PersistSettings(Settings, state);
            }

            using (var reader = await factory.Open(path))
            {
                Assert.Equal(state, await reader.SettingsReader.ReadState(Settings));
            }
        }

        // A read-only memory value, which the span writer tags SPAN, reads back as the same numbers.
        [Fact]
        public async Task ReadOnlyMemoryReadsBack()
        {
            var factory = new HDF5PersistedFileFactory(new EmptyAppLogger());
            var path = TempFile();

            using (var writer = await factory.Create(path))
            {
                await writer.SettingsWriter.PersistSettings(Settings,
                    new PersistentStateDictionary { { "Profile", new ReadOnlyMemory<int>(new[] { 4, 5, 6 }) } });
            }

            using (var reader = await factory.Open(path))
            {
                var state = await reader.SettingsReader.ReadState(Settings);
                Assert.Equal(new[] { 4, 5, 6 }, ((ReadOnlyMemory<int>)state["Profile"]).ToArray());
            }
        }

        public enum Größe { Klein, Groß }

        // A value whose type name is not ASCII keeps its whole name in the "Type" attribute, so
        // it reads back as that type.
        [Fact]
        public async Task ATypeNamedInUnicodeReadsBack()
        {
            var factory = new HDF5PersistedFileFactory(new EmptyAppLogger());
            var path = TempFile();
            var state = new PersistentStateDictionary { { "Size", Größe.Groß } };

            using (var writer = await factory.Create(path))
            {
                await writer.SettingsWriter.PersistSettings(Settings, state);
            }

            using (var reader = await factory.Open(path))
            {
                Assert.Equal(state, await reader.SettingsReader.ReadState(Settings));
            }
        }

        // A file that is not HDF5 is refused before it is opened.
        [Fact]
        public async Task AForeignFileIsRefused()
        {
            var path = TempFile();
            File.WriteAllText(path.FullPath, "not hdf5");

            await Assert.ThrowsAsync<HDF5Exception>(() => new HDF5PersistedFileFactory(new EmptyAppLogger()).Open(path));
        }
    }
}
