/*
 * Builds its layout from XAML when created; it derives from SessionView.
 */
using Brilatra.Common;

namespace Brilatra.Views
{
    public partial class FitLeftBarView : SessionView
    {
        public FitLeftBarView()
        {
            InitializeComponent();
        }
    }
}
