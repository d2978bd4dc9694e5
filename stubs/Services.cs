// Stand-ins for the two outside services the game calls: the Unity Ads service and the Bmob pay
// service that Android reaches as the Java class cn.bmob.pay.UnityHelper. Neither reaches a server.
using System;
using System.Linq;

namespace UnityEngine.Advertisements {
    public static class Advertisement {
        internal static bool initialized;

        public static void Initialize(string gameId, bool testMode) => initialized = true;

        /// <summary>An ad is ready once the service is initialized.</summary>
        public static bool IsReady() => initialized;

        public static void Show() => Console.WriteLine("Advertisement: an ad was shown");
    }
}

namespace UnityEngine {
    public class AndroidJavaClass {
        private readonly string className;

        public AndroidJavaClass(string className) => this.className = className;

        public void CallStatic(string methodName, params object[] args) {
            if (className != PayService.ClassName) throw new NotSupportedException("no Java class " + className);
            PayService.Call(methodName, args);
        }
    }

    /// <summary>
    /// The pay service answers unpaid: pay sends OnPay_Fail with a reason to the object named by its
    /// last argument. Only a test's own call sets AnswerPaid, which makes it send OnPay_Succeed.
    /// </summary>
    public static class PayService {
        public const string ClassName = "cn.bmob.pay.UnityHelper";
        public static string AppKey { get; private set; }
        public static bool AnswerPaid;

        internal static void Reset() {
            AppKey = null;
            AnswerPaid = false;
        }

        internal static void Call(string method, object[] args) {
            if (method == "init") {
                AppKey = (string)args[0];
            } else if (method == "pay") {
                var receiver = GameObject.Find((string)args.Last());
                if (AnswerPaid) receiver.SendMessage("OnPay_Succeed", args[0]);
                else receiver.SendMessage("OnPay_Fail", $"not paid: {args[1]}, {args[2]}");
            } else {
                throw new NotSupportedException("no method " + method);
            }
        }
    }
}
