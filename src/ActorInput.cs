/*
 * Holds one actor's controls for one frame. Clone makes an independent copy, since every field is
 * a value. Write and Read store the fields as two floats then five bools, 13 bytes per input.
 */
using System.IO;

/// <summary>
/// 1フレームの入力（リプレイに記録され、ネットワークで送られる）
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

	public ActorInput Clone()
	{
		return (ActorInput)MemberwiseClone();
	}

	// リプレイファイルへの書き出しと読み込み
	public void Write( BinaryWriter _writer )
	{
		_writer.Write( horizontal );
		_writer.Write( vertical );
		_writer.Write( rise );
		_writer.Write( sp );
		_writer.Write( atkL );
		_writer.Write( atkR );
		_writer.Write( atkC );
	}

	/// <summary>
	/// Fields must be read in exactly the order Write puts them, or every later input in the file
	/// shifts.
	/// </summary>
	public static ActorInput Read( BinaryReader _reader )
	{
		ActorInput input = new ActorInput();
		input.horizontal = _reader.ReadSingle();
		input.vertical = _reader.ReadSingle();
		input.rise = _reader.ReadBoolean();
		input.sp = _reader.ReadBoolean();
		input.atkL = _reader.ReadBoolean();
		input.atkR = _reader.ReadBoolean();
		input.atkC = _reader.ReadBoolean();
		return input;
	}
}
