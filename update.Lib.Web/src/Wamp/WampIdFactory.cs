/*
 * Produces WAMP ids: random global ids from a shared Random, and sequential session and router ids
 * from two independent counters.
 */
using System;
using System.Threading;

namespace update.Lib.Web.Wamp
{
    public static class WampIdFactory
    {
        private static readonly Random _generator = new Random();

        private const long MinValue = 0;

        private const long MaxValue = 0x200000;   // 2**21

        private static long _nextSessionId;
        private static long _nextRouterId;

        public static WampId CreateGlobalId() {

            var b = new Byte[8];

            // The shared Random is not thread-safe, so access to its state is serialized.
            lock (_generator) {
                _generator.NextBytes(b);
            }

            // Eight random bytes become a long, and its absolute value mod 2^21+1 gives a result
            // from 0 to 2^21 inclusive.
            return new WampId((Math.Abs(BitConverter.ToInt64(b, 0)) % (MaxValue + 1)));
        }

        public static WampId CreateSessionId() {

            // The atomic increment makes the first id 1. On the 2^21st call the remainder wraps to
            // 0, so ids range from 0 to 2^21-1.
            return new WampId((Interlocked.Increment(ref _nextSessionId) % MaxValue));
        }

        public static WampId CreateRouterId() {

            return new WampId((Interlocked.Increment(ref _nextRouterId) % MaxValue));
        }
    }
}
