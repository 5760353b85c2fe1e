/*
 * Turns an ITableController's state into display text for a connected-table panel. When the
 * controller reports IsVisible, the serial number, version and ZFix become labelled strings;
 * otherwise SerialNumber carries a not-found message.
 */
using EvsaLix.UI.ViewModels;
using ReactiveUI;
using System;
using System.Reactive.Linq;

namespace MotionUtility.UI.ViewModels
{
    public class ConnectedTableViewModel : ViewModelBase
    {
        /// <summary>
        /// Assigned only on the not-found path; when the table is visible it stays null.
        /// </summary>
        private readonly ITableController _tableController;
        private string _serialNumber = string.Empty;
        private string _zFix = string.Empty;
        private string _version = string.Empty;

        /// <summary>
        /// IsVisible is read before anything else, so a null controller throws there.
        /// </summary>
        public ConnectedTableViewModel(ITableController tableController)
        {
            // Details are formatted only when the controller reports IsVisible (hardware detected).
            // Otherwise the not-found text is shown, ZFix and Version stay empty, and the
            // controller reference is stored.
            if (tableController.IsVisible)
            {
                // For example, a serial number of 1234 gives "BeamSquared: #1234".
                SerialNumber = $"BeamSquared: #{tableController.SerialNumber}";
                Version = $"Version: {tableController.Version}";
                ZFix = $"ZFix: {tableController.ZFix}";
                return;
            }

            SerialNumber = "Table not found! Please check your cables and restart the application.";
            _tableController = tableController;
        }

        public string SerialNumber
        {
            get => _serialNumber;
            set => UpdateProperty(ref _serialNumber, value);
        }

        public string ZFix
        {
            get => _zFix;
            set => UpdateProperty(ref _zFix, value);
        }

        public string Version
        {
            get => _version;
            set => UpdateProperty(ref _version, value);
        }
    }
}
