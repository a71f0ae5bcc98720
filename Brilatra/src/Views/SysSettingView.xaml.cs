/*
 * Builds its layout from XAML when created; it derives from SessionView.
 */
using Brilatra.Common;

namespace Brilatra.Views
{
    public partial class SysSettingView : SessionView
    {
        public SysSettingView()
        {
            InitializeComponent();
        }
    }
}
