/*
 * Declares typed operations on one device: reading and setting variables, running subroutines and
 * programs, reading, setting and storing named values, and executing commands. Subroutines are
 * picked with the same SyvenexDeviceVariable enum as variables.
 */
using System.Threading;
using System.Threading.Tasks;

namespace EvsaLix.Syvenex.Interfaces
{
    /// <summary>
    /// <para>Interface for Syvenex specific devices, see the MMC User manual for further details.</para>
    /// </summary>
    public interface ISyvenexDevice
    {
        #region Variables
        Task<string> ReadVariable(SyvenexDeviceVariable location);
        Task<int> ReadVariableAsInt(SyvenexDeviceVariable location);
        Task<double> ReadVariableAsDouble(SyvenexDeviceVariable location);
        Task SetVariable(SyvenexDeviceVariable location, string value);

        #endregion
        
        #region Programs/Subroutines

        /// <summary>
        /// Returns text, unlike RunProgram, and both take a nullable token that callers may omit.
        /// </summary>
        Task<string> RunSubroutine(SyvenexDeviceVariable subroutine, CancellationToken? cancellationToken = default);
        
        Task RunProgram(SyvenexDeviceProgram program, CancellationToken? cancellationToken = default);

        #endregion

        #region Values

        Task SetValue(SyvenexValue valueName, string value);
        Task<string> ReadValue(SyvenexValue valueName);
        Task<int> ReadValueAsInt(SyvenexValue valueName);
        Task StoreValues();

        #endregion

        #region Commands

        Task ExecuteCommand(SyvenexCommand command, double? value = null);
        /// <summary>
        /// By C# overload rules, an int argument such as 5 binds to this overload rather than the
        /// double one.
        /// </summary>
        Task ExecuteCommand(SyvenexCommand command, int parameter);

        #endregion
    }
}
