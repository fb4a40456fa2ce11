/*
 * ForMy is 0, the default; CommonToolBar picks which tab badge to update by this value.
 */
namespace CommonTool
{
    // 通知种类
    public enum NotifiType
    {
        ForMy = 0,
        ForOther = 1,
    }

}
