/*
 * Only loads the control's markup-defined content through InitializeComponent and adds no behavior
 * of its own.
 */
using System.Windows.Controls;
using EvsaLix.UI.Editors;

namespace EvsaLix.UI.Controls
{
    /// <summary>
    /// Interaction logic for LicensingControl.xaml
    /// </summary>
    public partial class LicensingControl : UserControl
    {
        public LicensingControl()
        {
            InitializeComponent();
        }
    }
}
