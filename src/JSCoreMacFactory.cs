using UnityEngine;
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

public class JSCoreMacFactory : IFactory {
    #region private api
    #if UNITY_IPHONE && !UNITY_EDITOR
    [DllImport ("__Internal")]
    #else
    [DllImport ("JSCoreBundle")]
    #endif
    private static extern void CreateContext();
    #if UNITY_IPHONE && !UNITY_EDITOR
    [DllImport ("__Internal")]
    #else
    [DllImport ("JSCoreBundle")]
    #endif
    private static extern void ReleaseContext();
    #if UNITY_IPHONE && !UNITY_EDITOR
    [DllImport ("__Internal")]
    #else
    [DllImport ("JSCoreBundle")]
    #endif
    private static extern IntPtr EvaluateScript(string _script);
    #if UNITY_IPHONE && !UNITY_EDITOR
    [DllImport ("__Internal")]
    #else
    [DllImport ("JSCoreBundle")]
    #endif
    private static extern IntPtr InvokeGlobal(string _name, IntPtr[] _params,  int _paramCount);
    #if UNITY_IPHONE && !UNITY_EDITOR
    [DllImport ("__Internal")]
    #else
    [DllImport ("JSCoreBundle")]
    #endif
    private static extern IntPtr GetLastErrorString();
    #if UNITY_IPHONE && !UNITY_EDITOR
    [DllImport ("__Internal")]
    #else
    [DllImport ("JSCoreBundle")]
    #endif
    private static extern void ReleaseString(IntPtr _arg);
    #if UNITY_IPHONE && !UNITY_EDITOR
    [DllImport ("__Internal")]
    #else
    [DllImport ("JSCoreBundle")]
    #endif
    private static extern void ReleaseObject(IntPtr _obj);
    #if UNITY_IPHONE && !UNITY_EDITOR
    [DllImport ("__Internal")]
    #else
    [DllImport ("JSCoreBundle")]
    #endif
    private static extern void ProtectObject(IntPtr _obj);
    #endregion

