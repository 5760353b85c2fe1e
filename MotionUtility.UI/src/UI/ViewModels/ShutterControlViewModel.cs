/*
 * Mirrors a table shutter's open state and toggles it. A router is registered as a callback on the
 * shutter, and its status events set ShutterIsOpen. The state is refreshed at construction and
 * each time the view becomes visible. The shutter is closed when the view model is built.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using M2.Interfaces.TableControl;
using M2.Shared.Routers;
using ReactiveUI;
using Fenreria.Interfaces;
using Fenreria.TreePattern.Interfaces;

namespace MotionUtility.UI.ViewModels
{
    public class ShutterControlViewModel : TableControlViewModel
    {
        private bool _shutterIsOpen;
        private readonly ITableControl _tableControl;

        public ShutterControlViewModel(ITableControl tableControl, ITableController controller)
            : base(controller)
        {
            ToggleShutterCommand = ReactiveCommand.CreateFromTask(ToggleShutter);
            _tableControl = tableControl;

            // The router must be registered and its event hooked before EventRefresh, or the
            // refreshed status would go unseen.
            var shutterControlRouter = new ShutterControlRouter();
            ((ISupportServerChange)Shutter).AddCallback(shutterControlRouter);
            shutterControlRouter.StatusChange += ShutterStatusChange;
            ((ISupportServerChange)Shutter).EventRefresh(shutterControlRouter);

            // Every change of IsVisible to true asks the shutter to report its status again
            // through the same router.
            this.WhenAny(x => x.IsVisible, x => x.Value).Where(x => x)
                .Subscribe(isVisible => { ((ISupportServerChange)Shutter).EventRefresh(shutterControlRouter); });

            // Called directly, not awaited, during construction.
            Shutter.CloseShutter(TaskCanceler.None);
        }

        private void ShutterStatusChange(object sender)
        {
            // A sender that is not an IShutterControl throws from inside the router's event.
            var shutter = sender as IShutterControl;
            if (shutter == null)
            {
                throw new System.InvalidOperationException("Expected IShutterControl");
            }

            // An Unknown status is ignored, leaving ShutterIsOpen at its last value.
            if (shutter.Status == ShutterStatus.Unknown)
            {
                return;
            }

            // Shutter controls report Ready (Ok) after a move, never Open; a move's final status
            // comes before its IsShutterClosed, which ToggleShutter reads once the move is done.
            ShutterIsOpen = !shutter.IsShutterClosed;
        }

        /// <summary>
        /// Read through the table control on each use, so a replaced shutter control is picked up.
        /// </summary>
        private IShutterControl Shutter => _tableControl.ShutterControl;

        public bool ShutterIsOpen
        {
            get => _shutterIsOpen;
            set => UpdateProperty(ref _shutterIsOpen, value);
        }

        public ReactiveCommand<Unit, Unit> ToggleShutterCommand { get; }

        /// <summary>
        /// The choice is made from the shutter's state at the moment of the call; after the move,
        /// ShutterIsOpen is set from the state read back, not from the action taken.
        /// </summary>
        private async Task ToggleShutter()
        {
            if (Shutter.IsShutterClosed)
            {
                await Task.Run(() => Shutter.OpenShutter(TaskCanceler.None)).ConfigureAwait(false);
            }
            else
            {
                await Task.Run(() => Shutter.CloseShutter(TaskCanceler.None)).ConfigureAwait(false);
            }

            ShutterIsOpen = !Shutter.IsShutterClosed;
        }
    }
}
