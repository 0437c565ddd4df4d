// Reflection helpers used by the model parser.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

public static class ReflectUtils
{
    /// <summary>The property's value, or null when it has no getter.</summary>
    public static object TryGetPropertyValue(object obj, PropertyInfo propertyInfo)
    {
        return propertyInfo.CanRead ? propertyInfo.GetValue(obj, null) : null;
    }

    /// <summary>The member a selector like x => x.Prop names (a boxing conversion around it is seen through).</summary>
    public static MemberInfo GetMemberInfo(Expression expression)
    {
        var lambda = expression as LambdaExpression;
        var body = lambda != null ? lambda.Body : expression;
        var unary = body as UnaryExpression;
        if (unary != null)
            body = unary.Operand;
        var member = body as MemberExpression;
        return member != null ? member.Member : null;
    }

    /// <summary>The non-abstract types of baseType's assembly that derive from it.</summary>
    public static List<Type> GetDerivedTypes(Type baseType)
    {
        return baseType.Assembly.GetTypes().Where(t => t != baseType && !t.IsAbstract && baseType.IsAssignableFrom(t)).ToList();
    }
}
