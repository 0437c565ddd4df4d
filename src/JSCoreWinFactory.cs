/*
 * Wraps a native JavaScript engine, loaded from the JSCoreBridgeWin library, behind the IFactory
 * and IJSValue interfaces. The factory's constructor creates the one native context that every
 * later call uses, and keeps a protected JavaScript null value in it. JSCoreValue holds a raw
 * native value handle and turns each type check, conversion and property access into one extern
 * call. Values are made either by evaluating a script and calling a global function it defines, or
 * by converting a managed primitive. Lifetime is managed by hand through ProtectObject and
 * ReleaseObject.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

public class JSCoreWinFactory : IFactory {
    #region private api

    [DllImport ("JSCoreBridgeWin")]
    private static extern void CreateContext();
    
    [DllImport ("JSCoreBridgeWin")]
    private static extern void ReleaseContext();

    [DllImport ("JSCoreBridgeWin")]
    private static extern IntPtr EvaluateScript(string _script);

    [DllImport ("JSCoreBridgeWin", CallingConvention = CallingConvention.StdCall)]
    private static extern IntPtr InvokeGlobal(string _name, IntPtr[] _params,  int _paramCount);

    /// <summary>
    /// The LPStr return marshalling copies the native ANSI string into a managed string, and the
    /// standard .NET marshaller then frees the native buffer with CoTaskMemFree. The same applies
    /// to ObjectToString and GetPropertyNameByIndex.
    /// </summary>
    [DllImport ("JSCoreBridgeWin", CallingConvention = CallingConvention.StdCall)]
    [return : MarshalAs(UnmanagedType.LPStr)]
    private static extern string GetLastErrorString();

    [DllImport ("JSCoreBridgeWin")]
    private static extern void ReleaseObject(IntPtr _obj);

    [DllImport ("JSCoreBridgeWin")]
    private static extern void ProtectObject(IntPtr _obj);
    #endregion

    class JSCoreValue : IJSValue {
        #region private api
        [DllImport ("JSCoreBridgeWin", CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.LPStr)]
        private static extern string ObjectToString(IntPtr _param);

        [DllImport ("JSCoreBridgeWin")]
        private static extern bool ObjectToBool(IntPtr _param);

        [DllImport ("JSCoreBridgeWin")]
        private static extern double ObjectToNumber(IntPtr _param);

        [DllImport ("JSCoreBridgeWin")]
        private static extern bool ValueIsBool(IntPtr _param);

        [DllImport ("JSCoreBridgeWin")]
        private static extern bool ValueIsNumber(IntPtr _param);

        [DllImport ("JSCoreBridgeWin")]
        private static extern bool ValueIsString(IntPtr _param);

        [DllImport ("JSCoreBridgeWin")]
        private static extern bool ValueIsObject(IntPtr _param);
        
        [DllImport ("JSCoreBridgeWin")]
        private static extern int GetSize(IntPtr _param);

        [DllImport ("JSCoreBridgeWin")]
        private static extern IntPtr GetChild(int _index,  IntPtr _param);

        [DllImport ("JSCoreBridgeWin")]
        private static extern IntPtr GetProperty(string _name,  IntPtr _param);

        [DllImport ("JSCoreBridgeWin")]
        private static extern bool HasProperty(string _name,  IntPtr _param);

        [DllImport ("JSCoreBridgeWin")]
        private static extern void SetProperty(string _name, IntPtr _newValue,  IntPtr _param);

        [DllImport ("JSCoreBridgeWin")]
        private static extern IntPtr BoolToObject(bool _value);

        [DllImport ("JSCoreBridgeWin")]
        private static extern IntPtr StringToObject(string _value);

        [DllImport ("JSCoreBridgeWin")]
        private static extern IntPtr NumberToObject(double _value);
        
        [DllImport ("JSCoreBridgeWin")]
        private static extern IntPtr GetProperties( IntPtr _param);

        [DllImport ("JSCoreBridgeWin")]
        private static extern bool ValueIsNull( IntPtr _param);

        [DllImport ("JSCoreBridgeWin", CallingConvention = CallingConvention.StdCall)]
        [return : MarshalAs(UnmanagedType.LPStr)]
        private static extern string GetPropertyNameByIndex(IntPtr _properties, int _index);

        /// <summary>
        /// Unlike the other calls, this one reports success through its int return value, where 0
        /// means success. The returned JavaScript value comes back through the out parameter.
        /// </summary>
        [DllImport ("JSCoreBridgeWin", CallingConvention = CallingConvention.StdCall)]
        private static extern int Invoke(string _method, IntPtr _value, IntPtr[] _params, int _paramsCount, out IntPtr _result);
        #endregion
      
        #region fields
        /// <summary>
        /// Native handle to the wrapped value. IntPtr.Zero stands for "no value", and IsNull treats
        /// it as null without calling into native code.
        /// </summary>
        private readonly IntPtr mObject;
        #endregion
        #region methods
        public JSCoreValue(IntPtr _ptr) {
            mObject = _ptr;
        }
        /// <summary>
        /// The checks are independent ifs, so at most one of them matches a boxed primitive. For
        /// example, a boxed int 3 is unboxed as int and widened to 3.0 before NumberToObject. A
        /// type that matches none of the checks leaves mObject at IntPtr.Zero. An exception thrown
        /// by a native call is wrapped with the original as its inner exception.
        /// </summary>
        public JSCoreValue(object _obj) {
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
        /// <summary>
        /// Checks for IntPtr.Zero first so that ValueIsNull is never given an empty handle. The
        /// shared null value from CreateValue(null) has a real handle, so it goes through the
        /// native check.
        /// </summary>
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

        /// <summary>
        /// Each As accessor checks the JavaScript type before converting. A mismatch throws
        /// ArgumentException, so no conversion is ever attempted.
        /// </summary>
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

        /// <summary>
        /// The cast truncates toward zero: 2.9 becomes 2 and -2.9 becomes -2.
        /// </summary>
        public int AsInt {
            get {
                return (int)this.AsNumber;
            }
        }
        /// <summary>
        /// Returns the managed type of the stored handle field, which is IntPtr.
        /// </summary>
        public Type GetInnerType() {
            return mObject.GetType();
        }

        public string AsString {
            get {
                if(!IsString)  {
                    throw new ArgumentException("value not string");
                }
                return ObjectToString(mObject);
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

        /// <summary>
        /// The index goes straight to GetChild with no managed bounds check.
        /// </summary>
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

        /// <summary>
        /// The count comes from GetSize on the object itself, and each name is read by index from
        /// the separate properties handle. A new list is built on every call.
        /// </summary>
        public List<string> GetPropertyNames() {
            if(!IsObject) {
                throw new ArgumentException("!IsObject");
            }

            IntPtr properties = GetProperties(mObject);
            int count = GetSize(mObject);

            List<string> result = new List<string>();
            for (int i = 0; i < count; i++) {
                result.Add(GetPropertyNameByIndex(properties, i));
            }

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

        /// <summary>
        /// The new value must be a JSCoreValue, because only that type exposes the native handle
        /// needed for the call.
        /// </summary>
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

        /// <summary>
        /// A null parameter is passed as IntPtr.Zero. Every non-null parameter must be a
        /// JSCoreValue, because the as cast otherwise yields null and reading IntPtr throws.
        /// </summary>
        public IJSValue Invoke(string _method, IJSValue[] _params) {
            IntPtr[] jparam = new IntPtr[_params.Length];
            
            for(int i = 0; i < _params.Length;i++) {
                jparam[i] = (_params[i] == null)? IntPtr.Zero : (_params[i] as JSCoreValue).IntPtr;
            }


            IntPtr result;
            int res = Invoke(_method, mObject, jparam, _params.Length, out result);
            // A non-zero status turns the engine's last error text into an exception that also
            // names the method.
            if(res != 0) {
                throw new Exception("method:" + _method + " " + GetLastErrorString());
            }
            return new JSCoreValue(result);
        }

        /// <summary>
        /// Size is read again on each loop test, and every read costs an IsObject check plus a
        /// native call.
        /// </summary>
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
    /// <summary>
    /// Protected JavaScript null, shared by every CreateValue(null) result and kept for the life of
    /// the factory.
    /// </summary>
    IntPtr mNullValuePtr;
    #endregion
    #region methods
    /// <summary>
    /// CreateContext must run before EvaluateScript, because the evaluation needs a context.
    /// Protecting the result keeps the null value alive while managed code holds it.
    /// </summary>
    public JSCoreWinFactory() {
        CreateContext();
        mNullValuePtr = EvaluateScript("null");
        ProtectObject(mNullValuePtr);
    }
    /// <summary>
    /// The finalizer releases the null value before tearing down the context that owns it.
    /// </summary>
    ~JSCoreWinFactory() {
        ReleaseObject(mNullValuePtr);
        mNullValuePtr = IntPtr.Zero;
        ReleaseContext();
    }

    #endregion

    #region IFactory members
    

    /// <summary>
    /// Evaluating the script is the step that defines the global function. A zero result means
    /// evaluation failed. The evaluation result itself is discarded when scriptPtr is overwritten
    /// by the call result. Every parameter must be a JSCoreValue.
    /// </summary>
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
            // On failure, the script, the function name and the engine's last error are logged
            // before throwing.
            Debug.LogError("script:" + _script);
            Debug.LogError("funcName:" + _funcName);
            Debug.LogError(GetLastErrorString());
            throw new Exception("wrong _funcName:" + _funcName);
        }

        return new JSCoreValue(scriptPtr);
    }

    /// <summary>
    /// Null maps to the shared protected null handle instead of IntPtr.Zero, so the result is a
    /// real JavaScript null. Every other value goes through the converting constructor.
    /// </summary>
    public IJSValue CreateValue(System.Object _obj) {
        if(_obj == null) {
            return new JSCoreValue(mNullValuePtr);
        }
        return new JSCoreValue(_obj);
    }

    /// <summary>
    /// The argument must be a JSCoreValue. Its handle is passed to the static extern overload with
    /// the same name.
    /// </summary>
    public void ReleaseObject(IJSValue _obj) {
        JSCoreValue jcerr = _obj as JSCoreValue;
        ReleaseObject(jcerr.IntPtr);
    }

    public void ProtectObject(IJSValue _obj) {
        JSCoreValue jcerr = _obj as JSCoreValue;
        ProtectObject(jcerr.IntPtr);
    }

    /// <summary>
    /// Has no body, so calling it has no effect.
    /// </summary>
    public void GcCollect() {

    }
    #endregion
}
