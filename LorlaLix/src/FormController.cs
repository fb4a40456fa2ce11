/*
 * Base Android activity for the app's screens that moves between pages by name and carries page
 * parameters between them in intent extras. PerformSegue maps a segue name to a controller type,
 * keeps the shared Common.ListTypeOfPage stack of open page types in step, and either starts the
 * target activity for a result or, when the target is already on the stack, finishes the current
 * one with a result intent. The receiving screen calls SetBaseController to copy those extras back
 * into its properties and to register a callback that PerformSegue invokes with every outgoing
 * intent. Lifecycle overrides record the current stage in ViewMode and restart the app whenever
 * the activity is rebuilt from saved state.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;

using Xamarin.Forms.Platform.Android;
using Android.Media;
using Android.Widget;

namespace LorlaLix
{
    [Activity(Theme = "@android:style/Theme.NoTitleBar")]
    [Obsolete]
    public class FormController : AndroidActivity
    {
        public static readonly int PickImageId = 1000;

        /// <summary>
        /// Called by PerformSegue with the segue name and the finished intent just before it is
        /// started or returned, so a screen can add its own extras.
        /// </summary>
        public delegate void onComplete(string to, Intent intent);
        private onComplete PrepareForSegueCallback;

        public bool IsClosed;

        public RelativeLayout View
        {
            set; get;
        }

        /// <summary>
        /// Last lifecycle stage reached, written as CREATE in OnCreate and START in OnStart.
        /// </summary>
        public String ViewMode
        {
            set;
            get;
        }

        /// <summary>
        /// Set by the sending screen; PerformSegue sends it under the extra key ToPage, so on the
        /// receiving side it arrives in ToPage, not FromPage.
        /// </summary>
        public String FromPage
        {
            set;
            get;
        }

        public String ToPage
        {
            set;
            get;
        }

        public string ScreenMode
        {
            set;
            get;
        }

        /// <summary>
        /// Sent through CommonFunction.Serialize and read back with GetSerializableExtra, so the
        /// receiver holds what that call returns for the serialized value, not the sender's object.
        /// </summary>
        public object ObjectData
        {
            set;
            get;
        }

        public string BackToInfo
        {
            set;
            get;
        }

        public string YqrCode
        {
            set;
            get;
        }

        /// <summary>
        /// Stores the segue callback and copies ToPage, YqrCode, ScreenMode, ObjectData and
        /// BackToInfo from the starting intent. Each extra is read in its own try block, so a
        /// failure on one sets only that property to null; an extra that is absent leaves its
        /// property unchanged.
        /// </summary>
        public void SetBaseController(onComplete prepareCallback)
        {
            this.PrepareForSegueCallback = prepareCallback;

            try
            {
                if (this.Intent != null && this.Intent.HasExtra("ToPage"))
                {
                    ToPage = this.Intent.GetStringExtra("ToPage") == null ? null : this.Intent.GetStringExtra("ToPage");
                }
            }
            catch
            {
                ToPage = null;
            }
            try
            {
                if (this.Intent != null && this.Intent.HasExtra("YqrCode"))
                {
                    YqrCode = this.Intent.GetStringExtra("YqrCode") == null ? null : this.Intent.GetStringExtra("YqrCode");
                }
            }
            catch
            {
                YqrCode = null;
            }
            try
            {
                if (this.Intent != null && this.Intent.HasExtra("ScreenMode"))
                {
                    ScreenMode = this.Intent.GetStringExtra("ScreenMode") == null ? null : this.Intent.GetStringExtra("ScreenMode");
                }
            }
            catch
            {
                ScreenMode = null;
            }
            try
            {
                if (this.Intent != null && this.Intent.HasExtra("ObjectData"))
                {
                    ObjectData = this.Intent.GetSerializableExtra("ObjectData") == null ? null : this.Intent.GetSerializableExtra("ObjectData");
                }
            }
            catch
            {
                ObjectData = null;
            }
            try
            {
                if (this.Intent != null && this.Intent.HasExtra("BackToInfo"))
                {
                    BackToInfo = this.Intent.GetStringExtra("BackToInfo") == null ? null : this.Intent.GetStringExtra("BackToInfo");
                }
            }
            catch
            {
                BackToInfo = null;
            }
        }   

        protected override void OnCreate(Bundle savedInstanceState)                  
        {
            // Window features must be requested before any content is set on the window, so this
            // comes ahead of base.OnCreate.
            RequestWindowFeature(WindowFeatures.NoTitle);
            Console.WriteLine("OnCreate");
            ViewMode = "CREATE";
            base.OnCreate(savedInstanceState);
            // Hardware volume keys then adjust media volume while this activity is in front.
            VolumeControlStream = Stream.Music;


        }  

        protected override void OnStart()           
        {
            ViewMode = "START";
            Window.SetNavigationBarColor(Android.Graphics.Color.Black);

            base.OnStart();
        }     

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);          
            // Marker read by OnRestoreInstanceState: its presence means the activity is being
            // rebuilt from saved state.
            outState.PutString("info", "data");
        }  
        
        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);

            // Any rebuild from saved state, such as after the system discarded the activity,
            // restarts the app instead of restoring this page.
            if (savedInstanceState.ContainsKey("info"))
            {   
                CommonFunction.RestartApp();
            }   

        }   

        /// <summary>
        /// The current page is the controller's type and the target page comes from the segue name.
        /// An unknown name returns without navigating or touching the stack.
        /// </summary>
        public void PerformSegue(string to, BaseController controller)
        {
            Type classType = null;
            Intent intent = null;          
            bool isStartActivity =  true;
            
            Type classTypeTmp = controller.GetType();

                if (to.Equals("to_detail"))
                {
                    classType = typeof(ShowDetailViewController);
                }
                else if (to.Equals("to_start"))
                {
                    classType = typeof(StartViewController);
                }
                else if (to.Equals("to_detail_list"))
                {
                    classType = typeof(ShowDetailListViewController);
                }                
                else if (to.Equals("to_trans"))
                {
                    classType = typeof(ShowVideoController);
                }
                else if (to.Equals("to_set"))
                {
                    classType = typeof(ShowSetController);
                }
                else if (to.Equals("to_set_detail"))
                {
                    classType = typeof(ShowSetDetailController);
                }
                else if (to.Equals("to_set_info"))
                {
                    classType = typeof(ShowSetInfoController);
                }
                else if (to.Equals("to_camera"))
                {
                    classType = typeof(ShowCameraController);
                }
                else if (to.Equals("to_open_folder"))
                {
                    classType = typeof(StartOpenFolderController);
                }
                else if (to.Equals("to_map"))
                {
                    classType = typeof(ShowMapController);
                }
                else if (to.Equals("to_hwk"))
                {
                    classType = typeof(ShowHwkController);
                }
                else if (to.Equals("to_hwk_detail"))
                {
                    classType = typeof(ShowHwkDetailController);
                }
                else
                {
                    return;
                }


                // Trims the stack so the current page is on top: if its type is found before the
                // last entry, every entry after it is dropped. Example: stack [Start, Detail, Set]
                // with current Detail becomes [Start, Detail]. If the current type is absent or
                // already last, nothing changes.
                for (int i = 0; i < Common.ListTypeOfPage.Count; i++)
                {
                    Type listClassType = Common.ListTypeOfPage[i];
                        
                    if (classTypeTmp.Equals(listClassType) && i < Common.ListTypeOfPage.Count - 1)
                    {
                        int listCount = Common.ListTypeOfPage.Count;

                        for (int j = listCount - 1; j >= i + 1; j--)
                        {
                            Common.ListTypeOfPage.RemoveAt(j);
                        }
                        break;
                    }
                }

                // A target already on the stack means going back: the current page is popped and
                // this activity finishes, handing the intent to its caller through SetResult.
                // Example: [Start, Detail] with target Start becomes [Start]. Otherwise the target
                // is pushed and a new activity is started for it.
                if (Common.ListTypeOfPage.Contains(classType))
                {
                    intent = new Intent();
                    isStartActivity = false;

                    Common.ListTypeOfPage.Remove(classTypeTmp);
                }
                else
                {
                    Common.ListTypeOfPage.Add(classType);
                    intent = new Intent(controller, classType);  
                }

                // Each extra is added in its own try block so one failure does not stop the rest;
                // FromPage goes out under the key ToPage.
                try
                {
                    if (controller.FromPage != null)
                        intent.PutExtra("ToPage", controller.FromPage);
                }
                catch
                { 
                }
                try
                {
                    if (controller.YqrCode != null)
                        intent.PutExtra("YqrCode", controller.YqrCode);
                }
                catch
                {
                }
                try
                {
                    if (controller.ScreenMode != null)
                        intent.PutExtra("ScreenMode", controller.ScreenMode);
                }
                catch
                {
                }
                try
                {
                    if (controller.ObjectData != null)
                        intent.PutExtra("ObjectData", CommonFunction.Serialize(controller.ObjectData));
                }
                catch
                {
                }
                try
                {
                    if (controller.BackToInfo != null)
                        intent.PutExtra("BackToInfo", controller.BackToInfo);
                }
                catch
                {
                }
                // Runs after the standard extras are set, so the callback can add to or overwrite
                // them.
                if (PrepareForSegueCallback != null)
                {
                    PrepareForSegueCallback(to, intent);
                }

                if (isStartActivity)
                {
                    // Started for a result with Common.REQUEST_PARENT_CODE, so a page that later
                    // finishes through the back branch returns its intent to this activity.
                    StartActivityForResult(intent, Common.REQUEST_PARENT_CODE);
                }
                else
                {
                    SetResult(Result.Ok, intent);
                    this.Finish();
                }
            
        }

    }
}
