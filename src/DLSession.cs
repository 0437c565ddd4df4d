/*
 * Immutable value holding one account session: an id, an auth key, a server session id and the
 * IdType it belongs to.
 */
using System.Runtime.CompilerServices;

public struct DLSession
{
    private readonly string _id;
    private readonly string _authKey;
    private readonly string _sessionId;
    private readonly IdType _type;
    public DLSession(string id, string authKey, string sessionId, IdType type)
    {
        this._id = id;
        this._authKey = authKey;
        this._sessionId = sessionId;
        this._type = type;
    }

    /// <summary>
    /// Builds an empty session for a type with empty strings; new DLSession() instead leaves all
    /// three strings null.
    /// </summary>
    public DLSession(IdType type)
    {
        this._id = string.Empty;
        this._authKey = string.Empty;
        this._sessionId = string.Empty;
        this._type = type;
    }

    public string Id =>
        this._id;
    public string AuthKey =>
        this._authKey;
    public string SessionId =>
        this._sessionId;
    public IdType SocialType =>
        this._type;
    public override string ToString() =>
        $"DLSession[id:{this.Id}, authKey:{this.AuthKey}, sessionId:{this.SessionId}, type:{this.SocialType}]";
}
