/*
 * Exposes the ISO point count as a property that reads and writes the ISO_NUM_POINTS entry of the
 * injected settings container, keeping no value of its own.
 */
using EvsaLix.Results;
using M2.Interfaces.TableControl;

namespace M2.Shared
{
	public class AutomatedIsoSetup : IAutomatedIsoSetup
	{
		private readonly ICalculationSettingsContainer _settingsContainer;

		public AutomatedIsoSetup(ICalculationSettingsContainer settingsContainer)
		{
			_settingsContainer = settingsContainer;
		}

		public int IsoNumberOfPoints
		{
			get
			{
				return _settingsContainer.GetSettingValue(M2ProgrammableSettings.ISO_NUM_POINTS);
			}
			set
			{
				_settingsContainer.ChangeSettingValue(M2ProgrammableSettings.ISO_NUM_POINTS, value);
			}
		}
	}
}
