/*
 * A disposable settings state at a path that binds setting keys to values: each Subscribe pairs a
 * getter, either a function or a stream, with a setter and a default and returns an IDisposable
 * for that binding, while SubscribeReadOnly only passes values to a handler.
 */
using EvsaLix.Configuration;

namespace EvsaLix.UI.Configuration;

public interface ISubscribableState : IDisposable
{
	SettingPath Path { get; }

	ISubscribableState Subscribe(SettingPath path);

	IDisposable Subscribe<T>(string settingKey, Func<T> valueGetter, Action<T> valueSetter, T defaultValue);

	IDisposable Subscribe<T>(string settingKey, IObservable<T> valueGetter, Action<T> valueSetter, T defaultValue);

	IDisposable SubscribeReadOnly<T>(string settingKey, Action<T> valueHandler, T defaultValue);
}
