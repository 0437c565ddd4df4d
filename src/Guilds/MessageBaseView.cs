/*
 * Serves as the base view for guild chat message entries, holding the carousel data item and the
 * timestamp label that all of them share. Assigning Data hands the item to the view model, and its
 * Init refreshes the bound properties. The Time binding is built from expression trees.
 */
using System;
using UnityEngine;
using Garsatia.Gui;
using Guilds;
using GuildChat;
using Guilds.Models;
using Guilds.Models.Messages;

namespace Guilds
{
public class MessageBaseView<T, TD> : View<T>, uGUI.Carousel.IReinitable
    where T : MessageBaseViewModel<TD> where TD : Message , new()
{
	[SerializeField]
	private UnityEngine.UI.Text timeLabel;
	
	public virtual uGUI.Carousel.IData Data
	{
		get { return ViewModel.Data; }
		set
		{
			var vm = ViewModel;
			vm.Data = value;
		}
	}

	public string Time
	{
		get { return timeLabel.text; }
		set { timeLabel.text = value; }
	}
	
	public override ViewType ViewType { get { return ViewType.ChildComponent; }}
	
	protected override void PrepareBindings()
	{
		// Builds the same binding that lambdas over Time would give, reading both getters by
		// reflection on "get_Time". Renaming either Time property makes GetMethod return null and
		// breaks this at runtime.
		var vB = System.Linq.Expressions.Expression.Parameter(typeof(T), "vm");
		
		base.PrepareBindings();
		
		this.Bind<string>(System.Linq.Expressions.Expression.Lambda<Func<string>>(
			System.Linq.Expressions.Expression.Property(System.Linq.Expressions.Expression.Constant(this), typeof(MessageBaseView<T, TD>).GetMethod("get_Time"))),
					System.Linq.Expressions.Expression.Lambda<Func<T, string>>(
			System.Linq.Expressions.Expression.Property(vB, typeof(MessageBaseViewModel<TD>).GetMethod("get_Time")), vB));
	}
}
}