    class JSCoreValue : IJSValue {
        #region private api
        #if UNITY_IPHONE && !UNITY_EDITOR
        [DllImport ("__Internal")]
        #else
        [DllImport ("JSCoreBundle")]
        #endif
        private static extern IntPtr ObjectToString(IntPtr _param);
        #if UNITY_IPHONE && !UNITY_EDITOR
        [DllImport ("__Internal")]
        #else
        [DllImport ("JSCoreBundle")]
        #endif
        private static extern bool ObjectToBool(IntPtr _param);
        #if UNITY_IPHONE && !UNITY_EDITOR
        [DllImport ("__Internal")]
        #else
        [DllImport ("JSCoreBundle")]
        #endif
        private static extern double ObjectToNumber(IntPtr _param);
        #if UNITY_IPHONE && !UNITY_EDITOR
        [DllImport ("__Internal")]
        #else
        [DllImport ("JSCoreBundle")]
        #endif
        private static extern bool ValueIsBool(IntPtr _param);
        #if UNITY_IPHONE && !UNITY_EDITOR
        [DllImport ("__Internal")]
        #else
        [DllImport ("JSCoreBundle")]
        #endif
        private static extern bool ValueIsNumber(IntPtr _param);
        #if UNITY_IPHONE && !UNITY_EDITOR
        [DllImport ("__Internal")]
        #else
        [DllImport ("JSCoreBundle")]
        #endif
        private static extern bool ValueIsString(IntPtr _param);
        #if UNITY_IPHONE && !UNITY_EDITOR
        [DllImport ("__Internal")]
        #else
        [DllImport ("JSCoreBundle")]
        #endif
        private static extern bool ValueIsObject(IntPtr _param);
        #if UNITY_IPHONE && !UNITY_EDITOR
        [DllImport ("__Internal")]
        #else
        [DllImport ("JSCoreBundle")]
        #endif
        private static extern int GetSize(IntPtr _param);
        #if UNITY_IPHONE && !UNITY_EDITOR
        [DllImport ("__Internal")]
        #else
        [DllImport ("JSCoreBundle")]
        #endif
        private static extern IntPtr GetChild(int _index,  IntPtr _param);
        #if UNITY_IPHONE && !UNITY_EDITOR
        [DllImport ("__Internal")]
        #else
        [DllImport ("JSCoreBundle")]
        #endif
        private static extern IntPtr GetProperty(string _name,  IntPtr _param);
        #if UNITY_IPHONE && !UNITY_EDITOR
        [DllImport ("__Internal")]
        #else
        [DllImport ("JSCoreBundle")]
        #endif
        private static extern bool HasProperty(string _name,  IntPtr _param);
        #if UNITY_IPHONE && !UNITY_EDITOR
        [DllImport ("__Internal")]
        #else
        [DllImport ("JSCoreBundle")]
        #endif
        private static extern void SetProperty(string _name, IntPtr _newValue,  IntPtr _param);
        #if UNITY_IPHONE && !UNITY_EDITOR
        [DllImport ("__Internal")]
        #else
        [DllImport ("JSCoreBundle")]
        #endif
        private static extern IntPtr BoolToObject(bool _value);
        #if UNITY_IPHONE && !UNITY_EDITOR
        [DllImport ("__Internal")]
        #else
        [DllImport ("JSCoreBundle")]
        #endif
        private static extern IntPtr StringToObject(string _value);
        #if UNITY_IPHONE && !UNITY_EDITOR
        [DllImport ("__Internal")]
        #else
        [DllImport ("JSCoreBundle")]
        #endif
        private static extern IntPtr NumberToObject(double _value);
        #if UNITY_IPHONE && !UNITY_EDITOR
        [DllImport ("__Internal")]
        #else
        [DllImport ("JSCoreBundle")]
        #endif
        private static extern IntPtr GetProperties( IntPtr _param);
        #if UNITY_IPHONE && !UNITY_EDITOR
        [DllImport ("__Internal")]
        #else
        [DllImport ("JSCoreBundle")]
        #endif
        private static extern bool ValueIsNull( IntPtr _param);
        #if UNITY_IPHONE && !UNITY_EDITOR
        [DllImport ("__Internal")]
        #else
        [DllImport ("JSCoreBundle")]
        #endif
        private static extern IntPtr GetPropertyNameByIndex(IntPtr _properties, int _index);
        #if UNITY_IPHONE && !UNITY_EDITOR
        [DllImport ("__Internal")]
        #else
        [DllImport ("JSCoreBundle")]
        #endif
        private static extern IntPtr Invoke(string _method, IntPtr _value, IntPtr[] _params, int _paramsCount);
        #endregion
        #region fields
        private readonly IntPtr mObject;
        private List<string> mNameCash = null;
        #endregion
        #region methods
        public JSCoreValue(IntPtr _ptr) {
            mObject = _ptr;
        }
        public JSCoreValue(System.Object _obj) {
            if(_obj is IntPtr) {
                mObject = (IntPtr)_obj;
            } else if(_obj == null) {
                mObject = IntPtr.Zero;
            } else {
                try {
                    if(_obj is string) {
                        mObject = StringToObject((string)_obj);
                    }
                    if(_obj is int) {
                        mObject = NumberToObject((double)(int)_obj);
                    }
                    if(_obj is long) {
                        mObject = NumberToObject((double)(long)_obj);
                    }
                    if(_obj is double) {
                        mObject = NumberToObject((double)_obj);
                    }
                    if(_obj is float) {
                        mObject = NumberToObject(Convert.ToDouble((float)_obj));
                    }
                    if(_obj is bool) {
                        mObject = BoolToObject((bool)_obj);
                    }
                } catch(Exception e) {
                    throw new Exception("not supported type exception", e);
                }
            }

        }
        #endregion

        #region IJSValue members
        public IntPtr IntPtr {
            get {
                return mObject;
            }
        }
        public bool IsNull {
            get {
                if(mObject == IntPtr.Zero) {
                    return true;
                }
                return ValueIsNull(mObject);
            }
        }

        public bool IsBool {
            get {
                return ValueIsBool(mObject);
            }
        }

        public bool IsNumber {
            get {
                return ValueIsNumber(mObject);
            }
        }

        public bool IsString {
            get {
                return ValueIsString(mObject);
            }
        }

        public bool IsObject {
            get {
                return ValueIsObject(mObject);
            }
        }

        public bool AsBool {
            get {
                if(!IsBool) {
                    throw new ArgumentException("value not bool");
                }
                return ObjectToBool(mObject);
            }
        }

        public double AsNumber {
            get {
                if(!IsNumber) {
                    throw new ArgumentException("value not number");
                }
                return ObjectToNumber(mObject);
            }
        }

        public int AsInt {
            get {
                return (int)this.AsNumber;
            }
        }
        public Type GetInnerType() {
            return mObject.GetType();
        }

        public string AsString {
            get {
                if(!IsString)  {
                    throw new ArgumentException("value not string");
                }

                System.IntPtr strPtr = ObjectToString(mObject);
                string str =  Marshal.PtrToStringAnsi(strPtr);
                ReleaseString(strPtr);
                return str;
            }
        }

