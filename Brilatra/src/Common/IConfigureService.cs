/*
 * Declares one parameterless Configure hook for an implementing class to expose.
 */
namespace Brilatra.Common
{
    public interface IConfigureService
    {
        void Configure();
    }
}
