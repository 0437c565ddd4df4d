// Script helper access: the JSON converter and the value helpers of a factory.
namespace Scripts.Common.Helpers
{
    public static class JsHelper
    {
        private static readonly IJSON _json = new JSCoreFactory.JSON();

        public static IJSON JSON
        {
            get { return _json; }
        }

        public static IJSValueUtil JSValueUtil(this IFactory factory)
        {
            return new global::JSValueUtil(factory);
        }
    }
}
