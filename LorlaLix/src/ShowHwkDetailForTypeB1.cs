/*
 * Runs a timed card-grabbing round between the user and an automatic opponent. The constructor
 * loads or creates the saved settings, builds the fixed side panels, and fetches the card data in
 * the background. Each round deals up to twelve cards after a three-second countdown. Each card in
 * turn is announced by speech, by an audio file or by hint text. If the user does not tap it
 * first, a timer lets the opponent take it once the configured interval passes. When the cards run
 * out, a result overlay replays the user's catch. The settings overlay can change the level and
 * section, then save them and rebuild everything.
 */
using System;
using System.Collections.Generic;

using Android.Views;
using Android.Widget;

using Newtonsoft.Json;
using System.Threading.Tasks;
using FileSystem;
using CommonTool;
using System.Timers;
using Android.Graphics;

namespace LorlaLix
{
    /// <summary>
    /// The dealt cards live in karutaList, and its last element is always the card being asked for.
    /// Cards taken by the user go to myList and cards taken by the opponent go to youList. Two
    /// System.Timers.Timer fields drive the game: timer runs the start countdown and the result
    /// animation, and timerOfPlay runs the opponent's move.
    /// </summary>
    public class ShowHwkDetailForTypeB1 : BaseShowHwkDetail
    {
        /// <summary>
        /// Buttons for cards the user has taken, shown as small tiles in RightView. Its Count is
        /// the user's score that the result screen reports.
        /// </summary>
        private List<MyButton> myList = new List<MyButton>();
        private Speech speech;
        private MyButton SettingBtn;
        /// <summary>
        /// Seconds left in the start countdown. The countdown timer lowers it, and it is set back
        /// to 3 before each new round.
        /// </summary>
        private int CountToStart = 3;
        /// <summary>
        /// False while a taken card or a wrong-tap marker is still on screen. While it is false,
        /// user taps are ignored so one take finishes before the next starts.
        /// </summary>
        private bool IsReadyForStart = true;

        /// <summary>
        /// Opponent timer, with its interval set from SetupInfo.facilityValue. It is created once
        /// the countdown ends and started after each card is announced. It is stopped whenever a
        /// correct card is taken, and set to null when play is paused or over.
        /// </summary>
        private Timer timerOfPlay;
        private Timer timer;
        private MyLabel LblForCountDown;
        /// <summary>
        /// Cards not yet dealt. Each round removes the cards it draws, so the list shrinks from
        /// round to round.
        /// </summary>
        private List<HwkTypeBEntity> listHwkInfo;
        /// <summary>
        /// Full pool of fetched cards, filled once per fetch. Rounds use it to refill when
        /// listHwkInfo runs out, and to check that data exists.
        /// </summary>
        private List<HwkTypeBEntity> listHwkInfoCopy;
        private MyLabel HintLbl;
        private AudioPlayControl AudioPlay;
        private MyView RightView;
        private MyImageView YourHand;
        /// <summary>
        /// Persisted settings: sectionBang, facilityValue (the opponent interval) and isAutoSound.
        /// They are saved through FileSystemForHomework whenever they change.
        /// </summary>
        private HwkSetupEntity SetupInfo;
        /// <summary>
        /// Back-and-forth slide animation for YourHand. It is kept so the hand can be restarted
        /// after it has been hidden.
        /// </summary>
        private Android.Views.Animations.Animation animation;

        /// <summary>
        /// SetupInfo must be filled before uiConfig runs, because uiConfig reads isAutoSound to
        /// choose the audio icon. initForWebService then needs the panels that uiConfig builds.
        /// </summary>
        public ShowHwkDetailForTypeB1(RelativeLayout view, BaseController controller) : base(view, controller, string.Empty)
        {
            speech = new Speech(Controller);
            // Starts the speech helper once with an empty string, before any card text is spoken.
            speech.Start(string.Empty);

            // Controller.ObjectData carries the JSON for the chosen book; bookCd and homeworkKbn
            // key both the saved settings and the web calls.
            HwkTypeInfoEntity entity = Controller.ObjectData != null
                ? JsonConvert.DeserializeObject<HwkTypeInfoEntity>(Controller.ObjectData.ToString()) : null;

            SetupInfo = FileSystemForHomework.ReadJsonForSetupInfo(CommonFileNameConst.JSON_PATH_HOMEWORK,
                entity.bookCd, entity.homeworkKbn);
            // With no saved settings for this book, defaults are written straight away: section 0,
            // which the settings screen shows as "all", the normal level, and sound on.
            if (SetupInfo == null)
            {
                SetupInfo = new HwkSetupEntity();
                SetupInfo.bookCd = entity.bookCd;
                SetupInfo.homeworkKbn = entity.homeworkKbn;
                SetupInfo.sectionBang = 0;
                SetupInfo.facilityValue = CommonConst.FACILITY_VALUE_NORMAL;
                SetupInfo.isAutoSound = true;
                FileSystemForHomework.WriteJsonForSetupInfo(CommonFileNameConst.JSON_PATH_HOMEWORK, SetupInfo);
            }

            uiConfig();
            initForWebService();
        }

        /// <summary>
        /// Tears down round state before the screen is left or rebuilt. It resets the countdown,
        /// stops both timers, empties every card list, and removes the opponent hand. Closing the
        /// audio player is followed by a 300 ms blocking sleep on the calling thread. AudioPlay is
        /// not set to null here, unlike in CloseAudio.
        /// </summary>
        private void Close()
        {
            CountToStart = 3;

            if (timer != null)
            {
                timer.Stop();
                timer = null;
            }

            if (timerOfPlay != null)
            {
                timerOfPlay.Stop();
                timerOfPlay = null;
            }

            if (karutaList != null)
            {
                karutaList.Clear();
            }

            if (youList != null)
            {
                youList.Clear();
            }

            if (myList != null)
            {
                myList.Clear();
            }

            if (listHwkInfo != null)
            {
                listHwkInfo.Clear();
            }

            if (listHwkInfoCopy != null)
            {
                listHwkInfoCopy.Clear();
            }

            if (YourHand != null)
            {
                YourHand.ClearAnimation();
                // YourHand is a child of View rather than RightView, so it is removed from View.
                View.RemoveView(YourHand);
                YourHand = null;
            }

            if (AudioPlay != null)
            {
                AudioPlay.AudioPlayerClose();
                System.Threading.Thread.Sleep(300);
            }
        }

