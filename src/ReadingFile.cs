/*
 * Strips tabs, spaces and trailing comments from a text line so it can be tested for content or
 * matched against a prefix.
 */
using UnityEngine;

// ファイルを読み込む際に使用する関数を集めています
// 決められた序列に沿って書き込まれたファイルのみに対応しています
// 要望があればサポートするようにします
public static class ReadingFile {

    // 有効行か判別するために、コメントと \t を消した文字列を作成する
    // コメント部は削除する
    // 戻り値 : コメントと \t が削除された文字列
    public static string Remove_Tab_Comment(string line, string comment){
        // Every space goes, even inside values: "a = 1 // note" with comment "//" becomes "a=1",
        // and a line starting with the marker gives an empty string.
        line = line.Replace("\t", string.Empty);
        line = line.Replace(" ", string.Empty);

        if (line.StartsWith(comment))
            return string.Empty;

        string[] sts = line.Split(new string[] { comment }, System.StringSplitOptions.RemoveEmptyEntries);
        if (0 < sts.Length)
            return sts[0];
        else
            return string.Empty;
    }

    // 有効行か判別するために、コメントと \t を消した文字列を作成し、比較を行う
    // 戻り値 : コメントと \t が削除された文字列と
	public static bool Normalize_Check_StartWith(string line, string compareLine, out string result) {
        line = line.Replace("\t", string.Empty);
        line = line.Replace(" ", string.Empty);

        if (line.StartsWith("//")) {
            result = string.Empty;
            // A whole comment line gives an empty result, which matches only an empty compareLine.
            return result.StartsWith(compareLine);
        }

        string[] sts = line.Split(new string[] { "//" }, System.StringSplitOptions.RemoveEmptyEntries);
        if(0 < sts.Length)
            result = sts[0];
        else
            result = string.Empty;

        // "\tSpeed = 3 //x" against "Speed=" gives result "Speed=3" and true; compareLine itself
        // is not stripped.
        return result.StartsWith(compareLine);
    }
 }
