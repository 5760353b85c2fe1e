/*
 * Settings state read and written directly by key, with typed get, try-get and set, and a
 * Subscribe that returns another direct state for a sub-path.
 */
using EvsaLix.Configuration;

namespace EvsaLix.UI.Configuration;

public interface IDirectState : ISubscribableState
{
	IDirectState Subscribe(SettingPath settingPath);

	T GetValue<T>(string settingKey, T defaultValue);

	bool TryGetValue<T>(string settingKey, out T value);

	void SetValue<T>(string settingKey, T value);
}
