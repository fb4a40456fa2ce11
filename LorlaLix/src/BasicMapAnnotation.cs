
/*
 * Values are fixed at construction because the setters are private; the constructor takes
 * longitude before latitude, so keep that argument order.
 */
namespace LorlaLix
{
    /// <summary>
    /// 地図上の友達の目印（位置・名前・更新日時）
    /// </summary>
    public class BasicMapAnnotation
    {
        public double Longitude { get; private set; }
        public double Latitude { get; private set; }
        public string Title { get; private set; }
        public string Subtitle { get; private set; }

        public BasicMapAnnotation(double longitude, double latitude, string title, string subtitle)
        {
            Longitude = longitude;
            Latitude = latitude;
            Title = title;
            Subtitle = subtitle;
        }
    }
}
