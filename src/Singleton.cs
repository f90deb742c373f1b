//싱글톤은 C#일반 클래스에서도 쓸 수 있다. 물론 MonoBehaviour로 작성하는 것도 있을 수 있다. 
public class Singleton<T> where T : class, new()
{
	protected static T instance;
	public static T Instance
	{
		get
		{
			// Lazy creation is not thread-safe; concurrent first calls can make two instances.
			if (instance == null) { instance = new T(); }
			return instance;
		}
	}
}
