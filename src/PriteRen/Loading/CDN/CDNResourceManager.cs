
/*
 * Resource manager that tries to load its internal manifest after the base container setup, then
 * answers unload questions from that Manifest.
 */
namespace PriteRen.Loading.CDN
{
	public class CDNResourceManager : ResourceManagerBase
	{
	
		public override void OnContainerSet ()
		{
			base.OnContainerSet ();
			
			TryLoadInternalResourceManifest ();
		}

		public override void StartLoadManifest ()
		{
			base.StartLoadManifest ();
		}
		
		public override bool NeedUnloadImmediately (string name)
		{
			return Manifest.NeedUnloadImmediatly (name);
		}
		
		/// <summary>
		/// An asset that the manifest loads on start is never allowed to unload.
		/// </summary>
		public override bool AllowUnload (string name)
		{
			return !Manifest.IsAnyLoadOnStart (name);
		}

	}
}
