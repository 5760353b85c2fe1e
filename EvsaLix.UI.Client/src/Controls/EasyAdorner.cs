/*
 * Lets markup attach floating content to any FrameworkElement through attached properties. Setting
 * AdornerContent or IsAdornerVisible runs a callback that finds the element's adorner layer. The
 * callback then creates, shows or removes one EasyAdorner per element, and that instance is
 * remembered in the read-only Adorner attached property. Each adorner hosts a single
 * ContentPresenter. Its content is an AdornerContext that pairs the element with the supplied
 * content, and its template and selector are read from the element when the adorner is built.
 * Content is shown only while IsAdornerVisible is true and AdornerContent is not null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace EvsaLix.UI.Controls
{
    /// <summary>
    /// This object becomes the presenter's Content, so an adorner template can reach both the
    /// adorned element and the supplied content.
    /// </summary>
    public sealed class AdornerContext
    {
        public AdornerContext(FrameworkElement adornedElement, object adornerContext)
        {
            AdornedElement = adornedElement;
            AdornedContext = adornerContext;
        }

        public FrameworkElement AdornedElement { get; }

        public object AdornedContext { get; }
    }

    public class EasyAdorner : Adorner
    {
        public static readonly DependencyProperty IsAdornerVisibleProperty
            = DependencyProperty.RegisterAttached(
                "IsAdornerVisible", typeof (bool), typeof (EasyAdorner), new PropertyMetadata(false, OnIsAdornerVisibleChanged));

        public static readonly DependencyProperty AdornerContentProperty
            = DependencyProperty.RegisterAttached(
                "AdornerContent", typeof (object), typeof (EasyAdorner), new PropertyMetadata(null, OnAdornerContentChanged));

        public static readonly DependencyProperty AdornerContentTemplateProperty
            = DependencyProperty.RegisterAttached(
                "AdornerContentTemplate", typeof (DataTemplate), typeof (EasyAdorner));

        public static readonly DependencyProperty AdornerContentTemplateSelectorProperty
            = DependencyProperty.RegisterAttached(
                "AdornerContentTemplateSelector", typeof (DataTemplateSelector), typeof (EasyAdorner));

        /// <summary>
        /// The read-only key stops outside code from replacing the stored adorner. Only SetAdorner
        /// writes it: a new instance on create and null on removal.
        /// </summary>
        private static readonly DependencyPropertyKey AdornerPropertyKey = DependencyProperty.RegisterAttachedReadOnly(
            "Adorner", typeof (EasyAdorner), typeof (EasyAdorner), new PropertyMetadata(null));

        public static readonly DependencyProperty AdornerProperty = AdornerPropertyKey.DependencyProperty;

        private readonly ContentPresenter _presenter;

        private readonly VisualCollection _visualCollection;

        public EasyAdorner(FrameworkElement adornedElement) : base(adornedElement)
        {
            _visualCollection = new VisualCollection(this);
            // Template and selector are copied only here. Changing them later affects only an
            // adorner built after the next removal or content change.
            _presenter = new ContentPresenter
            {
                ContentTemplate = GetAdornerContentTemplate(adornedElement),
                ContentTemplateSelector = GetAdornerContentTemplateSelector(adornedElement)
            };
            _visualCollection.Add(_presenter);
        }

        protected override int VisualChildrenCount => _visualCollection.Count;

        public static EasyAdorner GetAdorner(FrameworkElement frameworkElement)
        {
            return (EasyAdorner) frameworkElement.GetValue(AdornerProperty);
        }

        public static object GetAdornerContent(DependencyObject element)
        {
            return element.GetValue(AdornerContentProperty);
        }

        public static DataTemplate GetAdornerContentTemplate(FrameworkElement frameworkElement)
        {
            return (DataTemplate) frameworkElement.GetValue(AdornerContentTemplateProperty);
        }

        public static DataTemplateSelector GetAdornerContentTemplateSelector(FrameworkElement frameworkElement)
        {
            return (DataTemplateSelector) frameworkElement.GetValue(AdornerContentTemplateSelectorProperty);
        }

        public static bool GetIsAdornerVisible(DependencyObject element)
        {
            return (bool) element.GetValue(IsAdornerVisibleProperty);
        }

        public static void SetAdornerContent(DependencyObject element, object value)
        {
            element.SetValue(AdornerContentProperty, value);
        }

        public static void SetAdornerContentTemplate(FrameworkElement frameworkElement, DataTemplate value)
        {
            frameworkElement.SetValue(AdornerContentTemplateProperty, value);
        }

        public static void SetAdornerContentTemplateSelector(FrameworkElement frameworkElement,
            DataTemplateSelector value)
        {
            frameworkElement.SetValue(AdornerContentTemplateSelectorProperty, value);
        }

        public static void SetIsAdornerVisible(DependencyObject element, bool value)
        {
            element.SetValue(IsAdornerVisibleProperty, value);
        }

        /// <summary>
        /// The presenter fills the whole final rectangle, and the adorner reports the size the
        /// presenter ends up with.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            _presenter.Arrange(new Rect(0, 0, finalSize.Width, finalSize.Height));
            return _presenter.RenderSize;
        }

        protected override Visual GetVisualChild(int index)
        {
            return _visualCollection[index];
        }

        protected override Size MeasureOverride(Size constraint)
        {
            _presenter.Measure(constraint);
            return _presenter.DesiredSize;
        }

        /// <summary>
        /// Both callbacks run as soon as a value changes. At that moment the element must be a
        /// FrameworkElement that already has an adorner layer above it, or the callback throws.
        /// </summary>
        private static void OnAdornerContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var frameworkElement = d as FrameworkElement;

            if (frameworkElement == null)
            {
                throw new InvalidOperationException("Adorners can only be applied to elements deriving from FrameworkElement");
            }

            var layer = AdornerLayer.GetAdornerLayer(frameworkElement);
            if (layer == null)
            {
                throw new InvalidOperationException("Cannot show adorner since no adorner layer was found in the visual tree");
            }

            EasyAdorner adorner = GetAdorner(frameworkElement);
            var content = e.NewValue;

            // Any existing adorner is discarded first, so new content always gets a fresh adorner
            // with freshly read template settings. Null content stops here, and nothing is shown.
            if (adorner != null)
            {
                RemoveAdorner(layer, adorner, frameworkElement);
            }

            if (content != null)
            {
                adorner = CreateAdorner(frameworkElement);
                // While visibility is off, the new adorner is kept in the Adorner property but not
                // added to the layer. A later IsAdornerVisible of true reuses it.
                if (!GetIsAdornerVisible(frameworkElement))
                {
                    return;
                }
                ShowAdorner(adorner, frameworkElement, content, layer);
            }
        }

        private static EasyAdorner CreateAdorner(FrameworkElement adornedElement)
        {
            var adorner = new EasyAdorner(adornedElement);
            SetAdorner(adornedElement, adorner);
            return adorner;
        }

        private static void OnIsAdornerVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var frameworkElement = d as FrameworkElement;
            if (frameworkElement == null)
            {
                throw new InvalidOperationException("Adorners can only be applied to elements deriving from FrameworkElement");
            }

            var layer = AdornerLayer.GetAdornerLayer(frameworkElement);
            if (layer == null)
            {
                throw new InvalidOperationException("Cannot show adorner since no adorner layer was found in the visual tree");
            }

            EasyAdorner adorner = GetAdorner(frameworkElement);
            var isVisible = (bool) e.NewValue;
            var content = GetAdornerContent(frameworkElement);

            if (isVisible && content != null)
            {
                // The adorner can be missing because none was made yet or because an earlier hide
                // cleared it.
                if (adorner == null)
                {
                    adorner = CreateAdorner(frameworkElement);
                }
                ShowAdorner(adorner, frameworkElement, content, layer);
            }
            else if (!isVisible && adorner != null)
            {
                // Hiding both removes the adorner and forgets it, so the next show builds a new
                // one.
                RemoveAdorner(layer, adorner, frameworkElement);
            }
        }

        private static void ShowAdorner(EasyAdorner adorner, FrameworkElement adornedElement, object content,
            AdornerLayer layer)
        {
            // Content is set before the adorner enters the layer, so the adorner is measured with
            // its content already in place.
            adorner._presenter.Content = new AdornerContext(adornedElement, content);
            layer.Add(adorner);
        }

        private static void RemoveAdorner(AdornerLayer layer, EasyAdorner adorner, FrameworkElement adornedElement)
        {
            layer.Remove(adorner);
            adorner._presenter.Content = null;
            // Clearing the stored adorner makes GetAdorner return null afterwards, which the show
            // paths treat as a signal to create a new adorner.
            SetAdorner(adornedElement, null);
        }

        private static void SetAdorner(FrameworkElement frameworkElement, EasyAdorner easyAdorner)
        {
            frameworkElement.SetValue(AdornerPropertyKey, easyAdorner);
        }
    }
}
