/*
 * Tracks and toggles the shutter through the table control's shutter object. A
 * ShutterControlRouter is registered as the shutter's callback, and its StatusChange events set
 * ShutterIsOpen; an Unknown status is ignored. A refresh of the shutter's events is requested at
 * construction and again whenever the view becomes visible. The constructor also asks the shutter
 * to close. Toggling opens or closes it on the thread pool, depending on IsShutterClosed at click
 * time.
 */
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;

using EvsaLix.UI.ViewModels;

using M2.Interfaces.TableControl;
using M2.Shared.Routers;
using Fenreria.Interfaces;

using ReactiveUI;
using System;

namespace MotionUtility.UI.ViewModels
{
    public class ShutterControlViewModel : TableControlViewModel
    {
        private bool _shutterIsOpen;

        /// <summary>
        /// This reads through _tableControl on every use, so it works only after the constructor
        /// has assigned that field.
        /// </summary>
        private IShutterControl Shutter { get { return _tableControl.ShutterControl; } }

        public ReactiveCommand<Unit, Unit> ToggleShutterCommand { get; }

        private readonly ITableControl _tableControl;

        public bool ShutterIsOpen
        {
            get { return _shutterIsOpen; }
            set { UpdateProperty(ref _shutterIsOpen, value); }
        }

        /// <summary>
        /// The sender must be an IShutterControl, or the handler throws. An Unknown status leaves
        /// ShutterIsOpen unchanged, and any known status other than Open sets it to false.
        /// </summary>
        private void ShutterStatusChange(object sender)
        {
            var control = sender as IShutterControl;
            if(control == null)
            {
                throw new InvalidOperationException("Expected IShutterControl");
            }

            if(control.Status == ShutterStatus.Unknown)
            {
                return;
            }

            ShutterIsOpen = control.Status == ShutterStatus.Open;
        }

        /// <summary>
        /// The controller goes only to the base class for visibility tracking, while the shutter
        /// itself comes from tableControl.
        /// </summary>
        public ShutterControlViewModel(ITableControl tableControl, ITableController controller) : base(controller)
        {
            ToggleShutterCommand = ReactiveCommand.CreateFromTask(ToggleShutter);

            _tableControl = tableControl;

            ShutterControlRouter shutterControlRouter = new ShutterControlRouter();
            Shutter.AddCallback(shutterControlRouter);
            // The handler is attached before EventRefresh, so any status change raised by that
            // refresh already reaches ShutterStatusChange.
            shutterControlRouter.StatusChange += ShutterStatusChange;
            Shutter.EventRefresh(shutterControlRouter);

            // WhenAny emits the current IsVisible at once. Since it starts true, a second refresh
            // follows directly after the first.
            this.WhenAny(x => x.IsVisible, x => x.Value).
                Where(isVisible =>isVisible).
                Subscribe(_ =>
                {
                    Shutter.EventRefresh(shutterControlRouter);
                });

            //Ensure the shutter is closed to start
            Shutter.CloseShutter(TaskCanceler.None);
        }

        async Task ToggleShutter()
        {

            // Any state in which the shutter does not report closed leads to a close request.
            if (Shutter.IsShutterClosed)
            {
                await Task.Run(() => Shutter.OpenShutter(TaskCanceler.None)).ConfigureAwait(false);
            }
            else
            {
                await Task.Run(() => Shutter.CloseShutter(TaskCanceler.None)).ConfigureAwait(false);
            }
        }
    }
}
