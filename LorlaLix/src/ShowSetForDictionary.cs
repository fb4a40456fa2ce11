/*
 * Builds a dictionary lookup screen with a search field, a dictionary-type chooser, a history
 * popup, a scrolling result area and a hold-to-talk microphone button. When the ispage setting is
 * not "0", the screen becomes a web page with JS hooks and none of the native parts are built.
 * Otherwise the saved types are read from a JSON file and sorted by usedCount, falling back to a
 * background web fetch when none are saved. A search runs WebHtmlService on a background task and
 * lays out the result on the UI thread; a shown result is added to the history file and its type's
 * count is updated. The two popup fields are shared state: most handlers close whichever popup is
 * open first, and some taps only close a popup.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Android.Content;
using Android.Graphics;
using Android.Views.InputMethods;
using Android.Widget;

using static LorlaLix.Common;
using CommonTool;
using FileSystem;

namespace LorlaLix
{
	public class ShowSetForDictionary : BaseShowSet
	{
		/// <summary>
		/// Result container; showSearchResult clears it and refills it for each search.
		/// </summary>
		private MyScrollView DicWebView;
		/// <summary>
		/// Code of the selected dictionary type. It starts as TYPE_CHN_ENG, is replaced by the
		/// saved typeForDic, and falls back to the first list entry when it matches no entry.
		/// </summary>
		private int DicType;
		/// <summary>
		/// History popup. It is non-null only while open, and each close sets it back to null, so
		/// its buttons work as open/close toggles.
		/// </summary>
		private MyView DicRirekiView { get; set; }
		/// <summary>
		/// Type chooser popup. It follows the same open/null rule as DicRirekiView.
		/// </summary>
		private MyView DicTypeView { get; set; }
		private MyTextField SearchBar { get; set; }
		/// <summary>
		/// Types offered in the chooser, kept sorted by usedCount with the highest first. It stays
		/// null when nothing was loaded or fetched.
		/// </summary>
		private List<DictionaryTypeEntity> JsonDicTypeList { get; set; }
		/// <summary>
		/// Label on the chooser button. Its objData holds the selected DictionaryTypeEntity, and
		/// every search reads the type from there.
		/// </summary>
		private MyLabel DicName { get; set; }
		/// <summary>
		/// Spinner for the search in progress. Each new search stops and replaces the previous one.
		/// </summary>
		private MyActivityIndicatorView indicatorView { get; set; }

		/// <summary>
		/// Its Recognition event is wired to SetSearchText, so spoken words land in the search
		/// field.
		/// </summary>
		public Recognizer recognizer;
		public Speech speech;

		public ShowSetForDictionary(RelativeLayout view, BaseController controller, string title) : base(view, controller, title)
		{
			DicType = (int)CommonTool.TransLang.TYPE_CHN_ENG;
			// With any ispage value other than "0", the screen is the configured web page. The
			// return skips all native setup, so recognizer, speech and the views are never
			// assigned in that mode.
			if (!"0".Equals(PageIsWebInfo.showSetForDictionary.ispage))
			{
				uiConfigForWeb(PageIsWebInfo.showSetForDictionary.url);

				Controller.setMethodByJs = SetMethodByJs;
				Controller.getMethodByJs = GetMethodByJs;

				return;
			}

			// The cast requires the controller to be a ShowSetController, because its sr is passed
			// to the Recognizer. Any other controller type throws InvalidCastException here.
			ShowSetController tempController = (ShowSetController)controller;

			JsonDicTypeContent jsonDicType = FileSystemForDicType.ReadJsonForDicType(CommonFileNameConst.JSON_PATH_DICTYPE);
			if (jsonDicType != null)
			{
				JsonDicTypeList = jsonDicType.Types;
				if (JsonDicTypeList != null && JsonDicTypeList.Count > 0)
				{
					// The loop walks backwards so RemoveAt does not shift entries that are still
					// unvisited. For example, types [3, 12, 5] lose 5 at i=2 and 3 at i=0, which
					// leaves [12].
					for (int i = JsonDicTypeList.Count - 1; i >= 0; i--)
					{
						if (JsonDicTypeList[i].dicType < 10)
						{
							JsonDicTypeList.RemoveAt(i);
						}
					}
				}
				if (JsonDicTypeList != null)
				{
					// The comparison is reversed to sort in descending order: counts 4, 9, 1
					// become 9, 4, 1. The first entry is therefore the most used type, and it is
					// the fallback whenever DicType is missing from the list.
					JsonDicTypeList.Sort((x, y) => y.usedCount.CompareTo(x.usedCount));
				}
				// The saved type is kept even if the filter above removed it. initForWebService
				// later checks it against the list.
				DicType = jsonDicType.typeForDic;
			}

			// Both audio objects must exist before uiConfig, which sets their language when the
			// saved type is found in the list.
			recognizer = new Recognizer(Controller, tempController.sr);
			speech = new Speech(Controller);

			speech.Start(string.Empty);

			uiConfig();

			// This must run after uiConfig, because it reads and may fill DicName, which uiConfig
			// creates.
			initForWebService();

            // Recognition only fills the field. The search itself starts when the microphone
            // button is released.
            recognizer.Recognition += SetSearchText;
            speech.OnFinish += (() => { });
        }

		/// <summary>
		/// Stops speech output. The null check matters because speech is never created in web mode.
		/// </summary>
		public void CloseAudio()
		{
			if (speech != null)
			{
				speech.Stop();
			}
		}

		/// <summary>
		/// When no types are loaded, the types are fetched from the web service on a worker thread.
		/// On the UI thread, each fetched type is written to the JSON file, and only types whose
		/// write returned true are added to the list. When types are already loaded, a type is only
		/// selected if the label is still blank.
		/// </summary>
		private void initForWebService()
		{
			if (JsonDicTypeList == null || JsonDicTypeList.Count == 0)
			{
				System.Threading.Tasks.Task.Run(() =>
				{
					List <DictionaryTypeEntity > entityList = WebHtmlService.getDictionaryTypes(Controller);
					if (entityList != null && entityList.Count > 0)
					{
						// List and label changes are made on the UI thread, where the click
						// handlers also read them.
						Controller.RunOnUiThread(() =>
						{
							for (int i = 0; i < entityList.Count; i++)
							{
								if (FileSystemForDicType.WriteJsonForDicType(CommonFileNameConst.JSON_PATH_DICTYPE, entityList[i]))
								{
									if (JsonDicTypeList == null)
									{
										JsonDicTypeList = new List<DictionaryTypeEntity>();
									}
									JsonDicTypeList.Add(entityList[i]);
								}
							}
							if (JsonDicTypeList == null || JsonDicTypeList.Count == 0)
							{
								return;
							}
							JsonDicTypeList.Sort((x, y) => y.usedCount.CompareTo(x.usedCount));

							// A type is chosen only if nothing is selected yet. A DicType absent
							// from the list falls back to entry 0: with DicType 7 and list [12,
							// 15], DicType becomes 12. The matching entry then sets the label,
							// both audio languages, and the saved current type.
							if (string.IsNullOrEmpty(DicName.GetText()))
							{
								bool isExists = false;
								for (int i = 0; i < JsonDicTypeList.Count; i++)
								{
									if (DicType.Equals(JsonDicTypeList[i].dicType))
									{
										isExists = true;
										break;
									}
								}
								if (!isExists)
								{
									DicType = JsonDicTypeList[0].dicType;
								}
								for (int i = 0; i < JsonDicTypeList.Count; i++)
								{
									if (DicType.Equals(JsonDicTypeList[i].dicType))
									{
										DicName.SetText(JsonDicTypeList[i].kbnMei);
										DicName.objData = JsonDicTypeList[i];
										recognizer.SetTransLang((TransLang)JsonDicTypeList[i].dicType);
										speech.SetTransLang((TransLang)JsonDicTypeList[i].dicType);
										FileSystemForDicType.WriteJsonForCurrentType(CommonFileNameConst.JSON_PATH_DICTYPE, JsonDicTypeList[i].dicType, true);
										break;
									}
								}
							}
						});
					}
				});
			}
			else
			{
				// Same selection as above, done synchronously because the list came from the file.
				// uiConfig has already labelled the button when DicType is in the list, so this
				// branch mainly handles a saved type that is not in the list.
				if (string.IsNullOrEmpty(DicName.GetText()))
				{
					bool isExists = false;
					for (int i = 0; i < JsonDicTypeList.Count; i++)
					{
						if (DicType.Equals(JsonDicTypeList[i].dicType))
						{
							isExists = true;
							break;
						}
					}
					if (!isExists)
					{
						DicType = JsonDicTypeList[0].dicType;
					}
					for (int i = 0; i < JsonDicTypeList.Count; i++)
					{
						if (DicType.Equals(JsonDicTypeList[i].dicType))
						{
							DicName.SetText(JsonDicTypeList[i].kbnMei);
							DicName.objData = JsonDicTypeList[i];
							recognizer.SetTransLang((TransLang)JsonDicTypeList[i].dicType);
							speech.SetTransLang((TransLang)JsonDicTypeList[i].dicType);
							FileSystemForDicType.WriteJsonForCurrentType(CommonFileNameConst.JSON_PATH_DICTYPE, JsonDicTypeList[i].dicType, true);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Lays out every native view, with sizes as multiples of CommonConst.INTERVAL. The top
		/// strip spans 0.5 to 3.0 INTERVAL and holds the history button on the left, the field, and
		/// the chooser on the right; the result area sits below it and the microphone near the
		/// bottom centre.
		/// </summary>
		private void uiConfig()
		{
			MyView viewWordSearch = new MyView(Controller);
			viewWordSearch.SetFrame(0, (int)(0.5 * CommonConst.INTERVAL), View.LayoutParameters.Width, (int)(2.5 * CommonConst.INTERVAL));
			viewWordSearch.SetBackgroundColor(Color.Rgb(238, 238, 238));
			viewWordSearch.SetBorderInfo(CommonConst.INTERVAL / 20, Color.Rgb(238, 238, 238));
			View.AddSubview(viewWordSearch);

			SearchBar = new MyTextField(Controller);
			SearchBar.Hint = LANG.getString("LANG_SET_DIC_SEARCH");
			SearchBar.SetTextFontSize(CommonConst.INTERVAL * 17 / 20);
			SearchBar.SetPadding(CommonConst.INTERVAL * 3 / 20);
			SearchBar.SetBackgroundColor(Color.White);
			SearchBar.SetKeyboardType(Android.Text.InputTypes.ClassText);
			SearchBar.SetBorderInfo(CommonConst.INTERVAL * 3 / 20, Color.Rgb(238, 238, 238), CommonConst.INTERVAL * 7 / 20);
			// Tapping the field closes any open popup.
			SearchBar.Click += (sender, e) =>
			{
				if (DicRirekiView != null)
				{
					Controller.SubViewClose(DicRirekiView);
					DicRirekiView = null;
				}
				if (DicTypeView != null)
				{
					Controller.SubViewClose(DicTypeView);
					DicTypeView = null;
				}
			};

			// Only an Enter key-down searches, using the trimmed text and the type held in
			// DicName.objData. Handled is set true only in that case, so every other key reaches
			// the field as usual.
			SearchBar.KeyPress += (sender, args) =>
			{
				args.Handled = false;
				if (args.Event.Action == Android.Views.KeyEventActions.Down && args.KeyCode == Android.Views.Keycode.Enter)
				{
					DictionaryTypeEntity entityType = (DictionaryTypeEntity)DicName.objData;
					Search(SearchBar.Text.Trim(), entityType);
					SearchBar.EndEditing(true);
					args.Handled = true;
				}
			};
			// The field starts at 2.3 INTERVAL, after the history button, and its width leaves 4.3
			// INTERVAL on the right. The chooser button starts at width minus 4 INTERVAL, so the
			// two do not overlap.
			SearchBar.SetFrame((float)(2.3 * CommonConst.INTERVAL), CommonConst.INTERVAL * 5 / 20, View.LayoutParameters.Width - (float)(6.6 * CommonConst.INTERVAL), 2 * CommonConst.INTERVAL);
			viewWordSearch.AddSubview(SearchBar);

			MyButton btnDicRireki = new MyButton(Controller);
			btnDicRireki.SetFrame((float)(0.3 * CommonConst.INTERVAL), (float)(0.3 * CommonConst.INTERVAL), (float)(1.9 * CommonConst.INTERVAL), (float)(1.9 * CommonConst.INTERVAL));
			btnDicRireki.ClearBackgroundColor();
			btnDicRireki.SetBackgroundImage(Resource.Drawable.iconjilu);
			btnDicRireki.Click += toDicRireki_Click;
			viewWordSearch.AddSubview(btnDicRireki);

			MyButton btnDicSet = new MyButton(Controller, viewWordSearch);
			btnDicSet.SetFrame(View.LayoutParameters.Width - 4 * CommonConst.INTERVAL, (float)(0.3 * CommonConst.INTERVAL), (float)(3.5 * CommonConst.INTERVAL), (float)(1.9 * CommonConst.INTERVAL));
			btnDicSet.SetBackgroundColor(Color.Rgb(0, 153, 255));
			btnDicSet.SetBorderInfo(CommonConst.INTERVAL / 20, Color.Rgb(51, 255, 255), CommonConst.INTERVAL * 5 / 20);
			btnDicSet.Click += toSelectDic_Click;
			DicName = new MyLabel(Controller);
			DicName.SetFrame(0, 0, btnDicSet.LayoutParameters.Width, (float)(1.5 * CommonConst.INTERVAL));
			DicName.SetMultiLines();
			DicName.SetTextFontSize(CommonConst.INTERVAL * 14 / 20);
			DicName.SetTextColor(Color.White);
			DicName.SetTextAlignment(Android.Views.GravityFlags.Center);
			btnDicSet.AddSubview(DicName);
			MyButton imageView = new MyButton(Controller);
			// Arrow icon under the label. It is disabled, so it is only decoration.
			imageView.SetFrame(btnDicSet.LayoutParameters.Width / 2 - (float)(0.6 * CommonConst.INTERVAL), (float)(1.3 * CommonConst.INTERVAL), (float)(1.2 * CommonConst.INTERVAL), (float)(0.5 * CommonConst.INTERVAL));
			imageView.ClearBackgroundColor();
			imageView.SetBackgroundImage(Resource.Drawable.iconyigoulekai);
			imageView.Enabled = false;
			btnDicSet.AddSubview(imageView);
			viewWordSearch.AddSubview(btnDicSet);

			// Labels the chooser with the saved type when it is in the list and sets both audio
			// languages. Unlike initForWebService, this step does not write the current type back
			// to the file.
			if (JsonDicTypeList != null && JsonDicTypeList.Count > 0 && string.IsNullOrEmpty(DicName.GetText()))
			{
				for (int i = 0; i < JsonDicTypeList.Count; i++)
				{
					if (DicType.Equals(JsonDicTypeList[i].dicType))
					{
						DicName.SetText(JsonDicTypeList[i].kbnMei);
						DicName.objData = JsonDicTypeList[i];
						recognizer.SetTransLang((TransLang)JsonDicTypeList[i].dicType);
						speech.SetTransLang((TransLang)JsonDicTypeList[i].dicType);
						break;
					}
				}
			}

			MyView viewWordDefine = new MyView(Controller);
			// The result area starts at viewWordSearch.GetRectPosition(). That value serves here
			// and below as the y coordinate where the next view begins.
			viewWordDefine.SetFrame(CommonConst.INTERVAL, viewWordSearch.GetRectPosition(), View.LayoutParameters.Width - 2 * CommonConst.INTERVAL, View.LayoutParameters.Height - viewWordSearch.GetRectPosition() - 2 * CommonConst.INTERVAL);
			View.AddSubview(viewWordDefine);

			DicWebView = new MyScrollView(Controller, viewWordDefine);
			DicWebView.SetFrame(0, CommonConst.INTERVAL / 2, viewWordDefine.LayoutParameters.Width, viewWordDefine.LayoutParameters.Height - CommonConst.INTERVAL / 2);
			viewWordDefine.AddSubview(DicWebView);

			MyButton btnSpeech = new MyButton(Controller);
			btnSpeech.SetFrame(View.LayoutParameters.Width / 2 - (float)(1.5 * CommonConst.INTERVAL), View.LayoutParameters.Height - 5 * CommonConst.INTERVAL, 3 * CommonConst.INTERVAL, 3 * CommonConst.INTERVAL);
			btnSpeech.ClearBackgroundColor();
			btnSpeech.CreateCircle(3 * CommonConst.INTERVAL, 3 * CommonConst.INTERVAL);
			btnSpeech.SetBackgroundImage(Resource.Drawable.microphone);
			// Hold-to-talk: pressing starts recording, and releasing or cancelling stops recording
			// and searches.
			btnSpeech.Touch += (sender, e) =>
			{
				if (e.Event.Action == Android.Views.MotionEventActions.Down)
				{
					startRecord_Click(sender, e);
				}
				if (e.Event.Action == Android.Views.MotionEventActions.Cancel || e.Event.Action == Android.Views.MotionEventActions.Up)
				{
					endRecord_Click(sender, e);
				}
			};
			View.AddSubview(btnSpeech);
		}

		/// <summary>
		/// If the type popup is open, the press only closes it and returns without recording. The
		/// release still runs endRecord_Click, which searches whatever the field already holds. An
		/// open history popup is closed and recording goes ahead.
		/// </summary>
		private void startRecord_Click(object sender, EventArgs e)
		{
			if (DicRirekiView != null)
			{
				Controller.SubViewClose(DicRirekiView);
				DicRirekiView = null;
			}
			if (DicTypeView != null)
			{
				Controller.SubViewClose(DicTypeView);
				DicTypeView = null;
				return;
			}

			// The field is cleared first so the recognized text replaces it. If nothing is
			// recognized, the field stays empty and Search returns at once.
			SearchBar.Text = string.Empty;
			recognizer.StartRecording();
		}

		/// <summary>
		/// Stops recording, then searches the trimmed field text with the selected type.
		/// </summary>
		private void endRecord_Click(object sender, EventArgs e)
		{
			recognizer.StopRecording();

			DictionaryTypeEntity entityType = (DictionaryTypeEntity)DicName.objData;
			Search(SearchBar.Text.Trim(), entityType);
		}

		/// <summary>
		/// Toggles the type popup: a second tap closes it, and an open history popup is closed
		/// first. Nothing opens when the list is null or empty.
		/// </summary>
		private void toSelectDic_Click(object sender, EventArgs e)
		{
			SearchBar.EndEditing(true);

			if (DicRirekiView != null)
			{
				Controller.SubViewClose(DicRirekiView);
				DicRirekiView = null;
			}
			if (DicTypeView != null)
			{
				Controller.SubViewClose(DicTypeView);
				DicTypeView = null;
				return;
			}

			if (JsonDicTypeList == null || JsonDicTypeList.Count == 0)
			{
				return;
			}

			float heightOneLine = 2 * CommonConst.INTERVAL;

			DicTypeView = new MyView(Controller);
			// Placed directly under the chooser button, at the same x and width. Its height grows
			// with the number of types: 5 types × 2 INTERVAL gives 10 INTERVAL.
			DicTypeView.SetFrame(View.LayoutParameters.Width - 4 * CommonConst.INTERVAL, (float)(2.7 * CommonConst.INTERVAL), (float)(3.5 * CommonConst.INTERVAL), JsonDicTypeList.Count * heightOneLine);
			DicTypeView.ClearBackgroundColor();
			DicTypeView.SetBorderInfo(CommonConst.INTERVAL / 20, Color.Rgb(238, 238, 238), CommonConst.INTERVAL * 5 / 20);
			View.AddSubview(DicTypeView);

			for (int i = 0; i < JsonDicTypeList.Count; i++)
			{
				DictionaryTypeEntity entity = JsonDicTypeList[i];
				addDicTypeItem(i, entity, (int)heightOneLine);
			}
		}

		/// <summary>
		/// Adds row `count` at y = count × heightOneLine. Rows alternate between two shades by even
		/// and odd index, and the row matching DicName.objData's dicType is then repainted darker
		/// with white text.
		/// </summary>
		private void addDicTypeItem(int count, DictionaryTypeEntity entity, int heightOneLine)
		{
			MyButton btnDicTypeItem = new MyButton(Controller, DicTypeView);
			btnDicTypeItem.SetFrame(0, count * heightOneLine, DicTypeView.LayoutParameters.Width, heightOneLine);
			btnDicTypeItem.objData = entity;
			if (count % 2 == 0)
			{
				btnDicTypeItem.SetBackgroundColor(Color.Rgb(0, 221, 255));
			}
			else
			{
				btnDicTypeItem.SetBackgroundColor(Color.Rgb(0, 255, 255));
			}

			MyLabel tvDicTypeItem = new MyLabel(Controller);
			tvDicTypeItem.SetFrame(0, 0, btnDicTypeItem.LayoutParameters.Width, heightOneLine);
			tvDicTypeItem.SetText(entity.kbnMei);
			tvDicTypeItem.SetTextAlignment(Android.Views.GravityFlags.Center);
			tvDicTypeItem.SetTextFontSize(CommonConst.INTERVAL * 14 / 20);
			DictionaryTypeEntity entityNow = (DictionaryTypeEntity)DicName.objData;
			if (entity.dicType.Equals(entityNow.dicType))
			{
				btnDicTypeItem.SetBackgroundColor(Color.Rgb(0, 153, 255));
				tvDicTypeItem.SetTextColor(Color.White);
			}
			btnDicTypeItem.AddSubview(tvDicTypeItem);
			// Picking a row updates the label and objData, closes the popup, switches both audio
			// languages, re-searches if the field has text, and saves the choice as the current
			// type.
			btnDicTypeItem.Click += (a, e) =>
			{
				DicName.SetText(entity.kbnMei);
				DicName.objData = entity;

				Controller.SubViewClose(DicTypeView);
				DicTypeView = null;
				recognizer.SetTransLang((TransLang)entity.dicType);
				speech.SetTransLang((TransLang)entity.dicType);

				if (!string.IsNullOrEmpty(SearchBar.Text.Trim()))
				{
					Search(SearchBar.Text.Trim(), entity);
				}
				FileSystemForDicType.WriteJsonForCurrentType(CommonFileNameConst.JSON_PATH_DICTYPE, entity.dicType, true);
			};
			DicTypeView.AddSubview(btnDicTypeItem);
		}

		/// <summary>
		/// Toggles the history popup: a second tap closes it, and an open type popup is closed
		/// first.
		/// </summary>
		private void toDicRireki_Click(object sender, EventArgs e)
		{
			SearchBar.EndEditing(true);

			if (DicTypeView != null)
			{
				Controller.SubViewClose(DicTypeView);
				DicTypeView = null;
			}
			if (DicRirekiView != null)
			{
				Controller.SubViewClose(DicRirekiView);
				DicRirekiView = null;
				return;
			}

			DicRirekiView = new MyView(Controller);
			DicRirekiView.SetFrame((int)(0.5 * CommonConst.INTERVAL), (int)(2.7 * CommonConst.INTERVAL), View.LayoutParameters.Width * 3 / 4, View.LayoutParameters.Height * 2 / 3);
			DicRirekiView.ClearBackgroundColor();
			View.AddSubview(DicRirekiView);

			MyImageView imageA = new MyImageView(Controller);
			imageA.SetFrame((int)(0.5 * CommonConst.INTERVAL), 0, 1 * CommonConst.INTERVAL, 1 * CommonConst.INTERVAL);
			imageA.SetImageFromFile(Resource.Drawable.iconlishijilu);
			DicRirekiView.AddSubview(imageA);

			MyLabel tvTitle = new MyLabel(Controller);
			tvTitle.SetFrame(0, (int)(0.8 * CommonConst.INTERVAL), DicRirekiView.LayoutParameters.Width, 2 * CommonConst.INTERVAL);
			tvTitle.SetBackgroundColor(Color.Rgb(238, 238, 238));
			tvTitle.SetTextFontSizeBold(CommonConst.INTERVAL * 16 / 20);
			tvTitle.SetBorderInfo(CommonConst.INTERVAL / 20, Color.LightGray);
			tvTitle.Text = LANG.getString("LANG_SET_INF_DICRIREKI");
			tvTitle.SetTextAlignment(Android.Views.GravityFlags.Center);
			DicRirekiView.AddSubview(tvTitle);

			MyButton btnClose = new MyButton(Controller);
			btnClose.SetBackgroundImage(Resource.Drawable.delete);
			btnClose.SetFrame((int)(DicRirekiView.LayoutParameters.Width - 1.5 * CommonConst.INTERVAL), CommonConst.INTERVAL + CommonConst.INTERVAL / 2, CommonConst.INTERVAL, CommonConst.INTERVAL);
			btnClose.Click += (a, o) =>
			{
				Controller.SubViewClose(DicRirekiView);
				DicRirekiView = null;
			};
			DicRirekiView.AddSubview(btnClose);

			MyScrollView scrollView = new MyScrollView(Controller, View);
			scrollView.SetFrame(0, tvTitle.GetRectPosition(), DicRirekiView.LayoutParameters.Width, (int)(DicRirekiView.LayoutParameters.Height - 3.5 * CommonConst.INTERVAL));
			scrollView.SetBackgroundColor(Color.White);
			scrollView.SetBorderInfo(CommonConst.INTERVAL / 20, Color.LightGray);
			DicRirekiView.AddSubview(scrollView);

			List<DicRirekiEntity> entityList = null;
			// History is read from the file every time the popup opens. Entries are listed in file
			// order as 2 INTERVAL rows, and a missing or empty list shows a no-data message
			// instead.
			JsonDicContent json = FileSystemForDicRireki.ReadJsonForDicRireki(CommonFileNameConst.JSON_PATH_DICRIREKI);
			if (json != null)
			{
				entityList = json.Rireki;
			}
			if (entityList != null && entityList.Count > 0)
			{
				float heightOneLine = CommonConst.INTERVAL * 2;
				for (int i = 0; i < entityList.Count; i++)
				{
					DicRirekiEntity entity = entityList[i];
					addItemToDicRireki(entity, i, scrollView, heightOneLine);
				}
			}
			else
			{
				MyLabel tvNoData = new MyLabel(Controller, LANG.getString("LANG_SET_INF_NODICRIREKI"));
				tvNoData.SetFrame(CommonConst.INTERVAL / 2, 2 * CommonConst.INTERVAL, scrollView.LayoutParameters.Width - CommonConst.INTERVAL, 4 * CommonConst.INTERVAL);
				tvNoData.SetTextFontSize(CommonConst.INTERVAL * 15 / 20);
				tvNoData.SetMultiLines();
				scrollView.AddSubview(tvNoData);
			}
		}

		/// <summary>
		/// An empty word does nothing. Any spinner from an earlier search is stopped before a new
		/// one is made.
		/// </summary>
		private void Search(string word, DictionaryTypeEntity entityType)
		{
			if (string.IsNullOrEmpty(word))
			{
				return;
			}

			if (indicatorView != null)
			{
				indicatorView.StopAnimating();
				indicatorView = null;
			}
			indicatorView = new MyActivityIndicatorView(Controller, View);

			System.Threading.Tasks.Task.Run(() =>
			{
				// With no selected type the web call is skipped, and the null result shows the
				// no-data message.
				DicSearchedInfoEntity entity = entityType == null ? null : WebHtmlService.getDictionaryInfoByWord(Controller, word, entityType.dicType);

				// Back on the UI thread, the spinner is stopped, speech takes the result's
				// dicType, and the result is drawn.
				Controller.RunOnUiThread(() =>
				{
					if (indicatorView != null)
					{
						indicatorView.StopAnimating();
						indicatorView = null;
					}

					if (entity != null)
					{
						speech.SetTransLang((TransLang)entity.dicType);
					}

					showSearchResult(entity, entityType);
				});
			});
		}

		/// <summary>
		/// Rebuilds the result view top to bottom, using posY as a running y cursor. It places the
		/// headword with a read button, an optional pronunciation, each meaning with an optional
		/// word-type tag, and numbered samples. A shown result is saved to history and the type's
		/// count is updated; when there are no searchedWords, only a centred no-data message
		/// appears.
		/// </summary>
		private void showSearchResult(DicSearchedInfoEntity entity, DictionaryTypeEntity entityType)
		{
			DicWebView.RemoveAllViews();

			if (entity != null && entity.searchedWords != null && entity.searchedWords.Count > 0)
			{
				MyLabel tvWord = new MyLabel(Controller);
				tvWord.SetFrame(CommonConst.INTERVAL * 2, CommonConst.INTERVAL, DicWebView.LayoutParameters.Width - CommonConst.INTERVAL, (int)(1.5 * CommonConst.INTERVAL));
				tvWord.SetTextFontSizeBold(CommonConst.INTERVAL * 23 / 20);
				tvWord.Text = entity.word;
				DicWebView.AddSubview(tvWord);

				MyButton btnReadWord = new MyButton(Controller);
				btnReadWord.SetFrame(CommonConst.INTERVAL / 2, CommonConst.INTERVAL * 5 / 4, CommonConst.INTERVAL, CommonConst.INTERVAL);
				btnReadWord.ClearBackgroundColor();
				btnReadWord.SetBackgroundImage(Resource.Drawable.xiaoyin);
				btnReadWord.Click += btnReadFrom_Click;
				btnReadWord.objData = entity.word;
				DicWebView.AddSubview(btnReadWord);

				float posY = tvWord.GetRectPosition() + CommonConst.INTERVAL;

				if (!string.IsNullOrEmpty(entity.wordpro))
				{
					MyLabel tvWordpro = new MyLabel(Controller, entity.wordpro);
					tvWordpro.SetFrame(CommonConst.INTERVAL / 2, posY, DicWebView.LayoutParameters.Width - CommonConst.INTERVAL, 1 * CommonConst.INTERVAL);
					tvWordpro.SetTextFontSizeBold(CommonConst.INTERVAL * 15 / 20);
					DicWebView.AddSubview(tvWordpro);
					posY = tvWordpro.GetRectPosition() + CommonConst.INTERVAL;
				}

				foreach (WordsEntity entity1 in entity.searchedWords)
				{
					// Meaning text starts at 1 INTERVAL, or at 3.5 INTERVAL when a word-type tag
					// takes the 0.5–3.0 INTERVAL slot.
					float x = CommonConst.INTERVAL;
					if (!string.IsNullOrEmpty(entity1.wordType))
					{
						x = (float)(3.5 * CommonConst.INTERVAL);
						MyLabel tvWordType = new MyLabel(Controller);
						tvWordType.SetFrame((int)(CommonConst.INTERVAL / 2), (int)posY, (int)(2.5 * CommonConst.INTERVAL), CommonConst.INTERVAL);
						tvWordType.SetTextFontSizeBold(CommonConst.INTERVAL * 13 / 20);
						tvWordType.Text = entity1.wordType;
						tvWordType.SetTextAlignment(Android.Views.GravityFlags.Center);
						tvWordType.SetBackgroundColor(Color.Gray);
						DicWebView.AddSubview(tvWordType);
					}
					MyLabel tvWordMeaning = new MyLabel(Controller, entity1.word);
					tvWordMeaning.SetTextFontSize(CommonConst.INTERVAL * 17 / 20);
					tvWordMeaning.SetMultiLines();
					tvWordMeaning.SetRectForAutoHeight(x, posY, DicWebView.LayoutParameters.Width - x - (float)(1.5 * CommonConst.INTERVAL));
					tvWordMeaning.SetTextAlignment(Android.Views.GravityFlags.Left | Android.Views.GravityFlags.Top);
					DicWebView.AddSubview(tvWordMeaning);

					MyButton btnReadWordMeaning = new MyButton(Controller);
					btnReadWordMeaning.SetFrame((int)(DicWebView.LayoutParameters.Width - 1.5 * CommonConst.INTERVAL), (int)posY, CommonConst.INTERVAL, CommonConst.INTERVAL);
					btnReadWordMeaning.ClearBackgroundColor();
					btnReadWordMeaning.SetBackgroundImage(Resource.Drawable.xiaoyin);
					btnReadWordMeaning.Click += btnRead_Click;
					// The lazy pattern removes each parenthesised part before the text is read
					// aloud. For example, "go (past went)" is spoken as "go ".
					Regex rx = new Regex("[(].*?[)]");
					btnReadWordMeaning.objData = rx.Replace(entity1.word, "");
					DicWebView.AddSubview(btnReadWordMeaning);

					// A 1 dp gap, converted to pixels, separates consecutive blocks.
					posY = tvWordMeaning.GetRectPosition() + CommonFunction.ConvertDp2Px(Controller, 1);
					if (!string.IsNullOrEmpty(entity1.wordpro))
					{
						posY += CommonConst.INTERVAL;
						MyLabel tvWordproMeaning = new MyLabel(Controller, entity1.wordpro);
						tvWordproMeaning.SetMultiLines();
						tvWordproMeaning.SetRectForAutoHeight(x, posY, DicWebView.LayoutParameters.Width - x - (float)(1.5 * CommonConst.INTERVAL));
						tvWordproMeaning.SetTextFontSize(CommonConst.INTERVAL * 15 / 20);
						DicWebView.AddSubview(tvWordproMeaning);
						posY = tvWordproMeaning.GetRectPosition() + CommonFunction.ConvertDp2Px(Controller, 1);
					}
				}

				if (entity.searchedSample != null && entity.searchedSample.Count > 0)
				{
					posY += CommonConst.INTERVAL;
					MyLabel tvExample = new MyLabel(Controller);
					tvExample.SetFrame(CommonConst.INTERVAL / 2, (int)posY, 4 * CommonConst.INTERVAL, (int)(1.3 * CommonConst.INTERVAL));
					tvExample.SetTextFontSizeBold(CommonConst.INTERVAL * 16 / 20);
					tvExample.Text = LANG.getString("LANG_SET_TTL_SAMPLE");
					tvExample.SetTextAlignment(Android.Views.GravityFlags.Center);
					tvExample.SetBackgroundColor(Color.Rgb(100, 149, 237));
					DicWebView.AddSubview(tvExample);

					MyLabel tvLine = new MyLabel(Controller);
					tvLine.SetFrame(CommonConst.INTERVAL / 4, (int)(posY + 1.3 * CommonConst.INTERVAL), (int)(DicWebView.LayoutParameters.Width - 0.5 * CommonConst.INTERVAL), CommonConst.INTERVAL / 10);
					tvLine.SetBackgroundColor(Color.Gray);
					DicWebView.AddSubview(tvLine);

					posY = tvLine.GetRectPosition() + CommonConst.INTERVAL / 2;

					int num = 1;
					foreach (WordSampleEntity entityWordSample in entity.searchedSample)
					{
						MyLabel tvNo = new MyLabel(Controller);
						tvNo.SetFrame(CommonConst.INTERVAL / 2, (int)posY, CommonConst.INTERVAL, CommonConst.INTERVAL);
						tvNo.SetTextFontSizeBold(CommonConst.INTERVAL * 13 / 20);
						tvNo.Text = num.ToString();
						tvNo.SetTextAlignment(Android.Views.GravityFlags.Center);
						tvNo.SetBackgroundColor(Color.LightGray);
						DicWebView.AddSubview(tvNo);

						// Each sample shows sentence1 in grey, read with StartFrom, and sentence2
						// below it in blue, read with Start. The next sample begins under
						// sentence2.
						MyLabel tvSample1 = new MyLabel(Controller, entityWordSample.sentence1);
						tvSample1.SetTextAlignment(Android.Views.GravityFlags.Left | Android.Views.GravityFlags.Top);
						tvSample1.SetMultiLines();
						tvSample1.SetTextFontSize(CommonConst.INTERVAL * 17 / 20);
						tvSample1.SetRectForAutoHeight(CommonConst.INTERVAL * (float)1.7, posY, DicWebView.LayoutParameters.Width - CommonConst.INTERVAL * 3);
						tvSample1.SetTextColor(Color.Gray);
						DicWebView.AddSubview(tvSample1);

						MyButton btnReadSample1 = new MyButton(Controller);
						btnReadSample1.SetFrame(DicWebView.LayoutParameters.Width - CommonConst.INTERVAL, (int)posY, CommonConst.INTERVAL, CommonConst.INTERVAL);
						btnReadSample1.ClearBackgroundColor();
						btnReadSample1.SetBackgroundImage(Resource.Drawable.xiaoyin);
						btnReadSample1.Click += btnReadFrom_Click;
						btnReadSample1.objData = entityWordSample.sentence1;
						DicWebView.AddSubview(btnReadSample1);

						MyLabel tvSample2 = new MyLabel(Controller, entityWordSample.sentence2);
						tvSample2.SetTextFontSize(CommonConst.INTERVAL * 17 / 20);
						tvSample2.SetTextAlignment(Android.Views.GravityFlags.Left | Android.Views.GravityFlags.Top);
						tvSample2.SetMultiLines();
						tvSample2.SetRectForAutoHeight(CommonConst.INTERVAL * (float)1.7, tvSample1.GetRectPosition(), DicWebView.LayoutParameters.Width - CommonConst.INTERVAL * 3);
						tvSample2.SetTextColor(Color.Blue);
						DicWebView.AddSubview(tvSample2);

						MyButton btnReadSample2 = new MyButton(Controller);
						btnReadSample2.SetFrame(DicWebView.LayoutParameters.Width - CommonConst.INTERVAL, tvSample1.GetRectPosition(), CommonConst.INTERVAL, CommonConst.INTERVAL);
						btnReadSample2.ClearBackgroundColor();
						btnReadSample2.SetBackgroundImage(Resource.Drawable.xiaoyin);
						btnReadSample2.Click += btnRead_Click;
						btnReadSample2.objData = entityWordSample.sentence2;
						DicWebView.AddSubview(btnReadSample2);

						posY = tvSample2.GetRectPosition();
						num++;
					}
				}

				// The history entry takes its word from the search field at display time, not from
				// the word passed to Search. The type comes from entityType.
				DicRirekiEntity entityDicRireki = new DicRirekiEntity();
				entityDicRireki.searchWord = SearchBar.Text.Trim();
				entityDicRireki.dicType = entityType.dicType;
				entityDicRireki.kbnMei = entityType.kbnMei;
				FileSystemForDicRireki.WriteJsonForDicRireki(CommonFileNameConst.JSON_PATH_DICRIREKI, entityDicRireki);
				FileSystemForDicType.UpdateCountForDicType(CommonFileNameConst.JSON_PATH_DICTYPE, entityType);
			}
			else
			{
				MyLabel tvNone = new MyLabel(Controller, LANG.getString("LANG_SET_HTML_DIC_NODATA"));
				tvNone.SetTextFontSize(CommonConst.INTERVAL * 18 / 20);
				tvNone.SetMultiLines();
				tvNone.SetRectForAutoHeight(CommonConst.INTERVAL, DicWebView.LayoutParameters.Height / 2 - 3 * CommonConst.INTERVAL, DicWebView.LayoutParameters.Width - CommonConst.INTERVAL);
				tvNone.SetTextAlignment(Android.Views.GravityFlags.Center);
				DicWebView.AddSubview(tvNone);
			}
		}

		/// <summary>
		/// Reads the button's objData string through speech.Start. An open type popup is closed and
		/// reading still happens, but an open history popup is only closed. An empty string is not
		/// read.
		/// </summary>
		private void btnRead_Click(object sender, EventArgs e)
		{
			SearchBar.EndEditing(true);

			if (DicTypeView != null)
			{
				Controller.SubViewClose(DicTypeView);
				DicTypeView = null;
			}
			if (DicRirekiView != null)
			{
				Controller.SubViewClose(DicRirekiView);
				DicRirekiView = null;
				return;
			}

			String strRead = (string)((MyButton)sender).objData;
			if (!string.IsNullOrEmpty(strRead))
			{
				speech.Start(strRead);
			}
		}

		/// <summary>
		/// Same as btnRead_Click except it calls speech.StartFrom. The headword and sentence1
		/// buttons use this handler.
		/// </summary>
		private void btnReadFrom_Click(object sender, EventArgs e)
		{
			SearchBar.EndEditing(true);

			if (DicTypeView != null)
			{
				Controller.SubViewClose(DicTypeView);
				DicTypeView = null;
			}
			if (DicRirekiView != null)
			{
				Controller.SubViewClose(DicRirekiView);
				DicRirekiView = null;
				return;
			}

			String strRead = (string)((MyButton)sender).objData;
			if (!string.IsNullOrEmpty(strRead))
			{
				speech.StartFrom(strRead);
			}
		}

		/// <summary>
		/// Builds one history row at y = count × heightOneLine. The row is one pixel taller than
		/// that step, so neighbouring rows overlap by a pixel. The word sits on the left and kbnMei
		/// is right-aligned before the last INTERVAL.
		/// </summary>
		private void addItemToDicRireki(DicRirekiEntity entity, int count, MyScrollView scrollView, float heightOneLine)
		{
			MyButton btnItem = new MyButton(Controller, scrollView);
			btnItem.SetFrame(0, (int)(count * heightOneLine), scrollView.LayoutParameters.Width, (int)heightOneLine + 1);
			btnItem.SetBackgroundColor(Color.Rgb(238, 238, 238));
			btnItem.SetBorderInfo(CommonConst.INTERVAL / 20, Color.Gray);
			btnItem.objData = entity;
			btnItem.Click += toSearchByRireki_Click;
			scrollView.AddSubview(btnItem);

			MyLabel tvWord = new MyLabel(Controller);
			tvWord.SetFrame(CommonConst.INTERVAL, (int)(heightOneLine / 2 - CommonConst.INTERVAL / 2), btnItem.LayoutParameters.Width - 3 * CommonConst.INTERVAL, CommonConst.INTERVAL);
			tvWord.SetTextFontSizeBold(CommonConst.INTERVAL * 17 / 20);
			tvWord.Text = entity.searchWord;
			btnItem.AddSubview(tvWord);

			MyLabel tvTypeName = new MyLabel(Controller);
			tvTypeName.SetFrame(btnItem.LayoutParameters.Width - 3 * CommonConst.INTERVAL, (int)(heightOneLine / 2 - CommonConst.INTERVAL / 2), 2 * CommonConst.INTERVAL, CommonConst.INTERVAL);
			tvTypeName.SetTextFontSize(CommonConst.INTERVAL * 15 / 20);
			tvTypeName.SetTextAlignment(Android.Views.GravityFlags.Right | Android.Views.GravityFlags.CenterVertical);
			tvTypeName.Text = entity.kbnMei;
			btnItem.AddSubview(tvTypeName);
		}

		/// <summary>
		/// Rebuilds a DictionaryTypeEntity from the entry's dicType and kbnMei only, so usedCount
		/// keeps its default. It makes that type the selection, fills the field, searches, and
		/// closes the popup. The recognizer language and the saved current type are not changed
		/// here.
		/// </summary>
		private void toSearchByRireki_Click(object sender, EventArgs e)
		{
			MyButton button = (MyButton)sender;
			DicRirekiEntity entity = (DicRirekiEntity)button.objData;

			DictionaryTypeEntity entity1 = new DictionaryTypeEntity();
			entity1.dicType = entity.dicType;
			entity1.kbnMei = entity.kbnMei;

			SearchBar.Text = entity.searchWord;
			DicName.Text = entity.kbnMei;
			DicName.objData = entity1;
			Search(entity.searchWord, entity1);

			Controller.SubViewClose(DicRirekiView);
			DicRirekiView = null;
		}

        /// <summary>
        /// Handler for the recognizer's Recognition event. It replaces the field text and does not
        /// start a search.
        /// </summary>
        private void SetSearchText(string buffer)
        {
            SearchBar.Text = buffer;
        }
    }
}