        /// <summary>
        /// Builds the two fixed side panels. The left one holds the sound toggle and the rotated
        /// hint label. The right one holds the menu and settings buttons and two portrait images.
        /// The tiles for taken cards later go below those images. Submitting settings calls this
        /// again after View.RemoveAllViews.
        /// </summary>
        public void uiConfig()
        {
            View.SetBackgroundResource(Resource.Drawable.ShowHwkDetailForTypeB_background);

            // A half-transparent strip three INTERVAL units wide down the full left edge of the
            // screen.
            MyView LeftView = new MyView(Controller);
            LeftView.SetFrame(0, 0, 3 * CommonConst.INTERVAL, LorlaLix.Common.ScreenHeight);
            LeftView.SetBackgroundColor(Color.Argb(125, 0, 0, 0));

            // A plain white square with a grey border, placed in the same frame as audioBtn so the
            // toggle icon sits on a white background.
            MyButton audioIC = new MyButton(Controller);
            audioIC.SetFrame((float)(0.5 * CommonConst.INTERVAL),
            CommonConst.INTERVAL, CommonConst.INTERVAL * 2, CommonConst.INTERVAL * 2);
            audioIC.SetBackgroundColor(Color.White);
            audioIC.SetBorderInfo(0, Color.Gray, CommonConst.INTERVAL * 5 / 20);
            LeftView.AddSubview(audioIC);

            MyButton audioBtn = new MyButton(Controller);
            audioBtn.SetFrame((float)(0.5 * CommonConst.INTERVAL), CommonConst.INTERVAL, 
                CommonConst.INTERVAL * 2, CommonConst.INTERVAL * 2);
            if (SetupInfo.isAutoSound)
            {
                audioBtn.SetBackgroundImage(Resource.Drawable.audio_on_small);
            }
            else
            {
                audioBtn.SetBackgroundImage(Resource.Drawable.audio_off_small);
            }
            // Each tap flips isAutoSound and saves it at once. The new value affects the next card
            // announced by readForKarutaCard, not one already playing.
            audioBtn.Click += (object a, EventArgs e) =>
            {
                SetupInfo.isAutoSound = !SetupInfo.isAutoSound;
                FileSystemForHomework.WriteJsonForSetupInfo(CommonFileNameConst.JSON_PATH_HOMEWORK, SetupInfo);

                if (SetupInfo.isAutoSound)
                {
                    audioBtn.SetBackgroundImage(Resource.Drawable.audio_on_small);
                }
                else
                {
                    audioBtn.SetBackgroundImage(Resource.Drawable.audio_off_small);
                }
            };
            LeftView.AddSubview(audioBtn);

            HintLbl = new MyLabel(Controller);
            // With this frame, the label's centre lies at x = INTERVAL and y = ScreenHeight/2 +
            // 1.5·INTERVAL. Turning it 90° about its centre stands it upright inside the left
            // strip. For example, with ScreenHeight 720 and INTERVAL 40 it is 480 wide before
            // rotation, so it runs about 480 px tall afterwards.
            HintLbl.SetFrame(4 * CommonConst.INTERVAL - LorlaLix.Common.ScreenHeight / 2f,
                LorlaLix.Common.ScreenHeight / 2f, LorlaLix.Common.ScreenHeight - 6 * CommonConst.INTERVAL,
                CommonConst.INTERVAL * 3);
            HintLbl.Left = (int)(4 * CommonConst.INTERVAL - LorlaLix.Common.ScreenHeight / 2f);
            HintLbl.SetTextColor(Color.White);
            HintLbl.SetTextAlignment(GravityFlags.Left);
            HintLbl.SetTextFontSizeBold((CommonConst.INTERVAL * 3 / 2));
            HintLbl.Rotation = 90;
            HintLbl.SetMultiLines();
            LeftView.AddSubview(HintLbl);

            View.AddSubview(LeftView);

            RightView = new MyView(Controller);
            // A strip five INTERVAL units wide against the right edge of the screen. Later code
            // adds card tiles here and removes them again, so it is kept in a field.
            RightView.SetFrame(LorlaLix.Common.ScreenWidth - 5 * CommonConst.INTERVAL, 0,
                5 * CommonConst.INTERVAL, LorlaLix.Common.ScreenHeight);
            RightView.SetBackgroundColor(Color.Argb(125, 0, 0, 0));
            View.AddSubview(RightView);

            MyButton backBtn = new MyButton(Controller);
            backBtn.SetFrame((float)(0.45 * CommonConst.INTERVAL),
            CommonConst.INTERVAL, CommonConst.INTERVAL * 2, CommonConst.INTERVAL * 2);
            backBtn.SetBorderInfo(CommonConst.INTERVAL * 2 / 20, Color.Argb(0, 0, 0, 0), CommonConst.INTERVAL * 4 / 20);
            backBtn.SetBackgroundImage(Resource.Drawable.b_btn_menu_b);
            // Close must run before ReturnToParent so the timers and audio are stopped before the
            // screen goes away.
            backBtn.Click += (object sender, EventArgs e) =>
            {
                Close();
                Controller.ReturnToParent();
            };
            RightView.AddSubview(backBtn);

            SettingBtn = new MyButton(Controller);
            SettingBtn.SetFrame((float)(2.6 * CommonConst.INTERVAL), CommonConst.INTERVAL,
                CommonConst.INTERVAL * 2, CommonConst.INTERVAL * 2);
            SettingBtn.SetBorderInfo(CommonConst.INTERVAL * 2 / 20, Color.Argb(0, 0, 0, 0), CommonConst.INTERVAL * 4 / 20);
            SettingBtn.SetBackgroundImage(Resource.Drawable.b_btn_menu_g);
            SettingBtn.Click += settingBtn_Click;
            RightView.AddSubview(SettingBtn);

            // The image at 4·INTERVAL sits above the youList tile grid, whose rows begin at
            // 7·INTERVAL.
            MyImageView myImg = new MyImageView(Controller);
            myImg.SetFrame(CommonConst.INTERVAL, CommonConst.INTERVAL * 4,
            (float)(2.5 * CommonConst.INTERVAL), (float)(2.5 * CommonConst.INTERVAL));
            myImg.SetImageFromFile(Resource.Drawable.my_big);
            RightView.AddSubview(myImg);

            // The image at 10·INTERVAL sits above the myList tile grid, whose rows begin at
            // 13·INTERVAL. When the signed-in user has a picture, the default drawable is replaced
            // by it.
            MyImageView herImg = new MyImageView(Controller);
            herImg.SetFrame(CommonConst.INTERVAL, CommonConst.INTERVAL * 10,
            (float)(2.5 * CommonConst.INTERVAL), (float)(2.5 * CommonConst.INTERVAL));
            herImg.SetImageFromFile(Resource.Drawable.her_big);
            if (Common.UserInfoApp != null && !string.IsNullOrEmpty(Common.UserInfoApp.userPic))
            {
                BaseService.ShowUriPictureAsync(Common.UserInfoApp.userPic, herImg, CommonConst.LOAD_TYPE_UIBTN);
            }
            RightView.AddSubview(herImg);
        }

        #region Initial Web Service

        /// <summary>
        /// Fetches the cards for the saved section off the UI thread, then copies them and deals
        /// the first round on the UI thread. A null result only shows a "No data!" box, and no
        /// round starts.
        /// </summary>
        public void initForWebService()
        {
            MyActivityIndicatorView indicatorView = new MyActivityIndicatorView(Controller, View);

            HwkTypeInfoEntity entity = JsonConvert.DeserializeObject<HwkTypeInfoEntity>(Controller.ObjectData != null
                ? Controller.ObjectData.ToString() : null);

            // A section of 0 is what the settings screen stores for "all".
            int sectionBang = 0;
            if (SetupInfo != null)
            {
                sectionBang = SetupInfo.sectionBang;
            }
            Task.Run(() =>
            {
                // The blocking web call runs on a worker thread. Every view change after it has to
                // go through RunOnUiThread.
                listHwkInfo = WebHwkService.getListHomeworkTypeB(Controller,
                        entity.bookCd, entity.homeworkKbn, sectionBang);

                Controller.RunOnUiThread(() =>
                {
                    indicatorView.StopAnimating();

                    if (listHwkInfo != null)
                    {
                        // The copy is a new list holding the same entity objects. Rounds remove
                        // items from listHwkInfo, while this pool stays complete for refills and
                        // for Contains checks.
                        listHwkInfoCopy = new List<HwkTypeBEntity>();
                        foreach (HwkTypeBEntity e in listHwkInfo)
                        {
                            listHwkInfoCopy.Add(e);
                        }

                        showHwkInfoToScreen();
                    }
                    else
                    {
                        LorlaLix.MessageBox.Show(Controller, string.Empty, "No data!", "OK");
                    }
                });
            });
        }

