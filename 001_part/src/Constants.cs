/// <summary>
/// Holds the game's shared strings and settings: item and dinner counter names, share text, timing
/// and frame values, scene object names, and the Japanese script for the tutorial and for three
/// characters' endings. Most members are const or readonly. LOCK_BUTTON_INTERVAL, MAX_FRAMERATE and
/// HEART_LOCATION are plain statics that any code with access can reassign while the game runs.
/// </summary>
public class Constants {
    /// <summary>
    /// Each of these sixteen values repeats its constant's name exactly, with items numbered 1 to
    /// 10 and dinners 1 to 5.
    /// </summary>
    public const string BONUS_TUTORIAL_COUNT = "BONUS_TUTORIAL_COUNT";
    public const string ITEM1_BUY_COUNT = "ITEM1_BUY_COUNT";
    public const string ITEM2_BUY_COUNT = "ITEM2_BUY_COUNT";
    public const string ITEM3_BUY_COUNT = "ITEM3_BUY_COUNT";
    public const string ITEM4_BUY_COUNT = "ITEM4_BUY_COUNT";
    public const string ITEM5_BUY_COUNT = "ITEM5_BUY_COUNT";
    public const string ITEM6_BUY_COUNT = "ITEM6_BUY_COUNT";
    public const string ITEM7_BUY_COUNT = "ITEM7_BUY_COUNT";
    public const string ITEM8_BUY_COUNT = "ITEM8_BUY_COUNT";
    public const string ITEM9_BUY_COUNT = "ITEM9_BUY_COUNT";
    public const string ITEM10_BUY_COUNT = "ITEM10_BUY_COUNT";
    public const string DINNER1_BUY_COUNT = "DINNER1_BUY_COUNT";
    public const string DINNER2_BUY_COUNT = "DINNER2_BUY_COUNT";
    public const string DINNER3_BUY_COUNT = "DINNER3_BUY_COUNT";
    public const string DINNER4_BUY_COUNT = "DINNER4_BUY_COUNT";
    public const string DINNER5_BUY_COUNT = "DINNER5_BUY_COUNT";
    
    /// <summary>
    /// Japanese share text about raising a like-addicted zombie. The link line is kept as its own
    /// constant.
    /// </summary>
    public const string SNS_TEXT = "イイネ中毒のゾンビを育ててるんだけど...かわいすぎる！笑";
    public const string SNS_URL = "このゲーム→ http://share.example/game";

    /// <summary>
    /// A float interval that, unlike the const members, can be changed at runtime.
    /// </summary>
    public static float LOCK_BUTTON_INTERVAL = 4.0f;
    /// <summary>
    /// Internal, so only code in the same assembly reads it, and not readonly.
    /// </summary>
    internal static int MAX_FRAMERATE = 48;

    /// <summary>
    /// The prefix ends and the name begins with an underscore, so any text placed between them
    /// reads like IineZombie_X_Screenshot.jpg.
    /// </summary>
    public const string screenshotPrefix = "IineZombie_";
    public const string screenshotName = "_Screenshot.jpg";
    /// <summary>
    /// Top texts for character selection: the first asks which one to raise, the second asks for
    /// confirmation.
    /// </summary>
    public const string TOP_TEXT1 = "どの子を育てますか？";
    public const string TOP_TEXT2 = "この子でいいですか？";

    /// <summary>
    /// An object name that is static but not readonly.
    /// </summary>
    internal static string HEART_LOCATION = "Background";
    /// <summary>
    /// Greeting text, set once when the type is initialized.
    /// </summary>
    internal static readonly string WELCOME_MESSAGE = "はじめまして！よろしくね！";

