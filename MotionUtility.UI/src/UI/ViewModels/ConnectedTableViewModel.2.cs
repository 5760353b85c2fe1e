/*
 * Builds three display strings for the connected table from the controller, once, in the
 * constructor; nothing here updates them afterwards. When the controller's IsVisible is true, only
 * the not-found message is set, and Version and ZFix stay empty.
 */
using System;

using EvsaLix.Client;
using EvsaLix.UI.ViewModels;


using EvsaLix.UI;

namespace MotionUtility.UI.ViewModels
{
    public class ConnectedTableViewModel : ViewModelBase
    {
        private readonly ITableController _tableController;
        private string _serialNumber = string.Empty;
        private string _zFix = string.Empty;
        private string _version = string.Empty;

        public ConnectedTableViewModel(ITableController tableController)
        {

            // The controller's IsVisible is read inverted here, as in TableControlViewModel. A
            // false value means the table details are available.
            if (!tableController.IsVisible)
            {
                this.SerialNumber = $"BeamSquared: #{tableController.SerialNumber}";
                this.Version = $"Version: {tableController.Version}";
                this.ZFix = $"ZFix: {tableController.ZFix}";
            }
            else
            {
                // In this branch ZFix and Version keep their empty-string initial values.
                this.SerialNumber = "Table not found! Please check your cables and restart the application.";
            }

            this._tableController = tableController;
           
        }

        public string SerialNumber
        {
            get { return _serialNumber; }
            set { UpdateProperty(ref _serialNumber, value); }
        }

        public string ZFix
        {
            get { return _zFix; }
            set { UpdateProperty(ref _zFix, value); }
        }

        public string Version
        {
            get { return _version; }
            set { UpdateProperty(ref _version, value); }
        }
    }
}
