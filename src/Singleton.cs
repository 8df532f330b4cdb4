/// <summary>
/// MonoBehaviour でないシングルトン
/// </summary>
public class Singleton<T> where T : class, new()
{
	private static T m_instance;

	/// <summary>
	/// Creates T on the first call, then returns that same instance; each T has its own.
	/// </summary>
	public static T GetInstance()
	{
		if( m_instance == null ) {
			m_instance = new T();
		}
		return m_instance;
	}
}