    /// <summary>
    /// Names of scene objects for GameObject.Find and of dialog children for transform.Find. The
    /// callers join the parts: UPGRADE_DLG + UPGRADE_DLG_BOTTOM_PANEL + UPGRADE_DLG_BTN_POSITIVE is
    /// "Panel/BottomPanel/ButtonPositive", and ADD_TO_ALBUM_PANEL + IMAGE is
    /// "ItemAddedPanel/AlbumImage".
    /// </summary>
    public const string OTHER_SE_OBJECT = "objSE";
    public const string OVERLAY_CANVAS = "OverlayCanvas";
    public const string OBJ_BOTTOM_MENU = "BottomMenu";
    public const string OBJ_HOME_CANVAS = "HomeCanvas";
    public const string CHARACTER_OBJECT = "Character";
    public const string NUM_HEART_OBJECT = "NumHeartPoint";
    public const string TOP_PANEL = "TopPanel";
    public const string OBJ_SCROLLRECT = "ScrollRect";
    /// <summary>
    /// Same value as OBJ_SCROLLRECT. Changing one does not change the other.
    /// </summary>
    public const string DIALOG_SCROLL_RECT = "ScrollRect";
    public const string DIALOG_ZOMBIE = "ZombieImage";
    /// <summary>
    /// Only path segments followed by another segment carry a trailing slash. ButtonPositive and
    /// ButtonNotEnough end the path.
    /// </summary>
    public const string UPGRADE_DLG = "Panel/";
    public const string UPGRADE_DLG_BOTTOM_PANEL = "BottomPanel/";
    public const string UPGRADE_DLG_BTN_POSITIVE = "ButtonPositive";
    public const string UPGRADE_DLG_BTN_NOT_ENOUGH = "ButtonNotEnough";
    public const string ADD_TO_ALBUM_PANEL = "ItemAddedPanel";
    public const string ALBUM_ITEM_NO = "ItemNo";
    public const string IMAGE = "/AlbumImage";
    /// <summary>
    /// Leading slash, like IMAGE, so appending it to ADD_TO_ALBUM_PANEL gives
    /// ItemAddedPanel/ItemDescription.
    /// </summary>
    public const string ITEM_DESC = "/ItemDescription";
    public const string SCREENSHOT_SOCIAL_DLG = "ScreenshotImage";

    /// <summary>
    /// A four-part opening story about a like-addiction spreading among animals, with line breaks
    /// written as \n inside the text.
    /// </summary>
    internal static readonly string OPENING_TUTOR_MESSAGE1 = "今、動物たちの世界で大流行している\nおそろしい病．．．。\n\nその名は「RイERイERネER中ER毒E」";
    internal static readonly string OPENING_TUTOR_MESSAGE2 = "この病におかされた動物は\n「RイERイERネERゾERンERビE」となってSNSに熱中。\n仕事も勉強も手につかず\nひたすら他人からのイイネを集め続けます。";
    internal static readonly string OPENING_TUTOR_MESSAGE3 = "治す手段は\u3000ただひとつ。\n居心地の良い「引きこもり部屋」を作って\n彼らが満足するまで\nRイERイERネEを稼がせてあげるのです。";
    internal static readonly string OPENING_TUTOR_MESSAGE4 = "ほら\n「RイERイERネER中ER毒ER専ER門ER医E」のあなたの元には\n今日もRイERイERネEにとりつかれたゾンビたちが\n一匹、また一匹．．．。";
    
