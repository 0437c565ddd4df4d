// Form request base: turns the request fields and files into a WWWForm
// (null when there are none, so the request is a GET). Headers are not sent: the form carries none.
using System.Collections.Generic;
using Network.WebRequestBridge;
using UnityEngine;

public abstract class WebRequestFormBased : AWebRequest
{
    protected readonly WWWForm _form;
    protected readonly IServiceContainer _container;

    protected WebRequestFormBased(string url, IEnumerable<IHTTPField> paramsArray, IEnumerable<HTTPRequest.URLRequestHeader> headers)
        : this(url, paramsArray, headers, null, null)
    {
    }

    protected WebRequestFormBased(string url)
        : this(url, null, null, null, null)
    {
    }

    protected WebRequestFormBased(string url, IServiceContainer container)
        : this(url, null, null, null, container)
    {
    }

    protected WebRequestFormBased(string url, IEnumerable<IHTTPField> paramsArray, IEnumerable<HTTPRequest.URLRequestHeader> headers,
                                  IEnumerable<HTTPPostBinaryData> binaryData, IServiceContainer container)
        : base(url)
    {
        _container = container;
        if (paramsArray != null)
        {
            foreach (IHTTPField field in paramsArray)
            {
                if (_form == null)
                    _form = new WWWForm();
                _form.AddField(field.Name, field.ContentToString());
            }
        }
        if (binaryData != null)
        {
            foreach (HTTPPostBinaryData data in binaryData)
            {
                if (_form == null)
                    _form = new WWWForm();
                _form.AddBinaryData(data.Name, data.Data, data.FileName);
            }
        }
    }

    /// <summary>The form under the name the WWW-era requests use.</summary>
    protected WWWForm mForm
    {
        get { return _form; }
    }
}
