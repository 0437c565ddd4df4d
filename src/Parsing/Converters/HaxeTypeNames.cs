/*
 * Gives the Haxe type name for a CLR type, folding int and long into Int and float and double into
 * Float.
 */
using System;
using System.Collections.Generic;

namespace Parsing.Converters {
    static class HaxeTypeNames
    {
        private static Dictionary<Type, string> _haxeTypeMap = new Dictionary<Type, string>()
        {
            {typeof(int), "Int"},
            {typeof(long), "Int"},
            {typeof(string), "String"},
            {typeof(bool), "Bool"},
            {typeof(float), "Float"},
            {typeof(double), "Float"},
            {typeof (AJSValue), "Dynamic"}
        };

        public static string GetHaxeTypeName(Type type) {
            string typeName;
            // Unmapped types fall back to the bare Type.Name, without namespace; a generic
            // List<int> gives List`1.
            if(!_haxeTypeMap.TryGetValue(type,out typeName)) {
                typeName = type.Name;
            }
            return typeName;
        }
    }
}
