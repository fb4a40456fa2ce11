/*
 * Builds a side page on BaseShowHwk that loads the detail web page and routes the controller's
 * JavaScript set and get calls here.
 */
using Android.Widget;

namespace LorlaLix
{
    public class ShowHwkForSidePage : BaseShowHwk
    {
        public ShowHwkForSidePage(RelativeLayout view, BaseController controller) : base(view, controller, string.Empty)
        {
            uiConfigForWeb(Common.PageIsWebInfo.showDetailForWebPage.url);
            Controller.setMethodByJs = SetMethodByJs;
            Controller.getMethodByJs = GetMethodByJs;
        }

     }
}