        #endregion

        #region Event Methods            

        private List<MyButton> karutaList = new List<MyButton>();
        private List<MyButton> youList = new List<MyButton>();

        /// <summary>
        /// Starts a round. It clears the previous round's views and deals up to twelve cards at
        /// random. It then places the opponent hand, which stays hidden until the first card is
        /// read, and starts the one-second countdown timer. The settings button stays disabled
        /// until the countdown ends.
        /// </summary>
        private void showHwkInfoToScreen()
        {
            if (karutaList != null && karutaList.Count > 0)
            {
                for (int i = 0; i < karutaList.Count; i++)
                {
                    View.RemoveView(karutaList[i]);
                }
                karutaList.Clear();
            }

            if (youList != null && youList.Count > 0)
            {
                for (int i = 0; i < youList.Count; i++)
                {
                    RightView.RemoveView(youList[i]);
                }
                youList.Clear();
            }

            if (myList != null && myList.Count > 0)
            {
                for (int i = 0; i < myList.Count; i++)
                {
                    RightView.RemoveView(myList[i]);
                }
                myList.Clear();
            }

            // Walks backwards so removing a child does not shift the indexes still to be visited.
            // The portrait images and the menu and settings buttons are kept, and any other kind
            // of child is removed.
            for (int i = RightView.ChildCount - 1; i >= 0; i--)
            {
                if (!(RightView.GetChildAt(i) is MyImageView) && !(RightView.GetChildAt(i) is MyButton))
                {
                    RightView.RemoveView(RightView.GetChildAt(i));
                }
            }

            if (YourHand != null)
            {
                YourHand.ClearAnimation();
                View.RemoveView(YourHand);
                YourHand = null;
            }

            // Enabled again by timer_CountToStart once the cards are revealed.
            SettingBtn.Enabled = false;

            List<HwkTypeBEntity> newList = new List<HwkTypeBEntity>();
            Random random = new Random();
            // Twelve matches the number of fixed positions in showKarutaToScreen, so a round never
            // deals more cards than there are slots.
            int count = 12;
            if (listHwkInfoCopy.Count <= 12)
            {
                count = listHwkInfoCopy.Count;
            }
            // Cards are drawn without replacement from listHwkInfo until it is empty. After that,
            // free picks from the full pool fill the round, skipping cards already in it. For
            // example, with 20 cards the first round uses 12 and leaves 8. The second round takes
            // those 8, then 4 more from the pool that are not among them. The third round again
            // draws only from the pool, because listHwkInfo is never refilled.
            for (int i = 0; i < count; i++)
            {
                if (listHwkInfo.Count > 0)
                {
                    int index = random.Next(listHwkInfo.Count);
                    newList.Add(listHwkInfo[index]);
                    listHwkInfo.RemoveAt(index);
                }
                else
                {
                    bool isSearching = true;
                    // This search ends because count never exceeds the pool size, so an unused
                    // pool card always remains.
                    while (isSearching)
                    {
                        int index = random.Next(listHwkInfoCopy.Count);
                        if (!newList.Contains(listHwkInfoCopy[index]))
                        {
                            newList.Add(listHwkInfoCopy[index]);
                            isSearching = false;
                        }
                    }
                }
            }
            showKarutaToScreen(newList);

            YourHand = new MyImageView(Controller);
            // Starts at a quarter of the screen width. The translation below moves it right by
            // another quarter and back again.
            YourHand.SetFrame(LorlaLix.Common.ScreenWidth / 4f, 0, CommonConst.INTERVAL * 4, CommonConst.INTERVAL * 4);
            YourHand.SetImageFromFile(Resource.Drawable.your_hand);
            YourHand.SetHidden(true);
            animation = new Android.Views.Animations.TranslateAnimation(0, LorlaLix.Common.ScreenWidth / 4f, 0, 0);
            // Reverse repeat with an infinite count makes the hand slide out over 4000 ms, back
            // over 4000 ms, and so on.
            animation.RepeatMode = Android.Views.Animations.RepeatMode.Reverse;
            animation.RepeatCount = Android.Views.Animations.Animation.Infinite;
            animation.Duration = 4000;
            YourHand.StartAnimation(animation);
            View.AddSubview(YourHand);

            // Shows "3" straight away. Each tick of the timer then lowers the count, so the cards
            // appear about three seconds later.
            showCountdownForStart();
            // A countdown timer left over from an earlier round is stopped before the new one
            // replaces it.
            if (timer != null)
            {
                timer.Stop();
                timer = null;
            }
            timer = new Timer();
            timer.Interval = 1000;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_CountToStart);
            timer.Start();
        }

        /// <summary>
        /// Creates one hidden button per card and places each one at a different randomly chosen
        /// fixed slot. Each gets a small random tilt. The last button added becomes the first card
        /// asked for.
        /// </summary>
        private void showKarutaToScreen(List<HwkTypeBEntity> list)
        {
            // The slot numbers are divisors. A slot's left edge is (ScreenWidth −
            // 8·INTERVAL)·100/X and its top is ScreenHeight·100/Y, so a smaller number puts the
            // card further right or lower.
            List<Point> pointList = new List<Point>()
                {
                    new Point()
                    {
                        X = 550,
                        Y = 550
                    }, 
                    new Point()
                    {
                        X = 260,
                        Y = 540
                    }, 
                    new Point()
                    {
                        X = 160,
                        Y = 560
                    }, 
                    new Point()
                    {
                        X = 120,
                        Y = 570
                    },
                    new Point()
                    {
                        X = 560,
                        Y = 250
                    }, 
                    new Point()
                    {
                        X = 250,
                        Y = 260
                    }, 
                    new Point()
                    {
                        X = 170,
                        Y = 240
                    }, 
                    new Point()
                    {
                        X = 130,
                        Y = 245
                    },
                    new Point()
                    {
                        X = 570,
                        Y = 150
                    }, 
                    new Point()
                    {
                        X = 280,
                        Y = 155
                    }, 
                    new Point()
                    {
                        X = 165,
                        Y = 160
                    }, 
                    new Point()
                    {
                        X = 120,
                        Y = 150
                    }
                };
            Random random = new Random();
            int count = 1;

            for (int i = 0; i < list.Count; i++)
            {
                MyButton karutaBtn = new MyButton(Controller);

                // A title that starts with "http", in any case, is loaded as a picture on the
                // button. Any other title is drawn as blue text on white.
                if (!string.IsNullOrEmpty(list[i].title) && list[i].title.Length > 4
                    && "http".Equals(list[i].title.Substring(0, 4).ToLower()))
                {
                    BaseService.ShowUriPictureAsync(list[i].title, karutaBtn, CommonConst.LOAD_TYPE_UIBTN, true);
                    karutaBtn.SetBackgroundColor(Color.White);
                }
                else
                {
                    karutaBtn.SetTitle(list[i].title);
                    karutaBtn.SetTitleFont(CommonConst.INTERVAL * 18 / 20, true);
                    karutaBtn.SetTitleColor(Color.Blue);
                    karutaBtn.SetBackgroundColor(Color.White);
                }

                // With the usable width 1100 and ScreenHeight 720, the slot (550, 550) gives left
                // 200 and top about 131. The slot (120, 150) gives left about 917 and top 480.
                count = random.Next(pointList.Count);
                // Every card is 2/13 of the screen width wide, with a 5:4 width-to-height ratio.
                float w = LorlaLix.Common.ScreenWidth * 2f / 13f;
                karutaBtn.SetFrame((Common.ScreenWidth - 8 * CommonConst.INTERVAL) * 100f /pointList[count].X,
                    Common.ScreenHeight * 100f / pointList[count].Y, w, w * 4 / 5);

                // Removing the slot that was used keeps two cards from sharing one within a round.
                pointList.RemoveAt(count);

                // Random.Next(1, 48) yields an angle from 1 to 47 inclusive.
                count = random.Next(1, 48);
                karutaBtn.RotationButton(count);
                karutaBtn.SetBorderInfo(CommonConst.INTERVAL * 2 / 20, Color.Gray, CommonConst.INTERVAL * 6 / 20);

                // objData holds the entity, which is how a tap is matched against the card being
                // asked for.
                karutaBtn.objData = list[i];
                karutaBtn.SetHidden(true);
                karutaBtn.Click += new EventHandler(karutaBtn_Click);
                karutaList.Add(karutaBtn);
                View.AddSubview(karutaBtn);
            }
        }

