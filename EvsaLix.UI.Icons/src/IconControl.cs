using System.Windows;
using System.Windows.Controls;
using EvsaLix.UI.Icons;
using EvsaLix.UI.Views;

namespace EvsaLix.UI
{
	/// <summary>
	/// Represents an icon control which enables a Style to be specified for a vector icon, via the Icon dependency property.
	/// </summary>
	[TemplatePart(Name = "PART_MultiTemplateControl", Type = typeof(MultiTemplateControl))]
	public class IconControl : Control
	{
		/// <summary>
		 /// A dependency property for the Icon property.
		/// </summary>
		public static readonly DependencyProperty IconProperty;
		
		/// <summary>
		/// The template part which renders the vector icon.
		/// </summary>
		private MultiTemplateControl? _multiTemplateControl;

		/// <summary>
		/// Initialises the <see cref="IconControl"/> class.
		/// </summary>
		static IconControl()
		{
			// The default is null, and every change routes through OnIconChanged.
			IconProperty = DependencyProperty.Register("Icon", typeof(IconDescriptor), typeof(IconControl), new PropertyMetadata(null, OnIconChanged));

				// Ensures the control has a style at runtime:
				DefaultStyleKeyProperty.OverrideMetadata(typeof(IconControl), new FrameworkPropertyMetadata(typeof(IconControl)));
		}
		
		/// <summary>
		/// Gets or sets the icon to render.
		/// </summary>
		public IconDescriptor? Icon
		{
			get { return (IconDescriptor)this.GetValue(IconProperty); }
			set { this.SetValue(IconProperty, value); }
		}

		/// <summary>
		/// Called when a control's template is applied.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// The part is null if the template lacks it or it has another type, and icon updates
			// are then ignored.
			_multiTemplateControl = this.Template.FindName("PART_MultiTemplateControl", this) as MultiTemplateControl;

			// The Icon may be set before the template exists, when OnIconChanged has no part to
			// update, so the current value is applied here.
			UpdateIconStyle(Icon);
		}

		private static void OnIconChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
		{
			if (d is IconControl iconControl)
			{
				iconControl.UpdateIconStyle(e.NewValue as IconDescriptor);
			}
		}

		/// <summary>
		/// Updates the icon style based on the icon descriptor.
		/// </summary>
		/// <param name="descriptor">The icon descriptor.</param>
		private void UpdateIconStyle(IconDescriptor? descriptor)
		{
			if (_multiTemplateControl == null)
			{
				return;
			}

			// A null descriptor clears the style, so the part renders nothing.
			_multiTemplateControl.Style = descriptor != null ? XamlHelper.ApplicationLevel.GetStyle(descriptor.StyleKey) : null;
		}		
	}
}
