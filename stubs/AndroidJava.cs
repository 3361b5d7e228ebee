// Stand-in for the Java side of an Android device, reached through Unity's AndroidJavaClass and
// AndroidJavaObject. Every call is printed as "[java] class.method(args)" and kept in
// AndroidDevice.calls. A caller may set the answer of one class.method; the device part answers
// by itself (the current activity, its package and signing certificate, X.509 parsing); any other
// call returns the default. The SDKs of the channels, payment, logs and ads are Java classes that
// answer nothing here unless a caller sets an answer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Security.Cryptography.X509Certificates;

namespace UnityEngine
{
    public static class AndroidDevice
    {
        public static readonly List<string> calls = new List<string>();
        static readonly Dictionary<string, Func<object[], object>> answers = new Dictionary<string, Func<object[], object>>();
        public static string packageName = "com.example.game";
        /// <summary>The bytes of the certificate that signed the app: app.cer in the program's folder.</summary>
        public static byte[] signingCertificate = AppCertificate();

        /// <summary>Sets the answer of "class.method" as a function of its arguments.</summary>
        public static void Answer(string classAndMethod, Func<object[], object> answer)
        {
            answers[classAndMethod] = answer;
        }

        /// <summary>How Java replies to the scripts: a message to a named object of the scene.</summary>
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            GameObject.Find(objectName).SendMessage(methodName, message);
        }

        internal static void Reset()
        {
            calls.Clear();
            answers.Clear();
            signingCertificate = AppCertificate();
        }

        static byte[] AppCertificate()
        {
            return System.IO.File.ReadAllBytes(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "app.cer"));
        }

        internal static object Call(AndroidJavaObject target, string member, object[] args)
        {
            string key = target.className + "." + member;
            string call = key + "(" + string.Join(", ", args.Select(Show)) + ")";
            calls.Add(call);
            Console.WriteLine("[java] " + call);
            Func<object[], object> answer;
            if (answers.TryGetValue(key, out answer)) return answer(args);
            switch (key)
            {
                case "com.unity3d.player.UnityPlayer.currentActivity":
                    return new AndroidJavaObject("android.app.Activity");
                case "android.app.Activity.getPackageName":
                    return packageName;
                case "android.app.Activity.getPackageManager":
                    return new AndroidJavaObject("android.content.pm.PackageManager");
                case "android.content.pm.PackageManager.getPackageInfo":
                    return new AndroidJavaObject("android.content.pm.PackageInfo");
                case "android.content.pm.PackageInfo.signatures":
                    return new[] { new AndroidJavaObject("android.content.pm.Signature") };
                case "android.content.pm.Signature.toByteArray":
                    return signingCertificate;
                case "java.security.cert.CertificateFactory.getInstance":
                    return new AndroidJavaObject("java.security.cert.CertificateFactory");
                case "java.security.cert.CertificateFactory.generateCertificate":
                    return Wrap("java.security.cert.X509Certificate", new X509Certificate2((byte[])((AndroidJavaObject)args[0]).value));
                case "java.security.cert.X509Certificate.getSerialNumber":
                    // GetSerialNumber is little-endian two's complement, as BigInteger reads it.
                    return Wrap("java.math.BigInteger", new BigInteger(((X509Certificate2)target.value).GetSerialNumber()));
                case "java.security.cert.X509Certificate.getPublicKey":
                    return Wrap("java.security.PublicKey", ((X509Certificate2)target.value).GetPublicKeyString());
            }
            if (member == "toString" && target.value != null) return target.value.ToString();
            return null;
        }

        static AndroidJavaObject Wrap(string className, object value)
        {
            AndroidJavaObject obj = new AndroidJavaObject(className);
            obj.value = value;
            return obj;
        }

        static string Show(object arg)
        {
            if (arg is byte[]) return "byte[" + ((byte[])arg).Length + "]";
            if (arg is AndroidJavaObject) return ((AndroidJavaObject)arg).className;
            if (arg is float) return ((float)arg).ToString(System.Globalization.CultureInfo.InvariantCulture) + "f";
            return arg is string ? "\"" + arg + "\"" : Convert.ToString(arg, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        internal readonly string className;
        internal object value;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            if (args.Length == 1) value = args[0];
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Result<T>(AndroidDevice.Call(this, methodName, args));
        }

        public T Get<T>(string fieldName)
        {
            return Result<T>(AndroidDevice.Call(this, fieldName, new object[0]));
        }

        internal static T Result<T>(object result)
        {
            return result == null ? default(T) : (T)result;
        }

        public override string ToString()
        {
            return className;
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public void CallStatic(string methodName, params object[] args)
        {
            AndroidDevice.Call(this, methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Result<T>(AndroidDevice.Call(this, methodName, args));
        }

        public T GetStatic<T>(string fieldName)
        {
            return Get<T>(fieldName);
        }
    }
}
