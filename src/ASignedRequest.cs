/*
 * Extends the base HTTP request so every form built from it carries shared client fields:
 * FormParamsArray passes the base fields through SingParams, which subclasses override to add
 * their own fields before calling this version. FormSignatureBase turns a field list into one
 * sorted string.
 */
using System;


public abstract class ASignedRequest : HTTPRequest
{
    public ASignedRequest(string url, System.Collections.Generic.Dictionary<string, string> args, IServiceContainer container) : base(url, args, container)
	{
	}

	protected override System.Collections.Generic.List<IHTTPField> FormParamsArray()
	{
		return this.SingParams(base.FormParamsArray());
	}

	/// <summary>
	/// Sorts args in place by name, then joins name=value pairs with no separator and skips
	/// "resig"; walking backwards while prepending keeps ascending order, so b=2 and a=1 give
	/// "a=1b=2".
	/// </summary>
	protected string FormSignatureBase(System.Collections.Generic.List<IHTTPField> args)
	{
		args.Sort(delegate(IHTTPField field, IHTTPField otherField)
		{
			return field.Name.CompareTo(otherField.Name);
		});
		string text = string.Empty;
		for (int i= args.Count - 1; i>=0; i--)
		{
            IHTTPField hTTPField = args[i];
            if (hTTPField.Name != "resig")
			{
				text = hTTPField.Name + "=" + hTTPField.ContentToString() + text;
			}
		}

		return text;
	}

    protected virtual System.Collections.Generic.List<IHTTPField> SingParams(System.Collections.Generic.List<IHTTPField> args)
	{
		// The system language name is only the fallback; once Locale is initialized, the name of
		// its current language is sent instead.
		String lang = UnityEngine.Application.systemLanguage.ToString();
		if (Locale.IsInitialized)
		{
			String curShortLang = Locale.Instance.GetCurrentLanguageShortcut(_container);
			LanguageInfo li = Locale.Instance.GetLanguageInfoByShortcut(curShortLang, _container);
			lang = li.Name;
		}

		args.Add(new HTTPVariable("category", _container.Use<IConfig>().ClientType));
		args.Add(new HTTPVariable("lang", lang));
		args.Add(new HTTPVariable("client_version", _container.Use<IConfig>().BuildNumber));
		args.Add(new HTTPVariable("defs_version", _container.Use<IResourceStorage>().GetResourceVersion("defs")));
		return args;
	}
}
