/*
 * Carries a single string key, fKey, and no other data.
 */
namespace Brilatra.Core.Entity
{
    public class AudiogramItem
    {
        public string fKey { get; set; }
    }
}