        public int Size {
            get {
                if(!IsObject) {
                    throw new ArgumentException("!IsObject");
                }
                return GetSize (mObject);
            }
        }

        public IJSValue this[int _i] {
            get {
                if(!IsObject) {
                    throw new ArgumentException("!IsObject");
                }
                return new JSCoreValue(GetChild(_i, mObject));
            }
        }

        public IJSValue this[string _name] {
            get {
                return this.GetProperty(_name);
            }
        }

        public List<string> GetPropertyNames() {
            if(mNameCash != null) {
                return mNameCash;
            }

            if(!IsObject) {
                throw new ArgumentException("!IsObject");
            }

            IntPtr properties = GetProperties(mObject);
            int count = GetSize(mObject);

            List<string> result = new List<string>();
            for (int i = 0; i < count; i++) {
                System.IntPtr itemPtr = GetPropertyNameByIndex (properties, i);
                string item = Marshal.PtrToStringAnsi(itemPtr);
                ReleaseString(itemPtr);
                result.Add (item);
            }
            
            mNameCash = result;
            return result;
        }

        public bool HasProperty(string _name) {
            if(!IsObject) {
                throw new ArgumentException("!IsObject");
            }

            return HasProperty(_name, mObject);
        }

        public IJSValue GetProperty(string _name) {
            if(!IsObject) {
                throw new ArgumentException("!IsObject");
            }

            return new JSCoreValue(GetProperty(_name, mObject));
        }

        public void SetProperty(string _name, IJSValue _value) {
            if(!IsObject) {
                throw new ArgumentException("!IsObject");
            }

            JSCoreValue jsc;
            if(_value is JSCoreValue) {
                jsc = _value as JSCoreValue;
            } else {
                throw new ArgumentException("new value has wrong type. or created by another factory.");
            }

            SetProperty(_name, jsc.IntPtr, mObject);
        }

        public IJSValue Invoke(string _method, IJSValue[] _params) {
            IntPtr[] jparam = new IntPtr[_params.Length];
            
            for(int i = 0; i < _params.Length;i++) {
                jparam[i] = (_params[i] as JSCoreValue).IntPtr;
            }
            
            IntPtr result = Invoke(_method, mObject, jparam, _params.Length);

            if(result == IntPtr.Zero) {
                throw new Exception(GetErrorString());
            }
            return new JSCoreValue(result);
        }

        public List<IJSValue> ToList() {
            List<IJSValue> l = new List<IJSValue>();
            for(int i = 0; i < this.Size; i++) {
                l.Add(this[i]);
            }
            return l;
        }
        #endregion
    }


    #region fields
    IntPtr mNullValuePtr;
    #endregion
    #region methods
    public JSCoreMacFactory() {
        CreateContext();
        mNullValuePtr = EvaluateScript("null");
        ProtectObject(mNullValuePtr);
    }
    ~JSCoreMacFactory() {
        ReleaseObject(mNullValuePtr);
        mNullValuePtr = IntPtr.Zero;
        ReleaseContext();
    }

    public static string GetErrorString() {
        IntPtr py = GetLastErrorString();
        string str =  Marshal.PtrToStringAnsi(py);
        ReleaseString(py);
        return str;
    }
    #endregion
    #region IFactory members

    public IJSValue CreateValue(string _script, string _funcName, IJSValue[] _params) {

        IntPtr scriptPtr = EvaluateScript(_script);
        
        if(scriptPtr == IntPtr.Zero) {
            throw new Exception("wrong script");
        }

        IntPtr[] jparam = new IntPtr[_params.Length];
        for(int i = 0; i < _params.Length;i++) {
            jparam[i] = (_params[i] as JSCoreValue).IntPtr;
        }
        
        scriptPtr = InvokeGlobal(_funcName, jparam, jparam.Length);
        if(scriptPtr == IntPtr.Zero) {
            Debug.LogError(GetErrorString());
            throw new Exception("wrong _funcName:" + _funcName);
        }

        return new JSCoreValue(scriptPtr);
    }

    public IJSValue CreateValue(System.Object _obj) {
        if(_obj == null) {
            return new JSCoreValue(mNullValuePtr);
        }
        return new JSCoreValue(_obj);
    }

    public void ReleaseObject(IJSValue _obj) {
        JSCoreValue jcerr = _obj as JSCoreValue;
        ReleaseObject(jcerr.IntPtr);
    }

    public void ProtectObject(IJSValue _obj) {
        JSCoreValue jcerr = _obj as JSCoreValue;
        ProtectObject(jcerr.IntPtr);
    }

    public void GcCollect() {

    }
    #endregion
}
