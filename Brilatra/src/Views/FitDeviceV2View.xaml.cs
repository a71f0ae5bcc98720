/*
 * Builds its layout from XAML when created; it derives from SessionView.
 */
using Brilatra.Common;

namespace Brilatra.Views
{
    public partial class FitDeviceV2View : SessionView
    {
        public FitDeviceV2View()
        {
            InitializeComponent();
        }
    }
}