    /// <summary>
    /// Tutorial script steps numbered 4 to 30. Entries set to string.Empty hold no text.
    /// </summary>
    internal static readonly string TUTOR_MESSAGE4 = "イイネ中毒に苦しむ、\nイイネゾンビがやってきました。";
    /// <summary>
    /// States the five-day cure period that the ending scripts below also refer to.
    /// </summary>
    internal static readonly string TUTOR_MESSAGE5 = "イイネ中毒はちゃんとネットに没頭させると、5日間で治ります。\nつまり、この子とも5日でお別れ。\n\nうれしいような、かなしいような・・・。";
    internal static readonly string TUTOR_MESSAGE6 = "5日の間に、この子がネットに没頭できるよう\n快適なお部屋を作ってあげましょう。\n\nあと、せっかくなら思い出もたくさん残しましょう。";
    internal static readonly string TUTOR_MESSAGE7 = "それではまず、\nこの子にあなたの名前を教えてあげましょう。";
    internal static readonly string TUTOR_MESSAGE8 = string.Empty;
    internal static readonly string TUTOR_MESSAGE9 = string.Empty;
    /// <summary>
    /// &lt;color=#ff9c39ff&gt; is Unity rich-text markup with an RRGGBBAA value. The word shows in
    /// that colour only where the Text component has rich text turned on.
    /// </summary>
    internal static readonly string TUTOR_MESSAGE10 = "イイネゾンビはSNSの投稿に\n「<color=#ff9c39ff>イイネ</color>」をもらえるととっても喜びます。";
    internal static readonly string TUTOR_MESSAGE11 = "「<color=#ff9c39ff>イイネ</color>」は自動で増えていきますが、\n手動でも「<color=#ff9c39ff>イイネ</color>」を増やすことができます。";
    internal static readonly string TUTOR_MESSAGE12 = "イイネボタンをタップすると、「<color=#ff9c39ff>イイネ</color>」を増やすことができます。\nためしにボタンを連打して、「<color=#ff9c39ff>イイネ</color>」を増やしてみててください。";
    internal static readonly string TUTOR_MESSAGE13 = string.Empty;
    internal static readonly string TUTOR_MESSAGE14 = "良い感じです！\nこの子もとっても喜んでいるようです。";
    internal static readonly string TUTOR_MESSAGE15 = "続いて、部屋を快適にするために\n通販で家具を買ってあげましょう。";
    internal static readonly string TUTOR_MESSAGE16 = string.Empty;
    internal static readonly string TUTOR_MESSAGE17 = string.Empty;
    internal static readonly string TUTOR_MESSAGE18 = string.Empty;
    internal static readonly string TUTOR_MESSAGE19 = string.Empty;
    internal static readonly string TUTOR_MESSAGE20 = string.Empty;
    internal static readonly string TUTOR_MESSAGE21 = "部屋がちょっぴり快適になりましたね！\n\n新しい家具を買ったり、持っている家具をレベルアップさせると\n「<color=#ff9c39ff>イイネ</color>」の自動生産数がアップします！";
    internal static readonly string TUTOR_MESSAGE22 = "家具は、あつめたイイネを消費して、\n購入したりレベルアップさせることができます。";
    internal static readonly string TUTOR_MESSAGE23 = "たくさんイイネをあつめて、いろんな家具を買ってあげましょう。";
    internal static readonly string TUTOR_MESSAGE24 = "おや・・・？";
    internal static readonly string TUTOR_MESSAGE25 = "さっそく買ってあげたクッションで遊び始めたようです！\nぜひ写真におさめておきましょう。";
    internal static readonly string TUTOR_MESSAGE26 = string.Empty;
    internal static readonly string TUTOR_MESSAGE27 = "買ってあげた家具で遊んでいたら、すぐさまシャッター！\n思い出は、アルバムに残していきましょう。";
    internal static readonly string TUTOR_MESSAGE28 = "これで、イイネゾンビの育て方の説明は終わりです。\nたった5日間の共同生活ですが、たくさん思い出を残しましょう！";
    /// <summary>
    /// Recap of the three-step loop: gather likes by tapping or waiting, spend them on furniture,
    /// and photograph the zombie for the album.
    /// </summary>
    internal static readonly string TUTOR_MESSAGE29 = "育て方おさらい\n①タップ or 放置で「<color=#ff9c39ff>イイネ</color>」を集める\n②集めた「<color=#ff9c39ff>イイネ</color>」で家具を買ったりレベルアップさせる\n③家具で遊ぶゾンビをアルバムに収めて、思い出を残す";
    internal static readonly string TUTOR_MESSAGE30 = "このゲームに決まったゴールはありません！\n\n自分のペースで、気が向いたときに遊んであげて、\n共同生活をゆるーく楽しんでみてください♪";