        /// <summary>
        /// Elapsed for a System.Timers.Timer fires on a thread-pool thread, so the work is
        /// marshalled onto the UI thread. When the controller has closed, both timers are stopped
        /// and nothing else happens.
        /// </summary>
        public void timer_CountToStart(object sender, ElapsedEventArgs e)
        {
            Controller.RunOnUiThread(() =>
            {
                if (Controller.IsClosed)
                {
                    if (timer != null)
                    {
                        timer.Stop();
                        timer = null;
                    }
                    if (timerOfPlay != null)
                    {
                        timerOfPlay.Stop();
                        timerOfPlay = null;
                    }
                    return;
                }

                CountToStart--;
                showCountdownForStart();

                // At zero the countdown label is removed, the cards are revealed, and the opponent
                // timer is created but not started. readForKarutaCard starts it after it announces
                // the first card.
                if (CountToStart <= 0)
                {
                    if (timer != null)
                    {
                        timer.Stop();
                        timer = null;
                    }

                    foreach (MyButton btn in karutaList)
                    {
                        btn.SetHidden(false);
                    }

                    timerOfPlay = new Timer();
                    timerOfPlay.Interval = SetupInfo.facilityValue;
                    timerOfPlay.Elapsed += new ElapsedEventHandler(timer_StartPlay);

                    readForKarutaCard();
                    SettingBtn.Enabled = true;
                }
            });
        }

        /// <summary>
        /// Announces the target card, the last in karutaList, then starts the opponent timer. With
        /// sound on, an empty audioPath is spoken in the app's language. A path shorter than four
        /// characters is read as the number of the speech language. A longer one is played as an
        /// audio file. With sound off, the answer text goes to the hint label and audio is closed.
        /// </summary>
        private void readForKarutaCard()
        {
            HwkTypeBEntity entity = (HwkTypeBEntity)karutaList[karutaList.Count - 1].objData;

            if (SetupInfo.isAutoSound)
            {
                if (string.IsNullOrEmpty(entity.audioPath))
                {
                    speech.SetTransLang(LorlaLix.Common.TransLang);
                    speech.Start(entity.answer);
                    speech.OnFinish += () =>
                    {
                    };

                    if (timerOfPlay != null)
                    {
                        timerOfPlay.Start();
                    }
                }
                else if (entity.audioPath.Length < 4)
                {
                    speech.SetTransLang((TransLang)Convert.ToInt32(entity.audioPath));
                    speech.Start(entity.answer);
                    speech.OnFinish += () =>
                    {
                    };

                    if (timerOfPlay != null)
                    {
                        timerOfPlay.Start();
                    }
                }
                else
                {
                    if (AudioPlay == null)
                    {
                        // The player is created once and reused for later cards. CloseAudio sets
                        // it back to null, so it is made again if sound is turned back on.
                        AudioPlay = new AudioPlayControl(() =>
                        {
                            Controller.RunOnUiThread(() =>
                            {
                            });
                        }, null, null);
                    }

                    var path = entity.audioPath;
                    // Paths longer than 29 characters are checked for a local copy. With L the
                    // length, the folder part is characters L−26 to L−14 and the name is L−29 to
                    // L−8. The flag is L−7 to L−5, and the last four characters are kept as the
                    // ending. If the file built from these pieces exists under BASE_PERSONAL_PATH,
                    // it is played instead of the given path.
                    if (path.Length > 29)
                    {
                        var filePath = path.Substring(path.Length - 26, 13);
                        var fileName = path.Substring(path.Length - 29, 22);
                        var contributorFlg = path.Substring(path.Length - 7, 3);

                        //拡張フォルダ
                        var extendPath = CommonFileNameConst.BASE_PERSONAL_PATH
                            + "/" + filePath + "/" + fileName;
                        //音声ファイル
                        var extendAudioPath = extendPath + "/" + fileName
                            + contributorFlg + path.Substring(path.Length - 4);

                        if (System.IO.File.Exists(extendAudioPath))
                        {
                            path = extendAudioPath;
                        }
                    }
                    
                    AudioPlay.StartPlayback(path);

                    if (timerOfPlay != null)
                    {
                        timerOfPlay.Start();
                    }
                }

                HintLbl.SetText(string.Empty);
            }
            else
            {
                HintLbl.SetText(entity.answer);
                CloseAudio();
                if (timerOfPlay != null)
                {
                    timerOfPlay.Start();
                }
            }

            // The hand stays hidden from the deal, or after the opponent's last take, until a card
            // is being read. The animation is restarted here because hiding the hand cleared it.
            if (YourHand.Visibility == Android.Views.ViewStates.Gone)
            {
                YourHand.SetHidden(false);
                if (animation != null)
                {
                    YourHand.StartAnimation(animation);
                }
            }
        }

        /// <summary>
        /// Used when sound is off. Setting AudioPlay to null makes readForKarutaCard build a new
        /// player the next time sound is on.
        /// </summary>
        public void CloseAudio()
        {
            if (AudioPlay != null)
            {
                AudioPlay.AudioPlayerClose();
                System.Threading.Thread.Sleep(300);
                AudioPlay = null;
            }
            if (speech != null)
            {
                speech.Stop();
            }
        }

