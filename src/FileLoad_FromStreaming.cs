/*
 * Reads text files from the app's streaming assets through Unity's WWW, polling on the calling
 * thread until the request finishes or reports an error. One helper returns the file split into
 * lines; the other hands back the finished WWW for the caller to read.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// ストリーミングからファイルを読み込む作業に必要となる関数をストック
public static class FileLoad_FromStreaming {
    // 1ファイルを読み込む
    // [return] フェイルパスからファイルを読み込み行ごとにセット WWWの0を使用して
    public static List<string> ReadFile_ReturnList(string StreamingAssetPath, string extension) {
        // スマートフォン用の変換
        string filePath = "jar:file://" + Application.dataPath + "!/assets" + StreamingAssetPath;
        List<string> returnValue = new List<string>();

        WWW www = new WWW(filePath + extension);
        while (false == www.isDone) {
            // An error ends the wait at once: the request is disposed and null is returned, so
            // callers must check for null.
            if (false == String.IsNullOrEmpty(www.error)) {
                www.Dispose();
                return null;
            }
        }


        // 行ごとにセットしreturnValueに追加
        string ResultFileData = www.text;
        string[] separater = { "\r\n" };
        // Only CRLF separates lines, and empty lines are dropped: "a\r\n\r\nb" gives ["a", "b"].
        string[] SplitedFileData = ResultFileData.Split(separater, StringSplitOptions.RemoveEmptyEntries);
        returnValue.AddRange(SplitedFileData);

        www.Dispose();

        return returnValue;
    }

    // 読み込んだWWWを返却
    // [return] データ判定はWWWのisDoneで判定してください
    public static WWW ReadFile_ReturnWWW(string filePath) {
        WWW www = new WWW(filePath);
        while (false == www.isDone) {
            if (false == String.IsNullOrEmpty(www.error)) {
                www.Dispose();
                return null;
            }
        }

        // The request is returned undisposed, so the caller owns it.
        return www;
    }
}
