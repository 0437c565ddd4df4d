/*
 * Exposes the shared context and environment and can be uninitialised.
 */
using CoreShared;

public interface ISharedLogic
{
	ISharedContext GetContext();
	ISharedEnvironment GetEnvironment();
	void Uninit();
}
