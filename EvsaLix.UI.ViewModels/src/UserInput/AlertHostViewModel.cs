/*
 * Holds the alert that the view shows for the most recent AlertRequest. Show stores the request
 * and its alert under a lock, and Close clears the alert under the same lock. The dismiss command
 * cancels the stored request on a thread-pool task. IsVisible starts true and is also offered as a
 * stream of changes.
 */
using System.Reactive;
using EvsaLix.UI.ViewModels;
using EvsaLix.UI.Requests;
using ReactiveUI;
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.UserInput
{
    /// <summary>
    /// A UI Host for displaying <see cref="AlertMessage"/> details in the view.
    /// </summary>
    public class AlertHostViewModel : ViewModelBase, IUIRequestHost<AlertRequest>, IVisibleAware
    {
        /// <summary>
        /// Shared by Show and Close so that setting and clearing the alert do not interleave.
        /// </summary>
        private readonly object _gate = new object();

        /// <summary>
        /// Initializes new instance of <see cref="AlertHostViewModel"/>
        /// </summary>
        /// <param name="name"></param>
        public AlertHostViewModel(string name)
        {
            // Empty and whitespace-only names are rejected as well as null, all with
            // ArgumentNullException.
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentNullException(nameof(name));
            }

            IsVisible = true;
            Name = name;
            DismissAlertCommand = ReactiveCommand.CreateFromTask(async token =>
            {
                // The null check covers a dismiss before any Show. The stored request stays in
                // place after cancelling, so the alert itself is not cleared here.
                await Task.Run(() => { _request?.Cancel(); }, token).ConfigureAwait(false);
            });
        }

        /// <summary>
        /// <c>ICommand</c> that removes the alert from the host.
        /// </summary>
#pragma warning disable AZUEXP001
        public ReactiveCommand<Unit, Unit> DismissAlertCommand { get; }
#pragma warning restore AZUEXP001

        /// <summary>
        /// The current <see cref="AlertMessage"/> that is displayed.
        /// </summary>
        public AlertMessage Alert
        {
            get => _alert;
            private set => UpdateProperty(ref _alert, value);
        }

        public string Name { get; }

        public bool IsVisible
        {
            get => _isVisible;
            set => UpdateProperty(ref _isVisible, value);
        }

        /// <summary>
        /// WhenAnyValue emits the current value on subscription and then each later change.
        /// </summary>
        public IObservable<bool> VisibleChange => this.WhenAnyValue(x => x.IsVisible);

        #region Private Members
        private AlertMessage _alert;
        private bool _isVisible;
        private AlertRequest _request;
        #endregion

        /// <summary>
        /// Clears only the displayed alert; _request stays set, so a later dismiss still cancels
        /// that request.
        /// </summary>
        public void Close()
        {
            lock (_gate)
            {
                Alert = null;
            }
        }

        public void Show(AlertRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            lock (_gate)
            {
                // A new request replaces the earlier one, which the dismiss command can then no
                // longer reach.
                _request = request;
                Alert = request.Alert;
            }
        }
    }
}
