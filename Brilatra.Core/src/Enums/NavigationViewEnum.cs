/*
 * The step tabs that HomeViewTitleChangedEvent carries when the home page jumps to one.
 */
namespace Brilatra.Core.Enums
{
    /// <summary>
    /// 步骤页，顺序与主窗口的步骤栏一致
    /// </summary>
    public enum NavigationViewEnum
    {
        Home,
        Audiogram,
        Device,
        Fitting
    }
}
