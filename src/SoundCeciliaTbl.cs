using UnityEngine;

// ボイステーブル
public class SoundCeciliaTbl
{

    // 称号
    public static readonly string[] title = new string[]{
        "Sound/VoiceMenu/CeciliaTitleCall",
    };
    // キャラ選択
    public static readonly string[] charaSel = new string[]{
        "Sound/VoiceCharaSel/CeciliaCharaSel001",
        "Sound/VoiceCharaSel/CeciliaCharaSel002",
    };
    // バトル開始時
    public static readonly string[] versus = new string[]{
        "Sound/VoiceCecilia/CeciliaBattleStart001",
    };
    // 攻撃時（やられ等無し）
    public static readonly string[] atkS = new string[]{
        "Sound/VoiceCecilia/CeciliaAttackVoice001A",
        "Sound/VoiceCecilia/CeciliaAttackVoice002A",
    };
    // 攻撃時（ダウン有り）
    public static readonly string[] atkL = new string[]{
        "Sound/VoiceCecilia/CeciliaAttackVoice001B",
    };
    // 被ダメ時
    public static readonly string[] dmg = new string[]{
        "Sound/VoiceCecilia/CeciliaDamageVoice001A",
        "Sound/VoiceCecilia/CeciliaDamageVoice002A",
    };
    // ダウン時
    public static readonly string[] down = new string[]{
        "Sound/VoiceCecilia/CeciliaDamageVoice001B",
    };
    // 死亡時
    public static readonly string[] dead = new string[]{
        "Sound/VoiceCecilia/CeciliaDeath001",
    };
    // ANZE発動時
    public static readonly string[] chance = new string[]{
        "Sound/VoiceCecilia/CeciliaAttack001",
    };
    // UREI発動時
    public static readonly string[] pinch = new string[]{
        "Sound/VoiceCecilia/CeciliaDamage001",
    };
    // 勝利時（判定勝利）
    public static readonly string[] win = new string[]{
        "Sound/VoiceCecilia/CeciliaWin001",
    };
    // 敗北時（判定敗北）
    public static readonly string[] lose = new string[]{
        "Sound/VoiceCecilia/CeciliaLose001",
    };
    // 引き分け時（判定引き分け）
    public static readonly string[] draw = new string[]{
        "Sound/VoiceCecilia/CeciliaBattleStart002",
    };
    // レベルアップ時
    public static readonly string[] lvUp = new string[]{
        "Sound/VoiceCecilia/CeciliaLevelUp001",
    };
    // 援護要請時
    public static readonly string[] call = new string[]{
        "Sound/VoiceCecilia/CeciliaCallCharlotte",
        "Sound/VoiceCecilia/CeciliaCallHouki",
        "Sound/VoiceCecilia/CeciliaCallIchika",
        "Sound/VoiceCecilia/CeciliaCallKanzashi",
        "Sound/VoiceCecilia/CeciliaCallLaura",
        "Sound/VoiceCecilia/CeciliaCallLingyin",
        "Sound/VoiceCecilia/CeciliaCallTatenashi",
    };

    // Argument order is the same as in the Lingyin table.
    public static readonly SoundTbl.Chara chara = new SoundTbl.Chara(SoundTbl.BGM.STAGE_CECILIA,
                                                                    title,
                                                                    charaSel,
                                                                    versus,
                                                                    atkS,
                                                                    atkL,
                                                                    dmg,
                                                                    down,
                                                                    dead,
                                                                    chance,
                                                                    pinch,
                                                                    win,
                                                                    lose,
                                                                    draw,
                                                                    lvUp,
                                                                    call,
                                                                    "se_battle_dash",
                                                                    "se_battle_rise_03",
                                                                    "se_battle_descent",
                                                                    "se_battle_guard_02",
                                                                    "se_battle_ready_g");

}
