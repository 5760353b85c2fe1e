/*
 * Exposes the run count and run mode as properties backed by the injected settings container,
 * reading and writing the NUM_RUNS and RUN_MODE entries on each access with no local copy.
 */
using M2.Interfaces.Run;
using EvsaLix.Results;



namespace M2.Shared
{
	public class RunSetup : IRunSetup
	{
		private readonly ICalculationSettingsContainer _settingsContainer;

		public RunSetup(ICalculationSettingsContainer settingsContainer)
		{
			_settingsContainer = settingsContainer;
		}

		public int NumberOfRuns
		{
			get
			{
				return _settingsContainer.GetSettingValue(M2ProgrammableSettings.NUM_RUNS);
			}
			set
			{
				_settingsContainer.ChangeSettingValue(M2ProgrammableSettings.NUM_RUNS, value);
			}
		}

		public RunMode RunMode
		{
			get
			{
				RunMode result = _settingsContainer.GetSettingValue(M2ProgrammableSettings.RUN_MODE);
               return result;
            }
			set
			{
				_settingsContainer.ChangeSettingValue(M2ProgrammableSettings.RUN_MODE, value);
			}
		}
	}
}
