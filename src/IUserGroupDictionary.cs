/*
 * Declares a lookup of group ids keyed by UserGroupType. Init takes session and user ids,
 * GetGroups takes a completion callback, and the raw HaxeValue is also exposed.
 */
using Common.Models;
using System.Collections.Generic;
using HaxeFactory;

interface IUserGroupDictionary : IServiceBase, IResettable  {

    void GetGroups(System.Action callback);

    string this[UserGroupType groupType] { get; }

    void Init(string sessionId, string userId);

    Dictionary<UserGroupType, string> GroupIds { get; }
    HaxeValue RawGroups { get; }
}
