/*
 * Extension methods that check and execute WPF routed commands. They target the main window unless
 * a target is given, and they marshal to the UI dispatcher through UserInterfaceTask.OnMain.
 * Intercept can install replacement delegates for CanExecute and Execute; while installed, these
 * are called instead of the command's own routing and receive only the command and parameter,
 * never the target. The static interceptors are shared by every caller, and each method copies
 * them into locals before testing them, so one call uses a consistent pair.
 */
using EvsaLix.Extensions;
using System.Threading.Tasks;
using System.Windows.Input;

namespace System.Windows.Input
{
    public static class RoutedCommandExtensions
    {
        /// <summary>
        /// Null means no interception. Both are set together by Intercept, which can also clear
        /// them by passing null.
        /// </summary>
        private static Action<RoutedCommand, object> _executeInterceptor;
        private static Func<RoutedCommand, object, bool> _canExecuteInterceptor;

        internal static void Intercept(Action<RoutedCommand, object> executeInterceptor, Func<RoutedCommand, object, bool> canExecuteInterceptor)
        {
            _executeInterceptor = executeInterceptor;
            _canExecuteInterceptor = canExecuteInterceptor;
        }

        /// <summary>
        /// Assumes the the Main Window is the source of the command (with target being optional, but could be any IInputElement)
        /// Checks the CanExecute status on our UI dispatcher 
        /// </summary>
        /// <param name="target">Defaults to Application.Current.MainWindow</param>
        public static bool InvokeCanExecute(this RoutedCommand command, object parameter = null, IInputElement target = null)
        {
            // The interceptor's result is returned directly on the calling thread, without going
            // through the dispatcher.
            var canExecuteInterceptor = _canExecuteInterceptor;
            if (canExecuteInterceptor != null)
            {
                return canExecuteInterceptor(command, parameter);
            }
            // Without an interceptor, the check runs through the UI dispatcher and the caller
            // waits for its answer, with the main window as the default target.
            return UserInterfaceTask.OnMain.Invoke(() =>
            {
                    return command.CanExecute(parameter, target ?? GetMainWindow());
            });
        }

