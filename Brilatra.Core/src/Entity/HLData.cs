/*
 * Named, flat copy of eleven hearing levels, F125 to F8000, where 0 stands for no value instead of
 * HL's -100 marker.
 */
namespace Brilatra.Core.Entity
{
    public class HLData
    {
        public string Name { get; set; }

        public int F125 { get; set; }

        public int F250 { get; set; }

        public int F500 { get; set; }

        public int F750 { get; set; }

        public int F1000 { get; set; }

        public int F1500 { get; set; }

        public int F2000 { get; set; }

        public int F3000 { get; set; }

        public int F4000 { get; set; }

        public int F6000 { get; set; }

        public int F8000 { get; set; }

        /// <summary>
        /// The explicit zeros match the int default, so every level starts as no value.
        /// </summary>
        public HLData(string name)
        {
            this.Name = name;
            this.F125 = 0;
            this.F250 = 0;
            this.F500 = 0;
            this.F750 = 0;
            this.F1000 = 0;
            this.F1500 = 0;
            this.F2000 = 0;
            this.F3000 = 0;
            this.F4000 = 0;
            this.F6000 = 0;
            this.F8000 = 0;
        }

        /// <summary>
        /// Maps -100 to 0, the same translation as HL.GetLevels. An array of any other length
        /// leaves all eleven levels at 0, so only Name is set.
        /// </summary>
        public HLData(string name, int[] levels)
        {
            this.Name = name;

            if (levels.Length == 11)
            {
                this.F125 = levels[0] == -100 ? 0 : levels[0];
                this.F250 = levels[1] == -100 ? 0 : levels[1];
                this.F500 = levels[2] == -100 ? 0 : levels[2];
                this.F750 = levels[3] == -100 ? 0 : levels[3];
                this.F1000 = levels[4] == -100 ? 0 : levels[4];
                this.F1500 = levels[5] == -100 ? 0 : levels[5];
                this.F2000 = levels[6] == -100 ? 0 : levels[6];
                this.F3000 = levels[7] == -100 ? 0 : levels[7];
                this.F4000 = levels[8] == -100 ? 0 : levels[8];
                this.F6000 = levels[9] == -100 ? 0 : levels[9];
                this.F8000 = levels[10] == -100 ? 0 : levels[10];
            }
        }
    }
}
