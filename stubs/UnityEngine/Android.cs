// Stand-in for the Android side (the Java plugins are not here): every call prints one line
// "android: <class>.<method>(<args>)". Billing answers unpaid: nothing here calls MM.OnPaySuccess.
// WeChat answers a share as it does once the person has shared: errcode=0 on the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject(className + "." + fieldName);
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        private void Invoke(string methodName, object[] args)
        {
            List<string> shown = new List<string>();
            foreach (object a in args)
                shown.Add(a is bool ? a.ToString().ToLower() : a is byte[] ? "byte[" + ((byte[])a).Length + "]" : Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture));
            Console.WriteLine("android: {0}.{1}({2})", className, methodName, string.Join(", ", shown));
            if (className == "com.wellevel.www.wechat.wxapi.WXShare" && methodName.StartsWith("Share"))
                Engine.Post(() =>
                {
                    GameObject api = GameObject.Find("WeiXinApi");
                    if (api != null)
                        api.SendMessage("OnWeChatResp", "errcode=0");
                });
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
