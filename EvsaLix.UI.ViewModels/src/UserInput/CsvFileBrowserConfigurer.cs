/*
 * Limits the browser's filter list to a single CSV filter and selects it; RememberConfiguration
 * stores nothing.
 */
namespace EvsaLix.UI.UserInput
{
    /// <summary>
    /// <seealso cref="EvsaLix.UI.UserInput.IFileBrowserConfigurer"/>
    /// </summary>
    public class CsvFileBrowserConfigurer : IFileBrowserConfigurer<IFileBrowser>
    {
        public void Configure(IFileBrowser browser)
        {
            browser.Filters.Clear();
            browser.Filters.Add(_csvFilter);
            browser.SelectedFilter = _csvFilter;
        }

        public void RememberConfiguration(IFileBrowser browser)
        {
            
        }
        
        private readonly FileFilter _csvFilter = new FileFilter("CSV Data", new[] { ".csv" });
    }
}
