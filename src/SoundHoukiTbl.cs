using UnityEngine;

// ボイステーブル
public class SoundHoukiTbl
{

    // 称号
    public static readonly string[] title = new string[]{
        "Sound/VoiceMenu/HoukiTitleCall",
    };
    // キャラ選択
    public static readonly string[] charaSel = new string[]{
        "Sound/VoiceCharaSel/HoukiCharaSel001",
        "Sound/VoiceCharaSel/HoukiCharaSel002",
    };
    // バトル開始時
    public static readonly string[] versus = new string[]{
        "Sound/VoiceHouki/HoukiBattleStart001",
    };
    // 攻撃時（やられ等無し）
    public static readonly string[] atkS = new string[]{
        "Sound/VoiceHouki/HoukiAttackVoice001A",
        "Sound/VoiceHouki/HoukiAttackVoice002A",
    };
    // 攻撃時（ダウン有り）
    public static readonly string[] atkL = new string[]{
        "Sound/VoiceHouki/HoukiAttackVoice001B",
    };
    // 被ダメ時
    public static readonly string[] dmg = new string[]{
        "Sound/VoiceHouki/HoukiDamageVoice001A",
        "Sound/VoiceHouki/HoukiDamageVoice002A",
    };
    // ダウン時
    public static readonly string[] down = new string[]{
        "Sound/VoiceHouki/HoukiDamageVoice001B",
    };
    // 死亡時
    public static readonly string[] dead = new string[]{
        "Sound/VoiceHouki/HoukiDeath001",
    };
    // ANZE発動時
    public static readonly string[] chance = new string[]{
        "Sound/VoiceHouki/HoukiAttack001",
    };
    // UREI発動時
    public static readonly string[] pinch = new string[]{
        "Sound/VoiceHouki/HoukiDamage001",
    };
    // 勝利時（判定勝利）
    public static readonly string[] win = new string[]{
        "Sound/VoiceHouki/HoukiWin001",
    };
    // 敗北時（判定敗北）
    public static readonly string[] lose = new string[]{
        "Sound/VoiceHouki/HoukiLose001",
    };
    // 引き分け時（判定引き分け）
    public static readonly string[] draw = new string[]{
        "Sound/VoiceHouki/HoukiBattleStart002",
    };
    // レベルアップ時
    public static readonly string[] lvUp = new string[]{
        "Sound/VoiceHouki/HoukiLevelUp001",
    };
    // 援護要請時
    public static readonly string[] call = new string[]{
        "Sound/VoiceHouki/HoukiCallCecilia",
        "Sound/VoiceHouki/HoukiCallCharlotte",
        "Sound/VoiceHouki/HoukiCallIchika",
        "Sound/VoiceHouki/HoukiCallKanzashi",
        "Sound/VoiceHouki/HoukiCallLaura",
        "Sound/VoiceHouki/HoukiCallLingyin",
        "Sound/VoiceHouki/HoukiCallTatenashi",
    };

    // Argument order is the same as in the Lingyin table.
    public static readonly SoundTbl.Chara chara = new SoundTbl.Chara(SoundTbl.BGM.STAGE_HOUKI,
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
