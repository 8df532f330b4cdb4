/*
 * Plays the versus intro between the two chosen fighters. Awake reads both actor types from
 * CmnConfig, picking random types when the player chose NO, and loads the portraits and name
 * sprites. Update then steps through the background opening, the main display, the closing and the
 * end. MAIN lasts until the player portrait's animation stops and canClose is true, and plays the
 * voices on a timer meanwhile. Callers follow progress through isOpen and isEnd.
 */
using UnityEngine;

public class VersusController : CmnBase
{
    public GameObject       m_goRoot;

    public UITexture        m_texBg;
    public UITexture        m_texMyself;
    public UITexture        m_texEnemy;

    public Animation        m_mainAnim;
    public Animation        m_mainVsAnim;

    public Animation        m_infoMyselfAnim;
    public UISprite         m_infoMyselfName;
    public UISprite         m_infoMyselfIs;

    public Animation        m_infoEnemyAnim;
    public UISprite         m_infoEnemyName;
    public UISprite         m_infoEnemyIs;

    public bool isEnd {
        get { return m_step == STEP.END; }
    }

    public bool isOpen {
        // This relies on the enum order, MAIN before CLOSE and END, so it stays true once MAIN is
        // reached.
        get { return m_step >= STEP.MAIN; }
    }

    /// <summary>
    /// While false, the intro holds in MAIN after its animations finish.
    /// </summary>
    public bool canClose {
        set { m_canClose = value; }
    }

    private static readonly string CHARA_TEX_HEAD = "CharaCharaSel";
    private static readonly string CHARA_INFO_NAME_HEAD = "CharaSelNameChara";
    private static readonly string CHARA_INFO_IS_HEAD = "CharaSelNameIs";
    /// <summary>
    /// Holds each player's voice start in seconds after MAIN begins, indexed by player.
    /// </summary>
    private static readonly float[] PLAYER_VOICE_TIME = { 0.0f, 2.0f };
    

    private enum STEP
    {
        WAIT_AB,
        OPEN_BG,
        MAIN,
        CLOSE,
        END,
        MAX
    };

    private STEP            m_step = STEP.WAIT_AB;

    private ActorSpec.TYPE[]    m_playerTypes = new ActorSpec.TYPE[CmnConfig.PLAYER_MAX];
    private bool[]              m_isPlayVoices = new bool[CmnConfig.PLAYER_MAX];
    private float               m_voiceTime = 0.0f;
    private bool                m_canClose = true;
    
    // Use this for initialization
   	void Awake ()
    {
        m_texBg.gameObject.SetActive( false );
        m_goRoot.SetActive( false );

        m_playerTypes[0] = MonoSingleton<CmnConfig>.GetInstance().actorTypeMyself;
        m_playerTypes[1] = MonoSingleton<CmnConfig>.GetInstance().actorTypeEnemy;
        // Both types are randomized only when the player's type is NO. An enemy type of NO is kept
        // if the player picked a real fighter.
        if( m_playerTypes[0] == ActorSpec.TYPE.NO ) 
        {
            // Random.Range with int arguments excludes the upper bound, so the result runs from 1
            // to MAX-1.
            m_playerTypes[0] = (ActorSpec.TYPE)Random.Range( 1, (int)ActorSpec.TYPE.MAX );    // NO～DUMMYまで -1
            m_playerTypes[1] = (ActorSpec.TYPE)Random.Range( 1, (int)ActorSpec.TYPE.MAX );
        }

        // The CmnSpec character names form the texture paths and sprite names below.
        string nameMyself = Singleton<CmnSpec>.GetInstance().GetActorSpec( m_playerTypes[0] ).charaName;
        string nameEnemy = Singleton<CmnSpec>.GetInstance().GetActorSpec( m_playerTypes[1] ).charaName;

        m_texMyself.mainTexture = Resources.Load<Texture>( "Textures/CharaSel/" + CHARA_TEX_HEAD + nameMyself );
        m_texEnemy.mainTexture = Resources.Load<Texture>( "Textures/CharaSel/" + CHARA_TEX_HEAD + nameEnemy );

        m_infoMyselfName.spriteName = CHARA_INFO_NAME_HEAD + nameMyself;
        m_infoMyselfIs.spriteName = CHARA_INFO_IS_HEAD + nameMyself;

        m_infoEnemyName.spriteName = CHARA_INFO_NAME_HEAD + nameEnemy;
        m_infoEnemyIs.spriteName = CHARA_INFO_IS_HEAD + nameEnemy;
    }

    void Update()
    {
        switch( m_step )
        {
            case STEP.WAIT_AB:
                m_texBg.gameObject.SetActive(true);
                m_step = STEP.OPEN_BG;
                break;

            case STEP.OPEN_BG:
                // Waits until the background animation is no longer playing before showing the
                // main content.
                if( !m_texBg.gameObject.animation.isPlaying ) {
                    SetBegin();
                    m_step = STEP.MAIN;
                }
                break;

            case STEP.MAIN:
                // The player portrait's animation sets the length of the main display.
                if( !m_texMyself.gameObject.animation.isPlaying ) {
                    if( m_canClose ) {
                        SetClose();
                        m_step = STEP.CLOSE;
                    }
                }
                // Voices keep updating while the intro waits for canClose.
                UpdateVoice();
                break;
            
            case STEP.CLOSE:
                // END comes once the background close animation has stopped.
                if( !m_texBg.gameObject.animation.isPlaying ) {
                    m_step = STEP.END;
                }
                break;

            case STEP.END:
                break;
        }
    }

    /// <summary>
    /// 始まり時のセット処理.
    /// </summary>
    private void SetBegin()
    {
        m_goRoot.SetActive( true );

		SoundManager.GetInstance().PlayBgm( SoundTbl.BGM.VERSUS );
    }

    /// <summary>
    /// 終わり時のセット処理.
    /// </summary>
    private void SetClose()
    {
        m_texBg.gameObject.animation.Play( "VsBgClose" );

        m_texMyself.gameObject.animation.Play( "VsTexMyselfClose" );
        m_texEnemy.gameObject.animation.Play( "VsTexEnemyClose" );

        m_mainAnim.Play( "VsMainClose" );
        m_mainVsAnim.Play( "VsMainVsClose" );

        m_infoMyselfAnim.Play( "VsInfoMyselfClose" );
        m_infoEnemyAnim.Play( "VsInfoEnemyClose" );
    }

    /// <summary>
    /// 終わりの前処理.
    /// </summary>
    public void SetDestroy()
    {
        GameObject.Destroy( gameObject );
    }

    /// <summary>
    /// ボイスの更新処理.
    /// </summary>
    private void UpdateVoice()
    {
        // m_voiceTime starts counting on the first MAIN frame, since UpdateVoice is called only
        // from MAIN.
        m_voiceTime += GetDeltaTime();

        for( int i=0; i<CmnConfig.PLAYER_MAX; ++i ) {
            // Voices start 0 s and 2 s into MAIN, one time each. PLAYER_VOICE_TIME holds two
            // entries, so CmnConfig.PLAYER_MAX must not go above 2.
            if( !m_isPlayVoices[i] && m_voiceTime > PLAYER_VOICE_TIME[i] ) {
                // The loop index i is passed along with the voice request, so each player's voice
                // is requested with its own index.
                SoundManager.GetInstance().PlayVoice( m_playerTypes[i], SoundTbl.VOICE_TYPE.VERSUS, i );
                m_isPlayVoices[i] = true;
            }
        }
    }
}
