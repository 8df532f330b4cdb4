/*
 * Builds static tables of sound resource paths. Each per-character class lists voice clip paths
 * grouped by situation and bundles them, with a stage BGM value and five sound-effect names, into
 * one SoundTbl.Chara. SoundTbl holds the shared volume and playback key strings, a short SE list,
 * BGM entries laid out in BGM enum order, a character table whose slot 0 is null, and option voice
 * paths. The enums TYPE, BGM, VOICE_TYPE and ACTOR_SE_TYPE name the categories these tables are
 * arranged by. Everything is built by static field initializers, so the table references are fixed
 * once a class is first touched, and each Chara refers to the same arrays its table class built.
 */
using UnityEngine;

// ボイステーブル
public class SoundLingyinTbl
{

    // 称号
    public static readonly string[] title = new string[]{
        "Sound/VoiceMenu/LingyinTitleCall",
    };
    // キャラ選択
    public static readonly string[] charaSel = new string[]{
        "Sound/VoiceCharaSel/LingyinCharaSel001",
        "Sound/VoiceCharaSel/LingyinCharaSel002",
        "Sound/VoiceCharaSel/LingyinCharaSel003",
        "Sound/VoiceCharaSel/LingyinCharaSel004",
        "Sound/VoiceCharaSel/LingyinCharaSel005A",
        "Sound/VoiceCharaSel/LingyinCharaSel005B",
        "Sound/VoiceCharaSel/LingyinCharaSel006",
        "Sound/VoiceCharaSel/LingyinCharaSel007",
        "Sound/VoiceCharaSel/LingyinCharaSel008",
    };
    // バトル開始時
    public static readonly string[] versus = new string[]{
        "Sound/VoiceLingyin/LingyinBattleStart001",
        "Sound/VoiceLingyin/LingyinBattleStart003",
        "Sound/VoiceLingyin/LingyinBattleStart004A",
        "Sound/VoiceLingyin/LingyinBattleStart004B",
        "Sound/VoiceLingyin/LingyinBattleStart006A",
        "Sound/VoiceLingyin/LingyinBattleStart006B",
        "Sound/VoiceLingyin/LingyinBattleStart007A",
        "Sound/VoiceLingyin/LingyinBattleStart007B",
        "Sound/VoiceLingyin/LingyinBattleStart008B",
        "Sound/VoiceLingyin/LingyinBattleStart009",

    };
    // 攻撃時（やられ等無し）
    public static readonly string[] atkS = new string[]{
        "Sound/VoiceLingyin/LingyinAttackVoice001A",
        "Sound/VoiceLingyin/LingyinAttackVoice001B",
        "Sound/VoiceLingyin/LingyinAttackVoice002A",
        "Sound/VoiceLingyin/LingyinAttackVoice002B",
        "Sound/VoiceLingyin/LingyinAttackVoice003A",
        "Sound/VoiceLingyin/LingyinAttackVoice003B",
        "Sound/VoiceLingyin/LingyinAttackVoice005A",
        "Sound/VoiceLingyin/LingyinAttackVoice005B",
        "Sound/VoiceLingyin/LingyinAttackVoice006A",
        "Sound/VoiceLingyin/LingyinAttackVoice006B",
        "Sound/VoiceLingyin/LingyinAttackVoice008A",
        "Sound/VoiceLingyin/LingyinAttackVoice008B",
        "Sound/VoiceLingyin/LingyinAttackVoice008C",
        "Sound/VoiceLingyin/LingyinAttackVoice009A",
        "Sound/VoiceLingyin/LingyinAttackVoice009B",
        "Sound/VoiceLingyin/LingyinAttackVoice009C",
        "Sound/VoiceLingyin/LingyinAttackVoice010A",
        "Sound/VoiceLingyin/LingyinAttackVoice011A",
        "Sound/VoiceLingyin/LingyinAttackVoice011B",
        "Sound/VoiceLingyin/LingyinAttackVoice011C",
        "Sound/VoiceLingyin/LingyinAttackVoice011D",
        "Sound/VoiceLingyin/LingyinAttackVoice012A",
        "Sound/VoiceLingyin/LingyinAttackVoice012B",
        "Sound/VoiceLingyin/LingyinAttackVoice013A",
        "Sound/VoiceLingyin/LingyinAttackVoice013B",
    };
    // 攻撃時（ダウン有り）
    public static readonly string[] atkL = new string[]{
        "Sound/VoiceLingyin/LingyinAttackVoice004A",
        "Sound/VoiceLingyin/LingyinAttackVoice004B",
        "Sound/VoiceLingyin/LingyinAttackVoice007A",
        "Sound/VoiceLingyin/LingyinAttackVoice007B",
        "Sound/VoiceLingyin/LingyinAttackVoice010B",
        "Sound/VoiceLingyin/LingyinAttackVoice014A",
        "Sound/VoiceLingyin/LingyinAttackVoice014B",
        "Sound/VoiceLingyin/LingyinAttackVoice015A",
        "Sound/VoiceLingyin/LingyinAttackVoice015B",
    };
    // 被ダメ時
    public static readonly string[] dmg = new string[]{
        "Sound/VoiceLingyin/LingyinDamageVoice001A",
        "Sound/VoiceLingyin/LingyinDamageVoice001B",
        "Sound/VoiceLingyin/LingyinDamageVoice002A",
        "Sound/VoiceLingyin/LingyinDamageVoice002B",
        "Sound/VoiceLingyin/LingyinDamageVoice003A",
        "Sound/VoiceLingyin/LingyinDamageVoice003B",
        "Sound/VoiceLingyin/LingyinDamageVoice004A",
        "Sound/VoiceLingyin/LingyinDamageVoice004B",
        "Sound/VoiceLingyin/LingyinDamageVoice007B",
        "Sound/VoiceLingyin/LingyinDamageVoice008A",
        "Sound/VoiceLingyin/LingyinDamageVoice008B",
        "Sound/VoiceLingyin/LingyinDamageVoice009A",
        "Sound/VoiceLingyin/LingyinDamageVoice009B",
        "Sound/VoiceLingyin/LingyinDamageVoice010A",
        "Sound/VoiceLingyin/LingyinDamageVoice010B",
        "Sound/VoiceLingyin/LingyinDamageVoice011A",
        "Sound/VoiceLingyin/LingyinDamageVoice011B",
        "Sound/VoiceLingyin/LingyinDamageVoice012A",
        "Sound/VoiceLingyin/LingyinDamageVoice012B",
        "Sound/VoiceLingyin/LingyinDamageVoice013A",
        "Sound/VoiceLingyin/LingyinDamageVoice013B",
        "Sound/VoiceLingyin/LingyinDamageVoice014A",
        "Sound/VoiceLingyin/LingyinDamageVoice014B",
    };
    // ダウン時
    public static readonly string[] down = new string[]{
        "Sound/VoiceLingyin/LingyinDamageVoice005A",
        "Sound/VoiceLingyin/LingyinDamageVoice005B",
        "Sound/VoiceLingyin/LingyinDamageVoice006A",
        "Sound/VoiceLingyin/LingyinDamageVoice006B",
        "Sound/VoiceLingyin/LingyinDamageVoice007A",
        "Sound/VoiceLingyin/LingyinDamageVoice015A",
        "Sound/VoiceLingyin/LingyinDamageVoice015B",
    };
    // 死亡時
    public static readonly string[] dead = new string[]{
        "Sound/VoiceLingyin/LingyinDeath001",
        "Sound/VoiceLingyin/LingyinDeath002",
        "Sound/VoiceLingyin/LingyinDeath003",
        "Sound/VoiceLingyin/LingyinDeath004A",
        "Sound/VoiceLingyin/LingyinDeath004B",
        "Sound/VoiceLingyin/LingyinDeath005",
    };
    // ANZE発動時
    public static readonly string[] chance = new string[]{
        "Sound/VoiceLingyin/LingyinAttack001",
        "Sound/VoiceLingyin/LingyinAttack002",
        "Sound/VoiceLingyin/LingyinAttack003",
        "Sound/VoiceLingyin/LingyinAttack004",
        "Sound/VoiceLingyin/LingyinAttack005",
        "Sound/VoiceLingyin/LingyinAttack006",
        "Sound/VoiceLingyin/LingyinAttack007",
    };
    // UREI発動時
    public static readonly string[] pinch = new string[]{
        "Sound/VoiceLingyin/LingyinDamage001",
        "Sound/VoiceLingyin/LingyinDamage002",
        "Sound/VoiceLingyin/LingyinDamage003A",
        "Sound/VoiceLingyin/LingyinDamage003B",
        "Sound/VoiceLingyin/LingyinDamage004",
        "Sound/VoiceLingyin/LingyinDamage005",
        "Sound/VoiceLingyin/LingyinDamage006",
        "Sound/VoiceLingyin/LingyinDamage007",
        "Sound/VoiceLingyin/LingyinDamage008",
    };
    // 勝利時（判定勝利）
    public static readonly string[] win = new string[]{
        "Sound/VoiceLingyin/LingyinWin001B",
        "Sound/VoiceLingyin/LingyinWin002",
        "Sound/VoiceLingyin/LingyinWin003",
        "Sound/VoiceLingyin/LingyinWin004",
        "Sound/VoiceLingyin/LingyinWin005B",
        "Sound/VoiceLingyin/LingyinWin006",
        "Sound/VoiceLingyin/LingyinWin007",
        "Sound/VoiceLingyin/LingyinWin008",
        "Sound/VoiceLingyin/LingyinWin009B",
    };
    // 敗北時（判定敗北）
    public static readonly string[] lose = new string[]{
        "Sound/VoiceLingyin/LingyinLose001",
        "Sound/VoiceLingyin/LingyinLose002",
        "Sound/VoiceLingyin/LingyinLose003",
        "Sound/VoiceLingyin/LingyinLose004",
        "Sound/VoiceLingyin/LingyinLose005",
        "Sound/VoiceLingyin/LingyinLose006",
        "Sound/VoiceLingyin/LingyinLose007",
        "Sound/VoiceLingyin/LingyinLose008",
    };
    // 引き分け時（判定引き分け）
    public static readonly string[] draw = new string[]{
        "Sound/VoiceLingyin/LingyinBattleStart002A",

    };
    // レベルアップ時
    public static readonly string[] lvUp = new string[]{
        "Sound/VoiceLingyin/LingyinLevelUp001",
        "Sound/VoiceLingyin/LingyinLevelUp002A",
        "Sound/VoiceLingyin/LingyinLevelUp002B",
        "Sound/VoiceLingyin/LingyinLevelUp003",
    };
    // 援護要請時
    public static readonly string[] call = new string[]{
        "Sound/VoiceLingyin/LingyinCallCecilia",
        "Sound/VoiceLingyin/LingyinCallCharlotte",
        "Sound/VoiceLingyin/LingyinCallHouki",
        "Sound/VoiceLingyin/LingyinCallIchika",
        "Sound/VoiceLingyin/LingyinCallKanzashi",
        "Sound/VoiceLingyin/LingyinCallLaura",
        "Sound/VoiceLingyin/LingyinCallTatenashi",
    };

