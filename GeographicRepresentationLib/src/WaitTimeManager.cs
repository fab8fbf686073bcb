/*
 * Exposes a fixed Interval of 5000 through a static property; instances hold no state.
 */
namespace GeographicRepresentation.Lib
{
    public class WaitTimeManager
    {
        public static int Interval
        {
            get { return 5000; }
        }



        public WaitTimeManager()
        {
        }
    }
}
