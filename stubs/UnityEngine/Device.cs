// Stand-in of the Unity engine's device side: movies (iPhoneUtils), the location service
// (iPhoneSettings, iPhoneInput; the host sets the location), SystemInfo, and the Java bridge
// (AndroidJavaClass, AndroidJavaObject, JavaVM), which logs each call with its class, method and
// arguments. There is no device and no Java here: a call typed AndroidJavaObject gives a new object
// naming the call, other typed calls give the type's default.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum iPhoneMovieControlMode { Full, Minimal, CancelOnTouch, Hidden }
	public enum iPhoneMovieScalingMode { None, AspectFit, AspectFill, Fill }
	public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

	public static class iPhoneUtils
	{
		public static void PlayMovie(string path, Color bgColor, iPhoneMovieControlMode controlMode, iPhoneMovieScalingMode scalingMode)
		{
			Debug.Log("PlayMovie: " + path + " " + controlMode);
		}

		public static void PlayMovieURL(string url, Color bgColor, iPhoneMovieControlMode controlMode, iPhoneMovieScalingMode scalingMode)
		{
			Debug.Log("PlayMovieURL: " + url + " " + controlMode);
		}
	}

	public struct LocationInfo
	{
		public float latitude, longitude;
	}

	public static class iPhoneInput
	{
		public static LocationInfo lastLocation;
	}

	// The location service starts on the frame after it is asked for.
	public static class iPhoneSettings
	{
		public static LocationServiceStatus locationServiceStatus;

		public static void StartLocationServiceUpdates() { locationServiceStatus = LocationServiceStatus.Initializing; }
		public static void StopLocationServiceUpdates() { locationServiceStatus = LocationServiceStatus.Stopped; }

		internal static void Advance()
		{
			if (locationServiceStatus == LocationServiceStatus.Initializing) locationServiceStatus = LocationServiceStatus.Running;
		}
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
	}

	public static class JavaVM
	{
		public static int AttachCurrentThread()
		{
			Debug.Log("Java: AttachCurrentThread");
			return 0;
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		internal readonly string mClass;

		internal AndroidJavaObject(string className) { mClass = className; }

		private object Report(Type type, string method, object[] args)
		{
			List<string> shown = new List<string>();
			foreach (object a in args) shown.Add(a is AndroidJavaObject ? ((AndroidJavaObject)a).mClass : a == null ? "null" : a.ToString());
			Debug.Log("Java: " + mClass + "." + method + "(" + string.Join(", ", shown.ToArray()) + ")");
			if (type == typeof(AndroidJavaObject)) return new AndroidJavaObject(mClass + "." + method);
			return type != null && type.IsValueType ? Activator.CreateInstance(type) : null;
		}

		private void Report(string method, object[] args) { Report(null, method, args); }

		public void Call(string method, params object[] args) { Report(method, args); }
		public T Call<T>(string method, params object[] args) { return (T)Report(typeof(T), method, args); }
		public void CallStatic(string method, params object[] args) { Report(method, args); }
		public T CallStatic<T>(string method, params object[] args) { return (T)Report(typeof(T), method, args); }
		public T GetStatic<T>(string field) { return (T)Report(typeof(T), field, new object[0]); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
