/*
 * Builds the link and hybrid fields for an auth call, adds the shared fields from ASignedRequest
 * after them, and appends format=json last.
 */
using System;

public class AuthRequest : ASignedRequest
{
    public AuthRequest(string url, System.Collections.Generic.Dictionary<string, string> args, IServiceContainer container)
        : base(url, args, container)
	{
	}

	public bool CreateWorld { get; set; }
	public bool RequestForFacebook { get; set; }

	public string HybridSession { get; set; }
	public string AuthKey { get; set; }

	public string UserId { get; set; }

    protected override System.Collections.Generic.List<IHTTPField> SingParams(System.Collections.Generic.List<IHTTPField> args)
	{
	    string socialId = this.UserId;
        ISocialUser socialUser = _container.Use<ISocialUser>();
	    string linkCode = socialUser.SocialCode.Code;
	    // The link code comes from the social user unless RequestForFacebook is set: with
	    // CreateWorld it is the DEV code, otherwise the FB code.
	    if (this.RequestForFacebook && this.CreateWorld)
        {
            linkCode = SocialNetwork.DEV.Code;
        }
        else if (this.RequestForFacebook)
        {
            linkCode = SocialNetwork.FB.Code;
        }

        // The access token is the link key only for RequestForFacebook with a non-DEV code; every
        // other case sends an MD5 hash of the code, the user id and a fixed string, joined by
        // underscores.
        string linkKey = this.RequestForFacebook && linkCode != SocialNetwork.DEV.Code ? socialUser.AccessToken : ToolHelper.Md5Hash(String.Format("{0}_{1}_{2}", linkCode, socialId, "AUTH_KEY_PLACEHOLDER") );
        
        //Logging
	    if (socialId == null)
	    {
	        string errorMessage = "social_id is null in AuthRequest";
	        DebugLogs.D.Log("Common", errorMessage);
	        socialId = String.Empty;
	    }
	    if (linkKey == null)
	    {
	        string errorMessage = "linkKey is null in AuthRequest";
	        DebugLogs.D.Log("Common", errorMessage);
	        linkKey = String.Empty;
	    }
        if (this.HybridSession == null)
        {
            string errorMessage = "HybridSession is null in AuthRequest";
            DebugLogs.D.Log("Common", errorMessage);
            this.HybridSession = String.Empty;
        }
	    if (this.AuthKey == null)
	    {
            string errorMessage = "AuthKey is null in AuthRequest";
            DebugLogs.D.Log("Common", errorMessage);
            this.AuthKey = String.Empty;
        }

		args.Add(new HTTPVariable("link_code", linkCode.ToString() ));
		args.Add(new HTTPVariable("link_id", socialId));
		args.Add(new HTTPVariable("link_key", linkKey));
		args.Add(new HTTPVariable("create", this.CreateWorld ? "true" : "false"));
		// The three hybrid fields are sent only when a session was set, as SetHybridRequest does.
		if (!string.IsNullOrEmpty(this.HybridSession))
		{
			args.Add(new HTTPVariable("social_network", "5"));
			args.Add(new HTTPVariable("social_id", this.HybridSession));
			args.Add(new HTTPVariable("auth_key", this.AuthKey));
		}

		base.SingParams(args);
		args.Add(new HTTPVariable("format", "json"));

		return args;
	}
}
