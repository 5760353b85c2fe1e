/*
 * Restricts a browser to PDF reports. Any existing filters are replaced by one PDF filter, which
 * is selected, and its first extension becomes the default; nothing is remembered between uses.
 */
using System.Linq;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.UserInput
{
    public class ReportFileBrowserConfigurer : IFileBrowserConfigurer<IFileBrowser>
    {
        private readonly FileFilter _pdfFilter = new FileFilter("PDF Report", ".pdf");

        public void Configure(IFileBrowser browser)
        {
            browser.Filters.Clear();
            browser.Filters.Add(_pdfFilter);
            browser.SelectedFilter = _pdfFilter;
            browser.DefaultExtension = _pdfFilter.ExtensionMatches.First();
        }

        public void RememberConfiguration(IFileBrowser browser)
        {
        }
    }
}
