using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using Android.Media;
using Android.Provider;
using Android.Graphics;
using Android.Content.PM;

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
