/*
 * Builds relative resource paths from name strings: stage files go under a folder named by the
 * text before the first underscore, character images under a folder and suffix chosen by display
 * scale, and enemy images by name plus number. Each result begins with "/" and carries no
 * extension.
 */
using UnityEngine;
using System.Text;

public class MakeFilePath {

    // arg1 : ステージファイル名称（NameFileから受けとってください)
    // return : 指定ステージの指定チャート\r\nまで
    // アドレス / Jsonフォルダ / ファイル名
    public static string GetPath_Stage(string namestr) {
        // "Stage_01_A" splits into Stage, 01 and A and gives "/Stage/Stage_01_A"; an empty name or
        // one made only of underscores returns an empty string.
        string[] strs = namestr.Split(new string[] { "_" }, System.StringSplitOptions.RemoveEmptyEntries);

        StringBuilder sb = new StringBuilder();

        if (strs.Length == 0)
            return string.Empty;

        sb.Append("/");
        sb.Append(strs[0]); // Jsonフォルダ
        sb.Append("/");
        sb.Append(namestr);

        return sb.ToString();
    }

    // arg1 : キャラクター ステージファイル名称（NameFileから受けとってください)
    // return : 指定キャラクター指定拡大度の画像の存在パス
    // アドレス / Full / ファイル名_表示倍率
    public static string GetPath_Character(string Charaname, ImageScale scale = ImageScale.FULL) {
        StringBuilder sb = new StringBuilder();
        // アルファベット表示の都合上 \r マークが存在する場合があるので削除
        Charaname = Charaname.Replace("\r", string.Empty);

        string ext = string.Empty;
        string chartFolder = string.Empty;

        // スケールによって違うフォルダを指定
        switch (scale) {
            case ImageScale.FULL:
                ext = "full";
                chartFolder = "Full";
                break;
            case ImageScale.ICON_LARGE:
                ext = "thumb_L";
                chartFolder = "thumbnails";
                break;
            case ImageScale.ICON_SMALL:
                ext = "thumb_S";
                chartFolder = "thumbnails";
                break;
            case ImageScale.WIDE:
                ext = "wide";
                chartFolder = "Wide";
                break;
            case ImageScale.LARGE:
                ext = "large";
                chartFolder = "Full";
                break;
            default:
                break;
        }

        sb.Append("/");
        sb.Append(chartFolder); // Fullイメージフォルダ
        sb.Append("/");
        sb.Append(Charaname);   // TestCharacter_001_001
        sb.Append("_");
        sb.Append(ext);

        return sb.ToString();
    }

    // 名前と番号でキャラクター画像を取得
    // return : 指定キャラクター指定拡大度の画像の存在パス
    // アドレス / Full / ファイル名_表示倍率
    public static string GetPath_Enemies(string Enemyname, int number) {
        StringBuilder sb = new StringBuilder();
        // アルファベット表示の都合上 \r マークが存在する場合があるので削除
        Enemyname = Enemyname.Replace("\r", string.Empty);

        // "Slime" with 3 gives "/Slime_3", with no folder part.
        string iconname = number.ToString();

        sb.Append("/");
        sb.Append(Enemyname);
        sb.Append("_");
        sb.Append(iconname);

        return sb.ToString();
    }
}
