/*
 * Fills a SerifManager's string-keyed line table with the dialogue for the scene that is loaded.
 * When the component starts, it reads a stage number from the scene name. It then writes the lines
 * every stage may use, and after that the lines for that one stage, so where a stage reuses a
 * common key, its text is the one written last. A copy that is not the singleton Instance destroys
 * its own component in Awake. Nothing is read back here: the loaders only store text for whatever
 * looks it up through serifManager.Serif by key.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Instance comes from the Singleton base class. Awake compares against it so that this component
/// is kept only on the object that Instance refers to.
/// </summary>
public class SerifDictionary : Singleton<SerifDictionary>
{
    /// <summary>
    /// Every loader below writes through this reference, so it must be assigned before Start runs.
    /// If it is left null, the first assignment in CommonSerif throws a NullReferenceException and
    /// no lines are stored.
    /// </summary>
    public SerifManager serifManager;

    public Dictionary<string, string> _serif;

    /// <summary>
    /// Set only by the parse in Start. If that parse throws, the field keeps its default of 0,
    /// which matches no branch in SerifSetter, so only the common lines get loaded.
    /// </summary>
    private int nowStage;

    /// <summary>
    /// Awake runs before Start. The reference check lets only the registered instance carry on with
    /// loading lines.
    /// </summary>
    private void Awake()
    {
        if (this != Instance)
        {
            // Destroy(this) targets this component alone; its GameObject and any other components
            // on it stay in the scene.
            Destroy(this);
            return;
        }
    }

    void Start()
    {
        try
        {
            // Drops the first two characters of the scene name and parses the rest as the stage. A
            // name made of two letters followed by 7 gives stage 7, and two letters followed by 10
            // gives 10. A name shorter than two characters makes Substring throw, and a remainder
            // that is not an integer makes int.Parse throw; both go to the catch below.
            nowStage = int.Parse(Application.loadedLevelName.Substring(2));
        }
        catch (System.Exception)
        {
            // A failure is only logged. Execution continues, nowStage stays 0, and the two loaders
            // below still run.
            Debug.Log("ステージ数が取得できなかったよ");
        }

        // The common lines must be written before SerifSetter. Stage 10 relies on this order to
        // put its own BadEnd texts under keys that CommonSerif has already filled; if the two
        // calls were swapped, the common versions would be the ones left.
        CommonSerif();
        SerifSetter();
    }

#region ステージの数だけセリフを読み込む
    /// <summary>
    /// Maps stage 1 through 10 to exactly one loader each. Any other value, including 0 from a
    /// failed parse or a number above 10, runs no stage loader and leaves only the common lines.
    /// </summary>
    void SerifSetter()
    {
        if (nowStage == 1)
        {
            St1Serif();
        }

        else if (nowStage == 2)
        {
            St2Serif();
        }

        else if (nowStage == 3)
        {
            St3Serif();
        }

        else if (nowStage == 4)
        {
            St4Serif();
        }

        else if (nowStage == 5)
        {
            St5Serif();
        }

        else if (nowStage == 6)
        {
            St6Serif();
        }

        else if (nowStage == 7)
        {
            St7Serif();
        }

        else if (nowStage == 8)
        {
            St8Serif();
        }

        else if (nowStage == 9)
        {
            St9Serif();
        }

        else if (nowStage == 10)
        {
            // Last branch: there is no else, so numbers outside 1 to 10 fall through silently.
            St10Serif();
        }
    }
#endregion
    //イベントシーンで使用できるセリフ
    void CommonSerif()
    {
        // Lines shared by every stage. Each one is stored under a fixed string key, so a reader
        // has to pass the identical key, numeric suffix included, to get a line back.
        serifManager.Serif["どうしたら"] = "どうしたらいいかな？";

        serifManager.Serif["机の花"] = "紫の花が植えてある植木鉢だ";

        serifManager.Serif["床下収納の目"] = "床下に目が書いてある･･･\n気持ちが悪いな･･･";

        // The photo descriptions use the keys 写真0 through 写真8. Photo 4 is split into two variants,
        // 写真4_0 and 写真4_1, instead of a plain 写真4 key.
        serifManager.Serif["写真0"] = "小学校の時の写真だ…懐かしいな";

        serifManager.Serif["写真1"] = "この写真…キャンプした時の…\nあの時は石を楓ちゃんに渡したんだっけ…";

        serifManager.Serif["写真2"] = "確か楓ちゃんは東大学に行ったんだっけ…";

        serifManager.Serif["写真3"] = "この時僕切羽詰っていたんだっけ…\n違う大学だったけど楓ちゃんの方の大学の勉強が\n先に進んでて助かったんだっけな";

        serifManager.Serif["写真4_0"] = "写真が汚れてる･･･";

        serifManager.Serif["写真4_1"] = "僕の誕生日の日に撮った写真だ\nでもなんで友達の顔は黒くしてあったんだろう？";

        serifManager.Serif["写真5"] = "確か楓ちゃんに沢山りんごを貰ったんだっけ";

        serifManager.Serif["写真6"] = "僕と楓ちゃんで二人で撮った写真だ";

        serifManager.Serif["写真7"] = "この写真破られてる･･･\n僕だけしか写ってない･･･";

        serifManager.Serif["写真8"] = "この写真も破られてる･･･\n誰がこんなこと･･･";

        // Common BadEnd0 to BadEnd6. St10Serif writes these seven keys again after this method
        // runs and also adds BadEnd7.
        serifManager.Serif["BadEnd0"] = "僕は一瞬、何が起こったのかわからなかった";

        serifManager.Serif["BadEnd1"] = "僕が気づいたときには\n彼女が僕を見下ろしていた…";

        serifManager.Serif["BadEnd2"] = "（声が……息ができない………………）";

        serifManager.Serif["BadEnd3"] = "（……………………苦しい）";

        serifManager.Serif["BadEnd4"] = "最初からこうすればよかった…";

        serifManager.Serif["BadEnd5"] = "…動かなくしちゃえば…\n孝宏くんはどこにも…いけないね…";

        serifManager.Serif["BadEnd6"] = "これで一緒にいられるね\n孝宏くん";

        // TrueEnd0 to TrueEnd5 are written only here. No stage loader sets a TrueEnd key, so in
        // every stage the ending text comes from this method.
        serifManager.Serif["TrueEnd0"] = "僕は彼女が泣き止むまで\nずっと側に居続けた\n";

        serifManager.Serif["TrueEnd1"] = "僕は彼女のした事を\n警察にも誰にも言わなかった\n";

        serifManager.Serif["TrueEnd2"] = "親にはとても心配されたけど\nちょっと怪我して彼女に\n看病してもらっただけって嘘をついた\n怪我をさせてきたのも彼女だけど…";

        serifManager.Serif["TrueEnd3"] = "あれから数年の月日が\n経って今は――――\n\n";

        serifManager.Serif["TrueEnd4"] = "\n孝宏くん！";

        serifManager.Serif["TrueEnd5"] = "明るく元気になった彼女は\n僕と共に暮らしている";

        // The archive entries アーカイブ0 to アーカイブ7 are long multi-line texts. Each \n inside a literal
        // is a line break within one entry, not a separate key.
        serifManager.Serif["アーカイブ0"] = "戸棚を整理していたら\n見つけた小さな小石\n昔、奏と孝宏くんと\n一緒にキャンプで拾ったんだっけ\n懐かしい･･･(*´ω｀*)\nあの頃はすっごく楽しかった\n思い出が沢山あったなぁ\n\nまた三人でキャンプ行きたいな";

        serifManager.Serif["アーカイブ1"] = "大学の入学式の日\n偶然出会った孝宏くんと\n記念写真を撮った\n\n入学式帰りに孝宏くんを家に呼んだ\nもちろん奏に会わせるため\nだったけど、奏はアルバイトで\n家にはいなかった\n\nせっかく連れてきたのに･･･\n残念(´・ω・`)\n\nまた今度の機会に\n孝宏くんに合わせようっと！";

        serifManager.Serif["アーカイブ2"] = "日曜、家で勉強会をした\n奏はアルバイトで家にはいなかった\n最近始めたアルバイトと両立して、\n孝宏くん、大学の勉強が遅れてるみたい…\n\nアルバイトか･･･\nこれじゃ奏に会わせる日が…\n\nどうにかして会わせられないかな･･･\n\nそうだ！\n私が孝宏くんと連絡を取り合って\n孝宏くんのことを\n奏に伝えればいいかな！\n今日は孝宏くんが\nこんなことしたよ～って！\n意外と孝宏くんって大胆なときや\n大人しい時が激しいから";

        serifManager.Serif["アーカイブ3"] = "孝宏くんの誕生日の日\n奏にもそのことを教えてあげたけど\nアルバイトがあるみたいで\nいけないと言っていた\nとても残念そうにしていた奏だった\nだけど、正直これには驚かされた\n孝宏くんの家に行くとそこには\n一足先にプレゼントが置かれていた\n孝宏くんに聞くと郵便で届いたらしい\nもちろん差出人は園木 奏\nあれ？奏いつの間に孝宏くんの\n家の住所知ってたんだろう･･･\nまっ…いっか！\n奏が最近積極的になってきて\nお姉ちゃん嬉しいな！\nでも一番は会って\n欲しいんだけどね･･･(；・∀・)";

        serifManager.Serif["アーカイブ4"] = "お母さんの実家でたくさん\n取れたりんごを送ってきてくれた\nおすそ分けに孝宏くんに送ったら\nとても喜んでくれた\nどうやら大好物だったらしい\n今度から送られてきたら\n持っていこうっと！";

        serifManager.Serif["アーカイブ5"] = "今日は文化祭の日\n文化祭で一般仮装してる人もいるから\n奏にも大丈夫だよっと言って\n連れ出すことに成功！\n\nだったけど･･･文化祭で\n迷子になってしまった\n途中で偶然にも孝宏くんと出会い\nぬいぐるみのことを聞かれた\n\nどうやら射的で取ったぬいぐるみを\n仮装した私と勘違いして\n奏に渡したみたい\n\nそして先に帰っていた奏だったけど\nくまのぬいぐるみを大事に抱いてた\n\n奏、よかったね(*´ω｀*)";

        serifManager.Serif["アーカイブ6"] = "昔、孝宏くんが奏と一緒に話している姿を見たのをふと思い出した\n\nあの頃から奏･･･\n孝宏くんのこと好きだったんだよね･･･\n\nお姉ちゃんも\nもうそろそろ好きな人\n見つけないとな･･･\n\nううん、だめだよ\nまずは奏が恋人が出来るまで\n私は作らないって\n決めてるんだから･･･！(｀・ω・´)\n\n早く奏の恋が実りますように…！";

        serifManager.Serif["アーカイブ7"] = "明日はいよいよ私たち姉妹の誕生日\n当日孝宏くんはアルバイトで\n来れないなくなっちゃって\n残念だけど奏の為にプレゼントを\n選んでくれた\n明日の夜、奏の喜ぶ姿を見るのが\n楽しみだな！\n後日私にもプレゼントを\nくれるみたい！\nなんだろうな～すっごく\n楽しみだな～(*´∀｀*)";
    }

    //回想シーンのセリフ
    void St1Serif()
    {
        //楓紹介
        serifManager.Serif["回想"] = "写真、全部隠してきたよ孝宏くん！\n一枚見つけたら私のところに\n持ってきてね\n全部見つけられるかな？\n\n最初は寝室の近くにあるかもね！";

        //サーチシーン
        serifManager.Serif["開始Serif0"] = "…っん";

        // The opening sequence runs as 開始Serif0 to 開始Serif6, then 楓会話0_0 to 楓会話0_36. Both runs are
        // numbered from 0 without gaps.
        serifManager.Serif["開始Serif1"] = "…こ…ここは…";

        serifManager.Serif["開始Serif2"] = "確か…僕はアルバイトから帰ってたはずじゃ…";

        serifManager.Serif["開始Serif3"] = "こっちだよ";

        serifManager.Serif["開始Serif4"] = "だっ…誰か…いるの…！？";

        serifManager.Serif["開始Serif5"] = "こっちに来て…扉のほうだよ";

        serifManager.Serif["開始Serif6"] = "扉…？\n（それにこの声…\nどこかで聞いたことがあるような…）";

        serifManager.Serif["楓会話0_0"] = "なんだこれ…外からチェーンがかけてある…！？";

        serifManager.Serif["楓会話0_1"] = "目が覚めた？";

        serifManager.Serif["楓会話0_2"] = "うわあああああああ！";

        serifManager.Serif["楓会話0_3"] = "あっ…！\n驚かせてごめんね…孝宏くん";

        serifManager.Serif["楓会話0_4"] = "はぁ…はぁ…！\n（…あれ？どこかで見たことがある…）";

        serifManager.Serif["楓会話0_5"] = "…もしかして楓ちゃん…？";

        serifManager.Serif["楓会話0_6"] = "…";

        serifManager.Serif["楓会話0_7"] = "…そうだよ！\n孝宏くん覚えていてくれたんだね！";

        serifManager.Serif["楓会話0_8"] = "やっぱり楓ちゃんだったんだね\n君もここに連れて来られたのか？";

        serifManager.Serif["楓会話0_9"] = "ううん、私が孝宏くんを連れてきたんだよ";

        serifManager.Serif["楓会話0_10"] = "え…連れてきた…？";

        serifManager.Serif["楓会話0_11"] = "うん、ここで一緒に暮らすために♪";

        serifManager.Serif["楓会話0_12"] = "楓ちゃん…何を言ってるのかな…？\n僕わからないんだけど…";

        serifManager.Serif["楓会話0_13"] = "そのままの意味よ？\n孝宏くんを気絶させて連れてきたのは私…\nここで一緒に暮らすために…";

        serifManager.Serif["楓会話0_14"] = "気絶…";

        serifManager.Serif["楓会話0_15"] = "（そうだ…僕はアルバイトの帰りに殴られて…）";

        serifManager.Serif["楓会話0_16"] = "（そんな…楓ちゃんが…）";

        serifManager.Serif["楓会話0_17"] = "じょ…冗談だよね…？\n楓ちゃん…";

        serifManager.Serif["楓会話0_18"] = "冗談じゃないわ\n本当よ";

        serifManager.Serif["楓会話0_19"] = "（目が笑ってない…！）";

        serifManager.Serif["楓会話0_20"] = "ここには生活に不自由がないようにある程度の\nものは揃っているわ\nお風呂もトイレも…ご飯は私が作ってあげる\n孝宏くんは何もしなくていいんだよ";

        serifManager.Serif["楓会話0_21"] = "何もって…僕には大学やアルバイトがあるんだ…！それに僕は親と一緒に暮らしている…\nきっと二人とも僕が帰らないから心配してる…";

        serifManager.Serif["楓会話0_22"] = "……そんなにそこから出たいの？";

        serifManager.Serif["楓会話0_23"] = "…でっ出たいに決まっているじゃないか…！\n楓ちゃん悪ふざけはやめてここから出してよ…";

        serifManager.Serif["楓会話0_24"] = "じゃあ…ゲームをしましょう";

        serifManager.Serif["楓会話0_25"] = "今からこの部屋のどこかに９枚の写真を隠すわ\nそれを見つけて持ってくる遊びよ\n全部見つけてきてくれたらここを開けることを\n考えてあげるわ";

        serifManager.Serif["楓会話0_26"] = "（ここを出るために従うしかないか…）\nわかった…やるよ";

        serifManager.Serif["楓会話0_27"] = "じゃあ、孝宏くん、トイレに１時間入っていて\nその間に私が隠すから";

        serifManager.Serif["楓会話0_28"] = "もしトイレから出たりしたら…";

        serifManager.Serif["楓会話0_29"] = "…………許さないからね？";

        serifManager.Serif["楓会話0_30"] = "ひっ………！";

        serifManager.Serif["楓会話0_31"] = "わっわかった！\n絶対にでないから！";

        serifManager.Serif["楓会話0_32"] = "";

        serifManager.Serif["楓会話0_33"] = "〜１時間後〜";

        // Together, 楓会話0_34 and 楓会話0_35 carry the same text as this stage's 回想 entry, split across
        // two keys.
        serifManager.Serif["楓会話0_34"] = "写真、全部隠してきたよ孝宏くん！\n一枚見つけたら私のところに持ってきてね\n全部見つけられるかな？";

        serifManager.Serif["楓会話0_35"] = "最初は寝室の近くにあるかもね！";

        serifManager.Serif["楓会話0_36"] = "（絶対見つけてここから出るんだ…！）";

        //楓ランダムセリフ
        serifManager.Serif["楓ランダム_0"] = "そうそう！ここのお部屋ね、お父さんに頼んで、\nいろんな仕掛けを作ってもらったから\n楽しんでね！";

        // Stage 1 sets only two random lines, _0 and _1. The other stages set between one (stage
        // 10) and six (stages 5, 8 and 9), so the number of 楓ランダム keys present depends on the
        // stage.
        serifManager.Serif["楓ランダム_1"] = "写真見つかった？孝宏くん";

        serifManager.Serif["クリアSerif0"] = "もう一枚目見つけちゃったの！\nすごーい！";

        // From stage 1 to stage 8, each stage's クリアSerif1 text is repeated word for word as the
        // next stage's 回想. For example, this text reappears as 回想 in St2Serif. Editing one copy
        // without the other makes them differ.
        serifManager.Serif["クリアSerif1"] = "やっぱり隠すときは\n物の下かな･･･絵画でも･･･\nあっこっちの話！\n次も頑張ってね！";

        // ノブ is written only in stage 1.
        serifManager.Serif["ノブ"] = "引出しの取手だ";
    }

    /// <summary>
    /// Stage 2 lines: its 回想 repeats St1Serif's クリアSerif1, and its random lines run from _0 to _4.
    /// </summary>
    void St2Serif()
    {
        //回想セリフ
        serifManager.Serif["回想"] = "やっぱり隠すときは\n物の下かな･･･絵画でも･･･\nあっこっちの話！\n次も頑張ってね！";

        //楓ランダムセリフ
        serifManager.Serif["楓ランダム_0"] = "うふふ、孝宏くん";

        serifManager.Serif["楓ランダム_1"] = "孝宏くん、どうしたの？";

        serifManager.Serif["楓ランダム_2"] = "孝宏くん、見ないうちに大きくなったよね…\n…本当…♥";

        serifManager.Serif["楓ランダム_3"] = "たーかーひーろーくーん♥\n\n呼んでみただーけー♥";

        // The bracket tags are not processed here; they reach the reader as ordinary characters in
        // the text. [b] with [/b] and [ff0000] with [-] wrap the date. Stages 3 to 9 each wrap one
        // such clue in the same tag pairs.
        serifManager.Serif["楓ランダム_4"] = "小さい頃だけど[b][ff0000]7月21日[-][/b]、キャンプに行ったの\n覚えてる？";

        //楓好感度Up
        serifManager.Serif["好感度Upセリフ"] = "キャンプの時に小川で見つけてくれたんだよね\nとても綺麗な石だよね";

        //クリアシーン
        serifManager.Serif["クリアSerif0"] = "2枚目クリアだねー！\n撮った写真懐かしいでしょう！";

        serifManager.Serif["クリアSerif1"] = "次はリビングを探してみてね！\nあと孝宏くん英語は得意？\n次はちょっと難しいよ！";

        //隠し
        serifManager.Serif["思い出の石"] = "この石…どこかでみたような…\nたしかキャンプ場で拾ったんだっけ？";
    }

    /// <summary>
    /// Stage 3 lines, with four random lines from _0 to _3.
    /// </summary>
    void St3Serif()
    {
        serifManager.Serif["回想"] = "次はリビングを探してみてね！\nあと孝宏くん英語は得意？\n次はちょっと難しいよ！";

        serifManager.Serif["楓ランダム_0"] = "部屋は孝宏くんの自由に使っていいからね？";

        serifManager.Serif["楓ランダム_1"] = "写真見つかった？孝宏くん";

        serifManager.Serif["楓ランダム_2"] = "どうしてこんなことするのかって…？\n孝宏くんのことが大好きだからだよ";

        serifManager.Serif["楓ランダム_3"] = "そう言えば孝宏くんは西大学に行ったけど\n[b][ff0000]4月1日[-][/b]の入学式会場が同じでびっくりしたよ！";

        serifManager.Serif["好感度Upセリフ"] = "大学に入学した時の花飾りだ〜！\nもう捨てちゃったと思ったのに…\n見つけてくれてありがとう！";

        serifManager.Serif["クリアSerif0"] = "3枚目もクリアだねー！\n隠す場所簡単だったかな？";

        serifManager.Serif["クリアSerif1"] = "次は昔懐かしく遊んだ物を見つけてね\n飛んで割れちゃうものだよ！";


        // Item examine lines are keyed by short phrases rather than by numbers, so the exact key
        // string is what a reader passes to find them.
        serifManager.Serif["変な模様が"] = "変な模様が入っているな";

        serifManager.Serif["OFFになっている"] = "スイッチはOFFになっているな";

        serifManager.Serif["なんで花がある"] = "胸に飾る花だ\nなんでこんなところにあるんだろう？";
    }

    /// <summary>
    /// Stage 4 lines, with three random lines from _0 to _2.
    /// </summary>
    void St4Serif()
    {
        serifManager.Serif["回想"] = "次は昔懐かしく遊んだ物を見つけてね\n飛んで割れちゃうものだよ！";

        serifManager.Serif["楓ランダム_0"] = "孝宏くん今日は何が食べたい？\nなんでも作って上げるよ♪";

        serifManager.Serif["楓ランダム_1"] = "孝宏くんのこと、私たくさん知ってるんだから♪";

        serifManager.Serif["楓ランダム_2"] = "孝宏くん、ちゃんと勉強追いついてる？\nまたあの時のように[b][ff0000]5月[-][/b]の勉強会とかする？";

        serifManager.Serif["好感度Upセリフ"] = "家の勉強会で使ったんだよね\nアルバイトと大学の勉強で遅れてたもんね…\n今は安定してるのかな？";

        serifManager.Serif["クリアSerif0"] = "もう4枚目だね！\nやっぱり孝宏くんは探し物が得意だね！";

        serifManager.Serif["クリアSerif1"] = "体動かしちゃったから汗かいてない？\nお風呂のお水出るからさっぱりしてきなよ";

        // 歪んだハンガー and ペンだ are also written in St7Serif and St10Serif. Only the current stage's
        // loader runs, so each stage that needs these keys has to write them itself.
        serifManager.Serif["洗剤だ"] = "洗剤だ";

        serifManager.Serif["シャボン玉"] = "輪っかに出来る物はなかったかな";

        serifManager.Serif["歪んだハンガー"] = "ハンガーだ\n何かに使えないかな";

        serifManager.Serif["ペンだ"] = "無くしていたペンだ\nこんなところにあったのか";
    }

    /// <summary>
    /// Stage 5 lines, with six random lines from _0 to _5.
    /// </summary>
    void St5Serif()
    {
        serifManager.Serif["回想"] = "体動かしちゃったから汗かいてない？\nお風呂のお水出るからさっぱりしてきなよ";

        serifManager.Serif["楓ランダム_0"] = "孝宏くんの手大きいね…触れていい？";

        serifManager.Serif["楓ランダム_1"] = "孝宏くんの目って綺麗だね、\nもっと近くで見たいな";

        serifManager.Serif["楓ランダム_2"] = "私、ずっと孝宏くんのこと見てたんだよ";

        serifManager.Serif["楓ランダム_3"] = "ずっと…ずぅっと孝宏くんのこと…♥";

        serifManager.Serif["楓ランダム_4"] = "私、ずっと孝宏くんのこと見てたんだよ";

        serifManager.Serif["楓ランダム_5"] = "あっ、孝宏くんの誕生日[b][ff0000]7月4日[-][/b]だったよね？\nど忘れしちゃった";

        // Stage 5 writes 好感度Upセリフ0 and 好感度Upセリフ1 instead of the single 好感度Upセリフ key that the other
        // stages use. This method never sets the plain key.
        serifManager.Serif["好感度Upセリフ0"] = "…！\n汚れ落としてくれたんだ…\nありがとう…！";

        serifManager.Serif["好感度Upセリフ1"] = "早く孝宏くんに私との思い出･･･\n思い出してもらいたいなぁ･･･\nあっ冷蔵庫に飲み物もあるから飲んでいいからね\n何か混ぜて飲んでもいいよ！";

        serifManager.Serif["クリアSerif0"] = "孝宏くんの誕生日の写真…\nまた今年も祝ってあげるね！";

        // Holds the same text as 好感度Upセリフ1 above, and St6Serif copies it again as its 回想.
        serifManager.Serif["クリアSerif1"] = "早く孝宏くんに私との思い出･･･\n思い出してもらいたいなぁ･･･\nあっ冷蔵庫に飲み物もあるから飲んでいいからね\n何か混ぜて飲んでもいいよ！";

        // St8Serif writes a different description under the same タオルだ key, so the text stored
        // depends on which stage's loader ran.
        serifManager.Serif["タオルだ"] = "タオルだ\n何かに使えないかな？";

        serifManager.Serif["変なシャワー"] = "変な穴の空き方だな…";

        serifManager.Serif["鏡に映る模様"] = "変な模様が浮かび上がったぞ";
    }

    /// <summary>
    /// Stage 6 lines, with five random lines from _0 to _4.
    /// </summary>
    void St6Serif()
    {
        serifManager.Serif["回想"] = "早く孝宏くんに私との思い出･･･\n思い出してもらいたいなぁ･･･\nあっ冷蔵庫に飲み物もあるから飲んでいいからね\n何か混ぜて飲んでもいいよ！";

        serifManager.Serif["楓ランダム_0"] = "孝宏くん、ここにいれば安全だよ？";

        serifManager.Serif["楓ランダム_1"] = "孝宏くん、あなたを守ってあげる…\nもう、離さないよ";

        serifManager.Serif["楓ランダム_2"] = "孝宏くん、あなただけを見ていたいなぁ";

        serifManager.Serif["楓ランダム_3"] = "孝宏くんを見ていて飽きないよ";

        serifManager.Serif["楓ランダム_4"] = "孝宏くん、確か[b][ff0000]りんご[-][/b]、好きだよね？\n後で買ってきてあげる";

        serifManager.Serif["好感度Upセリフ"] = "このりんごの置物、綺麗だよね\n実はね私もりんご好きなの\n孝宏くんと一緒だね♪";

        serifManager.Serif["クリアSerif0"] = "6枚目クリアーだね！\nこの時りんご食べるの\n大変だったんだよねぇ…";

        serifManager.Serif["クリアSerif1"] = "あっ使ってなくなったのはゴミ箱に捨ててね！\n私が後でちゃんと持っていくから！";

        // Stage 6 item lines, each keyed by a short phrase.
        serifManager.Serif["ミキサーだ"] = "ミキサー、何かに使えるかな？";

        serifManager.Serif["メモ"] = "紙に何か書いてある";

        serifManager.Serif["苺だ"] = "まだ食べられそうだ";

        serifManager.Serif["牛乳だ"] = "牛乳だ\nまだ中身は入っているみたいだ";

        serifManager.Serif["いちごミルクだ"] = "いちごミルクだ";

        serifManager.Serif["りんごだ"] = "りんごの置物だ\n転がって出てきたのかな？";
    }

    /// <summary>
    /// Stage 7 lines, with five random lines from _0 to _4.
    /// </summary>
    void St7Serif()
    {
        serifManager.Serif["回想"] = "あっ使ってなくなったのはゴミ箱に捨ててね！\n私が後でちゃんと持っていくから！";

        serifManager.Serif["楓ランダム_0"] = "孝宏くん逃げないで…どうして逃げるの？";

        serifManager.Serif["楓ランダム_1"] = "孝宏くん、私のこと好き？";

        serifManager.Serif["楓ランダム_2"] = "好きだよね私のこと、孝宏くん";

        serifManager.Serif["楓ランダム_3"] = "孝宏くんは永遠に私の物…";

        serifManager.Serif["楓ランダム_4"] = "孝宏くん、大学の文化祭の日、10月27日に\n何をしたか覚えてる？\n射的で大きな[b][ff0000]くまのぬいぐるみ[-][/b]を\n取ってくれたんだよ！";

        serifManager.Serif["好感度Upセリフ"] = "孝宏くんが射的で取ってくれたんだよね！\n私すっごく覚えてるよ！";

        serifManager.Serif["クリアSerif0"] = "文化祭の日の写真だー！\nあの時は楽しかったなー！\n7枚目クリアだね！";

        serifManager.Serif["クリアSerif1"] = "そういえば孝宏くん絵画は全部見て回った？\n素敵な絵画だからぜひ見てね！";

        // St10Serif writes くまぬいぐるみ and ドライバー again with the same text.
        serifManager.Serif["くまぬいぐるみ"] = "くまのぬいぐるみだ";

        serifManager.Serif["ドライバー"] = "ドライバーだ\n回せるもの、どこかにあったような…";

        serifManager.Serif["引出しの鍵"] = "なんだろう、これ\n何かの鍵だろうか";

        serifManager.Serif["歪んだハンガー"] = "ハンガーだ\n何かに使えないかな";

        serifManager.Serif["ペンだ"] = "無くしていたペンだ\nこんんなところにあったのか";

    }

    /// <summary>
    /// Stage 8 lines, with six random lines from _0 to _5.
    /// </summary>
    void St8Serif()
    {
        serifManager.Serif["回想"] = "そういえば孝宏くん絵画は全部見て回った？\n素敵な絵画だからぜひ見てね！";

        serifManager.Serif["楓ランダム_0"] = "孝宏くんの口から聞きたいなぁ\n愛してるって";

        serifManager.Serif["楓ランダム_1"] = "孝宏くんにとって一番大切なのは私だよね？";

        serifManager.Serif["楓ランダム_2"] = "外の世界には危険がいっぱいだよ孝宏くん";

        serifManager.Serif["楓ランダム_3"] = "どうして外に出たがるの？\n孝宏くん、ずっとここに居ようよ";

        serifManager.Serif["楓ランダム_4"] = "ここにいれば幸せだよ！孝宏くん";

        serifManager.Serif["楓ランダム_5"] = "孝宏くん覚えてる？\nあの時の思い出…\n[b][ff0000]11月15日[-][/b]のこと…";

        serifManager.Serif["好感度Upセリフ"] = "懐かしいなぁ…！\n小さい時に孝宏くんからもらったんだよね…";

        serifManager.Serif["クリアSerif0"] = "8枚目クリアだね\n早いなぁ…もう少し\n難しくすればよかったかな…";

        serifManager.Serif["クリアSerif1"] = "でも孝宏くんでも見落としてる所が\n一つだけあるね\n実はね孝宏くんが来る前に少し\nある物を細工してたの、見つけられるかな？";

        serifManager.Serif["タオルだ"] = "英語の書いてあるタオルだ";

        // The three painting descriptions use separate keys, 寝室絵, リビング絵 and トイレ絵, rather than one
        // numbered run.
        serifManager.Serif["寝室絵"] = "りんごといちじくの絵画だ\n下に何か書いてある…";

        serifManager.Serif["リビング絵"] = "湖の近くで男女二人がいる絵画だ\n上に何か書いてある…";

        serifManager.Serif["トイレ絵"] = "草原の絵画だ\n下に何か書いてある…";

        serifManager.Serif["指輪だ"] = "おもちゃの指輪だ\nどこかで見覚えがあるような…";
    }

    /// <summary>
    /// Stage 9 lines, with six random lines from _0 to _5.
    /// </summary>
    void St9Serif()
    {
        serifManager.Serif["回想"] = "でも孝宏くんでも見落としてる所が\n一つだけあるね\n実はね孝宏くんが来る前に少し\nある物を細工してたの、見つけられるかな？";

        serifManager.Serif["楓ランダム_0"] = "あの時、孝宏くんがいなかったら私…";

        serifManager.Serif["楓ランダム_1"] = "愛してるわ\n孝宏くん…この世の誰よりも";

        serifManager.Serif["楓ランダム_2"] = "孝宏くんには私だけいればいい…私だけ…あいつは…！";

        serifManager.Serif["楓ランダム_3"] = "孝宏くん…孝宏くん…！";

        serifManager.Serif["楓ランダム_4"] = "孝宏くんには私だけいればいいのに･･･\n私だけ･･･！";

        serifManager.Serif["楓ランダム_5"] = "[b][ff0000]12月19日[-][/b]、楓の誕生日だよ\n絶対祝ってくれないと嫌だよ？";

        serifManager.Serif["好感度Upセリフ"] = "…ありがとう\nあの時手渡しで受け取りたかったな…";

        // Stage 9 sets クリアSerif0 but no クリアSerif1, unlike stages 1 to 8. So St10Serif's 回想 is not
        // copied from a stage 9 line.
        serifManager.Serif["クリアSerif0"] = "これで最後の一枚だね\n……もう終わりか…";

        serifManager.Serif["時計"] = "腕時計だ\nこれもどこかで見たような…";

        serifManager.Serif["謎のメモ"] = "何のメモだろう…";
    }
    //ここから最終話
     void St10Serif()
    {
        // This 回想 is written from scratch rather than repeated from the previous stage's clear
        // line. Its literal uses \r\n line breaks, while every other entry uses \n.
        serifManager.Serif["回想"] = "彼女包丁を持っている･･･\r\n不意をつける物がないか･･･\r\n\r\n\r\n扉を開ける道具も見つけないと･･･\r\n\r\n\r\nあまりこんなことはしたくない\r\nできれば穏便に･･･\r\n彼女を説得できるものがあれば･･･";

        // The final stage's dialogue is split into prefixed runs, each numbered from 0 without
        // gaps: 楓会話1 (0 to 14), 撃退 (0 to 1), BadEnd (0 to 7), 日記 (0 to 18), 決意 (0 to 6), 説得 (0 to
        // 25), 手紙 (0 to 14) and LastSerif (0 to 7).
        serifManager.Serif["楓会話1_0"] = "これで全部だね…\n孝宏くん思い出してくれた？";

        serifManager.Serif["楓会話1_1"] = "思い出してくれたって何を？\nそんなことよりここから出して楓ちゃん";

        serifManager.Serif["楓会話1_2"] = "……………";

        serifManager.Serif["楓会話1_3"] = "…約束ってなんのこと？";

        serifManager.Serif["楓会話1_4"] = "えっ…！\n開けるって約束したじゃないか！";

        serifManager.Serif["楓会話1_5"] = "開けることを考えただけだもん\n開けるなんて言ってないわ？";

        serifManager.Serif["楓会話1_6"] = "それに外には孝宏くんを狙う悪い女が沢山いるわ\nだから私ここで守ってあげる";

        serifManager.Serif["楓会話1_7"] = "誰にも孝宏くんを傷つけさせないわ";

        serifManager.Serif["楓会話1_8"] = "…ずっと";

        serifManager.Serif["楓会話1_9"] = "…ずっとずっと";

        serifManager.Serif["楓会話1_10"] = "ずっとずっとずっとずっとずっとずっとずっとずっとずっとずっとずっとずっとずっとずっとずっとずっとずっとずっとずっとずっとずっとずっとずっとずっとずっとずっとずっとずっとずっとずっと…！";

        serifManager.Serif["楓会話1_11"] = "ひっ……！";

        serifManager.Serif["楓会話1_12"] = "孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くんこっちに来て…";

        serifManager.Serif["楓会話1_13"] = "（楓ちゃんがおかしい…）";

        serifManager.Serif["楓会話1_14"] = "（…どっ…どうにかしてここから出る\n方法を探さないと…！）";

        //楓ランダムセリフ
        serifManager.Serif["楓ランダム_0"] = "孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん孝宏くん";

        //撃退セリフ
        serifManager.Serif["撃退0"] = "楓ちゃん…………………\nごめん！！";

        serifManager.Serif["撃退1"] = "\nああああああああああああああああああ！！！！！";

        //BadEnd
        serifManager.Serif["BadEnd0"] = "僕は一瞬、何が起こったのかわからなかった";

        // These BadEnd assignments come after CommonSerif's, so in stage 10 they are the last ones
        // written to these keys. BadEnd2 differs from the common version in the length of its
        // ellipsis. The common BadEnd6 ends with the name on a second line, while here the name is
        // moved to BadEnd7, which only this stage defines.
        serifManager.Serif["BadEnd1"] = "僕が気づいたときには\n彼女が僕を見下ろしていた…";

        serifManager.Serif["BadEnd2"] = "（声が……息ができない……………………）";

        serifManager.Serif["BadEnd3"] = "（……………………苦しい）";

        serifManager.Serif["BadEnd4"] = "最初からこうすればよかった…";

        serifManager.Serif["BadEnd5"] = "…動かなくしちゃえば…\n孝宏くんはどこにも…いけないね…";

        serifManager.Serif["BadEnd6"] = "これで一緒に入られるね";

        serifManager.Serif["BadEnd7"] = "孝宏くん";

        //トゥルーエンド最初の大部屋隠しアイテム
        serifManager.Serif["日記0"] = "この日記…\n最近まで付けられてる…\n……！";

        // The diary is split across 日記0 to 日記18. Like several other entries here, some of them
        // begin with \n, which puts a blank line before the text.
        serifManager.Serif["日記1"] = "孝宏くんは覚えているかな\nあの時のこと…";

        serifManager.Serif["日記2"] = "学校でいじめられていた\n私を助けてくれた孝宏くん…";

        serifManager.Serif["日記3"] = "私が将来の夢が不安と愚痴をこぼした時に\u0003\n言ってくれた言葉";

        serifManager.Serif["日記4"] = "\n「僕がお婿さんになるよ」";

        serifManager.Serif["日記5"] = "すごく嬉しかった";

        serifManager.Serif["日記6"] = "孝宏くんが言ってくれたから\n私はここまで生きてこれたんだよ…";

        serifManager.Serif["日記7"] = "だけどやっぱりあの女は…楓は邪魔だ…\nどうして一緒なの…！\n連絡を取り合って孝宏くんの話ばっかり…";

        serifManager.Serif["日記8"] = "私達の誕生日前だって…楓と孝宏くんは\n一緒にプレゼントを選んでいた";

        serifManager.Serif["日記9"] = "あんなに楽しそうにして…許せない…\n楓は孝宏くんのこと好きなんだ…\n孝宏くんは私のものなのに…！";

        serifManager.Serif["日記10"] = "\n許せない…！ユルセナイ！！！";

        serifManager.Serif["日記11"] = "………そうだ\n楓を引き離す方法があるじゃない…";

        serifManager.Serif["日記12"] = "\n永遠に…";

        serifManager.Serif["日記13"] = "よかった\n\n私達双子で…";

        serifManager.Serif["日記14"] = "どうすれば自殺に見せかけた殺人が出来るか\n私は考えた\n…だが予想外の出来事が起こった";

        serifManager.Serif["日記15"] = "\n楓は交通事故で死んだ";

        serifManager.Serif["日記16"] = "やった…！やった…！\nこれで…\n孝宏くんと一緒にいられる…！";

        serifManager.Serif["日記17"] = "待っててね…孝宏くん\n孝宏くんの為に素敵な部屋を用意してるから…！";

        serifManager.Serif["日記18"] = "\n…………！";

        //決意シーン
        serifManager.Serif["決意0"] = "…思い…出した\n殴られたショックで忘れていた…";

        // The resolve scene runs from 決意0 to 決意6.
        serifManager.Serif["決意1"] = "楓ちゃんには妹がいた…";

        serifManager.Serif["決意2"] = "\n奏ちゃん";

        serifManager.Serif["決意3"] = "この日記が本当なら\n楓ちゃんはもう…";

        serifManager.Serif["決意4"] = "そして奏ちゃんは誤解している";

        serifManager.Serif["決意5"] = "楓ちゃん、いつも妹の話をしていた\nどんな時も…楽しそうに…";

        serifManager.Serif["決意6"] = "どうにかして\n誤解を解くものはないのか…";

        //説得シーン
        serifManager.Serif["説得0"] = "この手紙、覚えてる？";

        // The persuasion exchange runs from 説得0 to 説得25.
        serifManager.Serif["説得1"] = "なあに、その手紙？";

        serifManager.Serif["説得2"] = "楓ちゃんが妹に宛てた手紙だよ…\n妹思いの楓ちゃんなら…手紙の内容を\n覚えているはずだよね？";

        serifManager.Serif["説得3"] = "そんなこと…\nおっ覚えてない時だってあるわ…";

        serifManager.Serif["説得4"] = "本当にそうかな…\nパソコンに楓ちゃんが残した日記があったよ";

        serifManager.Serif["説得5"] = "…！";

        serifManager.Serif["説得6"] = "全部、奏ちゃんに関する日記の内容だった…\nこんなに大切に思っている楓ちゃんが\n覚えていないなんておかしいよ";

        serifManager.Serif["説得7"] = "君は本当に楓ちゃんなの？";

        serifManager.Serif["説得8"] = "……大切なことだって………忘れたりするわ……！\n孝宏くんだって…あるで ―――――";

        serifManager.Serif["説得9"] = "じゃあこの日記は…………";

        serifManager.Serif["説得10"] = "\n！！！";

        serifManager.Serif["説得11"] = "この日記、最近のことまで付けられている…\nこの内容が本当なら―――\n楓ちゃんはもうここにはいないんだよ";

        serifManager.Serif["説得12"] = "\n……………………";

        serifManager.Serif["説得13"] = "…開けられない理由があるんだよね\n\n奏ちゃん";

        serifManager.Serif["説得14"] = "\n…！";

        serifManager.Serif["説得15"] = "僕、思い出したんだ\n…ごめんね\n昔よく遊んだのに忘れていて…";

        serifManager.Serif["説得16"] = "僕に火傷を見られたくないから\n扉越しで話すしかなかったんだろう";

        serifManager.Serif["説得17"] = "どうしてこんなことを…？";

        serifManager.Serif["説得18"] = "\n……楓が…悪いのよ";

        serifManager.Serif["説得19"] = "楓が孝宏くんに近づいて\n私の孝宏くんを奪おうとした…！！";

        serifManager.Serif["説得20"] = "どんな時だって孝宏くんが…\n孝宏くんがって…！！";

        serifManager.Serif["説得21"] = "写真まで撮って私に自慢して…！！";

        serifManager.Serif["説得22"] = "違うよ、楓ちゃんはそんなこと一つも思っていない";

        serifManager.Serif["説得23"] = "嘘だ！！！！";

        serifManager.Serif["説得24"] = "今まであんなことをしてきて…\n信じられない…！";

        serifManager.Serif["説得25"] = "奏ちゃん…\nそれがこの手紙に書いてあるんだ…\n僕が読んであげる";

        //手紙
        serifManager.Serif["手紙0"] = "\n―――奏へ";

        // The letter is stored in pieces from 手紙0 to 手紙14, with 手紙0 holding only the salutation
        // after a leading line break.
        serifManager.Serif["手紙1"] = "22歳の誕生日おめでとう！\nそして私もおめでとうだね！\n奏と一緒に過ごして22年が経つんだね…\nなんだかあっという間って感じ。";

        serifManager.Serif["手紙2"] = "…あのね、私、奏に伝えたいことがあるんだ…\n私…奏が左目に火傷を負った\n次の日から学校で奏が苛められたこと\n知らなくて後悔したの";

        serifManager.Serif["手紙3"] = "だから私、妹を守ってあげなくちゃ…\n幸せにしてあげなくっちゃって思った\n自分だけ幸せになるなんて嫌だよ";

        serifManager.Serif["手紙4"] = "奏も一緒に幸せにするにはどうしたらいいか\n悩んで…あの時のこと、思い出したの";

        serifManager.Serif["手紙5"] = "\n奏が孝宏くんに告白された時のこと";

        serifManager.Serif["手紙6"] = "奏、あの時とっても幸せな顔してた";

        serifManager.Serif["手紙7"] = "告白された次の日から\n奏、人が変わったようになって\n苛めにあっても平気な顔して…";

        serifManager.Serif["手紙8"] = "少し怖かった…けど…\nこれが奏の幸せになるのなら\n私は協力しようって思ったよ";

        serifManager.Serif["手紙9"] = "孝宏くんと連絡を取って、奏に合わせるために\n予定を合わせたり、写真を撮って奏と孝宏くんが\n一緒に過ごしているように写真を残して…";

        serifManager.Serif["手紙10"] = "奏が私の写真加工してるところを見て\n思いついたけどね。\nこっそり何枚か忍ばせてたの気づいたかな？";

        serifManager.Serif["手紙11"] = "奏にとって私は邪魔な存在かもしれないけど\nそれでも構わないよ\n私、嫌がられても奏のことが大好き";

        serifManager.Serif["手紙12"] = "今年も奏にもっと幸せになってほしいから\n私、頑張るね！";

        serifManager.Serif["手紙13"] = "楓ちゃんは優しいお姉さんだね\nこんなにお姉さんに愛されてた\n奏ちゃんは幸せ者だよ";

        serifManager.Serif["手紙14"] = "奏ちゃん…？";

        //Last
        serifManager.Serif["LastSerif0"] = "\n！";

        // The closing run continues to LastSerif7.
        serifManager.Serif["LastSerif1"] = "\n…うっ…うっ…";

        serifManager.Serif["LastSerif2"] = "\nうわあああああああああああああああああああ……";

        serifManager.Serif["LastSerif3"] = "奏ちゃん…";

        serifManager.Serif["LastSerif4"] = "っ…しら…なかっった…\n…お姉ちゃんが…こんなに\n…私のこと…想ってくれてた\n…なんて…";

        serifManager.Serif["LastSerif5"] = "おね…えちゃん\nうっうぅ…ごめ…なさい…\nごめん…なさい……！！";

        serifManager.Serif["LastSerif6"] = "たかひろくん…ごめんなさ…い…！！";

        serifManager.Serif["LastSerif7"] = "\n…きっと許してくれるよ";

        //謎アイテム的な
        serifManager.Serif["くまぬいぐるみ"] = "くまのぬいぐるみだ";

        // These item lines repeat St7Serif's texts. St7Serif does not run in stage 10, so without
        // these assignments the keys would hold no text written for this stage.
        serifManager.Serif["ドライバー"] = "ドライバーだ\n回せるもの、どこかにあったような…";

        serifManager.Serif["歪んだハンガー"] = "ハンガーだ\n何かに使えないかな";

        serifManager.Serif["ペンだ"] = "無くしていたペンだ\nこんんなところにあったのか";
    }
}
