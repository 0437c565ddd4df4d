/*
 * Expands include "name" directives in script text assets by inlining each named asset
 * recursively. The public ApplyInclude chooses a getter from the UseLocalAssets flag. The local
 * getter loads through Resources by a path relative to the including file; the other looks the
 * asset up by bare file name. Each getter runs the private ApplyInclude on the text it loads, so
 * nested includes are expanded before the text is spliced into its parent. An include that yields
 * no text throws.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;


public class IncludePreprocessor
{
	static readonly string mFolder = "Content/ToBuild/";

	private interface IResourceGetter
	{
		String GetText(String _name, String _currentDirectory);
	}

	// For builds
	private class ResourceStorageGetter : IResourceGetter
	{
		public String GetText(String _name, String _currentDirectory)
		{
			TextAsset textAsset = ResourceStorage.Instance.Get<TextAsset>(Path.GetFileNameWithoutExtension(_name));

			if (textAsset == null)
			{
				return String.Empty;
			}

			byte[] byteArray = Encoding.UTF8.GetBytes(textAsset.text);
			MemoryStream stream = new MemoryStream(byteArray);

			StreamReader reader = new StreamReader(stream);

			string text = reader.ReadToEnd();
			return ApplyInclude(text, _name, this);
		}
	}

	// For using in editor
	private class LocalStorageGetter : IResourceGetter
	{
		public String GetText(String _name, String _currentDirectory)
		{
			string nameWithFolder = _currentDirectory;
			nameWithFolder = Path.GetDirectoryName(nameWithFolder) + "/" + _name;
			// Takes the directory of the current path, appends the included name, then strips the
			// extension, because Resources.Load takes paths without one.
			nameWithFolder = Path.GetDirectoryName(nameWithFolder) + "/" + Path.GetFileNameWithoutExtension(nameWithFolder); // To delete extension

			nameWithFolder = MakeAbsolute(nameWithFolder);

			TextAsset textAsset = Resources.Load(nameWithFolder) as TextAsset;

			if (textAsset == null)
			{
				Debug.LogError(String.Format("no asset '{0}'", nameWithFolder));
				return String.Empty;
			}

			byte[] byteArray = Encoding.UTF8.GetBytes(textAsset.text);
			MemoryStream stream = new MemoryStream(byteArray);

			StreamReader reader = new StreamReader(stream);

			string text = reader.ReadToEnd();
			return ApplyInclude(text, nameWithFolder, this);
		}
		
	    string MakeAbsolute(string _path)
		{
			string doubleDot = "/..";
			int indexOfDoubleDot = _path.IndexOf(doubleDot);
			// Each "/.." is collapsed together with the segment before it; for example, "a/b/../c"
			// becomes "a/c". The loop stops when no "/.." remains or one sits at index 0.
			while (indexOfDoubleDot > 0)
			{
				int lastSlash = _path.Substring(0, indexOfDoubleDot).LastIndexOf('/');
				_path = _path.Substring(0, lastSlash) + _path.Substring(indexOfDoubleDot + doubleDot.Length, _path.Length - (indexOfDoubleDot + doubleDot.Length));
				indexOfDoubleDot = _path.IndexOf(doubleDot);
			}
			
			return _path;
		}
	}

	public static String ApplyInclude(String _scriptName)
	{
		IResourceGetter resourceGetter;
		if (Config.Instance.UseLocalAssets)
		{
			resourceGetter = new LocalStorageGetter();
		}
		else
		{
			resourceGetter = new ResourceStorageGetter();
		}

		// mFolder is the starting path for the top-level script; the local getter uses only its
		// directory part to resolve names.
		string script = resourceGetter.GetText(_scriptName, mFolder);
		return script;
	}


	private static String ApplyInclude(String _script, String _directory, IResourceGetter _resource)
	{
		String pattern = "include \"";
		int indexInclude = _script.IndexOf(pattern);
		// The scan restarts from the beginning after each splice, so any directive left in the
		// spliced text is also matched.
		while (indexInclude >= 0)
		{
			int includeEndPoint = _script.IndexOf("\"", indexInclude + pattern.Length);

			// The name is the text between the opening quote and the next quote; for example,
			// include "util.js" yields util.js.
			string name = _script.Substring(indexInclude + pattern.Length, includeEndPoint - (indexInclude + pattern.Length));
			
			string inclusion = _resource.GetText(name, _directory);	
			if (!String.IsNullOrEmpty(inclusion))
			{
				// Skips the closing quote plus one more character (includeEndPoint + 2), which is
				// meant to drop the terminator after the directive; a directive at the very end of
				// the script is clamped to the script length.
				int restStart = Math.Min(includeEndPoint + 2, _script.Length);
				_script = _script.Substring(0, indexInclude) + Environment.NewLine + inclusion + Environment.NewLine + _script.Substring(restStart, _script.Length - restStart);
			}
			else
			{
				throw new Exception(string.Format("no asset '{0}'", name));
			}
			indexInclude = _script.IndexOf(pattern);
		}

		return _script;
	}

}
