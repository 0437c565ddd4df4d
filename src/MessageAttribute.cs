/*
 * Attaches a message string to enum fields and maps between enum values and those strings.
 * GetMessageByEnum first looks the value up in a static per-type cache. On a miss it finds the
 * public static member whose name parses back to the value and reads that member's single
 * MessageAttribute. GetEnumByMessage reverses the mapping by resolving every value of the enum and
 * keeping the matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UWP;

using UnityEngine;
using System.Reflection;

/// <summary>
/// Для полей enum`ов (например, <see cref="CustomService"/>)
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
sealed class MessageAttribute : Attribute
{
    private readonly string Message;

    public string PositionalString
    {
        get;
        private set;
    }

    public MessageAttribute(string message)
    {
        this.Message = message;
    }

    /// <summary>
    /// Outer key is the enum type; the inner dictionary caches value-to-message pairs as they are
    /// first resolved.
    /// </summary>
    static Dictionary<Type, Dictionary<object, string>> _messageMap = new Dictionary<Type, Dictionary<object, string>>();
    /// <summary>
    /// Метод, который возвращает значение enum`a в доменной модели.
    /// </summary>
    /// <param name="member">
    /// Значение enum`a.
    /// </param>
    public static string GetMessageByEnum<T>(T member)
        where T : struct
    {
        if (!_messageMap.ContainsKey(typeof(T)))
        {
            _messageMap[typeof(T)] = new Dictionary<object, string>();
        }
        if (_messageMap[typeof(T)].ContainsKey(member))
        {
            return _messageMap[typeof(T)][member];
        }

        // The enum check only runs on a cache miss, after an empty inner map has already been
        // created for the type.
        if (!UWP.UWPWrapper.IsEnum(typeof(T)))
            throw new ArgumentException("T must be an enumerated type");

        var type = typeof(T);
        // First throws if no member matches; when several names share one numeric value, the first
        // such member in GetMembers order supplies the message.
        var memInfo = type.GetMembers(BindingFlags.Public | BindingFlags.Static).First(a => ((T)Enum.Parse(type, a.Name)).Equals(member));

        // Single throws if the matched field has no MessageAttribute or has more than one.
        _messageMap[typeof(T)][member] = ((MessageAttribute)memInfo.GetCustomAttributes(typeof(MessageAttribute), true).Single()).Message;
        return _messageMap[typeof(T)][member];
    }

    /// <summary>
    /// Метод, обратный к <see cref="GetMessageByEnum{T}(T)"/>.
    /// </summary>
    /// <param name="serviceId">
    /// Идентификатор сервиса в доменной модели.
    /// </param>
    public static T GetEnumByMessage<T>(string serviceId)
        where T : struct
    {
        // Every value is resolved, so one value without the attribute makes this throw even if
        // another value matches; with duplicate messages the first value in GetValues order is
        // returned.
        List<T> result = new List<T>(from T a in Enum.GetValues(typeof(T)) where (GetMessageByEnum(a) == serviceId) select a);
        if (result.Count > 0)
        {
            return result[0];
        }

        throw new Exception("Enum value of type:" + typeof(T).Name+" for service_id:"+serviceId+" not found!");
    }

}
