// Stand-in for IdGen's IdGenerator: 64-bit ids made of 41 bits of milliseconds since 2015-01-01,
// 10 bits of generator id and 12 bits of sequence within the same millisecond, so that ids from
// one generator grow with time and never repeat.
using System;
using System.Threading;

namespace IdGen
{
    public class IdGenerator
    {
        private static readonly DateTime Epoch = new DateTime(2015, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private readonly long generatorId;
        private readonly object sync = new object();
        private long lastTimestamp = -1;
        private long sequence;

        public IdGenerator(int generatorId)
        {
            if (generatorId < 0 || generatorId > 1023)
            {
                throw new ArgumentOutOfRangeException(nameof(generatorId));
            }
            this.generatorId = generatorId;
        }

        public long CreateId()
        {
            lock (sync)
            {
                long timestamp = (long)(DateTime.UtcNow - Epoch).TotalMilliseconds;
                if (timestamp < lastTimestamp)
                {
                    timestamp = lastTimestamp;
                }
                if (timestamp == lastTimestamp)
                {
                    sequence = (sequence + 1) & 0xFFF;
                    if (sequence == 0)
                    {
                        while (timestamp <= lastTimestamp)
                        {
                            Thread.Sleep(1);
                            timestamp = (long)(DateTime.UtcNow - Epoch).TotalMilliseconds;
                        }
                    }
                }
                else
                {
                    sequence = 0;
                }
                lastTimestamp = timestamp;
                return (timestamp << 22) | (generatorId << 12) | sequence;
            }
        }
    }
}
