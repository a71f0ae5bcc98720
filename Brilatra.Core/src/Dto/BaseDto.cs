using Prism.Mvvm;

namespace Brilatra.Core.Dto
{
    /// <summary>
    /// Base of the bindable data carriers.
    /// </summary>
    public class BaseDto : BindableBase
    {
    }
}
