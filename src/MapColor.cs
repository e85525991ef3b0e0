/*
 * Runs three colour-gradient coroutines, for beds, targets and walls, from Start, and exposes
 * their ChangeColor components read-only. With dependenceOnGame set, Update stops the target
 * gradient once the player is located and the bed and wall gradients once the game leaves
 * PREPARETION; otherwise all three keep running.
 */
using UnityEngine;
using System.Collections;

public class MapColor : MonoBehaviour {

    [SerializeField]
    private ChangeColor color_bed;
    [SerializeField]
    private ChangeColor color_target;
    [SerializeField]
    private ChangeColor color_wall;
    [SerializeField]
    private bool dependenceOnGame;

    public ChangeColor col_bed { get { return color_bed; } }
    public ChangeColor col_target { get { return color_target; } }
    public ChangeColor col_wall { get { return color_wall; } }

    private IEnumerator Gradation_bed;
    private IEnumerator Gradation_target;
    private IEnumerator Gradation_wall;

    // Use this for initialization
    void Start () {
        // 色をグラデーションで変える
        Gradation_bed = color_bed.Change_Color_Gradating_OnRunTime();
        Gradation_target = color_target.Change_Color_Gradating_OnRunTime();
        Gradation_wall = color_wall.Change_Color_Gradating_OnRunTime();

        StartCoroutine(Gradation_target);
        StartCoroutine(Gradation_bed);
        StartCoroutine(Gradation_wall);
    }

    private void Update() {
        // 特定操作でマテリアルの色を変えるのを終了する
        if (dependenceOnGame) {
            if (GameSystemController.playerLocated) // プレイヤーのいる場所が判明したら点滅もとまる
                StopCoroutine(Gradation_target);

            // Any phase other than PREPARETION, including END, stops the wall and bed gradients.
            if (GameSystemController.phase != Phase.PREPARETION) {  // ゲームスタートしたら点滅もとまる
                StopCoroutine(Gradation_wall);
                StopCoroutine(Gradation_bed);
            }
        }
    }
}
