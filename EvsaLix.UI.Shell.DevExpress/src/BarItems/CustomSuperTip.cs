/*
 * Builds a DevExpress super tip from four string dependency properties instead of fixed items.
 * Each property's change callback routes to an Update method that sets the content of one reusable
 * item and adds or removes that item, so empty sections are not shown. The header goes in at index
 * 0, the description at index 1 or at the end, and the explanation with its separator is appended
 * last. Header and accelerator gesture are merged into one header item, so a change to either
 * rebuilds the header text.
 */
using System.Windows;
using DevExpress.Xpf.Core;

namespace EvsaLix.UI.Shell.BarItems
{
    public sealed class CustomSuperTip : SuperTip
    {
        /// <summary>
        /// Each of the four properties defaults to null and has a change callback, so the item list
        /// is touched only when a value actually changes; assigning null to a fresh instance does
        /// nothing.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            "Header",
            typeof(string),
            typeof(CustomSuperTip),
            new PropertyMetadata(WhenHeaderChanges));

        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register(
            "Description",
            typeof(string),
            typeof(CustomSuperTip),
            new PropertyMetadata(WhenDescriptionChanges));

        public static readonly DependencyProperty ExplanationProperty = DependencyProperty.Register(
            "Explanation",
            typeof(string),
            typeof(CustomSuperTip),
            new PropertyMetadata(WhenExplanationChanges));

        public static readonly DependencyProperty AcceleratorGestureProperty = DependencyProperty.Register(
            "AcceleratorGesture",
            typeof(string),
            typeof(CustomSuperTip),
            new PropertyMetadata(WhenAccleratorGestureChanges));

        /// <summary>
        /// These instances are created once and reused, and the Contains and Remove calls below
        /// match these exact objects.
        /// </summary>
        private readonly SuperTipItem _descriptionItem;

        private readonly SuperTipItem _explanationItem;

        private readonly SuperTipItemSeparator _explanationSeparator;

        private readonly SuperTipHeaderItem _headerItem;

        /// <summary>
        /// No item is added here; each one appears only once its property gets a non-empty value.
        /// </summary>
        public CustomSuperTip()
        {
            _headerItem = new SuperTipHeaderItem();
            _descriptionItem = new SuperTipItem();
            _explanationSeparator = new SuperTipItemSeparator();
            _explanationItem = new SuperTipItem();
        }

        public string AcceleratorGesture
        {
            get => (string)GetValue(AcceleratorGestureProperty);
            set => SetValue(AcceleratorGestureProperty, value);
        }

        public string Header
        {
            get => (string)GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public string Description
        {
            get => (string)GetValue(DescriptionProperty);
            set => SetValue(DescriptionProperty, value);
        }

        public string Explanation
        {
            get => (string)GetValue(ExplanationProperty);
            set => SetValue(ExplanationProperty, value);
        }

        /// <summary>
        /// Places the description after the header: with header, separator and explanation shown
        /// (three items) it goes in at index 1; with at most one item it is appended.
        /// </summary>
        private void UpdateDescription(string description)
        {
            _descriptionItem.Content = description;
            if (string.IsNullOrEmpty(description) && Items.Contains(_descriptionItem))
            {
                Items.Remove(_descriptionItem);
            }
            else if (!string.IsNullOrEmpty(description) && !Items.Contains(_descriptionItem))
            {
                if (Items.Count <= 1)
                {
                    Items.Add(_descriptionItem);
                }
                else
                {
                    Items.Insert(1, _descriptionItem);
                }
            }
        }

        private void UpdateExplanation(string explanation)
        {
            _explanationItem.Content = explanation;
            // The separator and the explanation are added and removed as a pair and appended at
            // the end, so the separator sits just before the explanation.
            if (string.IsNullOrEmpty(explanation) && Items.Contains(_explanationItem))
            {
                Items.Remove(_explanationItem);
                Items.Remove(_explanationSeparator);
            }
            else if (!string.IsNullOrEmpty(explanation) && !Items.Contains(_explanationItem))
            {
                Items.Add(_explanationSeparator);
                Items.Add(_explanationItem);
            }
        }

        private void UpdateHeader(string header, string acceleratorGesture)
        {
            // For header "Save" and gesture "Ctrl+S" this gives "Save (Ctrl+S)"; a null gesture
            // leaves the header text unchanged.
            var content = acceleratorGesture is null
                              ? header
                              : $"{header} ({acceleratorGesture})";
            _headerItem.Content = content;
            if (string.IsNullOrEmpty(content) && Items.Contains(_headerItem))
            {
                Items.Remove(_headerItem);
            }
            else if (!string.IsNullOrEmpty(content) && !Items.Contains(_headerItem))
            {
                // Index 0 keeps the header first, whatever is already shown.
                Items.Insert(0, _headerItem);
            }
        }

        private static void WhenAccleratorGestureChanges(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var superTip = d as CustomSuperTip;
            // Reads the current Header, so the merged text is right whichever of the two
            // properties is set first.
            superTip?.UpdateHeader(superTip.Header, (string)e.NewValue);
        }

        private static void WhenDescriptionChanges(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var customSuperTip = d as CustomSuperTip;
            customSuperTip?.UpdateDescription((string)e.NewValue);
        }

        private static void WhenExplanationChanges(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var superTip = d as CustomSuperTip;
            superTip?.UpdateExplanation((string)e.NewValue);
        }

        private static void WhenHeaderChanges(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var superTip = d as CustomSuperTip;
            // Reads the current gesture, matching the gesture callback above.
            superTip?.UpdateHeader((string)e.NewValue, superTip.AcceleratorGesture);
        }
    }
}
