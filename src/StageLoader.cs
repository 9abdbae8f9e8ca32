/*
 * Loads a stage definition from a JSON text asset under Resources and maps it onto Stage, whose
 * properties must match the JSON keys. The asset path is built from the mode name and stage
 * number; for example Mode.Hard with stage 3 reads "StageData/Hard/Stage3". GameController.Start
 * calls load with the mode and stage held by GameManager.
 */
using UnityEngine;
using LitJson;

namespace NekoKaidan
{
    // ステージデータ構造体
    public class Stage
    {
        public int no { get; set; }     // ステージ番号
        public bool left { get; set; }  // スタート時左向きか
        public int fall { get; set; }   // 落ちるまでの猶予ステップ数
        public int[] blocks { get; set; }   // ブロック配置情報
        public int[] blind { get; set; }    // 目隠し位置指定
        public int[] fire { get; set; } // 炎エフェクト
        public int[] front { get; set; }    // 敵出現位置指定
    }

    // JsonからStage構造体へ変換するクラス
    public static class StageLoader
    {
        public static Stage load (Mode mode,int stageNo)
        {
            TextAsset textAsset = Resources.Load("StageData/" + mode.ToString() + "/Stage" + stageNo) as TextAsset;
            // LitJson fills the public properties by name, so the arrays arrive as whatever the
            // JSON lists.
            Stage stage         = JsonMapper.ToObject<Stage>(textAsset.text);
            return stage;
        }
    }
}
