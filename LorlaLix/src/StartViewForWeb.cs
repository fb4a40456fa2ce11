/*
 * Start screen that loads the configured start page into a web view and connects the base class's
 * JavaScript handlers to the controller.
 */
namespace LorlaLix
{
    public class StartViewForWeb : BaseStartView
    {      
        public StartViewForWeb(BaseController controller,string title)
            : base(controller,title)
        {
            uiConfigForWeb(Common.PageIsWebInfo.startMainView.url);

            Controller.setMethodByJs = new BaseController.SetMethodByJs(SetMethodByJs);
            Controller.getMethodByJs = new BaseController.GetMethodByJs(GetMethodByJs);
        }
    }
}
