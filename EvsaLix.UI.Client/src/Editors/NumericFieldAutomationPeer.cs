/*
 * Exposes NumericField to UI Automation as an Edit control that supports the Value pattern. It
 * reads the inner editor's text and writes parsed numbers back to the field's Value.
 */
using System.Globalization;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;

namespace EvsaLix.UI.Editors
{
    public class NumericFieldAutomationPeer : FrameworkElementAutomationPeer, IValueProvider
    {
        private readonly NumericField _owner;

        public NumericFieldAutomationPeer(NumericField owner)
            : base(owner)
        {
            _owner = owner;
        }

        public void SetValue(string value)
        {
            try
            {
                // Text is parsed with the invariant culture, so '1.5' parses the same way under
                // any locale. Unparsable input leaves Value unchanged because the exception is
                // caught and ignored.
                _owner.Value = double.Parse(value, CultureInfo.InvariantCulture);
            }
            catch
            {
            }
        }

        public bool IsReadOnly { get; }

        public string Value
        {
            get
            {
                // NumericFieldMask appends a space and the units to the mask, so the first
                // space-separated token is the number: '12.50 kg' reports '12.50'.
                var unit = _owner.Spinner.EditText.Split(' ');
                return unit[0];
            }
        }

        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.Value)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Edit;
        }

        protected override string GetClassNameCore()
        {
            return Value.GetType().Name;
        }
    }
}
