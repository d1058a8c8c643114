/*
 * Pads a number to two digits for display, e.g. 7 gives "07" and 12 gives "12".
 */
namespace WeddingFun.Contracts.Utils
{
    public class StringProvider
    {
        public static string ToTwoDigits(int i)
        {
            if (i < 10)
            {
                return "0" + i;
            }
            else
            {
                return i.ToString();
            }
        }
    }
}
