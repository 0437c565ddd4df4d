// Stand-in for the Unity engine: WWWForm, the fields of an HTTP POST (url-encoded, or multipart with files).
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Content gives url-encoded fields, or multipart data once any file is added.
    /// </summary>
    public class WWWForm
    {
        private readonly List<KeyValuePair<string, string>> mFields = new List<KeyValuePair<string, string>>();
        private readonly List<KeyValuePair<string, byte[]>> mFiles = new List<KeyValuePair<string, byte[]>>();
        private readonly List<string> mFileNames = new List<string>();

        /// <summary>
        /// A null value becomes an empty field in this stub, where Unity's WWWForm throws.
        /// </summary>
        public void AddField(string fieldName, string value) { mFields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }

        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName)
        {
            mFiles.Add(new KeyValuePair<string, byte[]>(fieldName, contents));
            mFileNames.Add(fileName ?? fieldName + ".dat");
        }

        internal HttpContent Content()
        {
            if (mFiles.Count == 0) return new FormUrlEncodedContent(mFields);
            MultipartFormDataContent multipart = new MultipartFormDataContent();
            foreach (KeyValuePair<string, string> f in mFields) multipart.Add(new StringContent(f.Value, Encoding.UTF8), f.Key);
            for (int i = 0; i < mFiles.Count; i++) multipart.Add(new ByteArrayContent(mFiles[i].Value), mFiles[i].Key, mFileNames[i]);
            return multipart;
        }
    }
}