        /// <summary>
        /// Creates the centred countdown label on the first positive count, updates its text on
        /// later counts, and removes it once the count is zero or less.
        /// </summary>
        private void showCountdownForStart()
        {
            if (CountToStart > 0)
            {
                if (LblForCountDown == null)
                {
                    LblForCountDown = new MyLabel(Controller);
                    LblForCountDown.SetText(CountToStart.ToString());
                    // The label is 8·INTERVAL square, and its origin is offset by half that from
                    // the centre of View.
                    LblForCountDown.SetFrame((View.LayoutParameters.Width / 2) 
                        - 4 * CommonConst.INTERVAL, 
                        (View.LayoutParameters.Height / 2) - 4 * CommonConst.INTERVAL,
                        8 * CommonConst.INTERVAL, 8 * CommonConst.INTERVAL);
                    LblForCountDown.ClearBackgroundColor();
                    LblForCountDown.SetTextFontSizeBold(CommonConst.INTERVAL * 5);
                    LblForCountDown.SetTextAlignment(GravityFlags.Center);
                    View.AddSubview(LblForCountDown);
                }
                else
                {
                    LblForCountDown.SetText(CountToStart.ToString());
                }
            }
            else
            {
                if (LblForCountDown != null)
                {
                    View.RemoveView(LblForCountDown);
                    LblForCountDown = null;
                }
            }
        }

        /// <summary>
        /// Fires after each interval of facilityValue milliseconds once a card has been announced.
        /// It has the opponent take the current target card. The closed check runs on the timer
        /// thread, before anything is moved to the UI thread.
        /// </summary>
        public void timer_StartPlay(object sender, ElapsedEventArgs e)
        {
            if (Controller.IsClosed)
            {
                if (timerOfPlay != null)
                {
                    timerOfPlay.Stop();
                    timerOfPlay = null;
                }
                return;
            }

            Controller.RunOnUiThread(() =>
            {
                if (karutaList.Count > 0)
                {
                    clickToKarutaCard(false, karutaList[karutaList.Count - 1]);
                }
            });
        }

        /// <summary>
        /// Ends the round. The hand and hint are hidden and the opponent timer is dropped. An
        /// overlay then moves the user's tiles into a four-column grid one at a time, every 300 ms,
        /// counting up. Half a second after the last tile, the title shows a rating based on how
        /// many cards the user took.
        /// </summary>
        private void showGameOverScreen()
        {
            YourHand.SetHidden(true);
            if (animation != null)
            {
                YourHand.ClearAnimation();
            }
            HintLbl.SetText(string.Empty);
            if (timerOfPlay != null)
            {
                timerOfPlay.Stop();
                timerOfPlay = null;
            }
            MyView resultView = new MyView(Controller);
            resultView.SetFrame(5 * CommonConst.INTERVAL, CommonConst.INTERVAL, 
                Common.ScreenWidth - 10 * CommonConst.INTERVAL, Common.ScreenHeight - 2 * CommonConst.INTERVAL);
            resultView.SetBackgroundColor(Color.Argb(178, 0, 0, 0));
            resultView.SetBorderInfo(0, Color.Blue, CommonConst.INTERVAL);
            View.AddSubview(resultView);

            MyLabel showTitle = new MyLabel(Controller);
            showTitle.SetFrame(0, 0, resultView.LayoutParameters.Width, 3 * CommonConst.INTERVAL);
            showTitle.SetTextAlignment(GravityFlags.Center);
            showTitle.SetTextFontSize((CommonConst.INTERVAL * 3 / 2));
            // The user's total is fixed here, before the animation starts removing tiles from
            // myList.
            int countAll = myList.Count;
            showTitle.SetText(string.Format(LANG.getString("LANG_HWKDETAIL_LBL_COUNTCARD"), 0));
            showTitle.SetTextColor(Color.White);
            resultView.AddSubview(showTitle);

            var widthOfKaruta = (resultView.LayoutParameters.Width - 6 * CommonConst.INTERVAL) / 4;
            var heightOfKaruta = widthOfKaruta * 3 / 4;
            timer = new Timer();
            timer.Interval = 300;
            timer.Elapsed += (sender, args) =>
            {
                Controller.RunOnUiThread(() =>
                    {
                        if (myList.Count > 0)
                        {
                            HwkTypeBEntity entity = (HwkTypeBEntity)myList[myList.Count - 1].objData;
                            MyButton karutaBtn = new MyButton(Controller);
                            if (!string.IsNullOrEmpty(entity.title) && entity.title.Length > 4
                                && "http".Equals(entity.title.Substring(0, 4).ToLower()))
                            {
                                BaseService.ShowUriPictureAsync(entity.title, karutaBtn, CommonConst.LOAD_TYPE_UIBTN, true);
                            }
                            else
                            {
                                karutaBtn.SetTitle(entity.title);
                                karutaBtn.SetTitleColor(Color.Blue);
                                karutaBtn.SetBackgroundColor(Color.White);
                            }
                            karutaBtn.SetTitleFont(CommonConst.INTERVAL * 13 / 20, true);
                            // The slot index is k = countAll − myList.Count, taken before the
                            // removal below. It runs from 0 upward while tiles are taken from the
                            // end of myList. Column k % 4 and row k / 4 set the position, so with
                            // 6 cards the fifth tile (k = 4) starts the second row.
                            karutaBtn.SetFrame(resultView.LayoutParameters.Width - 4 *
                                (widthOfKaruta + CommonConst.INTERVAL)
                                + ((countAll - myList.Count) % 4 * (widthOfKaruta + CommonConst.INTERVAL / 3)),
                                (float)(5.5 * CommonConst.INTERVAL + ((countAll - myList.Count) / 4) *
                                (heightOfKaruta + CommonConst.INTERVAL * 0.25)), widthOfKaruta, heightOfKaruta);
                            karutaBtn.SetBorderInfo(CommonConst.INTERVAL / 20, Color.Gray, CommonConst.INTERVAL * 5 / 20);
                            // Tapping a tile in the result grid replaces its face with the card's
                            // answer text.
                            karutaBtn.Click += (object a, EventArgs e) =>
                            {
                                karutaBtn.SetBackgroundImage(0);
                                karutaBtn.SetBackgroundColor(Color.White);
                                karutaBtn.SetTitle(entity.answer);
                                karutaBtn.SetBorderInfo(CommonConst.INTERVAL / 20, Color.Gray, CommonConst.INTERVAL * 5 / 20);
                            };
                            resultView.AddSubview(karutaBtn);

                            myList[myList.Count - 1].SetHidden(true);
                            RightView.RemoveView(myList[myList.Count - 1]);
                            // Tiles with text titles carry a separate container in RightView, and
                            // it has to be emptied and removed along with the tile.
                            if (myList[myList.Count - 1].ForAddViews != null)
                            {
                                myList[myList.Count - 1].ForAddViews.RemoveAllViews();
                                RightView.RemoveView(myList[myList.Count - 1].ForAddViews);
                            }
                            myList.RemoveAt(myList.Count - 1);

                            showTitle.SetText(string.Format(LANG.getString("LANG_HWKDETAIL_LBL_COUNTCARD"),
                                    (countAll - myList.Count)));
                        }
                        else
                        {
                            timer.Stop();
                            timer = null;
                            showTitle.SetText(string.Format(LANG.getString("LANG_HWKDETAIL_LBL_COUNTCARD"), countAll));

                            Task.Run(() =>
                            {
                                System.Threading.Thread.Sleep(500);
                                Controller.RunOnUiThread(() =>
                                {
                                    // The ratings follow the total: 0–2 bad, 3–5 normal, 6–8 good,
                                    // and 9 or more perfect. For example, 7 cards taken shows the
                                    // good rating in yellow.
                                    if (countAll < 3)
                                    {
                                        showTitle.SetText(LANG.getString("LANG_HWKDETAIL_RESULT_BAD"));
                                        showTitle.SetTextColor(Color.Gray);
                                    }
                                    else if (countAll < 6)
                                    {
                                        showTitle.SetText(LANG.getString("LANG_HWKDETAIL_RESULT_NORMAL"));
                                        showTitle.SetTextColor(Color.Blue);
                                    }
                                    else if (countAll < 9)
                                    {
                                        showTitle.SetText(LANG.getString("LANG_HWKDETAIL_RESULT_GOOD"));
                                        showTitle.SetTextColor(Color.Yellow);
                                    }
                                    else
                                    {
                                        showTitle.SetText(LANG.getString("LANG_HWKDETAIL_RESULT_PERFECT"));
                                        showTitle.SetTextColor(Color.Red);
                                    }
                                });
                            });
                        }
                    });
            };
            timer.Start();

            MyButton returnBtn = new MyButton(Controller);
            returnBtn.SetFrame(resultView.LayoutParameters.Width / 2, CommonConst.INTERVAL * 3,
                CommonConst.INTERVAL * 8, CommonConst.INTERVAL * 2);
            returnBtn.ClearBackgroundColor();
            returnBtn.SetBackgroundImage(Resource.Drawable.btn_new_game);
            returnBtn.SetTitle(LANG.getString("LANG_HWKDETAIL_RESULT_CONTINUE"));
            returnBtn.SetTitleColor(Color.Cyan);
            // Stops the result animation if it is still running, closes the overlay, and deals a
            // new round from the remaining cards with a fresh three-second countdown.
            returnBtn.Click += (a, e) =>
                {
                    if (timer != null)
                    {
                        timer.Stop();
                        timer = null;
                    }
                    Controller.SubViewClose(resultView);

                    CountToStart = 3;
                    showHwkInfoToScreen();
                };
            resultView.AddSubview(returnBtn);
        }

