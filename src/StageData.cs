/*
 * Serializable pair of stage number and stage type that identifies a stage; both constructors with
 * arguments set the same fields in either argument order. StageName joins the type and a two-digit
 * number with "_"; for example, STANDARD and 3 give "STANDARD_03", the form file paths and the
 * temp data use.
 */
using UnityEngine;


[System.Serializable]
public class StageData
{
    [SerializeField]
    int number;
    [SerializeField]
    STAGE_TYPE type;

    /// <summary>
    /// 引数なしで生成した場合
    /// </summary>
    public StageData() { Number = 0; Type = STAGE_TYPE.NONE; }
    /// <summary>
    /// ステージ番号、ステージ基準値で生成する場合
    /// </summary>
    public StageData(int stageNumber, STAGE_TYPE stageType) { Number = stageNumber; Type = stageType; }
    /// <summary>
    /// ステージ基準値、ステージ番号で生成する場合
    /// </summary>
    public StageData(STAGE_TYPE stageType, int stageNumber) { Number = stageNumber; Type = stageType; }

    /// <summary>
    /// ステージ番号
    /// </summary>
    public int Number { get { return this.number; } set { if (value != this.number) this.number = value; } }

    /// <summary>
    /// ステージ基準値
    /// </summary>
    public STAGE_TYPE Type { get { return this.type; } set { if (value != this.type) this.type = value; } }

    /// <summary>
    /// Builds a new instance on every access, so changing the result does not affect later reads.
    /// </summary>
    public static StageData NONE
    { get { return new StageData(0, STAGE_TYPE.NONE); } }

    /// <summary>
    /// ファイルパスに使用するステージ名
    /// </summary>
    public string StageName
    { get { return type + "_" + number.ToString("00"); } }
}
