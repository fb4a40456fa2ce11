/*
 * Builds a map screen that centres on the device's latest recorded location and overlays a
 * scrollable column of linked users, a bell button with a red count badge, and modal panels for
 * incoming requests, a user's link status and adding a new user. The constructor calls uiConfig,
 * which creates the map, builds the user column and starts a background loop that polls
 * WebUserService every second and hands its results to the UI thread through
 * Controller.RunOnUiThread. ListUserInfo and ListNewAddUserInfo are the shared state: the loop
 * replaces them, and the notification panel, user buttons and add dialog read them. Every action
 * that writes a link record through SetNewGpsUser or DelNewGpsUser closes its panel and calls
 * addUserList to rebuild the column. MapClose must be called to end the polling loop.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using CommonTool;
using FileSystem;
using View = Android.Views.View;

namespace LorlaLix
{
    public class ShowMapForMapLocation : BaseShowMap
    {
		// MAP関連
		MyMKMapView mapView { get; set; }

		//  UserArea関連
		private MyScrollView UserScrollView { get; set; }
		/// <summary>
		/// The open notification panel, or null when it is closed; toNotification_Click toggles on
		/// this value, and every handler that closes the panel resets it to null so the next bell
		/// tap opens rather than closes.
		/// </summary>
		private MyView NotificationView { get; set; }
		/// <summary>
		/// Latest link records for the logged-in user, replaced both by the polling loop and by
		/// addUserList; it stays null until the first fetch returns, which the readers check before
		/// use.
		/// </summary>
		private List<GPSUserEntity> ListUserInfo { get; set; }
		/// <summary>
		/// Pending records listed in the notification panel; their count drives the red badge.
		/// </summary>
		private List<GPSUserEntity> ListNewAddUserInfo { get; set; }
		/// <summary>
		/// Loop condition of the polling task; MapClose clears it and the loop stops at its next
		/// check.
		/// </summary>
		private bool BackgroundThreadOn = true;
		/// <summary>
		/// Red badge over the bell showing how many pending records the last poll returned.
		/// </summary>
		private MyLabel LblCountNotification { get; set; }
        /// <summary>
        /// uiConfig runs first, so the map, user column and polling loop exist before the corner
        /// buttons and badge are built and added.
        /// </summary>
        public ShowMapForMapLocation(RelativeLayout view, BaseController controller) :base(view, controller, string.Empty)
        {
			uiConfig();
			MyButton toLocation = new MyButton(Controller);
			// With a 400-wide view and INTERVAL 20 this button sits at x 320, y 10 and is 24
			// square; the bell below sits two intervals further left, at x 280.
			toLocation.SetFrame(View.LayoutParameters.Width-4 * CommonConst.INTERVAL, (float)(0.5 * CommonConst.INTERVAL), (float)(1.2 * CommonConst.INTERVAL), (float)(1.2 * CommonConst.INTERVAL));
			toLocation.CreateCircle(CommonConst.INTERVAL, CommonConst.INTERVAL);
			toLocation.ClearBackgroundColor();
			toLocation.SetBackgroundImage(Resource.Drawable.tolocimg);
			// Tapping recentres the map on the device's own position.
			toLocation.Click += toLocation_Click;
			View.AddSubview(toLocation);

			MyButton toNotification = new MyButton(Controller);
			toNotification.SetFrame(View.LayoutParameters.Width - 6 * CommonConst.INTERVAL, (float)(0.5 * CommonConst.INTERVAL), (float)(1.2 * CommonConst.INTERVAL), (float)(1.2 * CommonConst.INTERVAL));
			toNotification.ClearBackgroundColor();
			toNotification.SetBackgroundImage(Resource.Drawable.bell159);
			// Tapping opens the notification panel, or closes it if already open.
			toNotification.Click += toNotification_Click;
			View.AddSubview(toNotification);

			LblCountNotification = new MyLabel(Controller);
			LblCountNotification.SetFrame((float)(toNotification.LayoutParameters.Width - 0.5 * CommonConst.INTERVAL),
										  (float)(0.5 * CommonConst.INTERVAL),
										  (float)(0.7 * CommonConst.INTERVAL),
										  (float)(0.7 * CommonConst.INTERVAL)
										 );
			LblCountNotification.SetBackgroundColor(Color.Red);
			LblCountNotification.SetBorderInfo(0, Color.Red, CommonConst.INTERVAL * 5 / 20);
			LblCountNotification.SetTextColor(Color.White);
			LblCountNotification.SetTextAlignment(GravityFlags.Center);
			LblCountNotification.SetTextFontSize(CommonConst.INTERVAL * 10 / 20);
			// The badge stays hidden until the polling loop sees at least one pending record.
			LblCountNotification.SetHidden(true);

			View.AddSubview(LblCountNotification);
		}

        /// <summary>
        /// Configs the UI.
        /// </summary>
		public void uiConfig()
		{
			// The location manager lives in Common and is shared across screens, so it is created
			// and started only when none exists yet; toLocation_Click repeats the same guard.
			if (Common.LocManager == null)
			{
				Common.LocManager = new LocationManager(Controller);
				Common.LocManager.StartLocationUpdates();
			}

            mapView = new MyMKMapView(Controller);
			mapView.SetFrame(0, 0, View.LayoutParameters.Width, View.LayoutParameters.Height);

            // addNewAddArea must run before addUserList and the polling loop, because both read
            // UserScrollView, which addNewAddArea creates.
            addNewAddArea();
            addUserList();
			// Polling starts only when a user is logged in; otherwise the lists stay null and the
			// badge stays hidden.
			searchAnyRequest();
			GotoLocation();
		}

		private void GotoLocation()
		{
			// Centres the map on the last entry of Common.ListLocation; when that list is null a
			// fixed fallback coordinate is used instead. A non-null list must hold at least one
			// entry, because index Count - 1 is read without a check.
			LocationEntity entity = new LocationEntity();
			if (Common.ListLocation != null)
			{
				entity = Common.ListLocation[Common.ListLocation.Count - 1];
			}
			else
			{
				entity.latitude = 35.1743;
				entity.longitude = 136.909369;
			}
			mapView.SetLocationCoordinate2D(entity);
		}

		/// <summary>
		/// Handles the Click event of the toLocation control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void toLocation_Click(object sender, EventArgs e)
		{
			// The shared manager is created again if it is null by the time of this tap.
			if (Common.LocManager == null)
			{
				Common.LocManager = new LocationManager(Controller);
				Common.LocManager.StartLocationUpdates();
			}
			// Clears pins, such as a partner's marker placed by GotoLocationForOne, before
			// recentring on the device's own position.
			mapView.RemoveAllAnnotations();
			GotoLocation();
		}

		/// <summary>
		/// Searchs the any request.
		/// </summary>
		private void searchAnyRequest()
		{
			if (Common.IsLogin)
			{
				// The service calls run on a thread-pool task so the UI thread is not blocked;
				// only the code passed to RunOnUiThread assigns the shared lists and touches
				// views.
				System.Threading.Tasks.Task.Run(() =>
                {
                    while (BackgroundThreadOn)
                    {
                        // Both lists are fetched again on every pass for the logged-in user's id.
                        List<GPSUserEntity> listNewAddUserInfo = WebUserService.getNewGPSUserList(Controller, Common.UserInfoApp.userId);
						List<GPSUserEntity> listUserInfo = WebUserService.getGPSUserList(Controller, Common.UserInfoApp.userId);
                        Controller.RunOnUiThread(() =>
                        {
							ListNewAddUserInfo = listNewAddUserInfo;
							// Null counts as zero on both sides. Only a change in count calls
							// addUserList, which fetches the list again itself; for example 3
							// records before and 4 after rebuilds the column, while a pass whose
							// entries change but keep the same count leaves the buttons as they
							// are.
							int oldListCount = ListUserInfo == null ? 0 : ListUserInfo.Count;
							ListUserInfo = listUserInfo;
							int newListCount = ListUserInfo == null ? 0 : ListUserInfo.Count;
							if (oldListCount != newListCount )
							{
								addUserList();
							}

							// The badge shows the pending count when it is above zero and is
							// hidden for a null or empty list.
							if (ListNewAddUserInfo != null && ListNewAddUserInfo.Count > 0)
							{
								LblCountNotification.Text = ListNewAddUserInfo.Count.ToString();
								LblCountNotification.SetHidden(false);
							}
							else
							{
								LblCountNotification.SetHidden(true);
							}
                        });
                        // One second between passes; RunOnUiThread from a background thread only
                        // queues the update, so the next fetch can begin before the queued UI work
                        // has run.
                        System.Threading.Thread.Sleep(1000);
                    }
                }
				);
			}
		}

		/// <summary>
		/// Handles the Click event of the toNotification control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void toNotification_Click(object sender, EventArgs e)
		{
			// A second bell tap closes the open panel and clears the field.
			if (NotificationView != null)
			{
				Controller.SubViewClose(NotificationView);
				NotificationView = null;
			}
			else
			{

				// With a 400 by 600 view and INTERVAL 20 the panel sits at x 66, y 40 and is 300
				// wide and 400 high, leaving room for the bell row above it.
				NotificationView = new MyView(Controller);
				NotificationView.SetFrame(View.LayoutParameters.Width / 6,
										  2 * CommonConst.INTERVAL,
										  (View.LayoutParameters.Width  * 3 ) / 4,
										  (View.LayoutParameters.Height  * 2 ) / 3
										 );
				NotificationView.SetBorderInfo(CommonConst.INTERVAL / 20, Color.Rgb(238, 238, 238), CommonConst.INTERVAL * 15 / 20);

				View.AddSubview(NotificationView);

				MyLabel TitleNotification = new MyLabel(Controller);
				TitleNotification.SetFrame(0,
										   0,
										   NotificationView.LayoutParameters.Width,
										   2 * CommonConst.INTERVAL
										  );
				TitleNotification.SetBackgroundColor(Color.Rgb(238, 238, 238));
				TitleNotification.SetTextFontSizeBold(CommonConst.INTERVAL * 16 / 20);
				TitleNotification.SetBorderInfo(CommonConst.INTERVAL / 20, Color.Gray, 0);
				TitleNotification.Text = LANG.getString("LANG_MAP_INF_TITLENOTIFICATION");
				TitleNotification.SetTextAlignment(GravityFlags.Center);
				NotificationView.AddSubview(TitleNotification);

				MyButton btnClose = new MyButton(Controller);
				btnClose.SetBackgroundImage(Resource.Drawable.close_button);
				btnClose.SetFrame((float)(NotificationView.LayoutParameters.Width - 1.5 * CommonConst.INTERVAL),
								  CommonConst.INTERVAL / 2,
								  CommonConst.INTERVAL,
								  CommonConst.INTERVAL
								 );
				// Closing through this button also clears the field, keeping the bell's toggle in
				// step with what is shown.
				btnClose.Click += ((sender1, e1) =>
				{
					Controller.SubViewClose(NotificationView);
					NotificationView = null;
				}
								  );
				NotificationView.AddSubview(btnClose);

				// The scroll area starts under the two-interval title and leaves half an interval
				// free at the bottom.
				MyScrollView NotificationScrollView = new MyScrollView(Controller, NotificationView);
				NotificationScrollView.SetFrame(0,
											2 * CommonConst.INTERVAL,
											NotificationView.LayoutParameters.Width,
											NotificationView.LayoutParameters.Height - (float)(2.5 * CommonConst.INTERVAL)
											);
				NotificationScrollView.ClearBackgroundColor();
				NotificationView.AddSubview(NotificationScrollView);

				// Rows are placed by index from the list as it stands when the panel opens; the
				// polling loop never touches this panel, so it does not refresh while open.
				if (ListNewAddUserInfo != null && ListNewAddUserInfo.Count > 0)
				{
					for (int i = 0; i < ListNewAddUserInfo.Count; i++)
					{
						addItemToNotification(ListNewAddUserInfo[i], i, NotificationScrollView);
					}
				}
				else
				{
					// Shown in place of rows when there are no pending records.
					MyLabel lblNoData = new MyLabel(Controller);
					lblNoData.SetFrame(CommonConst.INTERVAL / 2,
									   2 * CommonConst.INTERVAL,
									   NotificationScrollView.LayoutParameters.Width - CommonConst.INTERVAL,
									   4 * CommonConst.INTERVAL
									  );
					lblNoData.SetTextFontSize(CommonConst.INTERVAL * 15 / 20);
					lblNoData.SetMultiLines();
					lblNoData.Text = LANG.getString("LANG_MAP_INF_NONOTIFICATION");
					NotificationScrollView.AddSubview(lblNoData);
				}
			}
		}

		/// <summary>
		/// Adds the item to notification.
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <param name="count">The count.</param>
		/// <param name="scrollView">The scroll view.</param>
		private void addItemToNotification(GPSUserEntity entity, int count,  MyScrollView scrollView)
		{
			// Each row is five intervals tall; with INTERVAL 20 the row for index 2 starts at y
			// 200 and is 99 high, the missing pixel leaving a thin gap between rows.
			float itemHeight = 4 * CommonConst.INTERVAL + CommonConst.INTERVAL;
			MyView itemView = new MyView(Controller);
			itemView.SetFrame(0, count * itemHeight, scrollView.LayoutParameters.Width, itemHeight - 1);
			itemView.SetBorderInfo(CommonConst.INTERVAL / 20, Color.Gray, 0);
			scrollView.AddSubview(itemView);

			MyImageView userImage = new MyImageView(Controller);
			// The placeholder picture is set first so it shows until the asynchronous load of the
			// requester's picture replaces it.
			userImage.SetImageFromFile(Resource.Drawable.account_circle_grey_512_11);
			BaseService.ShowUriPictureAsync(entity.userPic, userImage, CommonConst.LOAD_TYPE_UIIMG);
			userImage.SetFrame(CommonConst.INTERVAL / 2,
							CommonConst.INTERVAL / 2, 
							itemHeight - 2 * CommonConst.INTERVAL,
							itemHeight - 2 * CommonConst.INTERVAL
						    );
			userImage.SetBorderInfo(0, Color.Gray, CommonConst.INTERVAL * 5 / 20);
			itemView.AddSubview(userImage);

			MyLabel lblMessage = new MyLabel(Controller);
			// The message starts one interval short of the row height, to the right of the
			// three-interval picture.
			lblMessage.SetFrame(itemHeight - CommonConst.INTERVAL, 
								CommonConst.INTERVAL/2,
								itemView.LayoutParameters.Width - itemHeight + CommonConst.INTERVAL / 2,
								3 * CommonConst.INTERVAL
			                   );
			lblMessage.SetTextFontSize(CommonConst.INTERVAL * 13 / 20);
			lblMessage.SetTextAlignment(GravityFlags.Left);
			lblMessage.SetMultiLines();
			itemView.AddSubview(lblMessage);

            MyButton btnFriend = new MyButton(Controller);
            btnFriend.SetFrame((float)(itemHeight + 2.1 * CommonConst.INTERVAL),
                               (float)(3.5 * CommonConst.INTERVAL),
                               3 * CommonConst.INTERVAL,
                               (float)(1.2 * CommonConst.INTERVAL)
                              );

			MyButton btnSharePos = new MyButton(Controller);
			btnSharePos.SetFrame(itemHeight - CommonConst.INTERVAL,
				                (float)(3.5 * CommonConst.INTERVAL),
				                3 * CommonConst.INTERVAL,
				                (float)(1.2 * CommonConst.INTERVAL)
			                   );

			MyButton btnRefuseAgree = new MyButton(Controller);
			btnRefuseAgree.SetFrame((float)(itemHeight + 5.2 * CommonConst.INTERVAL),
				               (float)(3.5 * CommonConst.INTERVAL),
				               3 * CommonConst.INTERVAL,
				               (float)(1.2 * CommonConst.INTERVAL)
			                  );
			btnFriend.SetTitle(LANG.getString("LANG_MAP_BTN_AGREE_FRIEND"));
			btnSharePos.SetTitle(LANG.getString("LANG_MAP_BTN_AGREE_BOTH"));
			btnRefuseAgree.SetTitle(LANG.getString("LANG_MAP_BTN_REFUSAL"));

			btnFriend.SetBackgroundColor(Color.Red);
			btnFriend.SetBorderInfo(0, Color.Red, CommonConst.INTERVAL * 5 / 20);
			btnFriend.SetTitleColor(Color.White);
			btnFriend.SetTitleFont(CommonConst.INTERVAL * 13 / 20, true);

			btnSharePos.SetBackgroundColor(Color.Red);
			btnSharePos.SetBorderInfo(0, Color.Red, CommonConst.INTERVAL * 5 / 20);
			btnSharePos.SetTitleColor(Color.White);
			btnSharePos.SetTitleFont(CommonConst.INTERVAL * 13 / 20, true);

			btnRefuseAgree.SetBackgroundColor(Color.Red);
			btnRefuseAgree.SetBorderInfo(0, Color.Red, CommonConst.INTERVAL * 5 / 20);
			btnRefuseAgree.SetTitleColor(Color.White);
			btnRefuseAgree.SetTitleFont(13, true);

			// A record whose approveKbn is "0" is an unanswered link request, and its posShareKbn
			// picks the three-button form for "0" or the two-button form otherwise. Any other
			// approveKbn goes to the last branch, which changes only the position part.
			if ("0".Equals(entity.approveKbn))
			{
				if ("0".Equals(entity.posShareKbn))
				{
					lblMessage.Text = string.Format(LANG.getString("LANG_MAP_INF_POSUSER_REQUEST"), entity.fromUserId);

					itemView.AddSubview(btnFriend);
					itemView.AddSubview(btnSharePos);
					itemView.AddSubview(btnRefuseAgree);

					// First a record in the reverse direction, with from and to swapped, is
					// written with approveKbn "1" and posShareKbn "2" and carries the requester's
					// picture and name; then the incoming record gets the same values, its picture
					// and name blanked, and is written back.
					btnSharePos.Click += ((sender, e) =>
					{
						GPSUserEntity entityForAdd = new GPSUserEntity();
						entityForAdd.fromUserId = entity.toUserId;
						entityForAdd.toUserId = entity.fromUserId;
						entityForAdd.approveKbn = "1";
						entityForAdd.posShareKbn = "2";
						entityForAdd.openKbn = "0";
						entityForAdd.userPic = entity.userPic;
						entityForAdd.nickName = entity.nickName;
						WebUserService.SetNewGpsUser(Controller, entityForAdd);
						entity.approveKbn = "1";
						entity.posShareKbn = "2";
						entity.userPic = string.Empty;
						entity.nickName = string.Empty;
						WebUserService.SetNewGpsUser(Controller, entity);
						// After both writes the panel is closed and its field reset so the bell
						// reopens it, and addUserList rebuilds the column from the server.
						Controller.SubViewClose(NotificationView);
						NotificationView = null;
						addUserList();
					});

					// The same two writes as above but with posShareKbn "1", so the link is
					// accepted without position sharing.
					btnFriend.Click += ((sender, e) =>
					{
						GPSUserEntity entityForAdd = new GPSUserEntity();
						entityForAdd.fromUserId = entity.toUserId;
						entityForAdd.toUserId = entity.fromUserId;
						entityForAdd.approveKbn = "1";
						entityForAdd.posShareKbn = "1";
						entityForAdd.openKbn = "0";
						entityForAdd.userPic = entity.userPic;
						entityForAdd.nickName = entity.nickName;
						WebUserService.SetNewGpsUser(Controller, entityForAdd);
						entity.approveKbn = "1";
						entity.posShareKbn = "1";
						entity.userPic = string.Empty;
						entity.nickName = string.Empty;
						WebUserService.SetNewGpsUser(Controller, entity);
						Controller.SubViewClose(NotificationView);
						NotificationView = null;
						addUserList();
					});

					// Refusal writes approveKbn "2" with posShareKbn "1" for both directions, then
					// closes the panel the same way.
					btnRefuseAgree.Click += ((sender, e) =>
					{
						GPSUserEntity entityForAdd = new GPSUserEntity();
						entityForAdd.fromUserId = entity.toUserId;
						entityForAdd.toUserId = entity.fromUserId;
						entityForAdd.approveKbn = "2";
						entityForAdd.posShareKbn = "1";
						entityForAdd.openKbn = "0";
						entityForAdd.userPic = entity.userPic;
						entityForAdd.nickName = entity.nickName;
						WebUserService.SetNewGpsUser(Controller, entityForAdd);
						entity.approveKbn = "2";
						entity.posShareKbn = "1";
						entity.userPic = string.Empty;
						entity.nickName = string.Empty;
						WebUserService.SetNewGpsUser(Controller, entity);
						Controller.SubViewClose(NotificationView);
						NotificationView = null;
						addUserList();

					});
				}
				else
				{
					// The two-button form is used when the request does not ask for position
					// sharing; the share button is never added to the row.
					lblMessage.Text = string.Format(LANG.getString("LANG_MAP_INF_USER_REQUEST"), entity.fromUserId);


					itemView.AddSubview(btnFriend);
					itemView.AddSubview(btnRefuseAgree);
					btnFriend.SetTitle(LANG.getString("LANG_MAP_BTN_AGREE_FRIEND"));
					btnRefuseAgree.SetTitle(LANG.getString("LANG_MAP_BTN_REFUSAL"));
					// Friend and refusal move to the first two places because the share button is
					// absent from this row.
					btnFriend.SetFrame(itemHeight - CommonConst.INTERVAL,
										(float)(3.5 * CommonConst.INTERVAL),
										3 * CommonConst.INTERVAL,
										(float)(1.2 * CommonConst.INTERVAL)
									   );
					btnRefuseAgree.SetFrame((float)(itemHeight + 2.1 * CommonConst.INTERVAL),
									   (float)(3.5 * CommonConst.INTERVAL),
									   3 * CommonConst.INTERVAL,
									   (float)(1.2 * CommonConst.INTERVAL)
								      );
					// Writes approveKbn "1" and posShareKbn "1" for the reverse record and then
					// for the incoming one.
					btnFriend.Click += ((sender, e) =>
					{
						GPSUserEntity entityForAdd = new GPSUserEntity();
						entityForAdd.fromUserId = entity.toUserId;
						entityForAdd.toUserId = entity.fromUserId;
						entityForAdd.approveKbn = "1";
						entityForAdd.posShareKbn = "1";
						entityForAdd.openKbn = "0";
						entityForAdd.userPic = entity.userPic;
						entityForAdd.nickName = entity.nickName;
						WebUserService.SetNewGpsUser(Controller, entityForAdd);
						entity.approveKbn = "1";
						entity.posShareKbn = "1";
						entity.userPic = string.Empty;
						entity.nickName = string.Empty;
						WebUserService.SetNewGpsUser(Controller, entity);
						Controller.SubViewClose(NotificationView);
						NotificationView = null;
						addUserList();
					});

					// Writes approveKbn "2" for both directions.
					btnRefuseAgree.Click += ((sender, e) =>
					{
						GPSUserEntity entityForAdd = new GPSUserEntity();
						entityForAdd.fromUserId = entity.toUserId;
						entityForAdd.toUserId = entity.fromUserId;
						entityForAdd.approveKbn = "2";
						entityForAdd.posShareKbn = "1";
						entityForAdd.openKbn = "0";
						entityForAdd.userPic = entity.userPic;
						entityForAdd.nickName = entity.nickName;
						WebUserService.SetNewGpsUser(Controller, entityForAdd);
						entity.approveKbn = "2";
						entity.posShareKbn = "1";
						entity.userPic = string.Empty;
						entity.nickName = string.Empty;
						WebUserService.SetNewGpsUser(Controller, entity);
						Controller.SubViewClose(NotificationView);
						NotificationView = null;
						addUserList();

					});
				}

			}
			else
			{
				// For a link that is no longer in state "0", only the position request is
				// answered: both handlers copy approveKbn and openKbn from the incoming record and
				// change only posShareKbn.
				lblMessage.Text = string.Format(LANG.getString("LANG_MAP_INF_POS_REQUEST"), entity.fromUserId);


				itemView.AddSubview(btnFriend);
				itemView.AddSubview(btnRefuseAgree);
				btnFriend.SetTitle(LANG.getString("LANG_MAP_BTN_AGREE_FRIEND"));
				btnRefuseAgree.SetTitle(LANG.getString("LANG_MAP_BTN_REFUSAL"));
				btnFriend.SetFrame(itemHeight - CommonConst.INTERVAL,
								    (float)(3.5 * CommonConst.INTERVAL),
								    3 * CommonConst.INTERVAL,
								    (float)(1.2 * CommonConst.INTERVAL)
								   );
				btnRefuseAgree.SetFrame((float)(itemHeight + 2.1 * CommonConst.INTERVAL),
									    (float)(3.5 * CommonConst.INTERVAL),
									    3 * CommonConst.INTERVAL,
									    (float)(1.2 * CommonConst.INTERVAL)
								       );
				// Allows sharing by writing posShareKbn "2" for the reverse record and then for
				// the incoming one, without picture or name.
				btnFriend.Click += ((sender, e) =>
				{
					GPSUserEntity entityForAdd = new GPSUserEntity();
					entityForAdd.fromUserId = entity.toUserId;
					entityForAdd.toUserId = entity.fromUserId;
					entityForAdd.approveKbn = entity.approveKbn;
					entityForAdd.posShareKbn = "2";
					entityForAdd.openKbn = entity.openKbn;
					entityForAdd.userPic = string.Empty;
					entityForAdd.nickName = string.Empty;
					WebUserService.SetNewGpsUser(Controller, entityForAdd);
					entity.posShareKbn = "2";
					entity.userPic = string.Empty;
					entity.nickName = string.Empty;
					WebUserService.SetNewGpsUser(Controller, entity);
					Controller.SubViewClose(NotificationView);
					NotificationView = null;
					addUserList();
				});

				// Refuses sharing with posShareKbn "1"; the incoming record keeps the picture and
				// name it already holds when it is written.
				btnRefuseAgree.Click += ((sender, e) =>
				{
					GPSUserEntity entityForAdd = new GPSUserEntity();
					entityForAdd.fromUserId = entity.toUserId;
					entityForAdd.toUserId = entity.fromUserId;
					entityForAdd.approveKbn = entity.approveKbn;
					entityForAdd.posShareKbn = "1";
					entityForAdd.openKbn = entity.openKbn;
					entityForAdd.userPic = string.Empty;
					entityForAdd.nickName = string.Empty;
					WebUserService.SetNewGpsUser(Controller, entityForAdd);
					entity.posShareKbn = "1";
					entityForAdd.userPic = string.Empty;
					entityForAdd.nickName = string.Empty;
					WebUserService.SetNewGpsUser(Controller, entity);
					Controller.SubViewClose(NotificationView);
					NotificationView = null;
					addUserList();

				});
			}
		}

		/// <summary>
		/// Adds the new add area.
		/// </summary>
		private void addNewAddArea()
		{
			// The column is a half-transparent dark strip 3.5 intervals wide and half the view's
			// height, starting 2.5 intervals down; the add-user button is placed in it first, and
			// addUserList and userBtn_Click leave the child at index 0 in place.
			float areaWidth = (float)(CommonConst.INTERVAL * 2.5);
			UserScrollView = new MyScrollView(Controller, View);
			UserScrollView.SetFrame(CommonConst.INTERVAL, (float)(CommonConst.INTERVAL * 2.5), (float)(CommonConst.INTERVAL * 3.5), View.LayoutParameters.Height / 2);
			UserScrollView.SetBackgroundColor(Android.Graphics.Color.Argb(125, 0, 0, 0));
			UserScrollView.SetBorderInfo(CommonConst.INTERVAL * 2 / 20, Android.Graphics.Color.Gray, CommonConst.INTERVAL * 5 / 20);
			View.AddSubview(UserScrollView);


			MyButton btnNewAdd = new MyButton(Controller);
			btnNewAdd.SetFrame(CommonConst.INTERVAL / 2, CommonConst.INTERVAL, areaWidth, areaWidth);
			btnNewAdd.SetBackgroundImage(Resource.Drawable.person_add_grey_18x18);
			btnNewAdd.ClearBackgroundColor();
            btnNewAdd.Click += userAddBtn_Click;
			UserScrollView.AddSubview(btnNewAdd);
		}

		/// <summary>
		/// Adds the user list.
		/// </summary>
		private void addUserList()
		{
			// Each user picture is 2.5 intervals high.
			float UserPicHeight = (float)(CommonConst.INTERVAL * 2.5);
			// Nothing is rebuilt when no one is logged in, so the column then holds only its first
			// button.
			if (Common.IsLogin == true)
			{
				int count = 0;
				// Children are walked from the end so that removing one does not shift the index
				// of any child still to be visited; every MyButton except the one at index 0 is
				// removed and children of other types stay.
				for (int i = UserScrollView.ForAddViews.ChildCount-1; i >= 0; i--)
				{
					Android.Views.View item = UserScrollView.ForAddViews.GetChildAt(i);
					if (item is MyButton)
					{
						if (i == 0)
						{
							count += 1;
							continue;
						}
						UserScrollView.ForAddViews.RemoveViewAt(i);
					}
				}
				// A busy indicator shows in the column until the fetch below finishes and stops
				// it.
				MyActivityIndicatorView indicatorView = new MyActivityIndicatorView(Controller, UserScrollView);
				System.Threading.Tasks.Task.Run(() =>
				{
					List<GPSUserEntity> listUserInfo = WebUserService.getGPSUserList(Controller, Common.UserInfoApp.userId);
					Controller.RunOnUiThread(() =>
					{
						ListUserInfo = listUserInfo;
						indicatorView.StopAnimating();
						if (ListUserInfo != null && ListUserInfo.Count > 0)
						{
							// The first user button goes below the add button: with INTERVAL 20,
							// oldPosition starts at 70, and each addItems call returns the value
							// that becomes the next button's starting point.
							float oldPosition = UserPicHeight + CommonConst.INTERVAL;
							for (int i = 0; i < ListUserInfo.Count; i++)
							{
								oldPosition = addItems(i, ListUserInfo[i], UserPicHeight, oldPosition);
							}
						}
					});
				});
			}
		}

		/// <summary>
		/// Adds the items.
		/// </summary>
		/// <param name="entity">The entity.</param>
		private float addItems(int i, GPSUserEntity entity, float height, float oldPosition)
		{
			// Places one user button half an interval below oldPosition, one interval taller than
			// the picture so the name fits, and stores the record in objData for userBtn_Click.
			// The returned GetRectPosition value is what chains the buttons down the column.
			MyButton userBtn = new MyButton(Controller);
			userBtn.SetFrame(CommonConst.INTERVAL / 2, oldPosition + CommonConst.INTERVAL / 2, height, height + CommonConst.INTERVAL);
			userBtn.Click += userBtn_Click;
			userBtn.objData = entity;
			userBtn.CreateBtnPicTitle(height, height + CommonConst.INTERVAL, entity.nickName, Resource.Drawable.account_circle_grey_512_11, entity.userPic);
			UserScrollView.AddSubview(userBtn);
			return userBtn.GetRectPosition();
		}

		/// <summary>
		/// Handles the Click event of a user button.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The e.</param>
		private void userBtn_Click(object sender, EventArgs e)
		{
            // Any open notification panel is closed first so it does not sit over the status
            // dialog.
            if (NotificationView != null)
            {
                Controller.SubViewClose(NotificationView);
                NotificationView = null;
            }
			MyButton nowSelected = (MyButton)sender;
			int i = 0;
			// The tapped button turns yellow and the others are cleared, except the child at index
			// 0, whose background is left alone.
			for (int j = UserScrollView.ForAddViews.ChildCount - 1; j >= 0; j--)
			{
				Android.Views.View item = UserScrollView.ForAddViews.GetChildAt(j);
				if (item is MyButton)
				{
					if (item.Equals(nowSelected))
					{
						item.SetBackgroundColor(Android.Graphics.Color.Yellow);
					}
					else if (j > 0)
					{
						((MyButton)item).ClearBackgroundColor();
					}
				}
				i++;
			}
			// The button holds the record from when it was built; this loop swaps in the entry
			// with the same from and to ids from ListUserInfo, which the polling loop may have
			// replaced since. If several entries match the last wins, and if none match the
			// button's own record is kept.
			GPSUserEntity userInfo = (GPSUserEntity)nowSelected.objData;
			foreach (GPSUserEntity item in ListUserInfo)
			{
				if (userInfo.fromUserId.Equals(item.fromUserId) &&
					userInfo.toUserId.Equals(item.toUserId))
				{
					userInfo = item;
				}
			}
			ShowUserSelectView(View, userInfo);
		}

        /// <summary>
        /// Users the add button click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void userAddBtn_Click(object sender, EventArgs e)
        {
			// Any open notification panel is closed first, as in userBtn_Click.
			if (NotificationView != null)
			{
				Controller.SubViewClose(NotificationView);
				NotificationView = null;
			}
			// Adding requires a logged-in user; otherwise a warning is shown and nothing else
			// happens.
			if (Common.IsLogin == false)
			{
				MessageBox.Show(Controller, LANG.getString("LANG_MSG_WARNING"), LANG.getString("LANG_MSG_NOT_LOGIN"), "OK");
				return;
			}
            MyButton nowSelected = (MyButton)sender;
            // Every button except the tapped one loses its highlight, including the one at index
            // 0.
            for (int j = UserScrollView.ForAddViews.ChildCount - 1; j >= 0; j--)
            {
                Android.Views.View item = UserScrollView.ForAddViews.GetChildAt(j);
                if (item is MyButton )
                {
                    if (!nowSelected.Equals(item))
                    {
						((MyButton)item).ClearBackgroundColor();
                    }
                }
            }
			ShowUserAddView(View);
        }

		//------------------------------------------------
		// show user info when user was selected
		//------------------------------------------------
		/// <summary>
		/// Shows the user select view.
		/// </summary>
		/// <param name="ParentView">The parent view.</param>
		/// <param name="userInfo">The user information.</param>
		private void ShowUserSelectView(MyView ParentView, GPSUserEntity userInfo)
		{
			// A half-transparent cover fills the parent and hosts the panel; every handler in this
			// dialog closes coverView, the panel's container.
			MyView coverView = new MyView(Controller);
			coverView.SetFrame(0, 0, ParentView.LayoutParameters.Width, ParentView.LayoutParameters.Height);
			coverView.SetBackgroundColor(Color.Argb(125, 0, 0, 0));
			ParentView.AddSubview(coverView);

			MyView showView = new MyView(Controller);
			// The panel's height is taken from the view's width too; with a 400-wide view and
			// INTERVAL 20 it sits at x 100, y 60 and is 260 wide and 320 high.
			showView.SetFrame(5 * CommonConst.INTERVAL,
								  3 * CommonConst.INTERVAL,
								  View.LayoutParameters.Width - 7 * CommonConst.INTERVAL,
                                  View.LayoutParameters.Width - 4 * CommonConst.INTERVAL
                             );
			showView.SetBorderInfo(CommonConst.INTERVAL / 20, Color.Rgb(238, 238, 238), CommonConst.INTERVAL * 10 / 20);

			MyLabel lblTitle = new MyLabel(Controller);
			lblTitle.SetFrame(0,
								  0,
								  showView.LayoutParameters.Width,
								  2 * CommonConst.INTERVAL
			                     );
			lblTitle.SetBackgroundColor(Color.Rgb(238, 238, 238));
			showView.AddSubview(lblTitle);

			MyLabel lblMessageStatus = new MyLabel(Controller);
			lblMessageStatus.SetFrame(CommonConst.INTERVAL / 2,
									  CommonConst.INTERVAL/2,
									  showView.LayoutParameters.Width - 4 * CommonConst.INTERVAL,
									  CommonConst.INTERVAL
									 );
			lblMessageStatus.SetTextFontSizeBold(CommonConst.INTERVAL * 14 / 20);
			showView.AddSubview(lblMessageStatus);

			MyButton btnClosed = new MyButton(Controller);
			btnClosed.SetBackgroundImage(Resource.Drawable.close_button);
			btnClosed.SetFrame(                                     (float)(showView.LayoutParameters.Width - 1.5 * CommonConst.INTERVAL),
									  CommonConst.INTERVAL / 2,
									  CommonConst.INTERVAL,
									  CommonConst.INTERVAL
									 );
			btnClosed.Click += ( (sender, e) =>
			{
				Controller.SubViewClose(coverView);
			}
			                    );
			showView.AddSubview(btnClosed);

	        MyButton btnDelete = new MyButton(Controller);
			btnDelete.SetFrame(1 * CommonConst.INTERVAL,
							   showView.LayoutParameters.Height / 2 + 2 * CommonConst.INTERVAL,
							   3 * CommonConst.INTERVAL,
							   4 * CommonConst.INTERVAL
			                  );
			btnDelete.CreateBtnPicTitle(3 * CommonConst.INTERVAL,
							   5 * CommonConst.INTERVAL, 
			                   LANG.getString("LANG_MAP_BTN_DELETEUSER"), 
			                   Resource.Drawable.cancel_grey_18x18, 
			                   null
			                  );
			// Delete removes the link record on the server, closes the dialog and rebuilds the
			// column; it is shown in every state.
			btnDelete.Click += ( (sender, e) =>
		 	{
				WebUserService.DelNewGpsUser(Controller, userInfo);
		 		Controller.SubViewClose(coverView);	
				addUserList();
			}
			);
			showView.AddSubview(btnDelete);

			// The branches are tested in order: approveKbn "0" and "2" first, and only after that
			// posShareKbn "0", "1" and "2"; any other posShareKbn falls to the final branch.
			if ("0".Equals(userInfo.approveKbn))
			{
				lblMessageStatus.Text = LANG.getString("LANG_MAP_INF_TITLESTATUS") + LANG.getString("LANG_MAP_INF_STATUS_NOTAPPROVE");

				MyLabel lblMessage = new MyLabel(Controller);
				lblMessage.SetFrame(CommonConst.INTERVAL,
									showView.LayoutParameters.Height / 3 - 2 * CommonConst.INTERVAL,
									showView.LayoutParameters.Width - 2 * CommonConst.INTERVAL,
									4 * CommonConst.INTERVAL
			                       );
				lblMessage.SetMultiLines();
				lblMessage.ClearBackgroundColor();
				lblMessage.Text = LANG.getString("LANG_MAP_INF_NOTAPPROVE");
				lblMessage.SetTextFontSize(CommonConst.INTERVAL * 13 / 20);
				lblMessage.SetTextAlignment(GravityFlags.Center);
				showView.AddSubview(lblMessage);
			}
			else if ("2".Equals(userInfo.approveKbn))
			{
				lblMessageStatus.Text = LANG.getString("LANG_MAP_INF_TITLESTATUS") + LANG.getString("LANG_MAP_INF_STATUS_REFUSALAPPROVE");

				MyLabel lblMessage = new MyLabel(Controller);
				lblMessage.SetFrame(CommonConst.INTERVAL,
									showView.LayoutParameters.Height / 3 - 2 * CommonConst.INTERVAL,
									showView.LayoutParameters.Width - 2 * CommonConst.INTERVAL,
									4 * CommonConst.INTERVAL
			                       );
				lblMessage.SetMultiLines();
				lblMessage.ClearBackgroundColor();
				lblMessage.Text = LANG.getString("LANG_MAP_INF_REFUSALAPPROVE");
				lblMessage.SetTextFontSize(CommonConst.INTERVAL * 13 / 20);
				lblMessage.SetTextAlignment(GravityFlags.Center);
				showView.AddSubview(lblMessage);

				MyButton btnApprove = new MyButton(Controller);
				btnApprove.SetFrame(CommonConst.INTERVAL,
								   showView.LayoutParameters.Height / 2 + CommonConst.INTERVAL,
								   3 * CommonConst.INTERVAL,
								   4 * CommonConst.INTERVAL
			                      );
				btnApprove.CreateBtnPicTitle(3 * CommonConst.INTERVAL, 
				                   5 * CommonConst.INTERVAL, 
				                   LANG.getString("LANG_MAP_BTN_REREQUEST"), 
				                   Resource.Drawable.call_made_orange600_18x18, 
				                   null
								  );
				// Re-requesting sets approveKbn back to "0" on this record and writes it again
				// before rebuilding the column.
				btnApprove.Click += ( (sender, e) =>
				{
					userInfo.approveKbn = "0";
					WebUserService.SetNewGpsUser(Controller, userInfo);
		            Controller.SubViewClose(coverView);	
					addUserList();
				});
				showView.AddSubview(btnApprove);

				// Delete moves right to make room for the re-request button to its left.
				btnDelete.SetFrame(5 * CommonConst.INTERVAL,
								   showView.LayoutParameters.Height / 2 + CommonConst.INTERVAL,
								   3 * CommonConst.INTERVAL,
								   4 * CommonConst.INTERVAL
				);
			}
			else if ( "0".Equals(userInfo.posShareKbn))
			{
				lblMessageStatus.Text = LANG.getString("LANG_MAP_INF_TITLESTATUS") + LANG.getString("LANG_MAP_INF_STATUS_POSREQUEST");

				MyLabel lblMessage = new MyLabel(Controller);
				lblMessage.SetFrame(CommonConst.INTERVAL,
									showView.LayoutParameters.Height / 3,
									showView.LayoutParameters.Width - 2 * CommonConst.INTERVAL,
									4 * CommonConst.INTERVAL
			                       );
				lblMessage.SetMultiLines();
				lblMessage.ClearBackgroundColor();
				lblMessage.SetTextFontSize(CommonConst.INTERVAL * 13 / 20);
				lblMessage.Text = LANG.getString("LANG_MAP_INF_POSRREQUESTING");
				lblMessage.SetTextAlignment(GravityFlags.Center);
				showView.AddSubview(lblMessage);
			}
			else if ( "1".Equals(userInfo.posShareKbn))
			{
				lblMessageStatus.Text = LANG.getString("LANG_MAP_INF_TITLESTATUS") + LANG.getString("LANG_MAP_INF_STATUS_POSREFUSAL");

				MyLabel lblMessage = new MyLabel(Controller);
				lblMessage.SetFrame(CommonConst.INTERVAL,
									showView.LayoutParameters.Height / 3 - 2 * CommonConst.INTERVAL,
									showView.LayoutParameters.Width - 2 * CommonConst.INTERVAL,
									4 * CommonConst.INTERVAL
			                       );
				lblMessage.SetMultiLines();
				lblMessage.ClearBackgroundColor();
				lblMessage.Text = LANG.getString("LANG_MAP_INF_POSREFUSAL");
				lblMessage.SetTextFontSize(CommonConst.INTERVAL * 13 / 20);
				lblMessage.SetTextAlignment(GravityFlags.Center);
				showView.AddSubview(lblMessage);

				MyButton btnApprove = new MyButton(Controller);
				btnApprove.SetFrame(CommonConst.INTERVAL,
								   showView.LayoutParameters.Height / 2 + CommonConst.INTERVAL,
								   3 * CommonConst.INTERVAL,
								   5 * CommonConst.INTERVAL
				);
				btnApprove.CreateBtnPicTitle(3 * CommonConst.INTERVAL, 
				                   5 * CommonConst.INTERVAL, 
				                   LANG.getString("LANG_MAP_BTN_REREQUEST"), 
				                   Resource.Drawable.call_made_orange600_18x18, 
				                   null
				                );
				btnApprove.Click += ( (sender, e) =>
				{
					// Re-requesting sharing sets posShareKbn back to "0" on this record and writes
					// it again.
					userInfo.posShareKbn = "0";
					WebUserService.SetNewGpsUser(Controller, userInfo);
					Controller.SubViewClose(coverView);
					addUserList();
				});
                showView.AddSubview(btnApprove);

				// Delete moves right to make room for the re-request button, as in the
				// refused-approval branch.
				btnDelete.SetFrame(5 * CommonConst.INTERVAL,
								   showView.LayoutParameters.Height / 2 + CommonConst.INTERVAL,
								   3 * CommonConst.INTERVAL,
								   4 * CommonConst.INTERVAL
								  );
			}
			else if ("2".Equals(userInfo.posShareKbn))
			{
				lblMessageStatus.Text = LANG.getString("LANG_MAP_INF_TITLESTATUS") + LANG.getString("LANG_MAP_INF_STATUS_POSPERMIT");
                
				// Shown only when sharing has been granted, the map button jumps to the partner's
				// last known position.
				MyButton btnMap = new MyButton(Controller);
				btnMap.SetFrame(CommonConst.INTERVAL,
				                3 * CommonConst.INTERVAL,
				                3 * CommonConst.INTERVAL,
				                4 * CommonConst.INTERVAL
				               );
				btnMap.CreateBtnPicTitle(3 * CommonConst.INTERVAL, 
				                         5 * CommonConst.INTERVAL, 
				                         LANG.getString("LANG_MAP_BTN_TOFRIEND"), 
				                         Resource.Drawable.location_update, 
				                         null
				                        );
				btnMap.Click += ((sender, e) =>
				{
					// The partner's location is fetched directly in the handler; when none comes
					// back a warning naming the partner's id is shown instead, and the dialog
					// closes in both cases.
					LocationEntity entity = WebUserService.GetGPSInfoByUserId(Controller, userInfo.toUserId);
					if (entity != null)
					{
						GotoLocationForOne(userInfo, entity);
					}
					else
					{
						MessageBox.Show(Controller, LANG.getString("LANG_MSG_WARNING"), string.Format(LANG.getString("LANG_MAP_MSG_NOTLOCINFO"), userInfo.toUserId), "OK");
					}
					Controller.SubViewClose(coverView);
				});
				showView.AddSubview(btnMap);


				MyButton btnCancel = new MyButton(Controller);
				btnCancel.SetFrame(5 * CommonConst.INTERVAL,
								   3 * CommonConst.INTERVAL,
								   3 * CommonConst.INTERVAL,
								   4 * CommonConst.INTERVAL
								  );
				btnCancel.CreateBtnPicTitle(3 * CommonConst.INTERVAL, 
				                            5 * CommonConst.INTERVAL,
				                            LANG.getString("LANG_MAP_BTN_CANCELSHARE"),
				                            Resource.Drawable.location_off_32, 
				                            null
				                           );
				btnCancel.Click += ( (sender, e) =>
			                       {
									 // Cancelling writes posShareKbn "1" for this record, then
									 // swaps from and to on the same object and writes again, so
									 // both directions are set. The swap changes userInfo itself,
									 // which after userBtn_Click may be the entry held in
									 // ListUserInfo, until the list is next replaced.
									 userInfo.posShareKbn = "1";
				                     WebUserService.SetNewGpsUser(Controller, userInfo);
				                     var temp = userInfo.fromUserId;
									 userInfo.fromUserId = userInfo.toUserId;
									 userInfo.toUserId = temp;
									 WebUserService.SetNewGpsUser(Controller, userInfo);
									 Controller.SubViewClose(coverView);	
								     addUserList();
			                       }
			                      );
				showView.AddSubview(btnCancel);

			}
			else
			{
				// Any other posShareKbn shows the refusal status with no button to ask again.
				lblMessageStatus.Text = LANG.getString("LANG_MAP_INF_TITLESTATUS") + LANG.getString("LANG_MAP_INF_STATUS_POSREFUSAL");
                
				MyLabel lblMessageApprove = new MyLabel(Controller);
				lblMessageApprove.SetFrame(CommonConst.INTERVAL,
				                           showView.LayoutParameters.Height / 3,
				                           showView.LayoutParameters.Width - 2 * CommonConst.INTERVAL,
				                           4 * CommonConst.INTERVAL
				                          );
				lblMessageApprove.SetMultiLines();
				lblMessageApprove.ClearBackgroundColor();
				lblMessageApprove.SetTextFontSize(CommonConst.INTERVAL * 13 / 20);
				lblMessageApprove.Text = LANG.getString("LANG_MAP_INF_POSREFUSAL_NOTAGAIN");
				lblMessageApprove.SetTextAlignment(GravityFlags.Center);
				showView.AddSubview(lblMessageApprove);
			}
			// The panel is attached to the cover only after all of its children have been added.
			coverView.AddSubview(showView);
		}

		/// <summary>
		/// Gotoes the location for one.
		/// </summary>
		/// <param name="userInfo">The user information.</param>
		/// <param name="entity">The entity.</param>
		private void GotoLocationForOne(GPSUserEntity userInfo, LocationEntity entity)
		{
			// Old pins are cleared and the map recentres on the partner with one pin;
			// BasicMapAnnotation receives longitude before latitude, and its subtitle is the label
			// text followed by the location's datetime.
			mapView.RemoveAllAnnotations();
			mapView.SetLocationCoordinate2D(entity);
			mapView.AddAnnotation(new BasicMapAnnotation(entity.longitude, entity.latitude, userInfo.nickName, "更新日時:" + entity.datetime));
		}

		/// <summary>
		/// Userinfos the add.
		/// </summary>
		private void ShowUserAddView(MyView ParentView)
		{
			// Builds the add-user dialog: a search field and button fill in the found user's
			// picture, id and name, a switch chooses whether position sharing is also asked, and
			// the request button writes the new link record.
			MyView coverView = new MyView(Controller);
			coverView.SetFrame(0, 0, ParentView.LayoutParameters.Width, ParentView.LayoutParameters.Height);
			coverView.SetBackgroundColor(Color.Argb(125, 0, 0, 0));
			ParentView.AddSubview(coverView);

			MyView showView = new MyView(Controller);
			showView.SetFrame(5 * CommonConst.INTERVAL,
								  3 * CommonConst.INTERVAL,
								  View.LayoutParameters.Width - 7 * CommonConst.INTERVAL,
								  View.LayoutParameters.Width - 4 * CommonConst.INTERVAL
							     );
			showView.SetBorderInfo(CommonConst.INTERVAL / 20, Color.Rgb(238, 238, 238), CommonConst.INTERVAL * 10 / 20);

			MyLabel lblTitle = new MyLabel(Controller);
			lblTitle.SetFrame(0,
								  0,
								  showView.LayoutParameters.Width,
								  2 * CommonConst.INTERVAL
							     );
			lblTitle.Text = LANG.getString("LANG_MAP_INF_NEWADDTITLE");
			lblTitle.SetTextAlignment(GravityFlags.Center);
			lblTitle.SetBackgroundColor(Color.Rgb(238, 238, 238));
			lblTitle.SetTextFontSize(CommonConst.INTERVAL * 14 / 20);
			showView.AddSubview(lblTitle);

			MyButton btnClosed = new MyButton(Controller);
			btnClosed.SetBackgroundImage(Resource.Drawable.close_button);
			btnClosed.SetFrame((float)                                      (showView.LayoutParameters.Width - 1.5 * CommonConst.INTERVAL),
									  CommonConst.INTERVAL / 2,
									  CommonConst.INTERVAL,
									  CommonConst.INTERVAL
									 );
			btnClosed.Click += ((sender, e) =>
			{
				Controller.SubViewClose(coverView);
			}
								);
			showView.AddSubview(btnClosed);

			MyTextField searchNameField = new MyTextField(Controller);
			searchNameField.SetFrame( CommonConst.INTERVAL / 2,
										(float)(2.5 * CommonConst.INTERVAL),
										showView.LayoutParameters.Width - 4 * CommonConst.INTERVAL,
										(float)(1.5 * CommonConst.INTERVAL)
			                        );
			searchNameField.SetBorderInfo(CommonConst.INTERVAL * 2 / 20, Color.Gray, CommonConst.INTERVAL * 5 / 20);
			searchNameField.SetPadding(CommonConst.INTERVAL*6/20);
			// Losing focus ends editing on the field.
			searchNameField.FocusChange += (object sender, Android.Views.View.FocusChangeEventArgs args) => 
			{
				searchNameField.EndEditing(true);
			};

			showView.AddSubview(searchNameField);

			MyButton btnNameSearch = new MyButton(Controller);
			btnNameSearch.SetFrame(showView.LayoutParameters.Width - 3 * CommonConst.INTERVAL,
									  (float)(2.5 * CommonConst.INTERVAL),
									   2 * CommonConst.INTERVAL,
									  (float)(1.5 * CommonConst.INTERVAL)
								     );
			btnNameSearch.ClearBackgroundColor();
			btnNameSearch.SetBackgroundImage(Resource.Drawable.search_grey_18x18);
			showView.AddSubview(btnNameSearch);

			MyImageView imageFace = new MyImageView(Controller);
			// The picture and both labels are placed below the search button using its
			// GetRectPosition value.
			imageFace.SetFrame(CommonConst.INTERVAL / 2,
				               btnNameSearch.GetRectPosition() + CommonConst.INTERVAL / 2,
							   3 * CommonConst.INTERVAL,
							   3 * CommonConst.INTERVAL
			                  );
			imageFace.SetImageFromFile(Resource.Drawable.account_circle_grey_512_11);
			showView.AddSubview(imageFace);

			MyLabel userId = new MyLabel(Controller);
			userId.SetFrame(imageFace.LayoutParameters.Width + CommonConst.INTERVAL,
										btnNameSearch.GetRectPosition() + CommonConst.INTERVAL / 2,
										showView.LayoutParameters.Width - (imageFace.LayoutParameters.Width + CommonConst.INTERVAL),
										(float)(1.5 * CommonConst.INTERVAL)
			               		     );
			userId.SetTextFontSize(CommonConst.INTERVAL * 13 / 20);
			showView.AddSubview(userId);

			MyLabel userName = new MyLabel(Controller);
			userName.SetFrame(imageFace.LayoutParameters.Width + CommonConst.INTERVAL,
										btnNameSearch.GetRectPosition() + CommonConst.INTERVAL * 3 / 2,
										showView.LayoutParameters.Width - (imageFace.LayoutParameters.Width + CommonConst.INTERVAL),
										(float)(1.5 * CommonConst.INTERVAL)
			               			  );
			userName.SetTextFontSize(CommonConst.INTERVAL * 13 / 20);
			showView.AddSubview(userName);

			MyLabel lblSwitch = new MyLabel(Controller);
			lblSwitch.SetFrame(CommonConst.INTERVAL / 2,
									userName.GetRectPosition() + CommonConst.INTERVAL,
									(float)(showView.LayoutParameters.Width - 4.5 * CommonConst.INTERVAL),
									CommonConst.INTERVAL
			               		   );
			lblSwitch.SetTextAlignment(GravityFlags.Right);
			lblSwitch.Text = LANG.getString("LANG_MAP_INF_ISREQUEST");
			lblSwitch.SetTextFontSize(CommonConst.INTERVAL * 13 / 20);
			showView.AddSubview(lblSwitch);

			btnNameSearch.Click += ((sender, e) =>
			{
				searchNameField.EndEditing(true);
 				// Searches by the trimmed text. Entering one's own id, or an id already present as
 				// toUserId in ListUserInfo, shows a warning and stops before any server call.
 				if (Common.UserInfoApp.userId.Equals(searchNameField.Text.Trim()))
				{
					MessageBox.Show(Controller, LANG.getString("LANG_MSG_WARNING"), LANG.getString("LANG_MAP_MSG_NOTADDMYSELF"), "OK");
					return;
				}
				if (ListUserInfo != null && ListUserInfo.Count > 0 )
				{
					for (int i = 0; i < ListUserInfo.Count; i++)
					{
						GPSUserEntity entity = ListUserInfo[i];
						if (entity.toUserId.Equals(searchNameField.Text.Trim()))
						{
							MessageBox.Show(Controller, LANG.getString("LANG_MSG_WARNING"), LANG.getString("LANG_MAP_MSG_ALREADYHAVED"), "OK");
							return;
						}
					}

				}
				UserInfoEntity userInfo =  WebUserService.getBaseUserInfoForGPS(Controller, searchNameField.Text.Trim());
				// A null result leaves the picture and labels from any earlier search unchanged.
				if (userInfo != null)
				{					BaseService.ShowUriPictureAsync(userInfo.userPic, imageFace, CommonConst.LOAD_TYPE_UIIMG);
					// The picture URI is kept in objData so the request handler can copy it into
					// the new record.
					imageFace.objData = userInfo.userPic;
					userId.Text = userInfo.userId;
					userName.Text = userInfo.nickName;
				}

            }
			                      );

			MySwitch switchSharePos = new MySwitch(Controller);
			switchSharePos.SetFrame(showView.LayoutParameters.Width - 4 * CommonConst.INTERVAL,
									       userName.GetRectPosition() + CommonConst.INTERVAL / 2,
										   2 * CommonConst.INTERVAL,
										   CommonConst.INTERVAL / 2
			                             );
			// The switch starts off, so a request asks for a link without position sharing unless
			// it is turned on.
			switchSharePos.Checked = false;

			showView.AddSubview(switchSharePos);

			MyButton btnRequest = new MyButton(Controller);
			btnRequest.SetFrame(showView.LayoutParameters.Width / 2 - (float)(1.5 * CommonConst.INTERVAL),
							    showView.LayoutParameters.Height - (float)(2.5 * CommonConst.INTERVAL),
							    4 * CommonConst.INTERVAL,
								(float)(1.5 * CommonConst.INTERVAL)
			                   );
			btnRequest.SetBackgroundColor(Color.Red );
			btnRequest.SetTitleColor(Color.White);
			btnRequest.SetBorderInfo(0, Color.Red, CommonConst.INTERVAL * 5 / 20);
			btnRequest.SetTitle(LANG.getString("LANG_MAP_BTN_REQUEST"));
			btnRequest.Click += ((sender, e) =>
			{
				// The userId label is filled only by a successful search, so an empty label means
				// no user has been found yet.
				if (string.IsNullOrEmpty(userId.Text) )
				{
					MessageBox.Show(Controller, LANG.getString("LANG_MSG_WARNING"), LANG.getString("LANG_MAP_MSG_SEARCHUSERID"), "OK");
					return;
				}
				GPSUserEntity entity = new GPSUserEntity();
				entity.fromUserId = Common.UserInfoApp.userId;
				entity.toUserId = userId.Text.Trim();
				entity.approveKbn = "0";
				// A checked switch writes posShareKbn "0", which ShowUserSelectView and the
				// notification rows treat as a pending sharing request; unchecked writes "1".
				if (switchSharePos.Checked == true)
				{
					entity.posShareKbn = "0";
				}
				else
				{
					entity.posShareKbn = "1";
				}
				entity.openKbn = "0";
				entity.userPic = ( string ) imageFace.objData;
				entity.nickName = userName.Text.Trim();
				// Only the outgoing record is written here with approveKbn "0"; the other user
				// answers it from their notification panel, which writes the reverse record.
				WebUserService.SetNewGpsUser(Controller, entity);
				Controller.SubViewClose(coverView);
				addUserList();
			}
			                  );

			showView.AddSubview(btnRequest);

			coverView.AddSubview(showView);
		}

        public void MapClose()
        {
			// Stops the polling loop; the task exits the next time it checks the flag, after
			// finishing its current service calls and one-second sleep.
			BackgroundThreadOn = false;
        }

    }
}