        /// <summary>
        /// Handles a take by the user (isMeClick true) or by the opponent timer (false). A tap on
        /// the wrong card shows a marker for one second. When the right card is taken, the opponent
        /// timer is stopped. After 500 ms the card moves to the taker's tile grid in RightView and
        /// is removed from karutaList. The next card is then read, or the result screen appears.
        /// </summary>
        private void clickToKarutaCard(bool isMeClick, MyButton currentBtn)
        {
            // The non-short-circuit & evaluates both sides. Only user taps are blocked while busy;
            // a timer-driven take goes ahead regardless.
            if (!IsReadyForStart & isMeClick)
            {
                return;
            }

            if (karutaList.Count == 0)
            {
                return;
            }

            IsReadyForStart = false;
            MyImageView handShow = new MyImageView(Controller);
            // The hand marker is drawn one INTERVAL inside the tapped card's top-left corner and
            // is removed when the delay ends.
            handShow.SetFrame(currentBtn.Left + CommonConst.INTERVAL, currentBtn.Top + CommonConst.INTERVAL,
                CommonConst.INTERVAL * 4, CommonConst.INTERVAL * 4);
            // A card counts as correct when its entity equals the current target, which is the
            // last element of karutaList.
            if (currentBtn.objData.Equals(karutaList[karutaList.Count - 1].objData))
            {
                if (timerOfPlay != null)
                {
                    timerOfPlay.Stop();
                }
                if (isMeClick)
                {
                    handShow.SetImageFromFile(Resource.Drawable.my_hex);
                }
                else
                {
                    YourHand.SetHidden(true);
                    if (animation != null)
                    {
                        YourHand.ClearAnimation();
                    }
                    handShow.SetImageFromFile(Resource.Drawable.your_hand_hex);
                }
                if (SetupInfo.isAutoSound)
                {
                    CommonFunction.PlayDefaultClickSound(currentBtn);
                }
                Task.Run(() =>
                {
                    System.Threading.Thread.Sleep(500);
                    Controller.RunOnUiThread(() =>
                    {
                        // Close clears the pool when the screen is left, so a pending delayed take
                        // stops here instead of touching a torn-down round.
                        if (listHwkInfoCopy == null || listHwkInfoCopy.Count == 0)
                        {
                            return;
                        }

                        View.RemoveView(handShow);
                        if (YourHand.Visibility == Android.Views.ViewStates.Gone)
                        {
                            YourHand.SetHidden(false);
                            if (animation != null)
                            {
                                YourHand.StartAnimation(animation);
                            }
                        }

                        IsReadyForStart = true;
                        if (karutaList.Count < 1)
                        {
                            showGameOverScreen();
                            return;
                        }

                        // The target is checked again after the delay. If the round moved on in
                        // the meantime, the card is neither moved nor counted a second time.
                        if (currentBtn.objData.Equals(karutaList[karutaList.Count - 1].objData))
                        {
                            HwkTypeBEntity objData = (HwkTypeBEntity)currentBtn.objData;
                            View.RemoveView(currentBtn);

                            MyButton newBtn = null;
                            if (!string.IsNullOrEmpty(objData.title) && objData.title.Length > 4
                                && "http".Equals(objData.title.Substring(0, 4).ToLower()))
                            {
                                newBtn = new MyButton(Controller);
                                BaseService.ShowUriPictureAsync(objData.title, newBtn, CommonConst.LOAD_TYPE_UIBTN, true);
                            }
                            else
                            {
                                // Text cards become small tiles that hold a label one INTERVAL
                                // wide and 0.75·INTERVAL high. This overload also receives
                                // RightView, which is where the tile's ForAddViews container is
                                // later looked for.
                                newBtn = new MyButton(Controller, RightView);
                                MyLabel lbl = new MyLabel(Controller);
                                lbl.SetText(objData.title);
                                lbl.SetTextColor(Color.Blue);
                                lbl.SetTextAlignment(GravityFlags.Center);
                                lbl.SetMultiLines();
                                lbl.LayoutParameters.Width = (int)CommonConst.INTERVAL;
                                lbl.LayoutParameters.Height = (int)(CommonConst.INTERVAL * 0.75);
                                lbl.SetTextFontSize(CommonConst.INTERVAL / 4);
                                newBtn.AddSubview(lbl);
                            }
                            // Tiles fill four per row, one INTERVAL apart, in rows 0.8·INTERVAL
                            // apart. The user's grid starts at 13·INTERVAL and the opponent's at
                            // 7·INTERVAL. For example, the user's sixth tile (i = 5) lands in
                            // column 1, row 1, at x = 1.5·INTERVAL and y = 13.8·INTERVAL.
                            if (isMeClick)
                            {
                                int i = myList.Count;
                                newBtn.SetFrame((float)(0.5 * CommonConst.INTERVAL) + i % 4 * CommonConst.INTERVAL,
                                    (float)(CommonConst.INTERVAL * 13 + (i / 4) * (CommonConst.INTERVAL * 0.8)),
                                    CommonConst.INTERVAL * 1, (float)(CommonConst.INTERVAL * 0.75));
                                myList.Add(newBtn);
                            }
                            else
                            {
                                int i = youList.Count;
                                newBtn.SetFrame((float)(0.5 * CommonConst.INTERVAL) + i % 4 * CommonConst.INTERVAL,
                                    (float)(CommonConst.INTERVAL * 7 + (i / 4) * (CommonConst.INTERVAL * 0.8)),
                                    CommonConst.INTERVAL * 1, (float)(CommonConst.INTERVAL * 0.75));
                                youList.Add(newBtn);
                            }

                            newBtn.objData = currentBtn.objData;
                            newBtn.SetBackgroundColor(Color.White);
                            newBtn.SetBorderInfo(CommonConst.INTERVAL / 20, Color.Gray, CommonConst.INTERVAL * 2 / 20);
                            RightView.AddSubview(newBtn);

                            // Removing the taken card makes the next element the new target, and
                            // the remaining count decides whether the round continues.
                            karutaList.RemoveAt(karutaList.Count - 1);

                            if (karutaList.Count > 0)
                            {
                                readForKarutaCard();
                            }
                            else
                            {
                                showGameOverScreen();
                            }
                        }
                    });
                });
            }
            else
            {
                // A wrong tap only shows the marker. IsReadyForStart stays false for one second,
                // so the user cannot tap again at once. The opponent timer keeps running.
                handShow.SetImageFromFile(Resource.Drawable.before_hex);
                Task.Run(() =>
                {
                    System.Threading.Thread.Sleep(1000);
                    Controller.RunOnUiThread(() =>
                    {
                        View.RemoveView(handShow);
                        IsReadyForStart = true;
                    });
                });
            }

            View.AddSubview(handShow);
        }

