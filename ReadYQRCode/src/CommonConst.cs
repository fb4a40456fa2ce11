/*
 * Shared sizes: a 19×19 sampled cell grid, 25 four-bit blocks, 22-digit codes, ISBN lengths, and
 * check-digit weights 1 and 3.
 */
namespace ReadYQRCode
{
    public class CommonConst
    {
        public static int YQR_WIDTH = 19;            
        public static int YQR_HEIGHT = 19;
        public static int YQR_DATA_MAX = 25;

        public static int ISBN_LEN_10 = 10;
        public static int ISBN_LEN_13 = 13;

        public static int YQR_LEN_22 = 22;

        public static int WEIGHT_ODD = 1;
        public static int WEIGHT_EVEN = 3;
    }
}
