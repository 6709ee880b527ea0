// Stand-in for the engine's Android bridge (AndroidJavaClass, AndroidJavaObject). There is no
// Android here, and the Java plug-ins behind it are ad services that are not rebuilt: each call is
// logged with its class, method and arguments; "currentActivity" gives an activity object and
// typed calls give default values.
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }
		public override string ToString() { return className; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName)
		{
			Debug.Log("AndroidJavaClass " + className + "." + fieldName);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(fieldName) : default(T);
		}

		public void CallStatic(string methodName, params object[] args) { LogCall(methodName, args); }

		public T CallStatic<T>(string methodName, params object[] args)
		{
			LogCall(methodName, args);
			return default(T);
		}

		void LogCall(string methodName, object[] args)
		{
			Debug.Log("AndroidJavaClass " + className + "." + methodName + "(" + string.Join(", ", args.Select(a => a.ToString())) + ")");
		}
	}
}
