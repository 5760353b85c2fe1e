using System.Windows;
using System.Windows.Controls;

namespace EvsaLix.UI.Editors {
    /// <summary>
    /// Provides the base interface for an edit field.  The default field is TextField.  
    /// See discussion there.
    /// <seealso cref="TextField"/>
    /// </summary>
    /// <remarks>
    /// <para>
    /// An edit field is a control intended to be used in a property grid, or a bar edit
    /// item.  The idea is that you can put the name and value of something, and the
    /// control knows how to display it when not editing, and to update it when asked.
    /// </para>
    /// </remarks>
    public abstract class ContentControlFieldBase : ContentControl {
        /// <summary>
        /// Adds an owner to ControlFieldBase's property instead of registering a new one. Both
        /// hierarchies therefore share one IsInBarEditItem property with a default of false.
        /// </summary>
        public static readonly DependencyProperty IsInBarEditItemProperty = ControlFieldBase.IsInBarEditItemProperty
                                                                                            .AddOwner(typeof(TextFieldBase));

        public bool IsInBarEditItem {
            get {
                return (bool)GetValue(IsInBarEditItemProperty);
            }

            set {
                SetValue(IsInBarEditItemProperty, value);
            }
        }
    }
}
