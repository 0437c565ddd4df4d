/*
 * Runs one HTTP request through the HTTP library's Request. StartRequest sends the form when one
 * is set and a GET otherwise, and Update is polled until it returns true. A request exception is
 * reported through InvokeError, and anything else through InvokeDone.
 */
using System.Collections.Generic;

using HTTP;

public class WebRequestUniWeb : WebRequestFormBased
{
    private Request mRequest;

    public WebRequestUniWeb(string _url, IEnumerable<IHTTPField> _paramsArray, IEnumerable<HTTPRequest.URLRequestHeader> _headers)
    : base(_url, _paramsArray, _headers)
    {
    }

    public WebRequestUniWeb(string _url)
        : base(_url)
    {
    }

    public override void StartRequest()
    {
        if (mForm != null)
            mRequest = new Request(Url, mForm);
        else
            mRequest = new Request("GET", Url);

        mRequest.Send();
    }

    public override bool Update()
    {
        if (mRequest == null)
            return true;

        if (!mRequest.isDone)
            return false;

        if (mRequest.exception != null)
        {
            mErrorMessage = mRequest.exception.ToString();
            mErrorCode = LoaderErrorCode.UNSPECIFIED;
            InvokeError();
        }
        else
            InvokeDone();

        return true;
    }

    /// <summary>
    /// Before the request finishes, or when none was started, an empty array is returned.
    /// </summary>
    public override byte[] Bytes
    {
        get
        {
            if (mRequest != null && mRequest.isDone)
                return mRequest.response.Bytes;

            return new byte[0];
        }
    }

    public override void Dispose()
    {
    }
}
