/// <summary>
/// 1フレームの入力（リプレイに記録され、ネットワークで送られるので単純な型の公開フィールドのみ）
/// </summary>
public class ActorInput
{
	public enum TYPE { NO, USER, AI, REPLAY, DEBUG }

	public float horizontal;	// 旋回（-1～1）
	public float vertical;		// 前後移動（-1～1）
	public bool rise;			// 上昇（VERTICAL ボタン）
	public bool sp;				// ダッシュ
	public bool atkL;			// 左攻撃
	public bool atkR;			// 右攻撃
	public bool atkC;			// 中攻撃（ダウンを取る）

	public ActorInput Clone() { return (ActorInput)MemberwiseClone(); }
}