        private void karutaBtn_Click(object sender, EventArgs e)
        {
            clickToKarutaCard(true, (MyButton)sender);
        }

        /// <summary>
        /// Opens the settings overlay and pauses play by discarding the opponent timer. The local
        /// sectionBang and facilityValue copies take the user's choices and are saved only on
        /// submit. Closing with the close button keeps the old settings and restarts the opponent
        /// timer if a round was running.
        /// </summary>
        private void settingBtn_Click(object sender, EventArgs e)
        {
            SettingBtn.Enabled = false;

            int sectionBang = SetupInfo.sectionBang;
            int facilityValue = SetupInfo.facilityValue;

            MyView settingView = new MyView(Controller);
            settingView.SetFrame(5 * CommonConst.INTERVAL, CommonConst.INTERVAL,
                Common.ScreenWidth - 10 * CommonConst.INTERVAL, Common.ScreenHeight - 2 * CommonConst.INTERVAL);
            settingView.SetBackgroundColor(Color.White);
            settingView.SetBorderInfo(0, Color.Blue, CommonConst.INTERVAL);
            View.AddSubview(settingView);

            bool isPlaying = false;
            if (timerOfPlay != null)
            {
                timerOfPlay.Stop();
                timerOfPlay = null;
                isPlaying = true;
            }

            MyButton closeBtn = new MyButton(Controller);
            closeBtn.SetBackgroundImage(Resource.Drawable.close_btn);
            closeBtn.SetFrame(settingView.LayoutParameters.Width - 2 * CommonConst.INTERVAL, CommonConst.INTERVAL,
                CommonConst.INTERVAL, CommonConst.INTERVAL);
            closeBtn.Click += (a, args) =>
            {
                Controller.SubViewClose(settingView);
                // A new timer is built with the saved interval, because the paused one was set to
                // null rather than just stopped.
                if (isPlaying)
                {                    
                    timerOfPlay = new Timer();
                    timerOfPlay.Interval = SetupInfo.facilityValue;
                    timerOfPlay.Elapsed += new System.Timers.ElapsedEventHandler(timer_StartPlay);
                    timerOfPlay.Start();
                }
                SettingBtn.Enabled = true;
            };
            settingView.AddSubview(closeBtn);

            // The section list comes from a background call. Its buttons are added on the UI
            // thread whenever the call returns, so the level buttons below are usually shown
            // first.
            Task.Run(() =>
            {
                HwkTypeInfoEntity entity = JsonConvert.DeserializeObject<HwkTypeInfoEntity>(Controller.ObjectData != null
                    ? Controller.ObjectData.ToString() : null);

                List<SectionDetailEntity> sectionList = WebHwkService.getListHomeworkTypeBSection(Controller,
                        entity.bookCd, entity.homeworkKbn);

                Controller.RunOnUiThread(() =>
                {
                    MyLabel Lbl = new MyLabel(Controller);
                    Lbl.SetText(LANG.getString("LANG_HWKDETAIL_LBL_SECTION"));
                    Lbl.SetFrame((settingView.LayoutParameters.Width / 2) + (float)(0.5 * CommonConst.INTERVAL), 2 * CommonConst.INTERVAL,
                        (settingView.LayoutParameters.Width / 2) - CommonConst.INTERVAL, 2 * CommonConst.INTERVAL);
                    Lbl.SetTextFontSize(CommonConst.INTERVAL * 17 / 20);
                    Lbl.SetTextAlignment(GravityFlags.Center);
                    settingView.AddSubview(Lbl);

                    int cnt = sectionList == null ? 1 : ((sectionList.Count + 1) % 2 == 0) ? (sectionList.Count + 1) / 2 : (sectionList.Count + 1) / 2 + 1;
                    float w = (float)((settingView.LayoutParameters.Width / 2 - CommonConst.INTERVAL) / 2 - 0.5 * CommonConst.INTERVAL);
                    float h = (float)(w * 0.6);
                    MyScrollView scrollView = new MyScrollView(Controller, settingView);
                    scrollView.SetFrame(settingView.LayoutParameters.Width / 2, 4 * CommonConst.INTERVAL,
                        settingView.LayoutParameters.Width / 2, settingView.LayoutParameters.Height - 7 * CommonConst.INTERVAL);
                    settingView.AddSubview(scrollView);

                    List<MyButton> buttonList = new List<MyButton>();

                    int countTemp = 1;
                    if (sectionList != null)
                    {
                        countTemp = sectionList.Count + 1;
                    }
                    // Button 0 is the "all" entry, and buttons 1 to N map to sectionList[0 ..
                    // N−1]. They fill two columns: for example, i = 3 sits in column 1, row 1, at
                    // y = h + 0.5·INTERVAL.
                    for (int i = 0; i < countTemp; i++)
                    {
                        MyButton sectionBtn = new MyButton(Controller, scrollView);
                        sectionBtn.SetFrame(CommonConst.INTERVAL + (i % 2) * w, (float)((i / 2) * (h + CommonConst.INTERVAL * 0.5)), w, h);
                        if (i == 0)
                        {
                            sectionBtn.SetTitle(LANG.getString("LANG_DETAIL_VIEW_TTL_ALL"));
                            if (sectionBang == 0)
                            {
                                sectionBtn.SetBackgroundColor(Color.Red);
                            }
                            else
                            {
                                sectionBtn.SetBackgroundColor(Color.Gray);
                            }
                            SectionDetailEntity s1 = new SectionDetailEntity();
                            s1.sectionBang = CommonConst.VIEW_SECTION_ALL;
                            sectionBtn.objData = s1;
                        }
                        else
                        {
                            sectionBtn.objData = sectionList[i - 1];
                            sectionBtn.SetTitle(sectionList[i - 1].snTitle);
                            sectionBtn.SetTitleFont(CommonConst.INTERVAL * 12 / 20, false);
                            if (sectionBang == Convert.ToInt32(sectionList[i - 1].sectionBang))
                            {
                                sectionBtn.SetBackgroundColor(Color.Red);
                            }
                            else
                            {
                                sectionBtn.SetBackgroundColor(Color.Gray);
                            }
                        }
                        sectionBtn.Click += ((sender1, e1) =>
                        {
                            MyButton currentBtn = (MyButton)sender1;
                            SectionDetailEntity current = (SectionDetailEntity)currentBtn.objData;
                            // Choosing "all" stores 0, the value that initForWebService and the
                            // highlighting above treat as every section. Other sections store
                            // their numeric sectionBang.
                            if (CommonConst.VIEW_SECTION_ALL.Equals(current.sectionBang))
                            {
                                sectionBang = 0;
                            }
                            else
                            {
                                sectionBang = Convert.ToInt32(current.sectionBang);
                            }

                            // Grays every section button and then reds the tapped one, so exactly
                            // one stays highlighted.
                            for (int j = 0; j < buttonList.Count; j++)
                            {
                                buttonList[j].SetBackgroundColor(Color.Gray);
                                if (buttonList[j].Equals(currentBtn))
                                {
                                    buttonList[j].SetBackgroundColor(Color.Red);
                                }
                            }
                        });
                        sectionBtn.SetBorderInfo(CommonConst.INTERVAL / 20, Color.White, CommonConst.INTERVAL * 3 / 20);
                        scrollView.AddSubview(sectionBtn);

                        buttonList.Add(sectionBtn);
                    }
                });
            });

            //Level
            MyLabel LvlBang = new MyLabel(Controller);
            LvlBang.SetText(LANG.getString("LANG_HWKDETAIL_LBL_LVL"));
            LvlBang.SetFrame((float)(0.5 * CommonConst.INTERVAL), 2 * CommonConst.INTERVAL,
                settingView.LayoutParameters.Width / 2 - CommonConst.INTERVAL, 2 * CommonConst.INTERVAL);
            LvlBang.SetTextFontSize(CommonConst.INTERVAL * 17 / 20);
            LvlBang.SetTextAlignment(GravityFlags.Center);
            settingView.AddSubview(LvlBang);

            MyButton easyBtn = new MyButton(Controller);
            MyButton normalBtn = new MyButton(Controller);
            MyButton diffBtn = new MyButton(Controller);
            easyBtn.SetFrame((settingView.LayoutParameters.Width / 2 - 6 * CommonConst.INTERVAL) / 2,
                5 * CommonConst.INTERVAL, 6 * CommonConst.INTERVAL, 2 * CommonConst.INTERVAL);
            // Exactly one of the three level buttons shows the selected icon. Each tap updates
            // only the local facilityValue until submit.
            if (facilityValue == CommonConst.FACILITY_VALUE_EASY)
            {
                easyBtn.SetBackgroundImage(Resource.Drawable.icon_selected);
            }
            else
            {
                easyBtn.SetBackgroundImage(Resource.Drawable.icon_select);
            }
            easyBtn.Click += (a, args) =>
            {
                facilityValue = CommonConst.FACILITY_VALUE_EASY;
                easyBtn.SetBackgroundImage(Resource.Drawable.icon_selected);
                normalBtn.SetBackgroundImage(Resource.Drawable.icon_select);
                diffBtn.SetBackgroundImage(Resource.Drawable.icon_select);
            };
            easyBtn.SetTitle(LANG.getString("LANG_HWKDETAIL_BTN_LVL_EASY"));
            easyBtn.SetTitleColor(Color.White);
            settingView.AddSubview(easyBtn);

            normalBtn.SetFrame((settingView.LayoutParameters.Width / 2 - 6 * CommonConst.INTERVAL) / 2,
                8 * CommonConst.INTERVAL, 6 * CommonConst.INTERVAL, 2 * CommonConst.INTERVAL);
            if (facilityValue == CommonConst.FACILITY_VALUE_NORMAL)
            {
                normalBtn.SetBackgroundImage(Resource.Drawable.icon_selected);
            }
            else
            {
                normalBtn.SetBackgroundImage(Resource.Drawable.icon_select);
            }
            normalBtn.Click += (a, args) =>
            {
                facilityValue = CommonConst.FACILITY_VALUE_NORMAL;
                easyBtn.SetBackgroundImage(Resource.Drawable.icon_select);
                normalBtn.SetBackgroundImage(Resource.Drawable.icon_selected);
                diffBtn.SetBackgroundImage(Resource.Drawable.icon_select);
            };
            normalBtn.SetTitle(LANG.getString("LANG_HWKDETAIL_BTN_LVL_NORMAL"));
            normalBtn.SetTitleColor(Color.White);
            settingView.AddSubview(normalBtn);

            diffBtn.SetFrame((settingView.LayoutParameters.Width / 2 - 6 * CommonConst.INTERVAL) / 2,
                11 * CommonConst.INTERVAL, 6 * CommonConst.INTERVAL, 2 * CommonConst.INTERVAL);
            if (facilityValue == CommonConst.FACILITY_VALUE_DIFF)
            {
                diffBtn.SetBackgroundImage(Resource.Drawable.icon_selected);
            }
            else
            {
                diffBtn.SetBackgroundImage(Resource.Drawable.icon_select);
            }
            diffBtn.Click += (a, args) =>
            {
                facilityValue = CommonConst.FACILITY_VALUE_DIFF;
                easyBtn.SetBackgroundImage(Resource.Drawable.icon_select);
                normalBtn.SetBackgroundImage(Resource.Drawable.icon_select);
                diffBtn.SetBackgroundImage(Resource.Drawable.icon_selected);
            };
            diffBtn.SetTitle(LANG.getString("LANG_HWKDETAIL_BTN_LVL_DIFF"));
            diffBtn.SetTitleColor(Color.White);
            settingView.AddSubview(diffBtn);

            MyButton subBtn = new MyButton(Controller);
            subBtn.SetFrame((settingView.LayoutParameters.Width / 2) - 3 * CommonConst.INTERVAL,
                settingView.LayoutParameters.Height - CommonConst.INTERVAL * 3,
                CommonConst.INTERVAL * 6, CommonConst.INTERVAL * 2);
            subBtn.ClearBackgroundColor();
            subBtn.SetBackgroundImage(Resource.Drawable.btn_subject);
            subBtn.SetTitle(LANG.getString("LANG_BTN_SUBMIT"));
            // Saves the chosen section and level, closes the overlay, and stops the current round
            // through Close. It then clears every view and rebuilds the panels and the card fetch,
            // so the new section and opponent interval apply from a fresh start.
            subBtn.Click += (a, args) =>
            {
                SetupInfo.sectionBang = sectionBang;
                SetupInfo.facilityValue = facilityValue;
                FileSystemForHomework.WriteJsonForSetupInfo(CommonFileNameConst.JSON_PATH_HOMEWORK, SetupInfo);
                Controller.SubViewClose(settingView);
                Close();
                View.RemoveAllViews();
                uiConfig();
                initForWebService();
           };
            settingView.AddSubview(subBtn);
        }

        #endregion
    }
}
