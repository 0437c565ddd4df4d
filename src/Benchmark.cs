/*
 * Times a script-side benchmark. It loads the Content/JSTest text, builds the test object through
 * the factory's createTest call, then runs _count rounds of four timed phases and reports the mean
 * milliseconds per phase. InternalBenchmark only forwards named calls to that object, so the
 * script must define init, findSum, getObject, setObject and finalCheck.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class Benchmark
{
    private class InternalBenchmark : GameScript
    {
        public InternalBenchmark(AJSValue _script)
            : base(_script)
        {
        }

        public void Init()
        {
            mScriptObject.Invoke("init");
        }

        public AJSValue FindSum()
        {
            return mScriptObject.Invoke("findSum");
        }

        public AJSValue GetObject(AJSValue _index)
        {
            return mScriptObject.Invoke("getObject", _index);
        }

        public void SetObject(AJSValue _index, AJSValue _object)
        {
            mScriptObject.Invoke("setObject", _index, _object);
        }

        public AJSValue FinalCheck()
        {
            return mScriptObject.Invoke("finalCheck");
        }
    }

    private InternalBenchmark mTester;

    public Benchmark()
    {
    }

    public string RunBenchmark(int _count)
    {
        var tFile = Resources.Load("Content/JSTest") as TextAsset;
        // A new script object is created on each call, so no state carries over between
        // RunBenchmark calls; if the TextAsset is not found, tFile is null and reading its text
        // throws.
        mTester = new InternalBenchmark(Config.Instance.Factory.CreateValue(tFile.text, "createTest", new AJSValue[0]));

        StringBuilder builder = new StringBuilder();

        double time1 = 0;
        double time2 = 0;
        double time3 = 0;
        double time4 = 0;

        int tCount = _count;
        for (int i = 0; i < tCount; ++i )
        {
            // Environment.TickCount counts milliseconds, so a phase shorter than its tick
            // resolution can add zero.
            double start = Environment.TickCount;
            mTester.Init();
            start = Environment.TickCount - start;
            time1 += start;

            start = Environment.TickCount;
            AJSValue val = mTester.FindSum();
            start = Environment.TickCount - start;
            time2 += start;

            start = Environment.TickCount;
            // Phase three round-trips each of 10000 objects: it fetches the object by index,
            // negates every numeric property and stores it back, so it mostly measures crossing
            // the script boundary.
            for (int j = 0; j < 10000; j++)
            {
                AJSValue tIndex = Config.Instance.Factory.CreateValue(j);
                val = mTester.GetObject(tIndex);
                List<string> propNames = val.GetPropertyNames();
                foreach (string prop in propNames)
                {
                    AJSValue value = val.GetProperty(prop);
                    if (value.IsNumber)
                        val.SetProperty(prop, Config.Instance.Factory.CreateValue(-value.AsNumber));
                }
                mTester.SetObject(tIndex, val);
            }
            start = Environment.TickCount - start;
            time3 += start;

            start = Environment.TickCount;
            val = mTester.FinalCheck();
            start = Environment.TickCount - start;
            time4 += start;
        }
        builder.AppendLine(string.Empty);
        // The sums are doubles, so a _count of 0 prints NaN rather than throwing; for example, 250
        // ms over 5 rounds prints 50.
        builder.AppendLine("testTime1 - " + (time1 / tCount));
        builder.AppendLine("testTime2 - " + (time2 / tCount));
        builder.AppendLine("testTime3 - " + (time3 / tCount));
        builder.AppendLine("testTime4 - " + (time4 / tCount));

        return builder.ToString();
    }
}
