/*
 * Shows the essence confirmation dialog for a real-balance amount, and resource info.
 */
using System;

public interface IResourceGUIHelper : IViewService, IServiceBase {
	void ShowConfirmEssenceDialog(long realBalanceValue, Action success, bool enableCheckBox = true, Action cancel = null);
	void ShowResourceInfo(string resoirceId);
}
