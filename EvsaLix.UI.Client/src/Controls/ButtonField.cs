using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using EvsaLix.UI.Converters;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Controls
{
    /// <summary>Button field displayed for hostable button</summary>
    public class ButtonField : ButtonBase, IRibbonHostable
    {
        /// <summary>Identifies the <see cref="ButtonStyle"/> dependency property</summary>
        public static readonly DependencyProperty ButtonStyleProperty = DependencyProperty.Register(
                nameof(ButtonStyle),
                typeof(ButtonStyle),
                typeof(ButtonField),
                new PropertyMetadata(ButtonStyle.Flat));

        /// <summary>Identifies the <see cref="Depth"/> dependency property</summary>
        public static readonly DependencyProperty DepthProperty = DependencyProperty.Register(
            nameof(Depth),
            typeof(Depth),
            typeof(ButtonField),
            new PropertyMetadata(Depth.Default));

        /// <summary>Identifies the <see cref="IsInBarEditItem"/> dependency property</summary>
        public static readonly DependencyProperty IsInBarEditItemProperty = DependencyProperty.Register(
            nameof(IsInBarEditItem),
            typeof(bool),
            typeof(ButtonField),
            new PropertyMetadata(false));

        static ButtonField()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ButtonField), new FrameworkPropertyMetadata(typeof(ButtonField)));
        }

        /// <summary>Gets or sets the button Style</summary>
        public ButtonStyle ButtonStyle
        {
            get => (ButtonStyle)GetValue(ButtonStyleProperty);
            set => SetValue(ButtonStyleProperty, value);
        }

        /// <summary>Gets or sets the Depth</summary>
        public Depth Depth
        {
            get => (Depth)GetValue(DepthProperty);
            set => SetValue(DepthProperty, value);
        }

        /// <summary>Gets or sets whether this button is inside a ribbon group bar</summary>
        public bool IsInBarEditItem
        {
            get => (bool)GetValue(IsInBarEditItemProperty);
            set => SetValue(IsInBarEditItemProperty, value);
        }

        /// <summary>
        /// A ribbon key tip activates the button as if it were clicked and reports the key tip as
        /// handled.
        /// </summary>
        bool IRibbonHostable.HandleKeyTip()
        {
            OnClick();
            return true;
        }

        /// <summary>
        /// Returning false signals that this control takes no keyboard focus from the ribbon.
        /// </summary>
        bool IRibbonHostable.SetFocus()
        {
            return false;
        }

        /// <summary>
        /// This method provides the Automation Peer for this class</summary>
        /// <returns>The Automation Peer for this class</returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // The custom peer exposes the Invoke pattern that routes to this button's click.
            return new ButtonFieldAutomationPeer(this);
        }

        /// <summary>
        /// Lets the automation peer raise a click, since OnClick is protected.
        /// </summary>
        internal void AutomationButtonBaseClick()
        {
            OnClick();
        }
    }
    
    /// <summary>Class ButtonFieldAutomationPeer Inherits from <see cref="ButtonBaseAutomationPeer"/></summary>
    public class ButtonFieldAutomationPeer : ButtonBaseAutomationPeer, IInvokeProvider
    {
        /// <summary>Constructor for ButtonFieldAutomationPeer</summary>
        /// <param name="owner">Owner <see cref="ButtonBase"/></param>
        public ButtonFieldAutomationPeer(ButtonBase owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Disabled buttons refuse automation invoke with the standard UI Automation exception.
        /// </summary>
        void System.Windows.Automation.Provider.IInvokeProvider.Invoke()
        {
            if (!IsEnabled())
            {
                throw new ElementNotEnabledException();
            }

            // The click is queued at Input priority instead of running inline, so the automation
            // call returns without waiting for click handlers. The Owner must be a ButtonField or
            // the cast throws.
            Dispatcher.BeginInvoke(DispatcherPriority.Input, (DispatcherOperationCallback) delegate
            {
                ((ButtonField) Owner).AutomationButtonBaseClick();
                return null;
            }, null);
        }

        /// <summary>
        /// Requests the automation peer for the specified pattern interface
        /// </summary>
        /// <param name="patternInterface">The pattern to request</param>
        /// <returns>
        /// The automation peer that is sought for the current pattern interface
        /// </returns>
        [SuppressMessage("ReSharper", "SwitchStatementMissingSomeCases")]
        public override object GetPattern(PatternInterface patternInterface)
        {
            // Invoke is served by this peer itself, and other patterns fall back to the base
            // button peer.
            if (patternInterface == PatternInterface.Invoke)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }

        /// <summary>Gets the the type of the automation control</summary>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Button;
        }

        /// <summary>Gets The class name</summary>
        protected override string GetClassNameCore()
        {
            // Reports ButtonField as the class name to automation clients.
            return (nameof(ButtonField));
        }
    }
}