    /// <summary>
    /// Static field initializers run in textual order, so every array above already exists when
    /// this line runs; moving chara above them would hand the constructor null arrays. The
    /// arguments must follow the Chara constructor order exactly, because all fifteen arrays share
    /// one type and a swap would still compile. The five trailing strings fill seDash, seMoveUp,
    /// seMoveDown, seGuard and seWin, in that order.
    /// </summary>
    public static readonly SoundTbl.Chara chara = new SoundTbl.Chara(SoundTbl.BGM.STAGE_LINGYIN,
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

// ボイステーブル
public class SoundTatenashiTbl
{

    // 称号
    public static readonly string[] title = new string[]{
        "Sound/VoiceCharaSel/TatenashiTitleCall",
    };
    // キャラ選択
    public static readonly string[] charaSel = new string[]{
        "Sound/VoiceCharaSel/TatenashiCharaSel001",
        "Sound/VoiceCharaSel/TatenashiCharaSel002",
        "Sound/VoiceCharaSel/TatenashiCharaSel003",
        "Sound/VoiceCharaSel/TatenashiCharaSel004",
        "Sound/VoiceCharaSel/TatenashiCharaSel005",
        "Sound/VoiceCharaSel/TatenashiCharaSel006",
        "Sound/VoiceCharaSel/TatenashiCharaSel007",
        "Sound/VoiceCharaSel/TatenashiCharaSel008",
    };
    // バトル開始時
    public static readonly string[] versus = new string[]{
        "Sound/VoiceTatenashi/TatenashiBattleStart001",
        "Sound/VoiceTatenashi/TatenashiBattleStart002",
        "Sound/VoiceTatenashi/TatenashiBattleStart003",
        "Sound/VoiceTatenashi/TatenashiBattleStart005",
        "Sound/VoiceTatenashi/TatenashiBattleStart007B",
        "Sound/VoiceTatenashi/TatenashiBattleStart008",

    };
    // 攻撃時（やられ等無し）
    public static readonly string[] atkS = new string[]{
        "Sound/VoiceTatenashi/TatenashiAttackVoice001A",
        "Sound/VoiceTatenashi/TatenashiAttackVoice001C",
        "Sound/VoiceTatenashi/TatenashiAttackVoice001D",
        "Sound/VoiceTatenashi/TatenashiAttackVoice002A",
        "Sound/VoiceTatenashi/TatenashiAttackVoice002C",
        "Sound/VoiceTatenashi/TatenashiAttackVoice002D",
        "Sound/VoiceTatenashi/TatenashiAttackVoice003A",
        "Sound/VoiceTatenashi/TatenashiAttackVoice003B",
        "Sound/VoiceTatenashi/TatenashiAttackVoice004A",
        "Sound/VoiceTatenashi/TatenashiAttackVoice005A",
        "Sound/VoiceTatenashi/TatenashiAttackVoice005B",
        "Sound/VoiceTatenashi/TatenashiAttackVoice006A",
        "Sound/VoiceTatenashi/TatenashiAttackVoice007A",
        "Sound/VoiceTatenashi/TatenashiAttackVoice008A",
        "Sound/VoiceTatenashi/TatenashiAttackVoice008B",
        "Sound/VoiceTatenashi/TatenashiAttackVoice009A",
        "Sound/VoiceTatenashi/TatenashiAttackVoice010A",
        "Sound/VoiceTatenashi/TatenashiAttackVoice010B",
        "Sound/VoiceTatenashi/TatenashiAttackVoice011A",
        "Sound/VoiceTatenashi/TatenashiAttackVoice011B",
        "Sound/VoiceTatenashi/TatenashiAttackVoice012A",
        "Sound/VoiceTatenashi/TatenashiAttackVoice012B",
        "Sound/VoiceTatenashi/TatenashiAttackVoice012C",
        "Sound/VoiceTatenashi/TatenashiAttackVoice012D",
        "Sound/VoiceTatenashi/TatenashiAttackVoice013A",
        "Sound/VoiceTatenashi/TatenashiAttackVoice013C",
        "Sound/VoiceTatenashi/TatenashiAttackVoice013D",
        "Sound/VoiceTatenashi/TatenashiAttackVoice014A",
        "Sound/VoiceTatenashi/TatenashiAttackVoice014B",
        "Sound/VoiceTatenashi/TatenashiAttackVoice015A",
        "Sound/VoiceTatenashi/TatenashiAttackVoice015B",
    };
    // 攻撃時（ダウン有り）
    public static readonly string[] atkL = new string[]{
        "Sound/VoiceTatenashi/TatenashiAttackVoice001B",
        "Sound/VoiceTatenashi/TatenashiAttackVoice002B",
        "Sound/VoiceTatenashi/TatenashiAttackVoice004B",
        "Sound/VoiceTatenashi/TatenashiAttackVoice006B",
        "Sound/VoiceTatenashi/TatenashiAttackVoice007B",
        "Sound/VoiceTatenashi/TatenashiAttackVoice009B",
        "Sound/VoiceTatenashi/TatenashiAttackVoice013B",

    };
    // 被ダメ時
    public static readonly string[] dmg = new string[]{
        "Sound/VoiceTatenashi/TatenashiDamageVoice001A",
        "Sound/VoiceTatenashi/TatenashiDamageVoice001B",
        "Sound/VoiceTatenashi/TatenashiDamageVoice002A",
        "Sound/VoiceTatenashi/TatenashiDamageVoice002B",
        "Sound/VoiceTatenashi/TatenashiDamageVoice003A",
        "Sound/VoiceTatenashi/TatenashiDamageVoice003B",
        "Sound/VoiceTatenashi/TatenashiDamageVoice005A",
        "Sound/VoiceTatenashi/TatenashiDamageVoice005B",
        "Sound/VoiceTatenashi/TatenashiDamageVoice006A",
        "Sound/VoiceTatenashi/TatenashiDamageVoice006B",
        "Sound/VoiceTatenashi/TatenashiDamageVoice008A",
        "Sound/VoiceTatenashi/TatenashiDamageVoice008B",
        "Sound/VoiceTatenashi/TatenashiDamageVoice009A",
        "Sound/VoiceTatenashi/TatenashiDamageVoice010B",
        "Sound/VoiceTatenashi/TatenashiDamageVoice011A",
        "Sound/VoiceTatenashi/TatenashiDamageVoice011B",
        "Sound/VoiceTatenashi/TatenashiDamageVoice012A",
        "Sound/VoiceTatenashi/TatenashiDamageVoice012B",
        "Sound/VoiceTatenashi/TatenashiDamageVoice013B",
        "Sound/VoiceTatenashi/TatenashiDamageVoice014A",
    };
    // ダウン時
    public static readonly string[] down = new string[]{
        "Sound/VoiceTatenashi/TatenashiDamageVoice004",
        "Sound/VoiceTatenashi/TatenashiDamageVoice007A",
        "Sound/VoiceTatenashi/TatenashiDamageVoice007B",
        "Sound/VoiceTatenashi/TatenashiDamageVoice009B",
        "Sound/VoiceTatenashi/TatenashiDamageVoice010A",
        "Sound/VoiceTatenashi/TatenashiDamageVoice013A",
        "Sound/VoiceTatenashi/TatenashiDamageVoice015A",
        "Sound/VoiceTatenashi/TatenashiDamageVoice015B",
    };
    // 死亡時
    public static readonly string[] dead = new string[]{
        "Sound/VoiceTatenashi/TatenashiDeath001",
        "Sound/VoiceTatenashi/TatenashiDeath002",
        "Sound/VoiceTatenashi/TatenashiDeath003",
        "Sound/VoiceTatenashi/TatenashiDeath004",
        "Sound/VoiceTatenashi/TatenashiDeath005",
    };
    // ANZE発動時
    public static readonly string[] chance = new string[]{
        "Sound/VoiceTatenashi/TatenashiAttack001",
        "Sound/VoiceTatenashi/TatenashiAttack002",
        "Sound/VoiceTatenashi/TatenashiAttack003",
        "Sound/VoiceTatenashi/TatenashiAttack004",
        "Sound/VoiceTatenashi/TatenashiAttack005",
        "Sound/VoiceTatenashi/TatenashiAttack006",
        "Sound/VoiceTatenashi/TatenashiAttack007",
        "Sound/VoiceTatenashi/TatenashiAttack008",
        "Sound/VoiceTatenashi/TatenashiAttack009",
    };
    // UREI発動時
    public static readonly string[] pinch = new string[]{
        "Sound/VoiceTatenashi/TatenashiDamage001",
        "Sound/VoiceTatenashi/TatenashiDamage002",
        "Sound/VoiceTatenashi/TatenashiDamage003",
        "Sound/VoiceTatenashi/TatenashiDamage004",
        "Sound/VoiceTatenashi/TatenashiDamage005",
        "Sound/VoiceTatenashi/TatenashiDamage006",
        "Sound/VoiceTatenashi/TatenashiDamage007A",
        "Sound/VoiceTatenashi/TatenashiDamage007B",
        "Sound/VoiceTatenashi/TatenashiDamage008",
        "Sound/VoiceTatenashi/TatenashiDamage009",
    };
    // 勝利時（判定勝利）
    public static readonly string[] win = new string[]{
        "Sound/VoiceTatenashi/TatenashiWin001B",
        "Sound/VoiceTatenashi/TatenashiWin002B",
        "Sound/VoiceTatenashi/TatenashiWin003B",
        "Sound/VoiceTatenashi/TatenashiWin004",
        "Sound/VoiceTatenashi/TatenashiWin005",
        "Sound/VoiceTatenashi/TatenashiWin006",
        "Sound/VoiceTatenashi/TatenashiWin007",
        "Sound/VoiceTatenashi/TatenashiWin008B",
        "Sound/VoiceTatenashi/TatenashiWin009",
        "Sound/VoiceTatenashi/TatenashiWin010",
    };
    // 敗北時（判定敗北）
    public static readonly string[] lose = new string[]{
        "Sound/VoiceTatenashi/TatenashiLose001",
        "Sound/VoiceTatenashi/TatenashiLose002",
        "Sound/VoiceTatenashi/TatenashiLose003",
        "Sound/VoiceTatenashi/TatenashiLose004",
        "Sound/VoiceTatenashi/TatenashiLose005",
        "Sound/VoiceTatenashi/TatenashiLose006",
        "Sound/VoiceTatenashi/TatenashiLose007",
    };
    // 引き分け時（判定引き分け）
    public static readonly string[] draw = new string[]{
        "Sound/VoiceTatenashi/TatenashiBattleStart006",

    };
    // レベルアップ時
    public static readonly string[] lvUp = new string[]{
        "Sound/VoiceTatenashi/TatenashiLevelUp001",
        "Sound/VoiceTatenashi/TatenashiLevelUp002",
        "Sound/VoiceTatenashi/TatenashiLevelUp003",
    };

    // 援護要請時
    public static readonly string[] call = new string[]{
        "Sound/VoiceTatenashi/TatenashiCallCecilia",
        "Sound/VoiceTatenashi/TatenashiCallCharlotte",
        "Sound/VoiceTatenashi/TatenashiCallHouki",
        "Sound/VoiceTatenashi/TatenashiCallIchika",
        "Sound/VoiceTatenashi/TatenashiCallKanzashi",
        "Sound/VoiceTatenashi/TatenashiCallLaura",
        "Sound/VoiceTatenashi/TatenashiCallLingyin",
    };


    /// <summary>
    /// Same layout as the Lingyin table, but the stage BGM is BGM.NO, whose BGM_TBL slot 0 has
    /// empty clip names and no loop, so this character names no stage music. Its dash, rise and
    /// guard sound names differ from the Lingyin entry, while the descent and ready names are the
    /// same.
    /// </summary>
    public static readonly SoundTbl.Chara chara = new SoundTbl.Chara(SoundTbl.BGM.NO,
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
                                                                "se_battle_dash_02",
                                                                "se_battle_rise",
                                                                "se_battle_descent",
                                                                "se_battle_guard",
                                                                "se_battle_ready_g");

}
// ボイステーブル
public class SoundTbl
{
    // ボリューム設定キー
    public static readonly string VOL_BGM      = "VOL_BGM";
    /// <summary>
    /// Each key's value repeats its field name character for character, so renaming a field leaves
    /// the key text unchanged, but editing the string changes the key itself.
    /// </summary>
    public static readonly string VOL_SE       = "VOL_SE";
    public static readonly string VOL_VOICE     = "VOL_VOICE";
    // 再生キーワード
    public static readonly string KEY_BGM      = "KEY_BGM";
    /// <summary>
    /// Pairs with KEY_BGM; each Bgm entry keeps its intro and its main part as two file names, and
    /// entries without an intro have an empty intro name and zero introTime.
    /// </summary>
    public static readonly string KEY_BGM_INTRO = "KEY_BGM_INTRO";
    /// <summary>
    /// KEY_SE and KEY_VOICE follow the same rule: the value equals the field name.
    /// </summary>
    public static readonly string KEY_SE       = "KEY_SE";
    public static readonly string KEY_VOICE    = "KEY_VOICE";


    // 具体的なSE
    public static readonly Data[] SE_TBL = new Data[]{
        new Data(TYPE.SYS,              "Sound/System/act_get01"),
        new Data(TYPE.VOICE_CECILIA,    "Sound/Cecilia/CeciliaAttack001"),
    };
    // 具体的なBGM
    // isLoop    : ループするならtrue。ループしないならfalse
    // introName : イントロのファイル名。
    // introTime : イントロのクリップ長。
    public static readonly Bgm[] BGM_TBL = new Bgm[]{
        new Bgm(string.Empty, false, string.Empty, 0.0f),
        new Bgm("BgmTitleLoop", true, "BgmTitleIntro", 11.85f),
        new Bgm("BgmMenuLoop", true, "BgmMenuIntro", 10.714f),
        new Bgm("BgmMenuLoop", true, "BgmMenuIntro", 10.714f),
        new Bgm("BgmCharaSeleLoop", true, "BgmCharaSeleIntro", 6.36f),
        new Bgm("BgmVersus", false, string.Empty, 0.0f),
        new Bgm("BgmEnding", false,  string.Empty, 0.0f),
        new Bgm("BgmStageIchikaLoop", true, "BgmStageIchikaIntro", 5.28f),
        new Bgm("BgmStageHoukiLoop", true, "BgmStageHoukiIntro", 5.98f),
        new Bgm("BgmStageCeciliaLoop", true, "BgmStageCeciliaIntro", 10.86f),
        new Bgm("BgmStageLingyinLoop", true, "BgmStageLingyinIntro", 5.79f),
        new Bgm("BgmStageCharlotteLoop", true, "BgmStageCharlotteIntro", 10.8f),
        new Bgm("BgmStageLauraLoop", true, "BgmStageLauraIntro", 5.47f),
    };
    // 具体的なVOICE
    public static readonly Chara[] CHARA_TBL = new Chara[]{
        null,
        SoundIchikaTbl.chara,
        SoundHoukiTbl.chara,
        SoundCeciliaTbl.chara,
        SoundLingyinTbl.chara,
        SoundCharlotteTbl.chara,
        SoundLauraTbl.chara,
    };
    // オプション用ボイスデータ
    public static readonly string[] OPT_TBL = new string[]{
        "Sound/VoiceOption/VoiceOptionIchika",
        "Sound/VoiceOption/VoiceOptionHouki",
        "Sound/VoiceOption/VoiceOptionCecialia",
        "Sound/VoiceOption/VoiceOptionLingyin",
        "Sound/VoiceOption/VoiceOptionCharlotte",
        "Sound/VoiceOption/VoiceOptionLaura"
    };

    // 動的にロードするAudioのタイプ
    public enum TYPE
    {
        /// <summary>
        /// SE_TBL tags its entries with these values; its two entries use SYS for the system sound
        /// and VOICE_CECILIA for the single voice entry.
        /// </summary>
        SYS = 0,
        BATTLE,
        MENU,
        /// <summary>
        /// Character voice values run from 3 (VOICE_ICHIKA) to 10 (VOICE_KANZASHI), so they do not
        /// line up with CHARA_TBL, where Ichika sits at index 1. For the six characters both list,
        /// the CHARA_TBL index is the TYPE value minus 2; for example, VOICE_LINGYIN is 6 and maps
        /// to index 4. OPT_TBL has no null slot and starts at Ichika, so its index is one lower
        /// again.
        /// </summary>
        VOICE_ICHIKA,
        VOICE_HOUKI,
        VOICE_CECILIA,
        VOICE_LINGYIN,
        VOICE_CHARLOTTE,
        VOICE_LAURA,
        VOICE_TATENASHI,
        VOICE_KANZASHI,
        /// <summary>
        /// ALL is 11 and follows every concrete category; no SE_TBL entry uses it.
        /// </summary>
        ALL,
        /// <summary>
        /// MAX is 12, one past ALL, which equals the number of values before it.
        /// </summary>
        MAX,
    }
    // 再生対象
    public enum BGM
    {
        /// <summary>
        /// NO through STAGE_LAURA (0 to 12) match BGM_TBL entry for entry, so BGM_TBL[(int)b] is
        /// the entry for b. Slot 0 has empty names, no loop and zero introTime, so NO's entry names
        /// no clip. Adding a value here needs a BGM_TBL entry at the same position, or every later
        /// lookup shifts.
        /// </summary>
        NO = 0,
        MAIN_THEME,
        /// <summary>
        /// MENU and LOBBY have identical BGM_TBL entries (BgmMenuLoop with BgmMenuIntro, intro
        /// length 10.714), so both point to the same clip names.
        /// </summary>
        MENU,
        LOBBY,
        CHARA_SEL,
        /// <summary>
        /// VERSUS and ENDING are the only entries after NO with isLoop false; they have an empty
        /// intro and zero introTime, while every other entry loops and has an intro.
        /// </summary>
        VERSUS,
        ENDING,
        /// <summary>
        /// Stage values follow the same character order as CHARA_TBL from index 1, so the stage
        /// value minus 6 gives the CHARA_TBL slot: STAGE_ICHIKA is 7 and maps to slot 1. The
        /// Lingyin table passes STAGE_LINGYIN (10), whose entry is BgmStageLingyinLoop with a 5.79
        /// intro.
        /// </summary>
        STAGE_ICHIKA,
        STAGE_HOUKI,
        STAGE_CECILIA,
        STAGE_LINGYIN,
        STAGE_CHARLOTTE,
        STAGE_LAURA,
        /// <summary>
        /// MAX is 13, the length of BGM_TBL, and has no entry of its own; indexing BGM_TBL with it
        /// would be out of range.
        /// </summary>
        MAX,
    }
    // 再生対象
    public enum VOICE_TYPE
    {
        /// <summary>
        /// TITLE through CALL (1 to 15) follow the order of Chara's fifteen string-array fields and
        /// constructor parameters. SE_DASH through SE_WIN (16 to 20) follow its five sound-effect
        /// names. These orders have to stay in step when a category is added.
        /// </summary>
        NO = 0,
        TITLE,
        CHARA_SEL,
        VERSUS,
        /// <summary>
        /// ATK_S pairs with atkS, the attack voices without a knockdown, and ATK_L pairs with atkL,
        /// those with one. Lettered variants of one numbered take can sit in different arrays.
        /// </summary>
        ATK_S,
        ATK_L,
        /// <summary>
        /// DMG and DOWN both draw on DamageVoice files and are split by whether the character goes
        /// down. A numbered take can again be split by letter between the two arrays.
        /// </summary>
        DMG,
        DOWN,
        DEAD,
        /// <summary>
        /// CHANCE and PINCH pair with the chance and pinch arrays, which the tables comment as the
        /// ANZE and UREI triggers.
        /// </summary>
        CHANCE,
        PINCH,
        /// <summary>
        /// WIN, LOSE and DRAW pair with the decision-outcome arrays. In both shown character
        /// tables, draw holds a single path.
        /// </summary>
        WIN,
        LOSE,
        DRAW,
        LVUP,
        /// <summary>
        /// CALL pairs with call, where each entry names another character to request support from.
        /// The Lingyin list has seven and leaves out its own character.
        /// </summary>
        CALL,
        /// <summary>
        /// SE_DASH through SE_WIN select a single sound name string rather than an array. These
        /// names lack the Sound/ folder prefix that the voice paths carry.
        /// </summary>
        SE_DASH,
        SE_MOVE_UP,
        SE_MOVE_DOWN,
        SE_GUARD,
        SE_WIN,
        /// <summary>
        /// MAX is 21.
        /// </summary>
        MAX,
    }
    /// <summary>
    /// DASH, MOVE_UP and MOVE_DOWN share their wording with Chara's seDash, seMoveUp and
    /// seMoveDown. MAX here is 5.
    /// </summary>
    public enum ACTOR_SE_TYPE
    {
        NO = 0,
        DASH,
        MOVE_UP,
        MOVE_DOWN,
        MECHA,
        MAX,
    }
    // 具体的な音声情報
    public class Data
    {
        /// <summary>
        /// A TYPE category paired with one path. The constructor stores both exactly as given, with
        /// no checks, so a null or empty name is kept as is.
        /// </summary>
        public TYPE type;       // どの音が（タイプ付きで管理したいため）
        public string name;     // ファイル名はなに？

        // 生成
        public Data(TYPE _type, string _name)
        {
            type = _type;
            name = _name;
        }
    }
    // 具体的なBGM情報
    public class Bgm
    {
        /// <summary>
        /// For looping entries, name is the main loop clip and intro is a separate clip. BGM_TBL
        /// slot 0 leaves both empty.
        /// </summary>
        public string name; // ファイル名はなに？
        public bool isLoop; // ループする？
        public string intro; // ファイル名はなに？
        /// <summary>
        /// Copied from BGM_TBL, for example 11.85 for the title intro and 0 wherever intro is
        /// empty.
        /// </summary>
        public float introTime; // イントロの長さ？

        // 生成
        public Bgm(string _name, 
                   bool _isLoop, 
                   string _intro, 
                   float _introTime)
        {
            // Stores the four values as given; nothing ties introTime to the actual clip, so
            // BGM_TBL has to be updated by hand when an intro file changes.
            name = _name;
            isLoop = _isLoop;
            intro = _intro;
            introTime = _introTime;
        }
    }
    // 具体的なキャラボイス情報
    public class Chara
    {
        /// <summary>
        /// Stage music as a BGM value; the Tatenashi table passes BGM.NO, which points at BGM_TBL's
        /// empty slot 0.
        /// </summary>
        public BGM bgm;     // BGM
        /// <summary>
        /// Each array field holds the very array the character table built, not a copy, so changing
        /// an element through a Chara also changes it in the static table.
        /// </summary>
        public string[] title;   // 称号
        public string[] charaSel;   // セレクト
        public string[] versus; // バトル開始時
        public string[] atkS; // 攻撃
        public string[] atkL; // 攻撃
        public string[] dmg; // 被ダメージ
        public string[] down; // ダウン
        public string[] dead; // 死亡
        public string[] chance; // Chance
        public string[] pinch; // Pinch
        public string[] win; // 勝ち
        public string[] lose; // 負けた
        public string[] draw; // 引分け
        public string[] lvUp; // レベルアップ
        public string[] call; // 援護要請

        /// <summary>
        /// The five sound-effect fields hold bare names without the Sound/ prefix of the voice
        /// paths, for example se_battle_dash for Lingyin and se_battle_dash_02 for Tatenashi.
        /// </summary>
        public string seDash;
        public string seMoveUp;
        public string seMoveDown;
        public string seGuard;
        /// <summary>
        /// Filled from the last constructor argument; both shown tables pass se_battle_ready_g
        /// here.
        /// </summary>
        public string seWin;

        

        // 生成
        public Chara(BGM _bgm, 
                     string[] _title, 
                     string[] _charaSel, 
                     string[] _versus, 
                     string[] _atkS,
                     string[] _atkL,                 
                     string[] _dmg, 
                     string[] _down, 
                     string[] _dead, 
                     string[] _chance, 
                     string[] _pinch, 
                     string[] _win, 
                     string[] _lose, 
                     string[] _draw,
                     string[] _lvUp,
                     string[] _call,
                     string _seDash,
                     string _seMoveUp,
                     string _seMoveDown,
                     string _seGuard,
                     string _seWin)
        {
            // Assigns each argument to its field in order and stores references only. With
            // twenty-one parameters, fifteen of them of one array type and five strings, a swapped
            // argument compiles and silently moves a voice category.
            bgm     = _bgm;
            title   = _title;
            charaSel = _charaSel;
            versus  = _versus;
            atkS    = _atkS;
            atkL    = _atkL;
            dmg     = _dmg;
            down    = _down;
            dead    = _dead;
            chance  = _chance;
            pinch   = _pinch;
            win     = _win;
            lose    = _lose;
            draw    = _draw;
            lvUp    = _lvUp;
            call    = _call;
            // The string parameters are assigned last; none is checked, so null or empty names are
            // stored unchanged.
            seDash      = _seDash;
            seMoveUp    = _seMoveUp;
            seMoveDown  = _seMoveDown;
            seGuard     = _seGuard;
            seWin       = _seWin;
        }
    };
};
