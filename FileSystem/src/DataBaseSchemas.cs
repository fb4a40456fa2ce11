/*
 * Declares the data shapes the program passes around. Each is a plain class marked [DataContract],
 * and serializers that honour these attributes read or write only its [DataMember]
 * auto-properties. None has behaviour or validation, so a missing string or list stays null and a
 * missing number stays zero. Several classes nest others through lists, such as ReciteGrpEntity
 * holding detail and section lists, and DicSearchedInfoEntity holding related words and sample
 * sentences. BookMastInfoEntity, DicRirekiEntity and DictionaryTypeEntity are also written to the
 * JSON history files by the FileSystemFor classes, so their property names are the keys stored on
 * disk.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace FileSystem
{
	/// <summary>
	/// Locates downloadable material for one book section item. The country, book, section and
	/// serial keys are all strings here, and further URL paths, each with its own order value, sit
	/// in selItemList.
	/// </summary>
	[DataContract]//修正時にはjavaのも修正してください
	public class BookDownloadUrlEntity
	{
		[DataMember]
		public string countryCd { get; set; }		//国コード
		[DataMember]
		public string bookCd { get; set; }	//学習書
		[DataMember]
		public string sectionBang { get; set; }	//セクション
		[DataMember]
		public string snBang { get; set; }	//通し番号
		[DataMember]
		public string urlPath { get; set; }	//URLのPATH
		/// <summary>
		/// Null unless assigned. Each entry carries an int orderBy, but nothing in this class sorts
		/// them, so readers get them in stored order.
		/// </summary>
		[DataMember]
		public List<SelItemEntity> selItemList { get; set; }
	}
	/// <summary>
	/// Book master record, also stored as the element type of the book history file by
	/// FileSystemForBookRireki. Renaming a member changes the JSON key, and stored entries would
	/// then load with that member empty.
	/// </summary>
	[DataContract]//修正時にはjavaのも修正してください
	public class BookMastInfoEntity
	{
		/// <summary>
		/// FileSystemForBookRireki compares this with string.Equals to find and drop older history
		/// entries for the same book. It must be non-null on the entry being written, and the match
		/// is case-sensitive.
		/// </summary>
		[DataMember]
		public string bookCd { get; set; }	//学習書コード
		[DataMember]
		public string countyCd { get; set; }	//国コード
		[DataMember]
		public string bookMei { get; set; }	//学習書名称
		[DataMember]
		public string bookPic { get; set; }	//学習書画像(PATH)
		[DataMember]
		public string bikou { get; set; }	//備考
		[DataMember]
		public string bookType { get; set; }	//学習書形式区分(単語 or 課別)
		[DataMember]
		public string saleUmu { get; set; }	//物販機能有無区分
		/// <summary>
		/// Price and the two counts below are strings, so no numeric parsing or range check happens
		/// at this layer. Callers convert them before doing arithmetic.
		/// </summary>
		[DataMember]
		public string salePrice { get; set; }	//学習書価格
		[DataMember]
		public string saleTotalCount { get; set; }	//瀬属学習書アイテム件数
		[DataMember]
		public string saleKiniiriKount { get; set; }	//お気に入りクリック数
		/// <summary>
		/// The sale URLs are three separate numbered members rather than a list, so a fourth URL
		/// needs a new member.
		/// </summary>
		[DataMember]
		public string saleUrl_1 { get; set; }	//物販URLアドレス[1]
		[DataMember]
		public string saleUrl_2 { get; set; }	//物販URLアドレス[2]
		[DataMember]
		public string saleUrl_3 { get; set; }	//物販URLアドレス[3]
	}
	/// <summary>
	/// Carries a customer code together with the last studied book's name and image path.
	/// </summary>
	[DataContract]//修正時にはjavaのも修正してください
	public class BookRirekiEntity{
		[DataMember]
		public string yqrCd { get; set; }	// 願客コード
		[DataMember]
		public string bookMei { get; set; }	//最後学習した学習書名
		[DataMember]
		public string bookPic { get; set; }	//最後学習した学習書画像（PATH）
		[DataMember]
		public string title { get; set; }	//取得結果
	}
	/// <summary>
	/// Element of the dictionary search history. FileSystemForDicRireki deduplicates on searchWord
	/// alone, so a newer entry with the same word replaces an older one even when dicType differs.
	/// </summary>
	[DataContract]//修正時にはjavaのも修正してください
	public class DicRirekiEntity
	{
		[DataMember]
		public string searchWord { get; set; }		//検索語
		[DataMember]
		public int dicType { get; set; }	//辞書コード
		[DataMember]
		public string kbnMei { get; set; }
	}
	/// <summary>
	/// Result of one dictionary lookup: headword data for one dicType, plus related words and
	/// sample sentences, both lists null unless filled.
	/// </summary>
	[DataContract]//修正時にはjavaのも修正してください
	public class DicSearchedInfoEntity{
		[DataMember]
		public int dicType { get; set; }	//辞書コード
		[DataMember]
		public string word { get; set; }	//単語
		[DataMember]
		public string wordpro { get; set; }	//単語発音
		[DataMember]
		public string wordSound { get; set; }	//単語音声
        [DataMember]
        public List<WordsEntity> searchedWords { get; set; }
        [DataMember]
        public List<WordSampleEntity> searchedSample { get; set; }
    }
	/// <summary>
	/// One dictionary type with its use count. FileSystemForDicType keeps a list of these in its
	/// file and treats dicType as the key when checking for duplicates.
	/// </summary>
	[DataContract]//修正時にはjavaのも修正してください
	public class DictionaryTypeEntity
	{
		[DataMember]
		public int dicType { get; set; }	//辞書コード
		[DataMember]
		public string kbnMei { get; set; }	//名前
		/// <summary>
		/// A double that UpdateCountForDicType raises by one per call. It starts at whatever value
		/// the entity held when WriteJsonForDicType first added it.
		/// </summary>
		[DataMember]
		public double usedCount { get; set; }	//使用回数
	}
	/// <summary>
	/// History of one homework set: the book, the homework category and a position number, with the
	/// question records in hwkDetail.
	/// </summary>
	[DataContract]//修正時にはjavaのも修正してください
	public class HwkRirekiEntity
	{
		[DataMember]
		public string bookCd { get; set; }	//ワークブックコード
		[DataMember]
		public string homeworkKbn { get; set; }	//課題区分
		[DataMember]
		public int position { get; set; }	//小テスト番
        [DataMember]
        public List<HwkTypeAEntity> hwkDetail { get; set; }
	}
	/// <summary>
	/// One choice of a homework question. snBang is an int here, unlike the string snBang in
	/// BookDownloadUrlEntity.
	/// </summary>
	[DataContract]//修正時にはjavaのも修正してください
	public class HwkSelItemEntity
	{
		[DataMember]
		public int snBang { get; set; }	//通し番
		[DataMember]
		public string selItem { get; set; }	//選択肢
	}
	/// <summary>
	/// Settings for one homework run. isAutoSound is a bool here, while ReciteGrpEntity uses an int
	/// autoSoundKbn.
	/// </summary>
	[DataContract]//修正時にはjavaのも修正してください
	public class HwkSetupEntity
	{
		[DataMember]
		public string bookCd { get; set; }	//ワークブックコード
		[DataMember]
		public string homeworkKbn { get; set; }
		[DataMember]
		public int sectionBang { get; set; }
		[DataMember]
		public int facilityValue { get; set; }
		[DataMember]
		public bool isAutoSound { get; set; }
	}
	/// <summary>
	/// One A-form homework question with its answer, explanation and choices. sectionBang and qusNo
	/// are ints, so a missing value deserializes as 0, not null.
	/// </summary>
	[DataContract]//修正時にはjavaのも修正してください
	public class HwkTypeAEntity
	{
		[DataMember]
		public string homeworkKbn { get; set; }
		[DataMember]
		public string bookCd { get; set; }	//ワークブックコード
		[DataMember]
		public int sectionBang { get; set; }	//課別
		[DataMember]
		public int qusNo { get; set; }	//通し番
		[DataMember]
		public string title { get; set; }	//問題文
		[DataMember]
		public string qusContent { get; set; }	//問題詳しい説明
		[DataMember]
		public string answer { get; set; }	//問題の正解
		[DataMember]
		public string content { get; set; }	//答の説明
		[DataMember]
		public string isRead { get; set; }	//読み方(KB1=読み/KB2=プレゼン／KB3=その他)
		/// <summary>
		/// Choices for the question, null unless filled. Their order is the list order, since
		/// HwkSelItemEntity has no order member besides snBang.
		/// </summary>
		[DataMember]
		public List<HwkSelItemEntity> selItemList { get; set; }
	}
	/// <summary>
	/// B-form question holding only a title, an audio file path and the expected answer.
	/// </summary>
	[DataContract]//修正時にはjavaのも修正してください
	public class HwkTypeBEntity
	{
		[DataMember]
		public string title { get; set; }	//title
		[DataMember]
		public string audioPath { get; set; }	//音声ファイル
		[DataMember]
		public string answer { get; set; }	//答
	}

	[DataContract]//修正時にはjavaのも修正してください
	public class HwkTypeInfoEntity
	{
		[DataMember]
		public string bookCd { get; set; }	//ワークブックコード
		[DataMember]
		public string homeworkKbn { get; set; }	//課題区分
		[DataMember]
		public string kbnMei { get; set; }	//課題名称
	}
	/// <summary>
	/// Pairs a key with one info string. That member can hold either of the two values noted beside
	/// it, so the reader must know from context which one is present.
	/// </summary>
	[DataContract]//修正時にはjavaのも修正してください
	public class KeyInfoEntity{
		[DataMember]
		public string key { get; set; }	//keyValue
		[DataMember]
		public string info { get; set; }	//パスワードまたはメールアドレス
	}
	/// <summary>
	/// Word-book detail with int sectionBang, snBang and orderBy. MyWordRirekiEntity has the same
	/// fields as strings, with an int bookCd in place of onlineGrpCd, so values need conversion to
	/// move between them.
	/// </summary>
	[DataContract]//修正時にはjavaのも修正してください
	public class MyWordDetailEntity
	{
		[DataMember]
		public string countyCd { get; set; }	//国コード
		[DataMember]
		public string onlineGrpCd { get; set; }	//グループコード
		[DataMember]
		public int sectionBang { get; set; }	//課別
		[DataMember]
		public int snBang { get; set; }	//通し番
		[DataMember]
		public int orderBy { get; set; }	//表示順
		[DataMember]
		public string word { get; set; }	//単語
		[DataMember]
		public string picPath { get; set; }	//画像パス
		[DataMember]
		public string wordpro { get; set; }	//単語発音
		[DataMember]
		public string resultWord { get; set; }	//答え
		[DataMember]
		public string wordSound { get; set; }	//音声ファイル
		[DataMember]
		public string reciteKbn { get; set; }	//覚えたKBN
	}
	[DataContract]//修正時にはjavaのも修正してください
	public class MyWordRirekiEntity
	{
		[DataMember]
		public string countryCd { get; set; }	// 国コード
		[DataMember]
		public int bookCd { get; set; }	// 単語帳コード
		[DataMember]
		public string sectionBang { get; set; }	//課別
		[DataMember]
		public string snBang { get; set; }	//通し番
		[DataMember]
		public string orderBy { get; set; }	//表示順
		[DataMember]
		public string word { get; set; }	//単語
		[DataMember]
		public string picPath { get; set; }	//画像パス
		[DataMember]
		public string wordpro { get; set; }	//単語発音
		[DataMember]
		public string resultWord { get; set; }	//答え
		[DataMember]
		public string wordSound { get; set; }	//音声ファイル
		[DataMember]
		public string reciteKbn { get; set; }	//覚えたKBN
	}
	/// <summary>
	/// One notification. isRead is a bool here, whereas HwkTypeAEntity's isRead is a string code.
	/// </summary>
	[DataContract]//修正時にはjavaのも修正してください
	public class NotificationEntity
	{
		[DataMember]
		public string requestId { get; set; }	//依頼ID
		[DataMember]
		public bool isRead { get; set; }	//既読フラグ
		[DataMember]
		public string title { get; set; }	//依頼題名(title)
		[DataMember]
		public string content { get; set; }	//依頼内容(contnet)
		[DataMember]
		public string minPic { get; set; }	//依頼一覧画像(Path)
		[DataMember]
		public string bigPic { get; set; }	//依頼詳細画像(Path)
		[DataMember]
		public string linkUrl { get; set; }	//依頼詳細内「こちらから」のリンクのURLアドレス
		/// <summary>
		/// Creation date kept as text; this class fixes no format for it.
		/// </summary>
		[DataMember]
		public string updateDt { get; set; }	//作成日
	}
	/// <summary>
	/// Notification list paired with a datetime string. The class itself does not tie that value to
	/// the entries.
	/// </summary>
	[DataContract]//修正時にはjavaのも修正してください
	public class NotificationInfo
	{
		[DataMember]
		public string datetime { get; set; }
		[DataMember]
		public List<NotificationEntity> listEntity { get; set; }
	}
	/// <summary>
	/// Online video item within a group and section. Every key member, including sectionBang and
	/// snBang, is a string.
	/// </summary>
	[DataContract]//修正時にはjavaのも修正してください
	public class OnlinevDetailEntity
	{
		[DataMember]
		public string countyCd { get; set; }	//国コード
		[DataMember]
		public string onlineGrpCd { get; set; }	//グループコード
		[DataMember]
		public string sectionBang { get; set; }	//課別
		[DataMember]
		public string snBang { get; set; }	//通し番
		[DataMember]
		public string title { get; set; }	//タイトル
		[DataMember]
		public string bookPic { get; set; }	//画像パス
		[DataMember]
		public string content { get; set; }	//説明
		[DataMember]
		public string videoPath { get; set; }	//動画URL
		[DataMember]
		public string bookViewKbn { get; set; }	//本を見る／見ない
	}

	/// <summary>
	/// Online video group header. kiniiriCount is text, like the counts in BookMastInfoEntity.
	/// </summary>
	[DataContract]//修正時にはjavaのも修正してください
	public class OnlinevGrpEntity
	{
		[DataMember]
		public string countyCd { get; set; }	//国コード
		[DataMember]
		public string onlineGrpCd { get; set; }	//グループコード
		[DataMember]
		public string onlineGrpPic { get; set; }	//グループ画像パス
		[DataMember]
		public string bikou{ get; set; }	//備考
		[DataMember]
		public string onlineGrpType { get; set; }	//グループ形式区分(絵で覚え／課別)
		[DataMember]
		public string title { get; set; }	//タイトル
		[DataMember]
		public string content { get; set; }	//説明
		[DataMember]
		public string kiniiriCount { get; set; }	//気に入りクリック数
	}

	/// <summary>
	/// Section within an online video group. sectionBang is a string here but an int in
	/// ReciteSectionEntity.
	/// </summary>
	[DataContract]//修正時にはjavaのも修正してください
	public class OnlinevSectionEntity
	{
		[DataMember]
		public string countyCd { get; set; }	//国コード
		[DataMember]
		public string onlineGrpCd { get; set; }	//グループコード
		[DataMember]
		public string sectionBang { get; set; }	//課別
		[DataMember]
		public string title { get; set; }	//課別名称
		[DataMember]
		public string content { get; set; }	//課別紹介
		[DataMember]
		public string bookPic { get; set; }	//課別画像パス
	}
	[DataContract]//修正時にはjavaのも修正してください
	public class PrivacyPolicyEntity
	{
		[DataMember]
		public string title { get; set; }	//title
		[DataMember]
		public string message { get; set; }	//message
		[DataMember]
		public string buttonOk { get; set; }	//ボタンOkの表示テキスト
		[DataMember]
		public string buttonCancel { get; set; }	//ボタンキャンセルの表示テキスト
	}
	/// <summary>
	/// One word to recite, with its sample sentences in sampleInfo, which is null unless filled.
	/// </summary>
	[DataContract]//修正時にはjavaのも修正してください
	public class ReciteDetailEntity
	{
		[DataMember]
		public string countyCd { get; set; }	//国コード
		[DataMember]
		public string onlineGrpCd { get; set; }	//グループコード
		[DataMember]
		public int sectionBang { get; set; }	//課別
		[DataMember]
		public string word { get; set; }	//単語
		[DataMember]
		public string picPath { get; set; }	//画像パス
		[DataMember]
		public string wordpro { get; set; }	//単語発音
		[DataMember]
		public string resultWord { get; set; }	//答え
		[DataMember]
		public string wordSound { get; set; }	//音声ファイル
		[DataMember]
		public string reciteKbn { get; set; }	//覚えたKBN
		[DataMember]
		public List<WordSampleEntity> sampleInfo { get; set; }
	}
	/// <summary>
	/// Recitation group that bundles its words in detailInfo and its sections in sectionInfo. The
	/// three review values are strings.
	/// </summary>
	[DataContract]//修正時にはjavaのも修正してください
	public class ReciteGrpEntity
	{
		[DataMember]
		public string countyCd { get; set; }	//国コード
		[DataMember]
		public string onlineGrpCd { get; set; }	//グループコード
		[DataMember]
		public string onlineGrpPic { get; set; }	//グループ画像パス
		[DataMember]
		public string onlineGrpType { get; set; }	//グループ形式区分(絵で覚え／課別)
		[DataMember]
		public string title { get; set; }	//タイトル
		[DataMember]
		public List<ReciteDetailEntity> detailInfo { get; set; }
		[DataMember]
		public List<ReciteSectionEntity> sectionInfo { get; set; }
		[DataMember]
		public string reviewWordForAll { get; set; }	//すべて単語の復習頻度
		[DataMember]
		public string reviewWordForNama { get; set; }	//新规単語の復習頻度
		[DataMember]
		public string reviewWordForZumi { get; set; }	//記憶済単語の復習頻度
		[DataMember]
		public int autoSoundKbn { get; set; }
	}
	[DataContract]//修正時にはjavaのも修正してください
	public class ReciteSectionEntity
	{
		[DataMember]
		public string countyCd { get; set; }	//国コード
		[DataMember]
		public string onlineGrpCd { get; set; }	//グループコード
		[DataMember]
		public int sectionBang { get; set; }	//課別
		[DataMember]
		public string title { get; set; }	//課別名称
	}
	/// <summary>
	/// One ordered URL path, used inside BookDownloadUrlEntity.selItemList.
	/// </summary>
	[DataContract]//修正時にはjavaのも修正してください
	public class SelItemEntity
	{
		[DataMember]
		public int orderBy { get; set; }	//順
        [DataMember]
        public string urlPath { get; set; }	//URLのPATH
    }
	/// <summary>
	/// Tool entry whose icon and type are declared as object, so their serialized shape depends on
	/// the runtime value assigned.
	/// </summary>
	[DataContract]//修正時にはjavaのも修正してください
	public class ToolsEntity
	{
		[DataMember]
		public object toolIcon { get; set; }
		[DataMember]
		public object toolType { get; set; }
		[DataMember]
		public string toolName { get; set; }
	}
	/// <summary>
	/// Translation of one sentence under one dicType, with transResult and transOk kept side by
	/// side.
	/// </summary>
	[DataContract]//修正時にはjavaのも修正してください
	public class TransSearchedInfoEntity
    {
		[DataMember]
		public int dicType { get; set; }	//辞書コード
		[DataMember]
		public string sentence { get; set; }	//センテンス
		[DataMember]
		public string transResult { get; set; }	//翻訳結果
		[DataMember]
		public string transOk { get; set; }	//正訳
	}
	/// <summary>
	/// User profile with credentials and contact details. Every member is a string except the int
	/// userPoint.
	/// </summary>
	[DataContract]//修正時にはjavaのも修正してください
	public class UserInfoEntity 
		{
		[DataMember]
		public string userId { get; set; }	//ユーザーID
		[DataMember]
		public string password { get; set; }	//パスワード
		[DataMember]
		public string authKbn { get; set; }	//ログオン区分
		[DataMember]
		public string userPic { get; set; }
		[DataMember]
		public int userPoint { get; set; }	//ポイント
		[DataMember]
		public string nickName { get; set; }	//ニックネーム
		[DataMember]
		public string sex { get; set; }	//性別
		[DataMember]
		public string postCode { get; set; }	//郵便
		[DataMember]
		public string address { get; set; }	//住所
		[DataMember]
		public string fixTel { get; set; }	//固定電話
		[DataMember]
		public string tel { get; set; }	//幹線
		[DataMember]
		public string birth { get; set; }	//生年月日
		[DataMember]
		public string mail { get; set; }	//メール
	}
	/// <summary>
	/// Up to two sample sentences, each paired with its own sound file path; a third needs new
	/// members.
	/// </summary>
	[DataContract]//修正時にはjavaのも修正してください
	public class WordSampleEntity
	{
		[DataMember]
		public string sentence1 { get; set; }	//サンプル文(1)
		[DataMember]
		public string sentence2 { get; set; }	//サンプル文(2)
		[DataMember]
		public string sentence1Sound { get; set; }	//音声ファイル(1)
		[DataMember]
		public string sentence2Sound { get; set; }	//音声ファイル(2)
	}
	/// <summary>
	/// Related word entry used in DicSearchedInfoEntity.searchedWords.
	/// </summary>
	[DataContract]//修正時にはjavaのも修正してください
public class WordsEntity
{
	[DataMember]
	public string word { get; set; }	//単語
	[DataMember]
	public string wordpro { get; set; }	//単語発音
	[DataMember]
	public string wordType { get; set; }
	[DataMember]
	public string wordSound { get; set; }	//単語音声
}


}
