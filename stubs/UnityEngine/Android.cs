// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass): there is no Android
// here. Objects keep their class name, arguments and calls; sendBroadcast and startActivity print
// the intent they are handed.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string description;
		readonly List<string> calls = new List<string>();

		public AndroidJavaObject(string className, params object[] args)
		{
			description = className + "(" + Describe(args) + ")";
		}

		internal AndroidJavaObject(string description, bool plain) { this.description = description; }

		public void Call(string methodName, params object[] args)
		{
			if (methodName == "sendBroadcast" || methodName == "startActivity")
			{
				Player.Trace("intent " + methodName + " " + Describe(args));
			}
			calls.Add(methodName + "(" + Describe(args) + ")");
		}

		/// <summary>Records the call; the receiver is handed back, as the Intent's setters do.</summary>
		public T Call<T>(string methodName, params object[] args) where T : AndroidJavaObject
		{
			calls.Add(methodName + "(" + Describe(args) + ")");
			return this as T;
		}

		public override string ToString()
		{
			return calls.Count == 0 ? description : description + "." + string.Join(".", calls);
		}

		static string Describe(object[] args)
		{
			List<string> parts = new List<string>();
			foreach (object a in args) parts.Add(a == null ? "null" : a.ToString());
			return string.Join(", ", parts);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaClass(string className) : base(className, true) { this.className = className; }

		/// <summary>A static field, named by its class and field.</summary>
		public T GetStatic<T>(string fieldName)
		{
			string field = className + "." + fieldName;
			object value = typeof(T) == typeof(string) ? (object)field : new AndroidJavaObject(field, true);
			return (T)value;
		}

		/// <summary>A static call, named by its class, method and argument.</summary>
		public T CallStatic<T>(string methodName, string arg) where T : AndroidJavaObject
		{
			return (T)new AndroidJavaObject(className + "." + methodName + "(" + arg + ")", true);
		}
	}
}
