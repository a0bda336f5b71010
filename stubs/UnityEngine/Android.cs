// Stand-in for the engine's Android bridge and the game's Java plug-in on the other side of it.
// The activity prints every call. Alerts keep their callback object so the host can answer them.
// The stores answer unpaid: nothing is bought unless a test marks a purchase paid itself.
// Sign-in, sharing, ads and analytics calls are printed and do nothing else.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		static AndroidJavaObject s_Activity;
		/// <summary>The plug-in's activity, the one object on the Java side.</summary>
		public static AndroidJavaObject Activity { get { return s_Activity ?? (s_Activity = new AndroidJavaObject()); } }
		public static void ResetActivity() { s_Activity = null; }

		public List<string> calls = new List<string>();
		public string alertCallbackObject;
		Dictionary<string, string> m_Requested = new Dictionary<string, string>();

		public void Call(string methodName, params object[] args)
		{
			string line = methodName + "(" + string.Join(", ", Array.ConvertAll(args ?? new object[0], a => a == null ? "null" : a.ToString())) + ")";
			calls.Add(line);
			Debug.Log("[android] " + line);
			if (methodName == "showAlertWithCallback" && args.Length >= 4) alertCallbackObject = (string)args[3];
			if (methodName == "gp_requestPurchase") m_Requested[(string)args[0]] = "GooglePurchaseManager";
			if (methodName == "ts_popPurchaseDlgWrapper") m_Requested[(string)args[0]] = "TStoreManager";
		}

		/// <summary>The user's answer to the open alert: onYes, onNo or onOk sent to its callback object.</summary>
		public bool AnswerAlert(string answer)
		{
			GameObject target = alertCallbackObject == null ? null : GameObject.Find(alertCallbackObject);
			alertCallbackObject = null;
			if (target == null) return false;
			target.SendMessage(answer, string.Empty);
			return true;
		}

		/// <summary>For tests only: the store reports a requested purchase as paid.</summary>
		public bool MarkPaid(string itemID)
		{
			string manager;
			if (!m_Requested.TryGetValue(itemID, out manager)) return false;
			m_Requested.Remove(itemID);
			GameObject target = GameObject.Find(manager);
			if (target == null) return false;
			target.SendMessage("onItemPurchaseComplete", itemID);
			return true;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
		public T GetStatic<T>(string fieldName) { return (T)(object)Activity; }
	}

	public struct jvalue { public IntPtr l; public int i; public bool z; }

	public static class AndroidJNI
	{
		static List<string> s_Names = new List<string> { "activity" };
		static IntPtr Handle(string name)
		{
			int i = s_Names.IndexOf(name);
			if (i < 0) { s_Names.Add(name); i = s_Names.Count - 1; }
			return new IntPtr(i + 1);
		}
		public static int AttachCurrentThread() { return 0; }
		/// <summary>JNI names a class with slashes: a dotted name is not found.</summary>
		public static IntPtr FindClass(string name) { return name.Contains(".") ? IntPtr.Zero : Handle("class:" + name); }
		public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig) { return Handle("field:" + name); }
		public static IntPtr GetStaticObjectField(IntPtr clazz, IntPtr fieldID) { return Handle("activity"); }
		public static IntPtr GetMethodID(IntPtr clazz, string name, string sig) { return Handle(name); }
		/// <summary>The activity is an instance of the ad activity class.</summary>
		public static bool IsInstanceOf(IntPtr obj, IntPtr clazz) { return clazz != IntPtr.Zero && obj == Handle("activity"); }
		public static void DeleteLocalRef(IntPtr obj) { }
		public static void CallVoidMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
		{
			AndroidJavaObject.Activity.Call(s_Names[(int)methodID - 1]);
		}
	}
}
