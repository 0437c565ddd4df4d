/*
 * Holds the current chat message as typed data for message views and exposes its creation time as
 * chat-formatted text.
 */
using Common;
using Guilds;
using Guilds.Models;
using Guilds.Models.Messages;
using uGUI.Carousel;

namespace Guilds
{
public class MessageBaseViewModel<TD> : ViewModelBase , IReinitable where TD : Message , new()
{
	protected TD data;

    /// <summary>
    /// Constructor.
    /// </summary>
    public MessageBaseViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
    {
		// A fresh TD stands in until Data is assigned, so Time can be read before any item
		// arrives.
		data = new TD();
    }
	
	public IData Data
	{
		get { return (IData)data; }
		set { this.Init(value); }
	}
	
	/// <summary>
	/// Gives an empty string when the message has no Lifetime.
	/// </summary>
	public string Time { get { return data.Lifetime != null ? ToolHelper.TimeStampToChatFormat(data.Lifetime.CreationTime) : string.Empty; } }
	
	protected virtual void Init(IData _data)
	{
		// Uses an as cast, so an item of another type leaves data null.
		data = _data as TD;
		
		PropertyChanged(() => Time);
	}
}
}
