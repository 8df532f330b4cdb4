using UnityEngine;

// ボイステーブル
public class SoundIchikaTbl
{

    // 称号
    public static readonly string[] title = new string[]{
        "Sound/VoiceMenu/IchikaTitleCall",
    };
    // キャラ選択
    public static readonly string[] charaSel = new string[]{
        "Sound/VoiceCharaSel/IchikaCharaSel001",
        "Sound/VoiceCharaSel/IchikaCharaSel002",
    };
    // バトル開始時
    public static readonly string[] versus = new string[]{
        "Sound/VoiceIchika/IchikaBattleStart001",
    };
    // 攻撃時（やられ等無し）
    public static readonly string[] atkS = new string[]{
        "Sound/VoiceIchika/IchikaAttackVoice001A",
        "Sound/VoiceIchika/IchikaAttackVoice002A",
    };
    // 攻撃時（ダウン有り）
    public static readonly string[] atkL = new string[]{
        "Sound/VoiceIchika/IchikaAttackVoice001B",
    };
    // 被ダメ時
    public static readonly string[] dmg = new string[]{
        "Sound/VoiceIchika/IchikaDamageVoice001A",
        "Sound/VoiceIchika/IchikaDamageVoice002A",
    };
    // ダウン時
    public static readonly string[] down = new string[]{
        "Sound/VoiceIchika/IchikaDamageVoice001B",
    };
    // 死亡時
    public static readonly string[] dead = new string[]{
        "Sound/VoiceIchika/IchikaDeath001",
    };
    // ANZE発動時
    public static readonly string[] chance = new string[]{
        "Sound/VoiceIchika/IchikaAttack001",
    };
    // UREI発動時
    public static readonly string[] pinch = new string[]{
        "Sound/VoiceIchika/IchikaDamage001",
    };
    // 勝利時（判定勝利）
    public static readonly string[] win = new string[]{
        "Sound/VoiceIchika/IchikaWin001",
    };
    // 敗北時（判定敗北）
    public static readonly string[] lose = new string[]{
        "Sound/VoiceIchika/IchikaLose001",
    };
    // 引き分け時（判定引き分け）
    public static readonly string[] draw = new string[]{
        "Sound/VoiceIchika/IchikaBattleStart002",
    };
    // レベルアップ時
    public static readonly string[] lvUp = new string[]{
        "Sound/VoiceIchika/IchikaLevelUp001",
    };
    // 援護要請時
    public static readonly string[] call = new string[]{
        "Sound/VoiceIchika/IchikaCallCecilia",
        "Sound/VoiceIchika/IchikaCallCharlotte",
        "Sound/VoiceIchika/IchikaCallHouki",
        "Sound/VoiceIchika/IchikaCallKanzashi",
        "Sound/VoiceIchika/IchikaCallLaura",
        "Sound/VoiceIchika/IchikaCallLingyin",
        "Sound/VoiceIchika/IchikaCallTatenashi",
    };

    // Argument order is the same as in the Lingyin table.
    public static readonly SoundTbl.Chara chara = new SoundTbl.Chara(SoundTbl.BGM.STAGE_ICHIKA,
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