        /// <summary>
        /// Assumes the the Main Window is the source of the command (with target being optional, but could be any IInputElement)
        /// Checks the CanExecute status on our UI dispatcher 
        /// </summary>
        /// <param name="target">Defaults to Application.Current.MainWindow</param>
        public static async Task<bool> InvokeCanExecuteAsync(this RoutedCommand command, object parameter = null, IInputElement target = null)
        {
            var canExecuteInterceptor = _canExecuteInterceptor;
            if (canExecuteInterceptor != null)
            {
                // Wraps the interceptor's synchronous result in a completed task, so this path
                // never switches threads.
                return await Task.FromResult(canExecuteInterceptor(command, parameter)).ConfigureAwait(false);
            }
            return await UserInterfaceTask.OnMain.InvokeAsync(() =>
            {
                    return command.CanExecute(parameter, target ?? GetMainWindow());
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Assumes the the Main Window is the source of the command (with target being optional, but could be any IInputElement)
        /// Executes on our UI dispatcher
        /// </summary>
        /// <param name="target">Defaults to Application.Current.MainWindow</param>
        public static void InvokeExecute(this RoutedCommand command, object parameter = null, IInputElement target = null)
        {
            var executeInterceptor = _executeInterceptor;
            if (executeInterceptor != null)
            {
                // Runs the interceptor on the calling thread, unlike InvokeExecuteAsync, which
                // moves it to the thread pool.
                executeInterceptor(command, parameter);
                return;
            }
            UserInterfaceTask.OnMain.Invoke(() =>
            {
                command.Execute(parameter, target ?? Application.Current.MainWindow);
            });
        }

        public static void InvokeExecuteIfCanExecute(this RoutedCommand command, object parameter = null, IInputElement target = null)
        {
            var canExecuteInterceptor = _canExecuteInterceptor;
            var executeInterceptor = _executeInterceptor;
            // With a CanExecute interceptor, a false answer skips execution entirely. A true
            // answer runs the Execute interceptor if one is set, or else the command on the UI
            // dispatcher.
            if (canExecuteInterceptor != null)
            {
                if (canExecuteInterceptor(command, parameter))
                {
                    if (executeInterceptor != null)
                    {
                        executeInterceptor(command, parameter);
                    }
                    else
                    {
                        UserInterfaceTask.OnMain.Invoke(() =>
                        {
                            command.Execute(parameter, target ?? GetMainWindow());
                        });
                    }
                }
            }
            else
            {
                // Without a CanExecute interceptor, the command's own CanExecute is checked inside
                // the dispatcher call, and the Execute interceptor, if set, runs there too.
                UserInterfaceTask.OnMain.Invoke(() =>
                {
                    if (command.CanExecute(parameter, target ?? GetMainWindow()))
                    {
                        if (executeInterceptor != null)
                        {
                            executeInterceptor(command, parameter);
                        }
                        else
                        {
                            UserInterfaceTask.OnMain.Invoke(() =>
                            {
                                command.Execute(parameter, target ?? GetMainWindow());
                            });
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Returns null when there is no running Application or it has no dispatcher, which leaves
        /// the command with a null target.
        /// </summary>
        private static IInputElement GetMainWindow()
        {
            if (Application.Current != null && Application.Current.Dispatcher != null)
            {
                return Application.Current.MainWindow;
            }

            return null;
        }

        public static async Task InvokeExecuteAsync(this RoutedCommand command, object parameter = null, IInputElement target = null)
        {
            var executeInterceptor = _executeInterceptor;
            if (executeInterceptor != null)
            {
                // The interceptor is moved to the thread pool, and ConfigureAwait(false) lets the
                // caller resume on whichever thread finishes it.
                await Task.Run(() =>
                {
                    executeInterceptor(command, parameter);
                }).ConfigureAwait(false);
                return;
            }
            await UserInterfaceTask.OnMain.InvokeAsync(() =>
            {
                command.Execute(parameter, target ?? GetMainWindow());
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Follows the same decision order as InvokeExecuteIfCanExecute, but the interceptors run
        /// on the thread pool and the dispatcher work is awaited.
        /// </summary>
        public static async Task InvokeExecuteIfCanExecuteAsync(this RoutedCommand command, object parameter = null, IInputElement target = null)
        {
            var canExecuteInterceptor = _canExecuteInterceptor;
            var executeInterceptor = _executeInterceptor;
            if (canExecuteInterceptor != null)
            {
                var canExecute = await Task.Run(() => canExecuteInterceptor(command, parameter)).ConfigureAwait(false);

                if (canExecute)
                {
                    if (executeInterceptor != null)
                    {
                        await Task.Run(() =>
                        {
                            executeInterceptor(command, parameter);
                        }).ConfigureAwait(false);
                        return;
                    }

                    // Reached only when the CanExecute interceptor answered yes and no Execute
                    // interceptor is set.
                    await UserInterfaceTask.OnMain.InvokeAsync(() =>
                    {
                        command.Execute(parameter, target ?? GetMainWindow());
                    }).ConfigureAwait(false);
                }
            }
            else
            {
                await UserInterfaceTask.OnMain.InvokeAsync(() =>
                {
                    if (command.CanExecute(parameter, target ?? GetMainWindow()))
                    {
                        if (executeInterceptor != null)
                        {
                            executeInterceptor(command, parameter);
                            // Exits only the dispatcher lambda; the outer await still completes
                            // normally.
                            return;
                        }
                        // When no Execute interceptor is set, Execute goes through a further
                        // OnMain.Invoke issued from inside the dispatcher call.
                        UserInterfaceTask.OnMain.Invoke(() =>
                        {
                            command.Execute(parameter, target ?? GetMainWindow());
                        });
                    }
                }).ConfigureAwait(false);
            }
        }
    }
}
