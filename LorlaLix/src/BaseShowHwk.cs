/*
 * Adds nothing to BaseShowSet; the protected constructor only forwards layout, controller and
 * title, so only subclasses can create it.
 */
using Android.Widget;

namespace LorlaLix
{
    /// <summary>
    /// 宿題画面の共通部分：タイトル、WEB表示、JSとのやりとりは設定画面と同じ（BaseShowSet）
    /// </summary>
    public class BaseShowHwk : BaseShowSet
    {
        protected BaseShowHwk(RelativeLayout view, BaseController controller, string titleText) : base(view, controller, titleText)
        {
        }
    }
}
