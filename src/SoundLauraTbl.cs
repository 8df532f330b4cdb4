using UnityEngine;

// ボイステーブル
public class SoundLauraTbl
{

    // 称号
    public static readonly string[] title = new string[]{
        "Sound/VoiceMenu/LauraTitleCall",
    };
    // キャラ選択
    public static readonly string[] charaSel = new string[]{
        "Sound/VoiceCharaSel/LauraCharaSel001",
        "Sound/VoiceCharaSel/LauraCharaSel002",
    };
    // バトル開始時
    public static readonly string[] versus = new string[]{
        "Sound/VoiceLaura/LauraBattleStart001",
    };
    // 攻撃時（やられ等無し）
    public static readonly string[] atkS = new string[]{
        "Sound/VoiceLaura/LauraAttackVoice001A",
        "Sound/VoiceLaura/LauraAttackVoice002A",
    };
    // 攻撃時（ダウン有り）
    public static readonly string[] atkL = new string[]{
        "Sound/VoiceLaura/LauraAttackVoice001B",
    };
    // 被ダメ時
    public static readonly string[] dmg = new string[]{
        "Sound/VoiceLaura/LauraDamageVoice001A",
        "Sound/VoiceLaura/LauraDamageVoice002A",
    };
    // ダウン時
    public static readonly string[] down = new string[]{
        "Sound/VoiceLaura/LauraDamageVoice001B",
    };
    // 死亡時
    public static readonly string[] dead = new string[]{
        "Sound/VoiceLaura/LauraDeath001",
    };
    // ANZE発動時
    public static readonly string[] chance = new string[]{
        "Sound/VoiceLaura/LauraAttack001",
    };
    // UREI発動時
    public static readonly string[] pinch = new string[]{
        "Sound/VoiceLaura/LauraDamage001",
    };
    // 勝利時（判定勝利）
    public static readonly string[] win = new string[]{
        "Sound/VoiceLaura/LauraWin001",
    };
    // 敗北時（判定敗北）
    public static readonly string[] lose = new string[]{
        "Sound/VoiceLaura/LauraLose001",
    };
    // 引き分け時（判定引き分け）
    public static readonly string[] draw = new string[]{
        "Sound/VoiceLaura/LauraBattleStart002",
    };
    // レベルアップ時
    public static readonly string[] lvUp = new string[]{
        "Sound/VoiceLaura/LauraLevelUp001",
    };
    // 援護要請時
    public static readonly string[] call = new string[]{
        "Sound/VoiceLaura/LauraCallCecilia",
        "Sound/VoiceLaura/LauraCallCharlotte",
        "Sound/VoiceLaura/LauraCallHouki",
        "Sound/VoiceLaura/LauraCallIchika",
        "Sound/VoiceLaura/LauraCallKanzashi",
        "Sound/VoiceLaura/LauraCallLingyin",
        "Sound/VoiceLaura/LauraCallTatenashi",
    };

    // Argument order is the same as in the Lingyin table.
    public static readonly SoundTbl.Chara chara = new SoundTbl.Chara(SoundTbl.BGM.STAGE_LAURA,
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