    /// <summary>
    /// POTECHI's ending has sixteen lines, with 11 and 14 empty. The KANA and OMOCHI sets below
    /// follow the same numbering and share identical texts for 15 and 16.
    /// </summary>
    internal static readonly string POTECHI_ENDING_MESSAGE1 = "5日間、面倒をみてくれてありがとう。\nおかげで、イイネ中毒も治ったみたい！";
    internal static readonly string POTECHI_ENDING_MESSAGE2 = "とゆうことで、この部屋からも出て行かなきゃいけないんだけど\nやっぱりさみしいね・・・。";
    internal static readonly string POTECHI_ENDING_MESSAGE3 = "ぼくにはね、夢があってさ。";
    internal static readonly string POTECHI_ENDING_MESSAGE4 = "今はご存知の通り、勉強もスポーツもイマイチで、\n自分に自信が持てないやつなんだけど・・・";
    internal static readonly string POTECHI_ENDING_MESSAGE5 = "いつかボクシングを習ってさ、「つよいおとこ」になりたいんだ。";
    internal static readonly string POTECHI_ENDING_MESSAGE6 = "そうして常に生殺与奪権をにぎった状態なら、\nどんな人と会っても、話しても、自信がもてる気がするんだ。";
    internal static readonly string POTECHI_ENDING_MESSAGE7 = "だから・・・";
    internal static readonly string POTECHI_ENDING_MESSAGE8 = "つよいおとこになったら、また会いに来ていいかな？";
    internal static readonly string POTECHI_ENDING_MESSAGE9 = "ありがとう！\n生まれ変わったぼくと、また遊んでよ！";
    internal static readonly string POTECHI_ENDING_MESSAGE10 = "最後に、記念の一枚を撮ろう？";
    internal static readonly string POTECHI_ENDING_MESSAGE11 = string.Empty;
    internal static readonly string POTECHI_ENDING_MESSAGE12 = "今までありがとうございました。";
    internal static readonly string POTECHI_ENDING_MESSAGE13 = "じゃあ、行かなきゃ・・・。";
    internal static readonly string POTECHI_ENDING_MESSAGE14 = string.Empty;
    internal static readonly string POTECHI_ENDING_MESSAGE15 = "お疲れ様でした。\n\nお別れの切なさは、いつまでたっても慣れることはありませんね・・・。";
    /// <summary>
    /// Tells the player to go to the settings screen to part with this zombie and choose a new one.
    /// </summary>
    internal static readonly string POTECHI_ENDING_MESSAGE16 = "さて。他のイイネゾンビも、あなたを待っています。\n\nメニューの設定画面から、\n「ゾンビとお別れ」を選んで\n新しいイイネゾンビを選んでください。";

