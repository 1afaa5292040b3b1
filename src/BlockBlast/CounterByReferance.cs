/*
 * Shares one mutable count by reference; finished once it falls to zero or below.
 */
namespace BlockBlast
{
    public class CounterByReferance
    {
        public int counter = 0;

        public CounterByReferance()
        {
        }

        public bool IsFinish()
        {
            return counter <= 0;
        }
    }
}
