using UnityEngine;

// ボイステーブル
public class SoundCharlotteTbl
{

    // 称号
    public static readonly string[] title = new string[]{
        "Sound/VoiceMenu/CharlotteTitleCall",
    };
    // キャラ選択
    public static readonly string[] charaSel = new string[]{
        "Sound/VoiceCharaSel/CharlotteCharaSel001",
        "Sound/VoiceCharaSel/CharlotteCharaSel002",
    };
    // バトル開始時
    public static readonly string[] versus = new string[]{
        "Sound/VoiceCharlotte/CharlotteBattleStart001",
    };
    // 攻撃時（やられ等無し）
    public static readonly string[] atkS = new string[]{
        "Sound/VoiceCharlotte/CharlotteAttackVoice001A",
        "Sound/VoiceCharlotte/CharlotteAttackVoice002A",
    };
    // 攻撃時（ダウン有り）
    public static readonly string[] atkL = new string[]{
        "Sound/VoiceCharlotte/CharlotteAttackVoice001B",
    };
    // 被ダメ時
    public static readonly string[] dmg = new string[]{
        "Sound/VoiceCharlotte/CharlotteDamageVoice001A",
        "Sound/VoiceCharlotte/CharlotteDamageVoice002A",
    };
    // ダウン時
    public static readonly string[] down = new string[]{
        "Sound/VoiceCharlotte/CharlotteDamageVoice001B",
    };
    // 死亡時
    public static readonly string[] dead = new string[]{
        "Sound/VoiceCharlotte/CharlotteDeath001",
    };
    // ANZE発動時
    public static readonly string[] chance = new string[]{
        "Sound/VoiceCharlotte/CharlotteAttack001",
    };
    // UREI発動時
    public static readonly string[] pinch = new string[]{
        "Sound/VoiceCharlotte/CharlotteDamage001",
    };
    // 勝利時（判定勝利）
    public static readonly string[] win = new string[]{
        "Sound/VoiceCharlotte/CharlotteWin001",
    };
    // 敗北時（判定敗北）
    public static readonly string[] lose = new string[]{
        "Sound/VoiceCharlotte/CharlotteLose001",
    };
    // 引き分け時（判定引き分け）
    public static readonly string[] draw = new string[]{
        "Sound/VoiceCharlotte/CharlotteBattleStart002",
    };
    // レベルアップ時
    public static readonly string[] lvUp = new string[]{
        "Sound/VoiceCharlotte/CharlotteLevelUp001",
    };
    // 援護要請時
    public static readonly string[] call = new string[]{
        "Sound/VoiceCharlotte/CharlotteCallCecilia",
        "Sound/VoiceCharlotte/CharlotteCallHouki",
        "Sound/VoiceCharlotte/CharlotteCallIchika",
        "Sound/VoiceCharlotte/CharlotteCallKanzashi",
        "Sound/VoiceCharlotte/CharlotteCallLaura",
        "Sound/VoiceCharlotte/CharlotteCallLingyin",
        "Sound/VoiceCharlotte/CharlotteCallTatenashi",
    };

    // Argument order is the same as in the Lingyin table.
    public static readonly SoundTbl.Chara chara = new SoundTbl.Chara(SoundTbl.BGM.STAGE_CHARLOTTE,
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
