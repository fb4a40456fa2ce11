/*
 * Runs in landscape and picks the homework screen from the homeworkKbn of the HwkTypeInfoEntity in
 * ObjectData. Any other value, including no data, gets a web side page. Only the screens that need
 * cleanup are kept in fields: type B1 closes its audio in OnStop, and the A4 and side-page screens
 * close their web pages in OnDestroy.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using CommonTool;
using FileSystem;
using Newtonsoft.Json;

namespace LorlaLix
{
    /// <summary>
    /// 宿題画面（ObjectData：宿題の種類 HwkTypeInfoEntity、homeworkKbn で画面を選ぶ）
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Landscape, WindowSoftInputMode = SoftInput.StateAlwaysHidden)]
    public class ShowHwkDetailController : BaseController
    {
        private ShowHwkDetailForTypeB1 classForTypeB1;
        private BaseShowHwkDetail classForWeb;
        private ShowHwkForSidePage classForSidePage;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            FromPage = "to_hwk_detail";
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Main);
            // No segue handler is registered here.
            SetBaseController(null, true);
        }

        protected override void OnStart()
        {
            base.OnStart();
            // On a restart the screen already exists and is left as it is.
            if (IsReStart)
            {
                IsReStart = false;
                return;
            }

            // A null ObjectData, or a type with no homeworkKbn, leaves kbn null; null matches none
            // of the constants and falls to the side page.
            HwkTypeInfoEntity type = ObjectData == null ? null : JsonConvert.DeserializeObject<HwkTypeInfoEntity>(ObjectData.ToString());
            string kbn = type == null ? null : type.homeworkKbn;
            if (CommonConst.START_FOR_HOMEWORK_TYPE_A_1.Equals(kbn))
            {
                // The A1 and A2 screens are not stored, as nothing is released for them when the
                // activity stops or ends.
                new ShowHwkDetailForTypeA1(View, this);
            }
            else if (CommonConst.START_FOR_HOMEWORK_TYPE_A_2.Equals(kbn))
            {
                new ShowHwkDetailForTypeA2(View, this);
            }
            else if (CommonConst.START_FOR_HOMEWORK_TYPE_A_4.Equals(kbn))
            {
                classForWeb = new ShowHwkDetailForTypeA4(View, this);
            }
            else if (CommonConst.START_FOR_HOMEWORK_TYPE_B_1.Equals(kbn))
            {
                classForTypeB1 = new ShowHwkDetailForTypeB1(View, this);
            }
            else
            {
                // 専用の画面が無い種類はWEBで表示する
                classForSidePage = new ShowHwkForSidePage(View, this);
            }
        }

        protected override void OnStop()
        {
            // Audio is closed on stop rather than on destroy, so it does not keep playing while
            // the activity is hidden.
            if (classForTypeB1 != null)
            {
                classForTypeB1.CloseAudio();
            }
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            if (classForWeb != null)
            {
                classForWeb.PageCloseForWeb();
            }
            if (classForSidePage != null)
            {
                classForSidePage.PageCloseForWeb();
            }
            base.OnDestroy();
        }
    }
}
