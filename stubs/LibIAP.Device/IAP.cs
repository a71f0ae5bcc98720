// Stand-in for LibIAP.IAP, the device library's entry point. It reaches no hearing aid: the
// program only creates it and keeps it in the session.
namespace LibIAP
{
    public class IAP
    {
    }
}
