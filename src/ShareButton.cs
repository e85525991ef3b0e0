/*
 * Builds share text and passes it with the store link to SocialConnector. The text either
 * describes a game result or gives the total play count. The result text joins the stage type and
 * level, the selected characters and a caught-or-not ending. All of these are read from shared
 * game state at the moment of the call.
 */
using UnityEngine;
using System.Text;

public class ShareButton : MonoBehaviour
{
    // ゲームのURL
    const string URL = "https://play.google.com/store/apps/details?id=com.example.game";
    public void Share_Result()
    {
        StringBuilder text = new StringBuilder();
        // AppendLine adds its own line break after the embedded \n, which leaves a blank line
        // below the title.
        text.AppendLine("【先生、来ないで！】 \n");
        text.Append(GetStageName());
        text.Append("で、");
        text.Append(GetCharacterName());
        text.Append("は");
        text.Append(GetResult());
        text.Append("\n");
        // For a Standard level 3 run with Hana and Akari that was not caught, the body reads
        // スタンダード Lv3で、ハナ、アカリは followed by the success line.
        SocialConnector.SocialConnector.Share(text.ToString(), URL);
    }

    public void Share_Static()
    {
        StringBuilder text = new StringBuilder();
        text.AppendLine("【先生、来ないで！】 ");
        text.Append(GetPlayed());
        text.Append("\n");
        SocialConnector.SocialConnector.Share(text.ToString(),URL);
    }

    // StreamingAssetsの画像を一時フォルダにコピーして、そのパスを返す
    private string CopyImage(string streamingAssetPath)
    {
        // This is the jar:file form Unity uses for streaming assets inside an Android package.
        string sourcePath = "jar:file://" + Application.dataPath + "!/assets" + streamingAssetPath;
        WWW www = FileLoad_FromStreaming.ReadFile_ReturnWWW(sourcePath);
        // The file name is fixed, so each call overwrites the previous copy.
        string imagePath = Application.temporaryCachePath + "/shareimage.png";
        System.IO.File.WriteAllBytes(imagePath, www.bytes);
        return imagePath;
    }

    // ジャンルとレベルを取得
    private string GetStageName()
    {
        string text = string.Empty;
        switch (SelectedData.Stage.Type)
        {
            case STAGE_TYPE.TUTORIAL:
                text = "チュートリアル";
                break;

            case STAGE_TYPE.STANDARD:
                text = "スタンダード";
                break;

            case STAGE_TYPE.ADVANCED:
                text = "アドバンス";
                break;
        }
        // A type outside the three cases leaves the name empty, giving just " Lv" and the number.
        text += " Lv" + SelectedData.Stage.Number.ToString();
        return text;
    }

    // 登場キャラクターを取得
    private string GetCharacterName()
    {
        string text = string.Empty;

        for (int i = 0; SelectedData.Characters.Count > i; i++)
        {
            text += SelectedData.Characters[i].Name;
            // The separator goes only between names, so a single character gets no trailing mark.
            if (SelectedData.Characters.Count - 1 > i)
            {
                text += "、";
            }
        }
        return text;
    }

    // 終結を取得
    private string GetResult()
    {
        if (!GameSystemController.isGameOver)
        {
            return "見事、最後まで先生に見つからなかった！";
        }
        else {
            return "先生に見つかってしまった!";
        }
    }

    // 現在の累計プレイ数
    private string GetPlayed()
    {
       return "現在" + SaveDataObject.PlayedCount.ToString()+ "回プレイ中!\nアイテムと戦略で先生に見つからないようにしよう！";
    }
}
