/*
 * Settings screen that shows a fixed privacy web page and connects the base class's JavaScript
 * handlers to the controller.
 */
using Android.Widget;
using Android.Graphics;

using FileSystem;


namespace LorlaLix
{
    public class ShowSetForPrivacy : BaseShowSet
    {
        private MyImageView AboutUsPic;

        public ShowSetForPrivacy(RelativeLayout view,BaseController controller)
            : base(view, controller,string.Empty)
        {  
            uiConfigForWeb("http://docs.example/dsbh30/privacylist.html");

            // SetMethodByJs and GetMethodByJs here are the BaseShowSet versions.
            Controller.setMethodByJs = new BaseController.SetMethodByJs(SetMethodByJs);
            Controller.getMethodByJs = new BaseController.GetMethodByJs(GetMethodByJs);

        }
    }

}