    internal static readonly string KANA_ENDING_MESSAGE1 = "5日間、面倒みてくれてありがとう。\nおかげで、イイネ中毒も治ったみたい！";
    internal static readonly string KANA_ENDING_MESSAGE2 = "ということで、この部屋からも出ていかなあかんけど\nやっぱさみしいな・・・。";
    internal static readonly string KANA_ENDING_MESSAGE3 = "うち、カレピッピと絶対幸せになってみせるわ。";
    internal static readonly string KANA_ENDING_MESSAGE4 = "いっぱい、元気をくれてありがとう。";
    internal static readonly string KANA_ENDING_MESSAGE5 = "いっぱい、悩みを聞いてくれてありがとう。";
    internal static readonly string KANA_ENDING_MESSAGE6 = "親友になってくれて、ありがとう。";
    internal static readonly string KANA_ENDING_MESSAGE7 = "あのな・・・";
    internal static readonly string KANA_ENDING_MESSAGE8 = "カレピッピと幸せになれたら、\nまた一緒に、会いに来て良い？";
    internal static readonly string KANA_ENDING_MESSAGE9 = "ホンマ？ありがとうw\nこれからもどうぞよろしくね。\nこんなうちだけど・・・。";
    internal static readonly string KANA_ENDING_MESSAGE10 = "じゃあ最後に、記念の一枚を撮ろう？";
    internal static readonly string KANA_ENDING_MESSAGE11 = string.Empty;
    internal static readonly string KANA_ENDING_MESSAGE12 = "これでお別れやな。\n今までありがとうございました。";
    internal static readonly string KANA_ENDING_MESSAGE13 = "またねー！";
    internal static readonly string KANA_ENDING_MESSAGE14 = string.Empty;
    internal static readonly string KANA_ENDING_MESSAGE15 = "お疲れ様でした。\n\nお別れの切なさは、いつまでたっても慣れることはありませんね・・・。";
    internal static readonly string KANA_ENDING_MESSAGE16 = "さて。他のイイネゾンビも、あなたを待っています。\n\nメニューの設定画面から、\n「ゾンビとお別れ」を選んで\n新しいイイネゾンビを選んでください。";

    internal static readonly string OMOCHI_ENDING_MESSAGE1 = "5日間、面倒みてくれてありがとうでやんす。\nおかげで、イイネ中毒も治ったみたいでやんす！";
    internal static readonly string OMOCHI_ENDING_MESSAGE2 = "ということで、この部屋からも出て行かなきゃいけないんだけど\nやっぱりさみしいでやんす・・・。";
    internal static readonly string OMOCHI_ENDING_MESSAGE3 = "ぼくは将来、この国を背負って立つ男になりたいでやんす。";
    internal static readonly string OMOCHI_ENDING_MESSAGE4 = "そのためにもいろんな社長や芸能人に会って\n人脈をつくって、今のうちから一歩抜きん出なきゃいけないでやんす。";
    internal static readonly string OMOCHI_ENDING_MESSAGE5 = "ネット上では強気だけど、本当は自信がなくて、\nまだまだ、どうしようもないやつでやんす・・・。";
    internal static readonly string OMOCHI_ENDING_MESSAGE6 = "でも、だれに何を言われようが、バカにされようが、\n夢をかなえるために、強くならなきゃいけないでやんす・・・。";
    internal static readonly string OMOCHI_ENDING_MESSAGE7 = "だから・・・";
    internal static readonly string OMOCHI_ENDING_MESSAGE8 = "もしぼくがこの国を背負って立つ、立派な男になれたら、\nまた会いに来て良いでやんすか？";
    internal static readonly string OMOCHI_ENDING_MESSAGE9 = "ありがとうでやんす！\n寿司でも食べながら、\nこの国の未来について意見を交わそうでやんす！";
    internal static readonly string OMOCHI_ENDING_MESSAGE10 = "最後に、記念の一枚を撮ろうでやんす！";
    internal static readonly string OMOCHI_ENDING_MESSAGE11 = string.Empty;
    internal static readonly string OMOCHI_ENDING_MESSAGE12 = "じゃあ、これでお別れでやんす。";
    internal static readonly string OMOCHI_ENDING_MESSAGE13 = "今までありがとうでやんす。さよならでやんす。";
    internal static readonly string OMOCHI_ENDING_MESSAGE14 = string.Empty;
    internal static readonly string OMOCHI_ENDING_MESSAGE15 = "お疲れ様でした。\n\nお別れの切なさは、いつまでたっても慣れることはありませんね・・・。";
    internal static readonly string OMOCHI_ENDING_MESSAGE16 = "さて。他のイイネゾンビも、あなたを待っています。\n\nメニューの設定画面から、\n「ゾンビとお別れ」を選んで\n新しいイイネゾンビを選んでください。";
}
