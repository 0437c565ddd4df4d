/*
 * Internal Facebook helper service: it tracks invited friend ids, connects with a reload callback
 * and checks permissions.
 */
using System;
using Newtonsoft.Json;

internal interface IFaceBookHelper : IServiceBase
{
    void SetFriendAsInvited(string id);

    bool IsFriendInvited(string id);

    void Connect(Action<ReloadResaon, bool> reloadCallback);

    bool RequereNewPermissions();
    void CheckPermissions(Action<ReloadResaon, bool> callback);
}
