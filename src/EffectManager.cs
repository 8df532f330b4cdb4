/// <summary>
/// エフェクト管理
/// </summary>
public class EffectManager : Singleton<EffectManager>
{
	public void LoadPrefabs() { }
}
