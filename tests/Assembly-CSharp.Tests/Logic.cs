/*
 * Runs the shared logic in a test without the game: the constructor loads definitions (and
 * optional A/B groups), feeds a state and options as if from the server, then commits the
 * environment. After that, Execute runs named commands on Context, and the static helpers convert
 * arguments and results through JSON and compare them structurally.
 */
using haxe.root;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SharedLogic;
using Xunit;

namespace AssemblyCSharp.Tests
{
    /// <summary>The shared logic over a save and definitions written as JSON (names may go unquoted).</summary>
    internal sealed class Logic
    {
        public readonly LogicContext Context;

        public Logic(string defs, string state, string options = "{}", string groups = null)
        {
            LogicEnvironment env = new LogicEnvironment();
            Context = new LogicContext(env);
            // Groups stay null when none are given, and only otherwise are they parsed.
            Context.init(defs, groups == null ? null : HaxeHelper.FromJson(groups));
            Context.handle_server_response(HaxeHelper.FromJson("{state:" + state + ", options:" + options + "}"));
            env.commit();
        }

        public object Execute(string name, string args)
        {
            return Context.execute(name, HaxeHelper.FromJson(args), null);
        }

        public static object Args(string json)
        {
            return HaxeHelper.FromJson(json);
        }

        public static object Read(string path)
        {
            return globals.context.storage.getProperty(path, false);
        }

        /// <summary>A shared-logic value (or an AJSValue) as compact JSON text.</summary>
        public static string Json(object value)
        {
            // Re-parsing through JToken gives compact text whatever spacing the conversion
            // produced.
            return JToken.Parse(HaxeHelper.ToJson(HaxeHelper.ToHaxe(value))).ToString(Formatting.None);
        }

        public static void AssertJson(string expected, object actual)
        {
            string actualJson = Json(actual);
            // DeepEquals compares structure, so key order and spacing in the expected text do not
            // matter. The actual JSON becomes the failure message.
            Assert.True(JToken.DeepEquals(JToken.Parse(expected), JToken.Parse(actualJson)), actualJson);
        }
    }
}
