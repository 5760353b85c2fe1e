/*
 * Builds three display texts in the constructor from ITableSettings when the connector is
 * connected. Otherwise only SerialNumber gets a message and the other two stay empty. Nothing here
 * updates the texts after construction.
 */
using System;
using EvsaLix.Rasl;
using EvsaLix.UI.ViewModels;
using EvsaLix.Syvenex.Interfaces;

namespace EvsaLix.UI.Table.ViewModels
{
    public class ConnectedTableViewModel : ViewModelBase
    {
        /// <summary>
        /// The empty defaults keep ZFix and Version non-null for bindings when disconnected.
        /// </summary>
        private string _serialNumber = string.Empty;
        private string _zFix = string.Empty;
        private string _version = string.Empty;

        public ConnectedTableViewModel(ITableSettings tableSettingsProvider, ISyvenexConnector connector)
        {
            if (connector.IsConnected())
            {
                SerialNumber = $"BeamSquared: #{tableSettingsProvider.SerialNumber}";
                Version = $"Version: {tableSettingsProvider.TableVersion}";
                ZFix = $"ZFix: {tableSettingsProvider.ZFix}";
            }
            else
            {
                // When disconnected, SerialNumber carries the whole status message.
                SerialNumber = $"Table not found! Please check your cables and restart the application.";
            }
        }

        public string SerialNumber
        {
            get => _serialNumber;
            set
            {
                UpdateProperty(ref _serialNumber, value);
            }
        }

        public string ZFix
        {
            get => _zFix;
            set
            {
                UpdateProperty(ref _zFix, value);
            }
        }

        public string Version
        {
            get => _version;
            set
            {
                UpdateProperty(ref _version, value);
            }
        }
    }
}
