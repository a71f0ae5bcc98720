// Stand-in for LibIAP.HL: the hearing levels of the eleven audiogram frequencies, as the device
// library takes them.
namespace LibIAP
{
    public class HL
    {
        public HL(int[] levels)
        {
            Levels = (int[])levels.Clone();
        }

        public int[] Levels { get; }
    }
}
