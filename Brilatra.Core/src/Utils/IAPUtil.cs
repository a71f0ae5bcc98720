/*
 * Declares the IAPUtil class, which has no members.
 */
using LibIAP;

namespace Brilatra.Core.Utils
{
    public class IAPUtil
    {
    }
}
