/*
 * Fills the stage info screen once FirstLoader.SetToGlobalData is set: it writes the stage title,
 * loads the selected stage's map if none is cached in SelectedData.map, and adds one thumbnail
 * image per enemy in that map. Every frame, Update recomputes the preparation and action times
 * from the map and the number of characters in play. While no map exists, both times show "---".
 */
using System;
using System.Collections;
using System.Text;

using UnityEngine;
using UnityEngine.UI;

namespace STAGE
{
    public class Load_SelectedStage : MonoBehaviour
    {   // memo : Selectedstageを表示していく感じ
        [SerializeField]
        private Text stageText;
        [SerializeField]
        private Text text_prepare;
        [SerializeField]
        private Text text_action;
        [SerializeField]
        GameObject Text_IncreaseTime;
        [SerializeField]
        GameObject enemyImgPrefab;
        [SerializeField]
        private Transform enemyImgParent;


        private void Start()
        {
            Text_IncreaseTime.SetActive(false);
            StartCoroutine(FirstLoad());
        }

        private IEnumerator FirstLoad()
        {
            while (!FirstLoader.SetToGlobalData)
            {
                yield return null;
            }
            SetStageName();
            // A map already present in SelectedData is reused; only a null map triggers a file
            // read here.
            if (SelectedData.map == null)
            {
              SelectedData.map = MAP.MapLoad.ReadFile(SelectedData.Stage.StageName);
            }
            DisplayEnemies();
            yield break;
        }

        /// <summary>
        /// ステージ表示のテキストを作成し、描画する 
        /// </summary>
        private void SetStageName()
        {
            var sb = new StringBuilder();
            switch (SelectedData.Stage.Type)
            {
                case STAGE_TYPE.TUTORIAL:
                    sb.Append("チュートリアル");
                    break;
                case STAGE_TYPE.STANDARD:
                    sb.Append("スタンダード");
                    break;
                case STAGE_TYPE.ADVANCED:
                    sb.Append("アドバンス");
                    break;
                default: break;
            }
            sb.Append("Lv");
            // For example, a standard stage numbered 3 yields "スタンダードLv3", and an unknown type
            // gives just "Lv3".
            sb.Append(SelectedData.Stage.Number);

            stageText.text = sb.ToString();
        }

        /// <summary>
        /// 登場する敵を表示
        /// </summary>
        void DisplayEnemies()
        {
            if (SelectedData.map == null) { return; }
            for (int i = 0; SelectedData.map.EnemyDataList.Count > i; i++)
            {
                // One image is made per list entry, so an enemy listed twice appears twice.
                Sprite sprite = Resources.Load<Sprite>("Images/Enemies/thumbnails" + MakeFilePath.GetPath_Enemies(SelectedData.map.EnemyDataList[i].FileName, 1));
                GameObject enemyImage = Instantiate(enemyImgPrefab);
                RectTransform rectTransform = enemyImage.GetComponent<RectTransform>();
                Image image = enemyImage.GetComponent<Image>();
                rectTransform.SetParent(enemyImgParent);
                // SetParent keeps the world scale by default, so local scale is reset to 1 to keep
                // the prefab's own size under the parent.
                rectTransform.localScale = new Vector3(1f, 1f, 1f);
                image.preserveAspect = true;
                image.sprite = sprite;
            }
        }

        private void Update()
        {
            if (SelectedData.map == null)
            {
                text_action.text = "---";
                text_prepare.text = "---";
            }
            else
            {
                // The time multiplier uses only characters actually chosen, capped at ActiveCount.
                int characterCount = Math.Min(SelectedData.ActiveCount, SelectedData.Characters.Count);

                float Multi = SystemData.Get_TimeMultiPlex(characterCount);
                // The increase notice shows for exactly two characters and is hidden otherwise.
                if(characterCount == 2) { Text_IncreaseTime.SetActive(true); }
                else { Text_IncreaseTime.SetActive(false); }
                // Scaled times are rounded up. For example, if Multi were 1.5, an ActionTime of 45
                // gives 67.5 and shows 68.
                text_action.text = Math.Ceiling((SelectedData.map.ActionTime * Multi)).ToString();
                text_prepare.text = Math.Ceiling((SelectedData.map.PreparetionTime * Multi)).ToString();
            }
        }
    }
}
